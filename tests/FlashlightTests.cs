using System;
using System.Windows;
using System.Windows.Controls;
using WP7Booster.View;
using Xunit;

namespace WP7Booster.Tests
{
    public class FlashlightTests
    {
        [Fact]
        public void LampGoesOnRefusesBackThenGoesOff()
        {
            Phone.Open<MainPage>("/MainPage.xaml");
            Phone.App.RootFrame.Navigate(new Uri("/View/Flashlight.xaml", UriKind.Relative));
            Flashlight page = Assert.IsType<Flashlight>(Phone.App.RootFrame.Content);
            Button toggle = (Button)page.FindName("toggle");
            // The toggle stays disabled until the camera is ready, and that happens only once the
            // UI queue has run.
            Assert.False(toggle.IsEnabled);
            Phone.RunUi(0);
            Assert.True(toggle.IsEnabled);

            Assert.Contains("lamp on", Phone.Output(toggle.PerformClick));
            Assert.Equal(GlobalResources.ButtonToggleOff, toggle.Content);

            string message = null;
            // Every message box is answered with OK, and its text is kept.
            MessageBox.Answer = (text, caption, button) => { message = text; return MessageBoxResult.OK; };
            // Back is refused while the lamp is lit: the page stays, the lamp stays on, and the
            // user is asked to switch it off first.
            Assert.DoesNotContain("lamp off", Phone.Output(() => Phone.App.RootFrame.PressBackKey()));
            Assert.Same(page, Phone.App.RootFrame.Content);
            Assert.Equal(GlobalResources.MsgToggleFirst, message);

            Assert.Contains("lamp off", Phone.Output(toggle.PerformClick));
            Assert.Equal(GlobalResources.ButtonToggleOn, toggle.Content);
            // Once the lamp is off, back leaves the page.
            Phone.App.RootFrame.PressBackKey();
            Assert.NotSame(page, Phone.App.RootFrame.Content);
        }

        [Fact]
        public void PageLeftBeforeTheCameraIsReady()
        {
            Phone.Open<MainPage>("/MainPage.xaml");
            Phone.App.RootFrame.Navigate(new Uri("/View/Flashlight.xaml", UriKind.Relative));
            // The page is left before the UI queue runs. The camera's late readiness must not
            // bring the flashlight back.
            Phone.App.RootFrame.PressBackKey();
            Phone.RunUi(0);
            Assert.IsType<MainPage>(Phone.App.RootFrame.Content);
        }
    }
}
