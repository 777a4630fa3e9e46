/*
 * Lets the user edit the sync host name kept in GlobalSettings. The text box is refilled from
 * settings each time the page is navigated to. The Done handler writes the value back only when it
 * is not blank, then returns to the previous page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;
using WP7Booster.Data;
using WP7Booster.ViewModel;
using WP7Booster.Model;
using GlobalSettings = WP7Booster.ViewModel.GlobalSettings;

namespace WP7Booster.View.SyncPage
{
    public partial class Settings : PhoneApplicationPage
    {
        GlobalSettings settings;

        #region init

        public Settings()
        {
            InitializeComponent();
            settings = new GlobalSettings();
        }

        #endregion

        #region events

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            txtHostname.Text = settings.SyncHostName;
        }

        private void RectDone_Click(object sender, RoutedEventArgs e)
        {
            // Empty or whitespace-only input is rejected with a message and the page stays open,
            // leaving the stored host name unchanged.
            if (string.IsNullOrWhiteSpace(txtHostname.Text) == false)
            {
                settings.SyncHostName = txtHostname.Text;
            }
            else
            {
                MessageBox.Show("Please enter the host name.");
                return;
            }

            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }
        }

        #endregion

    }
}
