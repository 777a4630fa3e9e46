/*
 * Shows a web page whose address arrives in the navigation query string, with a system-tray
 * progress indicator while it loads. The indicator is attached in the constructor, loading starts
 * in OnNavigatedTo, and the Navigated event turns the indicator off and hides the tray.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Net.NetworkInformation;

using WP7Booster.ViewModel;
using WP7Booster.Model;
using GlobalSettings = WP7Booster.ViewModel.GlobalSettings;

namespace WP7Booster.View.RssPage
{
    public partial class Browser : PhoneApplicationPage
    {
        private ProgressIndicator progress;

        #region init

        
        public Browser()
        {
            InitializeComponent();

            
            progress = new ProgressIndicator();
            progress.IsIndeterminate = true;
            progress.IsVisible = true;
            progress.Text = GlobalResources.LabLoading;
            SystemTray.SetProgressIndicator(this, progress);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {

            string source = null;
            if (this.NavigationContext.QueryString != null)
            {
                this.NavigationContext.QueryString.TryGetValue("source", out source);
            }
            if (source != null)
            {
                // The source value must be an absolute URI string, otherwise new Uri throws
                // UriFormatException. Without a source parameter nothing loads and the indicator
                // is never turned off.
                webBrowser.Navigate(new Uri(source));
            }

            base.OnNavigatedTo(e);
        }

        #endregion

        #region events


        private void webBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {

            progress.IsIndeterminate = false;
            SystemTray.IsVisible = false;
        }
        #endregion

       
    }
}
