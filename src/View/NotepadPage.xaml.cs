/*
 * Lists the notes kept as files in isolated storage and lets the user create, edit or delete them
 * from an application bar. Each time the page is shown, InitData rebuilds the list by reading the
 * header and title of every file through LoadNotepad. Selecting a list item stores that note's
 * file name and title in m_FileName and m_FileTitle. Edit and Delete act only on those two fields,
 * and New opens the editor without them.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

using WP7Booster.Model;
using WP7Booster.ViewModel;

namespace WP7Booster.View
{
    public class Notepad : PhoneApplicationPage
    {
        // Constructor
        public Notepad()
        {
            InitializeComponent();

            SetApplicationBar();

            // Both fields start as null, so Edit and Delete do nothing until an item has been
            // selected.
            m_FileName = null;
            m_FileTitle = null;
        }

        /// <summary>
        /// Creates a fully opaque bar with three buttons, in the order New, Edit, Delete, each
        /// wired to its click handler.
        /// </summary>
        private void SetApplicationBar()
        {
            this.ApplicationBar = new ApplicationBar();
            this.ApplicationBar.Opacity = 1;
            this.ApplicationBar.BackgroundColor = System.Windows.Media.Color.FromArgb(0xFF, 0xA2, 0xC1, 0x39);

            ApplicationBarIconButton buttonNew = new ApplicationBarIconButton(new Uri("/Images/appbar.favs.addto.rest.png", UriKind.Relative));
            buttonNew.Text = GlobalResources.ButtonNew;
            buttonNew.Click += new EventHandler(NewButton_Click);
            this.ApplicationBar.Buttons.Add(buttonNew);

            ApplicationBarIconButton buttonEdit = new ApplicationBarIconButton(new Uri("/Images/appbar.edit.rest.png", UriKind.Relative));
            buttonEdit.Text = GlobalResources.ButtonEdit;
            buttonEdit.Click += new EventHandler(EditButton_Click);
            this.ApplicationBar.Buttons.Add(buttonEdit);

            ApplicationBarIconButton buttonDelete = new ApplicationBarIconButton(new Uri("/Images/appbar.cancel.rest.png", UriKind.Relative));
            buttonDelete.Text = GlobalResources.ButtonCancel;
            buttonDelete.Click += new EventHandler(DeleteButton_Click);
            this.ApplicationBar.Buttons.Add(buttonDelete);
        }

        /// <summary>
        /// The list is reloaded on every navigation to the page, so notes saved in the editor show
        /// up when the user comes back.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            InitData();

            base.OnNavigatedTo(e);
        }

        void NewButton_Click(object sender, System.EventArgs e)
        {
            // Opens the editor with pid=0 and FileTitle=0 in the query string rather than a stored
            // file name.
            NavigationService.Navigate(new Uri("/View/NotepadPage/Editor.xaml?pid=0&FileTitle=0", UriKind.Relative));
        }

        void EditButton_Click(object sender, System.EventArgs e)
        {
            if (m_FileTitle != null && m_FileName != null)
                NavigationService.Navigate(new Uri("/View/NotepadPage/Editor.xaml?pid=" + m_FileName, UriKind.Relative));
        }

        void DeleteButton_Click(object sender, System.EventArgs e)
        {
            if (m_FileTitle != null && m_FileName != null)
            {
                // The OK/Cancel dialog shows the selected title, and a file is removed only when
                // the user picks OK.
                MessageBoxResult result = MessageBox.Show(string.Format(GlobalResources.MsgDelNotepad, m_FileTitle), GlobalResources.MsgWarning, MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.OK)
                {
                    using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        if (file.FileExists(AdvancedServer.NotepadPath + "/" + m_FileName))
                        {
                            file.DeleteFile(Path.Combine(AdvancedServer.NotepadPath + "/", m_FileName));

                            // The list is rebuilt from storage only when a file was actually
                            // deleted.
                            InitData();
                        }
                    }
                }
            }
        }

        public const string _notepadPath = "Notepad";

        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.StackPanel TitlePanel;
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        internal System.Windows.Controls.TextBlock PageTitle;
        internal System.Windows.Controls.Grid ContentPanel;
        internal System.Windows.Controls.ListBox ListViewNotepad;

        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/WP7Booster;component/View/NotepadPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            ApplicationTitle = ((System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            PageTitle = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            ListViewNotepad = ((System.Windows.Controls.ListBox)(this.FindName("ListViewNotepad")));
        }

        /// <summary>
        /// Each call creates a new collection and replaces ItemsSource, so the list shows exactly
        /// the files present at that moment.
        /// </summary>
        void InitData()
        {
            ObservableCollection<NotepadItem> notepadItemCollection = new ObservableCollection<NotepadItem>();

            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!file.DirectoryExists(_notepadPath))
                    file.CreateDirectory(AdvancedServer.NotepadPath + "/");

                // Only file names come back, so Path.GetFileName strips any folder part before
                // LoadNotepad opens the file.
                string[] profileFileNames = file.GetFileNames(_notepadPath + "/*");

                foreach (string profileFileName in profileFileNames)
                    notepadItemCollection.Add(LoadNotepad(Path.GetFileName(profileFileName)));
            }

            ListViewNotepad.ItemsSource = notepadItemCollection;
        }

        /// <summary>
        /// Reads the start of a note file: 8 bytes of DateTime ticks, then a 4-byte Int32 length,
        /// then that many UTF-8 bytes of title. For a 5-byte title, this reads the first 8 + 4 + 5
        /// = 17 bytes.
        /// </summary>
        NotepadItem LoadNotepad(string fileName)
        {
            NotepadItem notepadItem = new NotepadItem();

            notepadItem.FileName = fileName;

            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (IsolatedStorageFileStream isfs = new IsolatedStorageFileStream(AdvancedServer.NotepadPath + "/" + fileName, System.IO.FileMode.Open, file))
                {
                    byte[] bytesDateTimeUTC = new byte[8];
                    isfs.Read(bytesDateTimeUTC, 0, 8);

                    // new DateTime(ticks) has an Unspecified kind, and ToLocalTime treats that
                    // kind as UTC, so the stored ticks are read as a UTC time.
                    DateTime dateTime = new DateTime(BitConverter.ToInt64(bytesDateTimeUTC, 0));

                    notepadItem.DateTime = Recorder.ConvertDateTimeToString(dateTime.ToLocalTime());

                    byte[] bytesLength = new byte[4];
                    isfs.Read(bytesLength, 0, 4);
                    int length = BitConverter.ToInt32(bytesLength, 0);

                    byte[] bytes = new byte[length];
                    isfs.Read(bytes, 0, length);

                    // The length prefix counts bytes, not characters, so a multi-byte UTF-8 title
                    // has fewer characters than length.
                    notepadItem.Title = System.Text.Encoding.UTF8.GetString(bytes, 0, length);
                }
            }

            return notepadItem;
        }

        void ListViewNotepad_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a non-null NotepadItem selection updates the stored file name and title.
            NotepadItem notepadItem = ListViewNotepad.SelectedItem as NotepadItem;

            if (notepadItem != null)
            {
                m_FileTitle = notepadItem.Title;
                m_FileName = notepadItem.FileName;
            }
        }

        string m_FileName;
        string m_FileTitle;
    }
}
