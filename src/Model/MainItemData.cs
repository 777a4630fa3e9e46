

using Microsoft.Phone.Controls;

using System.ComponentModel;

using System.ServiceModel.Syndication;

using Microsoft.Phone.UserData;

using System.IO.IsolatedStorage;

namespace WP7Booster.Model
{
    /// <summary>
    /// Item shown as one start-page tile. Raises PropertyChanged so a bound tile's title and icon
    /// refresh when either value changes.
    /// </summary>
    public class MainItemData : INotifyPropertyChanged
    {
        private string title;

        private string iconUri;

        private PropertyChangedEventHandler propertyChanged;

        public MainItemData(string title, string iconUri)
        {
            Title = title;
            IconURI = iconUri;
        }

        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                // The assignment and notification only happen when this call returns true.
                if (WP7Booster.Data.ContactsData.HasChanged(title, value, 78, 12))
                {
                    title = value;
                    OnPropertyChanged(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225711));
                }
            }
        }

        public string IconURI
        {
            get
            {
                return iconUri;
            }

            set
            {
                if (WP7Booster.Data.ContactsData.HasChanged(iconUri, value, 738, 672))
                {
                    iconUri = value;
                    OnPropertyChanged(WP7Booster.View.BackupPage.ViewContacts.ႥႥ(881668563));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscribe: keep retrying until no other thread has replaced the
                // handler between the read and the swap.
                PropertyChangedEventHandler current, expected, combined;

                current = propertyChanged;

                do
                {
                    expected = current;

                    combined = (PropertyChangedEventHandler)WP7Booster.ViewModel.InteropUtil.CombineDelegates(expected, value, 724, 670);

                    // CompareExchange returns the value it found. If that differs from the
                    // snapshot, another thread changed the handler, so the loop recombines from
                    // the new value.
                    current = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, expected);
                }

                while (current != expected);
            }

            remove
            {
                // Same retry loop as add, but builds the handler list with the delegate taken out.
                PropertyChangedEventHandler current, expected, remaining;

                current = propertyChanged;

                do
                {
                    expected = current;

                    remaining = (PropertyChangedEventHandler)
                        WP7Booster.ViewModel.AdvancedClient.RemoveDelegate(expected, value, 493, 459);

                    current = System.Threading.Interlocked.CompareExchange(ref propertyChanged, remaining, expected);
                }

                while (current != expected);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copy to a local first so a concurrent unsubscribe cannot null the field between the
            // check and the call.
            var handler = propertyChanged;

            if (handler != null)

                WP7Booster.View.Downloads.RaisePropertyChanged(handler, this, new PropertyChangedEventArgs(propertyName), 1018, 943);
        }

        /// <summary>
        /// Only the XOR of the two arguments matters. For example, code 80 with key 6 gives 86, the
        /// gyroscope check. 87 gives the accelerometer check, and any other result is false.
        /// </summary>
        internal static bool IsSensorSupported(int code, int key)
        {
            switch (key ^ code)
            {
                case 86:
                    {
                        return Microsoft.Devices.Sensors.Gyroscope.IsSupported;
                    }
                case 87:
                    {
                        return Microsoft.Devices.Sensors.Accelerometer.IsSupported;
                    }
                default:
                    {
                        return false;
                    }
            }
        }
    }
}
