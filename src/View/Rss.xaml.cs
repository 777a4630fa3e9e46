using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using System.Windows.Controls.Primitives;
using System.Net;
using System.Linq;
using System.IO;
using WP7Booster.Model;
using WP7Booster.Data;
using System.IO.IsolatedStorage;
using System.ServiceModel.Syndication;
using WP7Booster.ViewModel;
using Microsoft.Phone.Shell;
using WP7Booster.Engine;

namespace WP7Booster.View
{
    public partial class Rss : PhoneApplicationPage
    {
        private WebClient web;

        #region Constructor
        public Rss()
        {
            InitializeComponent();
            // LoadData runs before SetupAppbar. The feed request starts at construction, and the
            // bar is built while it is pending.
            LoadData();
            SetupAppbar();
        }
        #endregion

        #region Appbar
        private void SetupAppbar()
        {
            base.ApplicationBar = new ApplicationBar();

            //setup appbar colors
            base.ApplicationBar.Opacity = 1.0;
            base.ApplicationBar.BackgroundColor = Color.FromArgb(255, 162, 193, 57);

            //Create the appbar button (refresh)
            var abRefresh = new ApplicationBarIconButton(new Uri("/Images/appbar.minus.simplicity/appbar.refresh.rest.png", UriKind.Relative));

            abRefresh.Text = GlobalResources.ButtonUpdate;
            abRefresh.Click += abRefresh_Click;
            
            base.ApplicationBar.Buttons.Add(abRefresh);
        }


        private void abRefresh_Click(object sender, EventArgs e)

        {
            // Each refresh starts a new WebClient request. Only the newest one's response is
            // shown; a slower earlier one that arrives later is dropped.
            LoadData();
        }
        #endregion

        #region Data Handling
        private void LoadData()
        {
            // The bar is shown on each load and hidden through the dispatcher when the response
            // is listed or fails.
            Img.IsIndeterminate = true;
            Img.Visibility = Visibility.Visible;
            web = new WebClient();
            web.OpenReadCompleted += new OpenReadCompletedEventHandler(RssList_OpenReadCompleted);
            web.OpenReadAsync(new Uri("http://www.xda-developers.com/feed/"));
        }
        #endregion

        #region RssList Navigation
        private void RssList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           RssItem SelectedData = (RssItem)RssList.SelectedItem;
            // Clearing SelectedItem below raises SelectionChanged again with a null item, and this
            // check skips that second call, as well as an entry without a link.
            if (SelectedData != null && SelectedData.Url != null)
            {
                NavigationService.Navigate(new Uri(string.Format("/View/RssPage/WebBrowser.xaml?source={0}", Uri.EscapeDataString(SelectedData.Url)), UriKind.Relative));
            }
            RssList.SelectedItem = null;
          
        }
        #endregion

        #region


        /// <summary>
        /// On any error the method hides the bar and returns or swallows the exception, so the
        /// previous list stays bound.
        /// </summary>
        private void RssList_OpenReadCompleted(object sender,
        OpenReadCompletedEventArgs e)
        {
            Stream stream;
            XmlReader reader;
            SyndicationFeed feed;

            if (sender != web)
                return;
            try
            {
                if (e.Error != null)
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() => { Img.Visibility = Visibility.Collapsed; Img.IsIndeterminate = false; });
                    return;
                }

                using (stream = e.Result)
                using (reader = XmlReader.Create(stream))
                    feed = SyndicationFeed.Load(reader);
                // The numbering counter is captured by the query. It advances only when the list
                // enumerates it, so each enumeration keeps counting from where it stopped.
                int i = 1;

#region Process Syndication Feed
                // The query is deferred. The Title, PublishDate and Links lookups run when the
                // ListBox enumerates it on the UI thread, outside this try block.
                var q = from item in feed.Items
                        select new RssItem
                        {
                            Title = item.Title != null ? item.Title.Text : string.Empty,
                            ID = (i++).ToString(),
                            Datestamp = DateTime.Parse(item.PublishDate.ToString()),
                            Url = item.Links.Select(link => link.Uri.ToString()).FirstOrDefault()
                        };

#endregion


                // The completion handler may run off the UI thread, so the controls are updated
                // through the dispatcher.
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    
                    //Bind the RssItem
                    RssList.ItemsSource = q;
                    Img.Visibility = Visibility.Collapsed;
                    Img.IsIndeterminate = false;
                   
                });
            }
            catch (Exception) { Deployment.Current.Dispatcher.BeginInvoke(() => { Img.Visibility = Visibility.Collapsed; Img.IsIndeterminate = false; }); }
        }
        #endregion
    }
}
