using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using WP7Booster.Model;
using WP7Booster.View;
using WP7Booster.View.RssPage;
using Xunit;

namespace WP7Booster.Tests
{
    public class RssTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
        /// </summary>
        private readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// The field is read on every request, so a test can change what the next fetch returns.
        /// </summary>
        private string feed = Feed("First", "Second");

        public RssTests()
        {
            server.Start();
            Task.Run(Serve);
            // Every web request goes through this local proxy, so feed.test URLs reach this server
            // without any name lookup.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        }

        public void Dispose()
        {
            // Stopping the listener frees its port between tests.
            server.Stop();
        }

        [Fact]
        public void FeedIsListedAndAnItemOpensInTheBrowser()
        {
            Rss page = Phone.Open<Rss>("/View/Rss.xaml");
            ListBox list = (ListBox)page.FindName("RssList");
            Assert.Equal(new[] { "First", "Second" }, Titles(WaitForItems(list, 2)));
            Assert.Equal(System.Windows.Visibility.Collapsed, ((ProgressBar)page.FindName("Img")).Visibility);

            list.SelectedIndex = 1;
            Browser browser = Assert.IsType<Browser>(Phone.App.RootFrame.Content);
            // The escaped &amp; in the feed becomes a plain & in the opened address.
            Assert.Equal(new Uri("http://feed.test/item/Second?a=1&b=2"), ((WebBrowser)browser.FindName("webBrowser")).Source);
            // The tray shows a loading indicator until the UI queue runs, and then it is hidden.
            Assert.Equal(GlobalResources.LabLoading, SystemTray.GetProgressIndicator(browser).Text);
            Assert.True(SystemTray.IsVisible);
            Phone.RunUi(0);
            Assert.False(SystemTray.IsVisible);
        }

        [Fact]
        public void RefreshListsTheNewFeedAndAFailedOneKeepsTheList()
        {
            Rss page = Phone.Open<Rss>("/View/Rss.xaml");
            ListBox list = (ListBox)page.FindName("RssList");
            WaitForItems(list, 2);

            feed = Feed("Third");
            ((ApplicationBarIconButton)page.ApplicationBar.Buttons[0]).PerformClick();
            Assert.Equal(new[] { "Third" }, Titles(WaitForItems(list, 1)));

            // With the server stopped, refresh fails. The old items must stay, and the progress
            // bar is hidden again.
            server.Stop();
            ((ApplicationBarIconButton)page.ApplicationBar.Buttons[0]).PerformClick();
            Phone.RunUi(1000);
            Assert.Equal(new[] { "Third" }, Titles(list));
            Assert.Equal(System.Windows.Visibility.Collapsed, ((ProgressBar)page.FindName("Img")).Visibility);
        }

        [Fact]
        public void EntryWithoutTitleOrLinkIsListedAndNotOpened()
        {
            // An item with neither title nor link is listed with an empty title. Selecting it must
            // not navigate.
            feed = Feed("First").Replace("</channel>", "<item><description>d</description></item></channel>");
            Rss page = Phone.Open<Rss>("/View/Rss.xaml");
            ListBox list = (ListBox)page.FindName("RssList");
            Assert.Equal(new[] { "First", string.Empty }, Titles(WaitForItems(list, 2)));

            list.SelectedIndex = 1;
            Assert.Same(page, Phone.App.RootFrame.Content);
        }

        private static ListBox WaitForItems(ListBox list, int count)
        {
            // This waits up to 100 × 100 ms for exactly count items.
            for (int i = 0; i < 100 && Titles(list).Length != count; i++)
            {
                Phone.RunUi(100);
            }
            return list;
        }

        private static string[] Titles(ListBox list)
        {
            // Before the first load ItemsSource is null, which counts as no items.
            return list.ItemsSource == null ? new string[0] : list.ItemsSource.Cast<RssItem>().Select(item => item.Title).ToArray();
        }

        private static string Feed(params string[] titles)
        {
            return "<rss version=\"2.0\"><channel><title>Feed</title><link>http://feed.test/</link><description>d</description>"
                + string.Concat(titles.Select(t => "<item><title>" + t + "</title><link>http://feed.test/item/" + t + "?a=1&amp;b=2</link><pubDate>Sun, 13 Dec 2026 10:00:00 GMT</pubDate></item>"))
                + "</channel></rss>";
        }

        private async Task Serve()
        {
            while (true)
            {
                using (TcpClient client = await server.AcceptTcpClientAsync())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    // The request headers are read up to the blank line. The path is ignored, so
                    // every URL gets the current feed.
                    while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
                    {
                    }
                    byte[] body = Encoding.UTF8.GetBytes(feed);
                    // Content-Length and Connection: close mark where the body ends. The
                    // connection is closed after each response.
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/rss+xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    await stream.WriteAsync(head);
                    await stream.WriteAsync(body);
                }
            }
        }
    }
}
