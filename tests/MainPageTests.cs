using System.Linq;
using System.Windows.Controls;
using WP7Booster.Model;
using Xunit;

namespace WP7Booster.Tests
{
    public class MainPageTests
    {
        [Fact]
        public void StartShowsTheTenToolsAndStaysWhenATileFails()
        {
            MainPage page = Phone.Open<MainPage>("/MainPage.xaml");
            ListBox tiles = (ListBox)page.FindName("MainListBox");

            Assert.Equal(new[]
            {
                GlobalResources.TilesRSS, GlobalResources.TilesSettings, GlobalResources.TilesNotepad, GlobalResources.TilesSync,
                GlobalResources.TilesSysInfo, GlobalResources.TilesFlashlight, GlobalResources.TilesRecorder,
                GlobalResources.TilesRingtone, GlobalResources.TilesBackup, GlobalResources.TilesDownloads
            }, tiles.ItemsSource.Cast<MainItemData>().Select(tile => tile.Title));

            // Opening the first tile must raise NavigationFailed here. The start page has to
            // survive that and clear the selection.
            bool failed = false;
            Phone.App.RootFrame.NavigationFailed += (sender, e) => failed = true;
            tiles.SelectedIndex = 0;
            // Navigation starts on mouse up, not on the selection change alone.
            tiles.RaiseMouseLeftButtonUp();

            Assert.True(failed);
            Assert.Same(page, Phone.App.RootFrame.Content);
            Assert.Equal(-1, tiles.SelectedIndex);
        }
    }
}
