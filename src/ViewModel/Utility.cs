/*
 * Gathers static helpers for the app's display and system actions: text for a UTC offset, a byte
 * count, the battery level and a time span, plus navigation URI mappings, the assembly's file
 * version and feed loading. Reboot, power-off and battery reading are passed to Native. Each
 * helper is independent, and the class keeps no state.
 */
using System;
using System.Reflection;
using System.ServiceModel.Syndication;
using System.Windows.Navigation;
using System.Xml;

namespace WP7Booster.ViewModel
{
    public class Utility
    {
        public const string LocalGuid = "72c57422-66d8-49a3-a22f-c0ed2d9fcdc8";

        public static string FormatUTC(TimeSpan timeOffset)
        {
            // The text is built only from whole hours and minutes. An offset of -3:30 gives Hours
            // -3 and Minutes -30, so the sign comes from the hours and Math.Abs yields UTC-03:30;
            // a zero offset gives UTC alone.
            string text = "UTC";
            if (timeOffset.Hours != 0)
            {
                text += (timeOffset.Hours > 0 ? "+" : "-");
                text += Math.Abs(timeOffset.Hours).ToString("00");
                if (timeOffset.Minutes != 0)
                {
                    text += ":";
                    text = text + Math.Abs(timeOffset.Minutes).ToString("00");
                }
            }
            return text;
        }

        public static string FormatLength(long size)
        {
            double currentSize = size;
            string[] sizes = { GlobalResources.UnitTypeB, GlobalResources.UnitTypeKB, GlobalResources.UnitTypeMB, GlobalResources.UnitTypeGB };
            string unit = sizes[0];
            // The loop divides by 1024 at most three times, stopping at GB. For 1536 bytes, 1536
            // exceeds 1000, so it becomes 1.5 in KB, and then 1.5 stops the loop.
            for (int i = 1; i < sizes.Length; i++)
            {
                // Values up to 1000 are not divided, so a size of 1000 or less is printed as is
                // in bytes.
                if (currentSize <= 1000) break;
                currentSize = currentSize / 1024;
                unit = sizes[i];
            }
            return string.Format(GlobalResources.MsgTotalLength, Math.Round(currentSize, 2), unit);
        }

        /// <summary>
        /// The battery level as a percentage.
        /// </summary>
        public static string FormatBatteryUsing()
        {
            return Native.GetBattery() + "%";
        }

        public static void Reboot()
        {
            Native.Reboot();
        }

        public static void PowerOff()
        {
            Native.PowerOff();
        }

        public static UriMapping AddUriMapping(string alias, string uri)
        {
            UriMapping mapping = new UriMapping();
            // Both sides must be relative; an absolute string makes the Uri constructor throw
            // UriFormatException.
            mapping.Uri = new Uri(alias, UriKind.Relative);
            mapping.MappedUri = new Uri(uri, UriKind.Relative);
            return mapping;
        }

        public static string GetLocalVersion()
        {
            var v = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            if (v.Length > 0)
            {
                return ((AssemblyFileVersionAttribute)v[0]).Version;
            }
            else
            {
                // Used when the assembly has no AssemblyFileVersionAttribute.
                return "5.0.0.0";
            }
        }

        internal static SyndicationFeed Parse(XmlReader xrReader, int j, int i)
        {
            // SyndicationFeed.Load reads RSS or Atom from the reader and throws XmlException on
            // other content.
            return SyndicationFeed.Load(xrReader);
        }

        internal static bool AreSame(object first, object second, int key1, int key2)
        {
            // Compares identity rather than Equals, so two equal strings held in different
            // instances differ, and two nulls match.
            return object.ReferenceEquals(first, second);
        }

        public static string FormatDatetime(TimeSpan duration)
        {
            string[] time = new string[] { "", "", "" };
            // duration is passed by reference, and its Minutes and Seconds are read only after
            // this call returns. The hours text always leads the result and is not checked for
            // being empty.
            string result = GlobalSettings.FormatDigits("hh", AdvancedClient.GetHours(ref duration, 549, 525), 989, 900);
            time[0] = GlobalSettings.FormatDigits("mm", duration.Minutes, 895, 806);
            time[1] = GlobalSettings.FormatDigits("ss", duration.Seconds, 543, 582);
            time[2] = GlobalSettings.FormatDigits("fff", GlobalSettings.GetMilliseconds(ref duration, 736, 740), 829, 868);

            string sp = ":";
            // Each non-empty slot is appended after a ":" separator, so the slots read from hours
            // to milliseconds.
            for (int i = 0; i < time.Length; i++)
            {
                string slot = time[i];
                if (slot.Length > 0)
                {
                    result = result + sp + slot;
                }
            }
            return result;
        }
    }
}
