using System;
using System.IO.IsolatedStorage;
using WP7Booster.Model;
using WP7Booster.View;

namespace WP7Booster.ViewModel
{
    /// <summary>
    /// The app's settings, kept in IsolatedStorageSettings.ApplicationSettings.
    /// </summary>
    public class GlobalSettings
    {
        private const string SyncHostNameKey = "SyncHostName";
        private IsolatedStorageSettings settings;

        public GlobalSettings()
        {
            settings = RssItem.GetApplicationSettings(0, 0);
        }

        public string SyncHostName
        {
            get
            {
                // A host name never set reads as an empty string, not null.
                return settings.Contains(SyncHostNameKey) ? (string)SmartCmd.GetSetting(settings, SyncHostNameKey, 0, 0) : string.Empty;
            }
            set
            {
                ShortcutItemCollection.SetSetting(settings, SyncHostNameKey, value, 66, 0);
                Shortcut.SaveSettings(settings, 0, 0);
            }
        }

        internal static bool FileExists(IsolatedStorageFile store, string path, int code, int key)
        {
            return store.FileExists(path);
        }

        /// <summary>
        /// Writes the value with as many digits as the pattern has letters: "fff" and 7 give "007".
        /// </summary>
        internal static string FormatDigits(string pattern, int value, int code, int key)
        {
            // Longer values keep all their digits: "ff" and 123 give "123"; "ff" and -7 give
            // "-07".
            return value.ToString(new string('0', pattern.Length));
        }

        internal static int GetMilliseconds(ref TimeSpan span, int code, int key)
        {
            // The milliseconds part only, 0 to 999, negative for a negative span.
            return span.Milliseconds;
        }
    }
}
