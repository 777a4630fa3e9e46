using System.Windows;
using System.Windows.Controls;
using Microsoft.Xna.Framework;
using WP7Booster.ViewModel;
using Xunit;
using SyncSettings = WP7Booster.View.SyncPage.Settings;

namespace WP7Booster.Tests
{
    /// <summary>
    /// Each test drives the real pages through Phone and reads the stored value back through a
    /// fresh GlobalSettings.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void HostNameIsSavedAndShownAgain()
        {
            Phone.Open<MainPage>("/MainPage.xaml");
            SyncSettings page = Phone.Open<SyncSettings>("/View/SyncPage/Settings.xaml");
            ((TextBox)page.FindName("txtHostname")).Text = "desktop-pc";
            ((Button)page.FindName("RectDone")).PerformClick();

            // A valid host name makes Done navigate away, so the frame no longer shows this page.
            Assert.NotSame(page, Phone.App.RootFrame.Content);
            Assert.Equal("desktop-pc", new GlobalSettings().SyncHostName);
            // Reopening the page checks that the saved name is loaded back into the text box.
            SyncSettings again = Phone.Open<SyncSettings>("/View/SyncPage/Settings.xaml");
            Assert.Equal("desktop-pc", ((TextBox)again.FindName("txtHostname")).Text);
        }

        [Fact]
        public void BlankHostNameIsRefused()
        {
            // A known prior value shows that a refused entry leaves the stored name unchanged.
            new GlobalSettings().SyncHostName = "kept";
            SyncSettings page = Phone.Open<SyncSettings>("/View/SyncPage/Settings.xaml");
            string message = null;
            // Captures the warning text and answers OK. The entry below is whitespace only, which
            // counts as blank.
            MessageBox.Answer = (text, caption, button) => { message = text; return MessageBoxResult.OK; };
            ((TextBox)page.FindName("txtHostname")).Text = "  ";
            ((Button)page.FindName("RectDone")).PerformClick();

            Assert.Equal("Please enter the host name.", message);
            Assert.Same(page, Phone.App.RootFrame.Content);
            Assert.Equal("kept", new GlobalSettings().SyncHostName);
        }

        [Fact]
        public void WiFiTileOpensItsSettingsAndExits()
        {
            // ExitRequested is static and shared across tests, so it is reset first.
            Game.ExitRequested = false;
            string output = Phone.Output(() => Phone.Open<View.ShortcutPage.Settings>("/View/ShortcutPage/Settings.xaml?NavigatedFrom=0"));

            Assert.Contains("WiFi settings open", output);
            Assert.True(Game.ExitRequested);
        }

        [Fact]
        public void SmsTileOpensTheSmsTaskAndKeepsRunning()
        {
            Game.ExitRequested = false;
            string output = Phone.Output(() => Phone.Open<View.ShortcutPage.Settings>("/View/ShortcutPage/Settings.xaml?NavigatedFrom=7"));

            Assert.Contains("SmsComposeTask", output);
            Assert.False(Game.ExitRequested);
        }
    }
}
