// Stand-in for the phone's IsolatedStorageSettings: a dictionary of the app's settings, which
// Save() writes into the app's isolated store and the next start reads back.
using System.Collections.Generic;
using System.IO;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                {
                    applicationSettings = new IsolatedStorageSettings();
                    applicationSettings.Load();
                }
                return applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return values[key]; }
            // Values come back as strings, unlike the phone's settings, which keep each value's
            // type.
            set { values[key] = Convert.ToString(value); }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Save()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamWriter writer = new StreamWriter(store.CreateFile(FileName)))
            {
                foreach (KeyValuePair<string, string> pair in values)
                {
                    writer.WriteLine(Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value));
                }
            }
        }

        private void Load()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName))
                {
                    return;
                }
                using (StreamReader reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
                {
                    foreach (string line in reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] pair = line.Trim().Split('=');
                        values[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
                    }
                }
            }
        }
    }
}
