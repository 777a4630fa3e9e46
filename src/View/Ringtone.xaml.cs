/*
 * Lists the audio files kept in the app's isolated-storage ringtones folder, lets the user preview
 * one through a media element, and passes it to the phone's save-ringtone task. Each navigation to
 * the page rebuilds the list from the folder's .wav, .mp3 and .wma files, then copies a bundled
 * sample into the folder if it is not already there. Selecting a list item stores its path and
 * title in two fields, which the play and set buttons then read. The play button also acts as
 * stop, and its icon and label follow the media element's state.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using WP7Booster.Engine;
using WP7Booster.Model;
using WP7Booster.ViewModel;

namespace WP7Booster.View
{
    public partial class Ringtone : PhoneApplicationPage
    {
        /// <summary>
        /// Full isolated-storage path of the selected item (folder prefix plus file name). It stays
        /// null until an item is selected, and while it is null the play and set buttons do
        /// nothing.
        /// </summary>
        private string selectedFileName;
        /// <summary>
        /// File name without extension of the selected item. BindItem leaves the title null when
        /// the file is missing at listing time, so this can stay null after a selection and block
        /// the set button.
        /// </summary>
        private string selectedTitle;

        public Ringtone()
        {
            this.InitializeComponent();

            // The order in which buttons are added matters: MediaCurrentStateChanged finds the
            // play button by index 1.
            InitializeAppBar();

            selectedTitle = null;
            selectedFileName = null;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            BindData();

            // The list is bound before the sample is copied, so a sample copied on this visit
            // appears only after a refresh or the next navigation.
            AddDefaultRingtone();

            base.OnNavigatedTo(e);
        }

        private void AddDefaultRingtone()
        {
            CopyRingtone("Sample.wav");
        }

        private void InitializeAppBar()
        {
            this.ApplicationBar = new ApplicationBar();

            this.ApplicationBar.Opacity = 1;
            this.ApplicationBar.BackgroundColor = Color.FromArgb(255, 162, 193, 57);

            ApplicationBarIconButton refreshButton = new ApplicationBarIconButton(new Uri(GlobalResources.AssetsIcons + "appbar.refresh.rest.png", UriKind.Relative));
            refreshButton.Text = GlobalResources.ButtonRefresh;
            refreshButton.Click += RefreshButtonClick;
            this.ApplicationBar.Buttons.Add(refreshButton);

            // Second button added, so index 1 in Buttons.
            ApplicationBarIconButton playButton = new ApplicationBarIconButton(new Uri(GlobalResources.AssetsIcons + "appbar.transport.play.rest.png", UriKind.Relative));
            playButton.Text = GlobalResources.ButtonPlay;
            playButton.Click += PlayButtonClick;
            this.ApplicationBar.Buttons.Add(playButton);

            ApplicationBarIconButton setButton = new ApplicationBarIconButton(new Uri(GlobalResources.AssetsIcons + "appbar.transfer.rest.png", UriKind.Relative));
            setButton.Text = GlobalResources.ButtonSetRingtone;
            setButton.Click += SetButtonClick;
            this.ApplicationBar.Buttons.Add(setButton);
        }

        private void MediaCurrentStateChanged(object sender, RoutedEventArgs e)
        {
            // Every state other than Playing, such as stopped, paused, opening or buffering, shows
            // the play icon and label again.
            if (media.CurrentState == System.Windows.Media.MediaElementState.Playing)
            {
                (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).IconUri = new Uri(GlobalResources.AssetsIcons + "appbar.stop.rest.png", UriKind.Relative);
                (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).Text = GlobalResources.ButtonStop;
            }
            else
            {
                (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).IconUri = new Uri(GlobalResources.AssetsIcons + "appbar.transport.play.rest.png", UriKind.Relative);
                (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).Text = GlobalResources.ButtonPlay;
            }
        }

        /// <summary>
        /// Copies the package resource found at the same relative path into isolated storage.
        /// CreateFile makes a new file or overwrites an existing one. Data moves in 10240-byte
        /// chunks until Read returns 0; for example, a 25000-byte resource is read as 10240, 10240
        /// and 4520 bytes.
        /// </summary>
        private void SaveFile(string save_filepath)
        {
            Byte[] buf;
            int count;

            using (IsolatedStorageFile isolatedServer = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // The same relative path is used for the destination file and for the resource
                // URI, so the resource must be packaged under the ringtones folder path.
                using (IsolatedStorageFileStream fs = isolatedServer.CreateFile(save_filepath))
                using (var res = Application.GetResourceStream(new System.Uri(save_filepath, UriKind.Relative)).Stream)
                using (var reader = new BinaryReader(res))
                using (var writer = new BinaryWriter(fs))
                {
                    buf = new byte[10240];
                    while ((count = reader.Read(buf, 0, 10240)) > 0)
                        writer.Write(buf, 0, count);
                }
            }
        }

        /// <summary>
        /// Makes sure the folder exists and copies the resource only when no file of that name is
        /// there, so a file already stored is left untouched.
        /// </summary>
        private void CopyRingtone(string save_filepath)
        {
            using (IsolatedStorageFile isolatedServer = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isolatedServer.DirectoryExists(GlobalResources.PathRingtonesDownload))
                {
                    isolatedServer.CreateDirectory(GlobalResources.PathRingtonesDownload);
                }

                if (!isolatedServer.FileExists(GlobalResources.PathRingtonesDownload + save_filepath))
                {
                    SaveFile(System.IO.Path.Combine(GlobalResources.PathRingtonesDownload, save_filepath));
                }
            }
        }

        private void MusicSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stops any preview so that the tone playing never belongs to an earlier selection.
            if (media != null && media.CurrentState == System.Windows.Media.MediaElementState.Playing)
                media.Stop();

            RingtoneItem item = Music.SelectedItem as RingtoneItem;
            // When the selection is cleared, SelectedItem is not a RingtoneItem, and the fields
            // keep the last choice.
            if (item != null)
            {
                selectedTitle = item.Title;
                selectedFileName = item.FileName;
            }
        }

        private RingtoneItem BindItem(string filename)
        {
            RingtoneItem item = new RingtoneItem();
            item.FileName = filename;

            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isoStore.FileExists(filename))
                {
                    // "D" gives the long date pattern of the current culture.
                    item.CreationDate = isoStore.GetCreationTime(filename).ToString("D");

                    item.Title = System.IO.Path.GetFileNameWithoutExtension(filename);
                }
            }

            return item;
        }

        /// <summary>
        /// Builds a new collection on each call and replaces ItemsSource, grouped by extension:
        /// .wav first, then .mp3, then .wma. GetFileNames returns bare names, so each one gets the
        /// folder prefix back before BindItem checks it.
        /// </summary>
        private void BindData()
        {
            ObservableCollection<RingtoneItem> data = new ObservableCollection<RingtoneItem>();

            using (IsolatedStorageFile isolatedServer = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Creating the folder first means the three searches never run against a missing
                // directory.
                if (!isolatedServer.DirectoryExists(GlobalResources.PathRingtonesDownload))
                {
                    isolatedServer.CreateDirectory(GlobalResources.PathRingtonesDownload);
                }

                string[] wav = isolatedServer.GetFileNames(GlobalResources.PathRingtonesDownload + "*.wav");
                foreach (var s in wav)
                    data.Add(BindItem(GlobalResources.PathRingtonesDownload + s));

                string[] mp3 = isolatedServer.GetFileNames(GlobalResources.PathRingtonesDownload + "*.mp3");
                foreach (var s in mp3)
                    data.Add(BindItem(GlobalResources.PathRingtonesDownload + s));

                string[] wma = isolatedServer.GetFileNames(GlobalResources.PathRingtonesDownload + "*.wma");
                foreach (var s in wma)
                    data.Add(BindItem(System.IO.Path.Combine(GlobalResources.PathRingtonesDownload, s)));
            }

            Music.ItemsSource = data;
        }

        void RefreshButtonClick(object sender, EventArgs e)
        {
            BindData();
        }

        void PlayButtonClick(object sender, EventArgs e)
        {
            // A tap while a tone is playing only stops it, so the same button toggles between play
            // and stop.
            if (media.CurrentState == System.Windows.Media.MediaElementState.Playing)
            {
                media.Stop();
                return;
            }

            if (selectedFileName != null)
            {
                using (IsolatedStorageFile isolatedServer = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // If the file was deleted after the list was built, the tap does nothing.
                    if (!isolatedServer.FileExists(selectedFileName))
                        return;

                    // The stream is not closed here: the media element goes on reading it while
                    // the tone plays.
                    IsolatedStorageFileStream stream = isolatedServer.OpenFile(selectedFileName, FileMode.Open, FileAccess.Read);
                    // Starting playback fires MediaCurrentStateChanged, which turns this button
                    // into stop.
                    media.SetSource(stream);
                    media.Play();
                }
            }
        }

        void SetButtonClick(object sender, EventArgs e)
        {
            // Both the title and the path are needed, because the task gets a display name as well
            // as a source.
            if (selectedTitle != null)
            {
                if (selectedFileName != null)
                {
                    // Stops the preview before the system ringtone screen opens.
                    if (media.CurrentState == System.Windows.Media.MediaElementState.Playing)
                        media.Stop();

                    SaveRingtoneTask saveRingTask = new SaveRingtoneTask();
                    // The stored path, which starts with the Ringtones folder, is appended to the
                    // app's local folder URI.
                    saveRingTask.Source = new Uri("ms-appdata:///Local/" + selectedFileName);
                    saveRingTask.DisplayName = selectedTitle;
                    saveRingTask.IsShareable = true;

                    // Opens the system save-ringtone screen; this page does not handle its result.
                    saveRingTask.Show();
                }
            }
        }
    }
}
