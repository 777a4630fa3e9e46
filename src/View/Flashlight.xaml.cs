/*
 * Runs a flashlight page built on the phone's video camera. Navigating to the page creates a
 * camera, shows it in the visualizer and waits for its Initialized event, which turns the lamp on
 * and only then enables the toggle button through the dispatcher. The toggle flips the light and
 * restyles the button. The Back key is refused while the light is on, and navigating away turns
 * the light off and drops the camera. The static helpers at the end each forward one property set
 * or lookup to the platform.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using WP7Booster.ViewModel;
using WP7Booster.Model;
using System.Windows.Threading;

namespace WP7Booster.View
{
    public partial class Flashlight : PhoneApplicationPage
    {
        /// <summary>
        /// Null until the page is navigated to, and null again after it is left; the toggle and
        /// Back key handlers read it.
        /// </summary>
        private Microsoft.Phone.VideoCamera video = null;

        public Flashlight()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // A fresh camera is made on each visit, so one cleared in OnNavigatedFrom is never
            // reused.
            video = new Microsoft.Phone.VideoCamera();
            video.Initialized += new EventHandler(video_Initialized);
            visualizer.SetSource(video);
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // The light is turned off before the reference is cleared, while the camera
            // object is still reachable.
            ContactsItemCollection.StopRecording(video, 254, 209);
            video = null;
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While the light reports as on, the press is cancelled and the user is
            // asked to turn it off first.
            if (RecorderHelper.isOpenFlash(video, 180, 178))
            {
                InfoItemData.SetCancel(e, true, 104, 19);
                MessageBox.Show(GlobalResources.MsgToggleFirst);
            }
        }

        private void video_Initialized(object sender, EventArgs e)
        {
            // The camera that reports is the sender: the page may have been left, and the field
            // cleared, before it got ready. Unsubscribing first makes the handler run at most once
            // for each camera instance.
            Microsoft.Phone.VideoCamera camera = (Microsoft.Phone.VideoCamera)sender;
            camera.Initialized -= video_Initialized;
            FileServer.SetLampEnabled(camera, true, 272, 284);
            ShortcutItemData.GetDispatcher(this, 387, 441).BeginInvoke(delegate
            {
                toggle.IsEnabled = true;
            });
        }

        private void switchToggle(object sender, RoutedEventArgs e)
        {
            if (RecorderHelper.isOpenFlash(video, 464, 470))
            {
                ContactsItemCollection.StopRecording(video, 844, 826);
            }
            else
            {
                ShortcutItemCollection.StartRecording(video, 645, 734);
            }

            // The state is queried again instead of being assumed flipped, so the label and colour
            // follow what the light reports.
            if (RecorderHelper.isOpenFlash(video, 877, 875))
            {
                toggle.Content = GlobalResources.ButtonToggleOff;
                toggle.Background = new SolidColorBrush(SmartCmd.GetRedColor(115, 86));
            }
            else
            {
                toggle.Content = GlobalResources.ButtonToggleOn;
                toggle.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 162, 193, 57));
            }
        }

        internal static void SetTileBackground(StandardTileData tile, Uri image, int key1, int key2)
        {
            // The XOR of the keys picks the face. key1 50 and key2 5 give 55, which sets the back
            // image; key1 10 and key2 5 give 15, which sets the front image.
            if ((key2 ^ key1) == 55)
            {
                tile.BackBackgroundImage = image;
            }
            else
            {
                tile.BackgroundImage = image;
            }
        }

        internal static void SetContent(ContentControl control, object content, int key1, int key2)
        {
            control.Content = content;
        }

        internal static Deployment GetDeployment(int key1, int key2)
        {
            return Deployment.Current;
        }

        internal static IsolatedStorageFileStream OpenStorageFile(IsolatedStorageFile store, string path, FileMode mode, int key1, int key2)
        {
            // The caller chooses the mode; with FileMode.Open a missing path throws.
            return store.OpenFile(path, mode);
        }
    }
}
