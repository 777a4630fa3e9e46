/*
 * Shows the RSS settings page. Its constructor only loads the XAML layout and binds the named
 * elements, including the SettingLink button, and the class adds no behaviour beyond that.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using Microsoft.Phone;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Tasks;

using System.ServiceModel.Syndication;
using System.IO.IsolatedStorage;

namespace WP7Booster.View.RssPage
{
    public class Settings : PhoneApplicationPage
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.StackPanel TitlePanel;
        internal System.Windows.Controls.TextBlock SettingsHeader;
        internal System.Windows.Controls.TextBlock PageTitle;
        internal System.Windows.Controls.Grid ContentPanel;
        internal System.Windows.Controls.Button SettingLink;

        private bool _contentLoaded;
        public Settings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs only once per instance because of the _contentLoaded guard.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri(@"/WP7Booster;component/View/RssPage/Settings.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(base.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(base.FindName("TitlePanel")));
            this.SettingsHeader = ((System.Windows.Controls.TextBlock)(base.FindName("SettingsHeader")));
            this.PageTitle = ((System.Windows.Controls.TextBlock)(base.FindName("PageTitle")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(base.FindName("ContentPanel")));
            this.SettingLink = ((System.Windows.Controls.Button)(base.FindName("SettingLink")));
        }
    }
}
