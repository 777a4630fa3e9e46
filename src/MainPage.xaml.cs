using System;


using System.Windows;

using System.Windows.Controls;



using System.Windows.Input;

using System.Windows.Media;



using Microsoft.Phone.Controls;

using Microsoft.Phone.UserData;



using System.Windows.Navigation;

using Microsoft.Phone.Shell;

using WP7Booster.ViewModel;
using WP7Booster.View;




namespace WP7Booster
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();

            Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
        }




        #region it's controls

        private void MainListBox_SelectionChanged(object sender,
            SelectionChangedEventArgs e)
        {
        }

        private void MenuItem_Click(object sender, MouseButtonEventArgs e)
        {
            // Navigation runs on the mouse-up tap rather than on SelectionChanged, using whichever
            // item is selected at that moment.
            GoNavigate(MainListBox.SelectedIndex);
            // Clearing the selection lets the same tile be tapped again. Without it, the selection
            // would not change on a second tap. It also makes the next tap with no item hit go to
            // -1, which the default case ignores.
            MainListBox.SelectedIndex = -1;
        }

        /// <summary>
        /// The index must match the tile order built in MainItemCollection.BuildCollection. Indexes
        /// outside 0–9 do nothing.
        /// </summary>
        private void GoNavigate(int index)
        {
            switch (index)
            {
                case 0://RSS
                    MainItemCollection.Navigate(ContactsImageConverter.GetNavigationService(this, 775, 784),
                      new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225717), UriKind.Relative), 9, 1);
                    break;

                case 1://SETTINGS
                    MainItemCollection.Navigate(ContactsImageConverter.GetNavigationService(this, 660, 643),
                       new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225716), UriKind.Relative), 518, 526);
                    break;

                case 2://NOTEPAD
                    MainItemCollection.Navigate(ContactsImageConverter.GetNavigationService(this, 238, 249),
                      new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225715), UriKind.Relative), 77, 69);
                    break;

                case 3://SYNC
                    MainItemCollection.Navigate(ContactsImageConverter.GetNavigationService(this, 429, 442),
                       new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225714), UriKind.Relative), 190, 182);
                    break;

                case 4://SYSINFO
                    MainItemCollection.Navigate(ContactsImageConverter.GetNavigationService(this, 501, 482),
                      new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225713), UriKind.Relative), 640, 648);
                    break;

                case 5://FLASHLIGHT

                    MainItemCollection.Navigate(ContactsImageConverter.GetNavigationService(this, 75, 92),
                     new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225712), UriKind.Relative), 722, 730);
                    break;

                // From this tile on, the page's NavigationService is called directly instead of
                // through the helper. The result is the same Navigate call with a relative URI.
                case 6://RECORDER

                    NavigationService.Navigate(new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225679),
                       UriKind.Relative));
                    break;

                case 7://RINGTONE

                    NavigationService.Navigate(new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225678),
                       UriKind.Relative));
                    break;

                case 8://BACKUP

                    NavigationService.Navigate(new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225677),
                       UriKind.Relative));
                    break;

                case 9://DOWNLOADS

                    NavigationService.Navigate(new Uri(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225676),
                       UriKind.Relative));
                    break;

                default:
                    break;
            }
        }
        #endregion

        internal static IApplicationBar GetApplicationBar(PhoneApplicationPage page, int code, int key)
        {
            return page.ApplicationBar;
        }

        internal static MediaElementState GetCurrentState(MediaElement media, int code, int key)
        {
            return media.CurrentState;
        }

        /// <summary>
        /// Returns false and leaves value unset when the device does not expose the named property.
        /// </summary>
        internal static bool TryGetDeviceProperty(string propertyName, ref object value, int code, int key)
        {
            return Microsoft.Phone.Info.DeviceExtendedProperties.TryGetValue(propertyName, out value);
        }
    }
}
