using System;
using System.Resources;
using System.Text;

namespace WP7Booster
{
    /// <summary>
    /// The app's localized strings, read from GlobalResources.resx.
    /// </summary>
    public class GlobalResources
    {
        /// <summary>
        /// Created on first use and kept for the life of the process; there is no lock, so two
        /// threads reading it first may each create one, and the last assignment is kept.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// All members are static, so no code outside the assembly needs an instance.
        /// </summary>
        internal GlobalResources()
        {
        }

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must match the embedded resources name, which is the namespace
                    // plus the resx file name; if either is renamed, every lookup throws
                    // MissingManifestResourceException.
                    resourceMan = new ResourceManager("WP7Booster.GlobalResources", typeof(GlobalResources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Each property looks up its own name as the key for the current UI culture, falling back
        /// to the neutral resources; a key missing from the resx returns null instead of throwing.
        /// </summary>
        public static string AssetsIcons
        {
            get { return ResourceManager.GetString("AssetsIcons"); }
        }

        public static string ButtonCancel
        {
            get { return ResourceManager.GetString("ButtonCancel"); }
        }

        public static string ButtonEdit
        {
            get { return ResourceManager.GetString("ButtonEdit"); }
        }

        public static string ButtonNew
        {
            get { return ResourceManager.GetString("ButtonNew"); }
        }

        public static string ButtonPlay
        {
            get { return ResourceManager.GetString("ButtonPlay"); }
        }

        public static string ButtonRefresh
        {
            get { return ResourceManager.GetString("ButtonRefresh"); }
        }

        public static string ButtonSave
        {
            get { return ResourceManager.GetString("ButtonSave"); }
        }

        public static string ButtonSetRingtone
        {
            get { return ResourceManager.GetString("ButtonSetRingtone"); }
        }

        public static string ButtonStop
        {
            get { return ResourceManager.GetString("ButtonStop"); }
        }

        public static string ButtonToggleOff
        {
            get { return ResourceManager.GetString("ButtonToggleOff"); }
        }

        public static string ButtonToggleOn
        {
            get { return ResourceManager.GetString("ButtonToggleOn"); }
        }

        public static string ButtonUpdate
        {
            get { return ResourceManager.GetString("ButtonUpdate"); }
        }

        public static string CutAirplane
        {
            get { return ResourceManager.GetString("CutAirplane"); }
        }

        public static string CutBluetooth
        {
            get { return ResourceManager.GetString("CutBluetooth"); }
        }

        public static string CutEmail
        {
            get { return ResourceManager.GetString("CutEmail"); }
        }

        public static string CutGPRS
        {
            get { return ResourceManager.GetString("CutGPRS"); }
        }

        public static string CutReBoot
        {
            get { return ResourceManager.GetString("CutReBoot"); }
        }

        public static string CutShutdown
        {
            get { return ResourceManager.GetString("CutShutdown"); }
        }

        public static string CutSms
        {
            get { return ResourceManager.GetString("CutSms"); }
        }

        public static string CutWiFi
        {
            get { return ResourceManager.GetString("CutWiFi"); }
        }

        public static string InfoAccelerometer
        {
            get { return ResourceManager.GetString("InfoAccelerometer"); }
        }

        public static string InfoAvailableROM
        {
            get { return ResourceManager.GetString("InfoAvailableROM"); }
        }

        public static string InfoBattery
        {
            get { return ResourceManager.GetString("InfoBattery"); }
        }

        public static string InfoCellular
        {
            get { return ResourceManager.GetString("InfoCellular"); }
        }

        public static string InfoCompass
        {
            get { return ResourceManager.GetString("InfoCompass"); }
        }

        public static string InfoFirmware
        {
            get { return ResourceManager.GetString("InfoFirmware"); }
        }

        public static string InfoGyroscope
        {
            get { return ResourceManager.GetString("InfoGyroscope"); }
        }

        public static string InfoLanguage
        {
            get { return ResourceManager.GetString("InfoLanguage"); }
        }

        public static string InfoModel
        {
            get { return ResourceManager.GetString("InfoModel"); }
        }

        public static string InfoMotion
        {
            get { return ResourceManager.GetString("InfoMotion"); }
        }

        public static string InfoOS
        {
            get { return ResourceManager.GetString("InfoOS"); }
        }

        public static string InfoRAM
        {
            get { return ResourceManager.GetString("InfoRAM"); }
        }

        public static string InfoRegion
        {
            get { return ResourceManager.GetString("InfoRegion"); }
        }

        public static string InfoResolution
        {
            get { return ResourceManager.GetString("InfoResolution"); }
        }

        public static string InfoRuntime
        {
            get { return ResourceManager.GetString("InfoRuntime"); }
        }

        public static string InfoTimezone
        {
            get { return ResourceManager.GetString("InfoTimezone"); }
        }

        public static string InfoUptime
        {
            get { return ResourceManager.GetString("InfoUptime"); }
        }

        public static string LabAvailableLifecycle
        {
            get { return ResourceManager.GetString("LabAvailableLifecycle"); }
        }

        public static string LabLoading
        {
            get { return ResourceManager.GetString("LabLoading"); }
        }

        public static string LabNone
        {
            get { return ResourceManager.GetString("LabNone"); }
        }

        public static string LabSupport
        {
            get { return ResourceManager.GetString("LabSupport"); }
        }

        public static string MsgAddShortcut
        {
            get { return ResourceManager.GetString("MsgAddShortcut"); }
        }

        public static string MsgDelNotepad
        {
            get { return ResourceManager.GetString("MsgDelNotepad"); }
        }

        public static string MsgDelShortcut
        {
            get { return ResourceManager.GetString("MsgDelShortcut"); }
        }

        public static string MsgTip
        {
            get { return ResourceManager.GetString("MsgTip"); }
        }

        public static string MsgToggleFirst
        {
            get { return ResourceManager.GetString("MsgToggleFirst"); }
        }

        public static string MsgTotalLength
        {
            get { return ResourceManager.GetString("MsgTotalLength"); }
        }

        public static string MsgWarning
        {
            get { return ResourceManager.GetString("MsgWarning"); }
        }

        public static string PathRingtonesDownload
        {
            get { return ResourceManager.GetString("PathRingtonesDownload"); }
        }

        public static string TilesBackup
        {
            get { return ResourceManager.GetString("TilesBackup"); }
        }

        public static string TilesDownloads
        {
            get { return ResourceManager.GetString("TilesDownloads"); }
        }

        public static string TilesFlashlight
        {
            get { return ResourceManager.GetString("TilesFlashlight"); }
        }

        public static string TilesNotepad
        {
            get { return ResourceManager.GetString("TilesNotepad"); }
        }

        public static string TilesRSS
        {
            get { return ResourceManager.GetString("TilesRSS"); }
        }

        public static string TilesRecorder
        {
            get { return ResourceManager.GetString("TilesRecorder"); }
        }

        public static string TilesRingtone
        {
            get { return ResourceManager.GetString("TilesRingtone"); }
        }

        public static string TilesSettings
        {
            get { return ResourceManager.GetString("TilesSettings"); }
        }

        public static string TilesSync
        {
            get { return ResourceManager.GetString("TilesSync"); }
        }

        public static string TilesSysInfo
        {
            get { return ResourceManager.GetString("TilesSysInfo"); }
        }

        public static string UnitTypeB
        {
            get { return ResourceManager.GetString("UnitTypeB"); }
        }

        public static string UnitTypeGB
        {
            get { return ResourceManager.GetString("UnitTypeGB"); }
        }

        public static string UnitTypeKB
        {
            get { return ResourceManager.GetString("UnitTypeKB"); }
        }

        public static string UnitTypeMB
        {
            get { return ResourceManager.GetString("UnitTypeMB"); }
        }

        internal static int ToInt32(byte[] bytes, int index, int code, int key)
        {
            // Reads four bytes in the machine's byte order, so on a little-endian phone 01 00 00
            // 00 gives 1; index plus 4 must not pass the array's end.
            return BitConverter.ToInt32(bytes, index);
        }

        internal static string GetString(Encoding encoding, byte[] bytes, int index, int count, int code, int key)
        {
            // Decodes count bytes starting at index; with UTF-8, an invalid byte sequence becomes
            // the replacement character instead of throwing.
            return encoding.GetString(bytes, index, count);
        }
    }
}
