/*
 * Builds the fixed set of eight shortcut entries (Wi-Fi, cellular, Bluetooth, airplane mode,
 * reboot, shutdown, email and SMS). Each entry pairs a localized title with a font family, a glyph
 * character from that font and a settings target from ShortcutPage.Settings. The class derives
 * from List<ShortcutItemData>, but the entries go into the separate DataCollection, so the list
 * itself stays empty. The constructor fills DataCollection through BuildCollection. Static helpers
 * wrap single platform calls behind an XOR gate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.IsolatedStorage;
using System.Windows.Controls;
using Microsoft.Phone;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using WP7Booster.Model;



namespace WP7Booster.ViewModel
{
    public class ShortcutItemCollection: List<ShortcutItemData>
    {
        /// <summary>
        /// The ObservableCollection a view can bind to; it is replaced, not cleared, on each
        /// rebuild.
        /// </summary>
        private ObservableCollection<ShortcutItemData> _dataCollection;

        public ShortcutItemCollection()
        {
            BuildCollection();
        }

        /// <summary>
        /// The property raises no change notification, so a binding that already holds the old
        /// collection does not see a replacement.
        /// </summary>
        public ObservableCollection<ShortcutItemData> DataCollection
        {
            get { return this._dataCollection; }
            set { this._dataCollection = value; }
        }
        #region Construction
        /// <summary>
        /// Each call discards the previous collection and creates a new one holding the same eight
        /// entries in this order, then returns it.
        /// </summary>
        public ObservableCollection<ShortcutItemData> BuildCollection()
        {
            DataCollection = new ObservableCollection<ShortcutItemData>();

            // Arguments are the title, the font family, the glyph inside that font and the target
            // from ShortcutPage.Settings.
            DataCollection.Add(new ShortcutItemData(GlobalResources.CutWiFi,
                                                        "Segoe WP7 Fruit&dingbat&Office",
                                                        "\xF024",
                                                        View.ShortcutPage.Settings.iWiFiSetting));

            DataCollection.Add(new ShortcutItemData(GlobalResources.CutGPRS,
                                                        "Segoe WP7 Signalicon2",
                                                        "\xF0CC",
                                                        View.ShortcutPage.Settings.iCellularSetting));

            DataCollection.Add(new ShortcutItemData(GlobalResources.CutBluetooth,
                                                        "Segoe WP7",
                                                        "\xE045",
                                                        View.ShortcutPage.Settings.iBluetoothSetting)); 

            DataCollection.Add(new ShortcutItemData(GlobalResources.CutAirplane,
                                                        "Segoe WP7 Fruit&dingbat&Office",
                                                        "\xF029",
                                                        View.ShortcutPage.Settings.iAirplaneModeSetting));

            DataCollection.Add(new ShortcutItemData(GlobalResources.CutReBoot,
                                                        "Segoe WP7 Signalicon2",
                                                        "\xF0CC", 
                                                        View.ShortcutPage.Settings.iReboot));

            DataCollection.Add(new ShortcutItemData(GlobalResources.CutShutdown,
                                                        "Segoe WP7",
                                                        "\xE045", 
                                                        View.ShortcutPage.Settings.iPowerOff));

            DataCollection.Add(new ShortcutItemData(GlobalResources.CutEmail,
                                                        "Segoe WP7 Fruit&dingbat&Office",
                                                        "\xF0C5", View.ShortcutPage.Settings.iEmailHotmail));

            DataCollection.Add(new ShortcutItemData(GlobalResources.CutSms,
                                                        "Segoe WP7 Signalicon2",
                                                        "\xF0CC", 
                                                        View.ShortcutPage.Settings.iSms));

            return DataCollection;
        }
        #endregion

        /// <summary>
        /// Recording starts only when check XOR key is 91; other pairs never return.
        /// </summary>
        internal static void StartRecording(VideoCamera camera, int key, int check)
        {
            while ((check ^ key) != 91)
            {
            }
            camera.StartRecording();
        }

        /// <summary>
        /// Here key is the settings key, and the gate uses first and second, which must XOR to 66.
        /// The indexer adds a new key or overwrites an existing one, and IsolatedStorageSettings
        /// keeps the value in memory until Save is called.
        /// </summary>
        internal static void SetSetting(IsolatedStorageSettings settings, string key, object value, int first, int second)
        {
            while ((second ^ first) != 66)
            {
            }
            settings[key] = value;
        }

        /// <summary>
        /// Returns Environment.OSVersion only when check XOR key is 125; other pairs spin forever.
        /// </summary>
        internal static OperatingSystem GetOSVersion(int key, int check)
        {
            while ((check ^ key) != 125)
            {
            }
            return Environment.OSVersion;
        }

        /// <summary>
        /// Formats the time with the given format string once check XOR key is 49; other pairs spin
        /// forever.
        /// </summary>
        internal static string FormatDateTime(ref DateTime time, string format, int key, int check)
        {
            while ((check ^ key) != 49)
            {
            }
            return time.ToString(format);
        }
    }
}
