/*
 * A phone page whose constructor loads its XAML layout and binds the named title, content and list
 * elements to fields; its list's selection handler does nothing.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Net.NetworkInformation;

namespace WP7Booster.View
{
    public class Info : PhoneApplicationPage
    {
        // Constructor
        public Info()
        {
            InitializeComponent();
        }

        void ListViewInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.StackPanel TitlePanel;
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        internal System.Windows.Controls.TextBlock PageTitle;
        internal System.Windows.Controls.Grid ContentPanel;
        internal System.Windows.Controls.ListBox ListViewInfo;

        private bool _contentLoaded;

        /// <summary>
        /// The _contentLoaded flag makes repeat calls return early, so the XAML is loaded and the
        /// fields are looked up only once per page instance.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/WP7Booster;component/View/InfoPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            ApplicationTitle = ((System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            PageTitle = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            ListViewInfo = ((System.Windows.Controls.ListBox)(this.FindName("ListViewInfo")));
        }
    }
}
