/*
 * Static helpers that read device, OS, storage, clock and sensor facts and return them as display
 * strings. Sizes and battery text are formatted by Utility, and labels come from GlobalResources.
 * GetModel, GetFirmwareVer and GetTotalMemory all write the shared static oAdditional through
 * TryGetValue, and each reads it straight after its own lookup.
 */
using Microsoft.Phone.Info;
using Microsoft.Phone.Net.NetworkInformation;
using System;
using System.Text;
using System.Windows;
using System.IO.IsolatedStorage;

namespace WP7Booster.ViewModel
{
    public class SysInfo
    {
        /// <summary>
        /// Scratch slot for DeviceExtendedProperties lookups, overwritten by each one.
        /// </summary>
        static object oAdditional = null;
      
        public static string GetModel()
        {
            DeviceExtendedProperties.TryGetValue("DeviceName",out oAdditional);
            StringBuilder sb = new StringBuilder();
            // A null value adds nothing. For example, name "X" and version "1.0" give "X
            // (WVGA)1.0", with the version placed right after the suffix and no space between
            // them.
            sb.Append(oAdditional != null ? oAdditional.ToString() : string.Empty);
            DeviceExtendedProperties.TryGetValue("DeviceHardwareVersion",out oAdditional);
            sb.Append(" (WVGA)");
              sb.Append(oAdditional != null ? oAdditional.ToString() : string.Empty);

            return sb.ToString();
        }
       
        public static string GetOSVer()
        {
           return string.Format("Windows Phone {0}", Environment.OSVersion.Version.ToString());
        }
        
        public static string GetBattery()
        {
            return  string.Format("{0}   {1}", GlobalResources.LabAvailableLifecycle, Utility.FormatBatteryUsing()); 
        }
       
        public static string GetFirmwareVer()
        {
            // The value is read only when the lookup succeeds; otherwise an empty string is
            // returned.
            if (DeviceExtendedProperties.TryGetValue("DeviceFirmwareVersion", out oAdditional))
                return oAdditional.ToString();
            else
                return string.Empty;
        }
        
        public static string GetResolution()
        {
            StringBuilder sb = new StringBuilder();
            // Host content size in device-independent pixels; for example, 480 and 800 give
            // "480x800".
            sb.Append( System.Windows.Application.Current.Host.Content.ActualWidth.ToString());
            sb.Append("x");
            sb.Append(Application.Current.Host.Content.ActualHeight.ToString());
            return sb.ToString();
        }
        
        public static string GetTotalMemory()
        {
            DeviceExtendedProperties.TryGetValue("DeviceTotalMemory", out oAdditional);
         
            // Convert.ToInt64 of null gives 0, so a missing value is formatted as a zero length.
            long l = Convert.ToInt64(oAdditional);

            return Utility.FormatLength(l);
        }
        
        public static string GetAvailableInternalStorage()
        {
            long l = IsolatedStorageFile.GetUserStoreForApplication().AvailableFreeSpace;

            return Utility.FormatLength(l);
        }
        
        public static string GetDatetime()
        {
            // Uses a 12-hour clock without leading zeros on month, day or hour, and puts two
            // spaces before the AM or PM designator; the current culture supplies the separator
            // and designator.
            return DateTime.Now.ToString("M/d/yyyy h:mm  tt");
        }
        
        public static string GetTimeZone()
        {
            // BaseUtcOffset leaves out daylight saving, so the standard offset is shown all year.
            return Utility.FormatUTC(TimeZoneInfo.Local.BaseUtcOffset);
        }

        public static string GetCellularName()
        {
           return DeviceNetworkInformation.CellularMobileOperator;
        }

        public static System.Collections.ObjectModel.Collection<string> EnumSensor()
        {
            System.Collections.ObjectModel.Collection<string> c = new System.Collections.ObjectModel.Collection<string>();
            // The order is fixed as accelerometer, compass, primary camera, motion, so readers
            // must index by position.
            c.Add(Microsoft.Devices.Sensors.Accelerometer.IsSupported ? GlobalResources.LabSupport : GlobalResources.LabNone);
            c.Add(Microsoft.Devices.Sensors.Compass.IsSupported ? GlobalResources.LabSupport : GlobalResources.LabNone);
            c.Add(Microsoft.Devices.PhotoCamera.IsCameraTypeSupported(Microsoft.Devices.CameraType.Primary) ? GlobalResources.LabSupport : GlobalResources.LabNone);
            c.Add(Microsoft.Devices.Sensors.Motion.IsSupported ? GlobalResources.LabSupport : GlobalResources.LabNone);

            return c;
        }

        internal static bool DirectoryExists(IsolatedStorageFile store, string directory, int code, int key)
        {
            return store.DirectoryExists(directory);
        }
    }
}
