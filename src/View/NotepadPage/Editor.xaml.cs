/*
 * Edits one note kept in isolated storage as a small binary record. OnNavigatedTo turns the query
 * value "pid" into a path under the notepad folder, and ReadRecText fills the two text boxes from
 * that file. SaveRec writes both boxes back in the same layout, and it makes up a time-based name
 * when no existing file is known. Save and Cancel on the app bar both navigate back, and
 * _cancelled decides whether OnNavigatedFrom saves once more on the way out.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;

using Microsoft.Phone;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

using System.IO.IsolatedStorage;
using System.IO;

namespace WP7Booster.View.NotepadPage
{
    /// <summary>
    /// Note editor page; opens a stored note named by the "pid" query value and writes it back on
    /// save or on leaving the page, except through cancel.
    /// </summary>
    public class Editor : PhoneApplicationPage
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.StackPanel TitlePanel;
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        internal System.Windows.Controls.TextBlock PageTitle;
        internal System.Windows.Controls.Grid ContentPanel;
        internal System.Windows.Controls.TextBlock TitleLabel;
        internal System.Windows.Controls.TextBox TextTitle;
        internal System.Windows.Controls.TextBox TextContent;

        private Boolean _contentLoaded;
        /// <summary>
        /// Full storage path of the note being edited; null until a pid arrives or the first save
        /// picks a name, after which later saves overwrite that same file.
        /// </summary>
        private string _curFilename;
        /// <summary>
        /// Title actually written by the last save: the title box text, or a prefix of the content
        /// when that box is blank.
        /// </summary>
        private string _firstLine;
        private bool _cancelled;

        /// <summary>
        /// Loads the page XAML and binds the named elements to the fields above; the _contentLoaded
        /// guard turns any repeated call into a no-op.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri(@"/WP7Booster;component/View/NotepadPage/Editor.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(base.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(base.FindName("TitlePanel")));
            this.ApplicationTitle = ((System.Windows.Controls.TextBlock)(base.FindName("ApplicationTitle")));
            this.PageTitle = ((System.Windows.Controls.TextBlock)(base.FindName("PageTitle")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(base.FindName("ContentPanel")));
            this.TitleLabel = ((System.Windows.Controls.TextBlock)(base.FindName("TitleLabel")));
            this.TextTitle = ((System.Windows.Controls.TextBox)(base.FindName("TextTitle")));
            this.TextContent = ((System.Windows.Controls.TextBox)(base.FindName("TextContent")));
        }

        public Editor()
        {
            InitializeComponent();

            BuildAppBar();
        }

        /// <summary>
        /// Builds an opaque app bar with Save first and Cancel second, taking the labels from
        /// GlobalResources and the icons from the app's Images folder.
        /// </summary>
        private void BuildAppBar()
        {
            ApplicationBar = new ApplicationBar();
            ApplicationBar.BackgroundColor = Color.FromArgb(255, 0xA2, 0xC1, 0x39);
            ApplicationBar.Opacity = 1.0;
            ApplicationBarIconButton appBarSaveButton = new ApplicationBarIconButton(new Uri(@"/Images/appbar.save.rest.png", UriKind.Relative));
            appBarSaveButton.Text = GlobalResources.ButtonSave;
            appBarSaveButton.Click += appBarSaveButton_Click;
            ApplicationBar.Buttons.Add(appBarSaveButton);
            ApplicationBarIconButton appBarCancelButton = new ApplicationBarIconButton(new Uri(@"/Images/appbar.cancel.rest.png", UriKind.Relative));
            appBarCancelButton.Text = GlobalResources.ButtonCancel;
            appBarCancelButton.Click += appBarCancelButton_Click;
            ApplicationBar.Buttons.Add(appBarCancelButton);
        }

        // 瀏覽頁
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            String fileName = null;
            if (this.NavigationContext.QueryString != null)
            {
                this.NavigationContext.QueryString.TryGetValue("pid", out fileName);
                // Without a pid, _curFilename stays null, so the first save creates a new note
                // name.
                if (fileName != null)
                {
                    // A pid of "NoteA" maps to NotepadPath + "/NoteA", and saving later reuses the
                    // same path.
                    _curFilename = String.Concat(ViewModel.AdvancedServer.NotepadPath + "/", fileName);
                    ReadRecText(_curFilename);
                }
            }
            base.OnNavigatedTo(e);
        }

        // 離開頁
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Leaving the page saves too, unless Cancel was pressed. So Save followed by GoBack
            // writes the note twice; both writes go to the same file because the first sets
            // _curFilename.
            if (!_cancelled)
                SaveRec();
            base.OnNavigatedFrom(e);
        }

        void appBarSaveButton_Click(object sender, EventArgs e)
        {
            SaveRec();
            NavigationService.GoBack();
        }

        void appBarCancelButton_Click(object sender, EventArgs e)
        {
            // Leaving through Cancel discards the edits: OnNavigatedFrom does not save them.
            _cancelled = true;
            NavigationService.GoBack();
        }

        private void SaveRec()
        {
            _firstLine = TextTitle.Text;
            // Nothing is written when both boxes are empty or whitespace-only, and an existing
            // file is left as it was.
            if (TextContent.Text.Trim().Length == 0 && _firstLine.Trim().Length == 0)
                return;

            // A blank title is replaced by the start of the content: an 11-character body becomes
            // the whole title, and a 30-character body gives characters 0 to 19.
            if (_firstLine.Trim().Length == 0)
            {
                int contentLength = TextContent.Text.Length;
                if (contentLength < 20)
                {
                    _firstLine = TextContent.Text.Substring(0, contentLength);
                }
                else
                {
                    _firstLine = TextContent.Text.Substring(0, 20);
                }
            }

            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isf.DirectoryExists(ViewModel.AdvancedServer.NotepadPath))
                {
                    isf.CreateDirectory(ViewModel.AdvancedServer.NotepadPath);
                }
                // A known path whose file no longer exists is also replaced by "Note" plus the
                // local time to the second, in yyyyMMddHHmmss form.
                if (_curFilename == null || !isf.FileExists(_curFilename))
                {
                    DateTime createTime = DateTime.Now;
                    _curFilename = String.Concat(ViewModel.AdvancedServer.NotepadPath + "/", String.Concat("Note", createTime.ToString("yyyyMMddHHmmss")));
                }

                // CreateFile truncates an existing note, so the record is rewritten whole.
                using (IsolatedStorageFileStream fileStream = isf.CreateFile(_curFilename))
                {
                    DateTime saveTime = DateTime.UtcNow;
                    // The save time is stored as UTC ticks, and ReadRecText skips these 8 bytes.
                    long dateTicks = saveTime.Ticks;
                    byte[] titleData = Encoding.UTF8.GetBytes(_firstLine);
                    int titleDataCount = titleData.Length;
                    byte[] contentData = Encoding.UTF8.GetBytes(TextContent.Text);
                    int contentDataCount = contentData.Length;

                    // Record layout: 8-byte ticks, 4-byte title byte count, title UTF-8 bytes,
                    // 4-byte content byte count, content bytes. For example, title "Hi" with
                    // content "abc" gives 8+4+2+4+3 = 21 bytes; the counts are bytes, not
                    // characters.
                    fileStream.Write(BitConverter.GetBytes(dateTicks), 0, 8);
                    fileStream.Write(BitConverter.GetBytes(titleDataCount), 0, 4);
                    fileStream.Write(titleData, 0, titleDataCount);
                    fileStream.Write(BitConverter.GetBytes(contentDataCount), 0, 4);
                    fileStream.Write(contentData, 0, contentDataCount);
                }
            }
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream and decodes them as JPEG with PictureDecoder.
        /// </summary>
        internal static System.Windows.Media.Imaging.WriteableBitmap DecodePicture(byte[] bytes, int code, int key)
        {
            return PictureDecoder.DecodeJpeg(new MemoryStream(bytes));
        }

        private void ReadRecText(String fileName)
        {
            // Reads the fields in the order SaveRec wrote them and fills both boxes; a missing
            // file leaves the boxes unchanged.
            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isf.FileExists(fileName) == false)
                    return;
                using (IsolatedStorageFileStream fileStream = new IsolatedStorageFileStream(fileName, System.IO.FileMode.Open, isf))
                {
                    byte[] dateData = new byte[8];
                    fileStream.Read(dateData, 0, 8);

                    byte[] titleDataLength = new byte[4];
                    fileStream.Read(titleDataLength, 0, 4);
                    int titleDataCount = BitConverter.ToInt32(titleDataLength, 0);
                    byte[] titleData = new byte[titleDataCount];
                    fileStream.Read(titleData, 0, titleDataCount);
                    TextTitle.Text = Encoding.UTF8.GetString(titleData, 0, titleDataCount);

                    // The 4-byte buffer is reused for the content length, which comes right after
                    // the title bytes.
                    fileStream.Read(titleDataLength, 0, 4);
                    int contentDataCount = BitConverter.ToInt32(titleDataLength, 0);
                    byte[] contentData = new byte[contentDataCount];
                    fileStream.Read(contentData, 0, contentDataCount);
                    TextContent.Text = Encoding.UTF8.GetString(contentData, 0, contentDataCount);
                }
            }
        }
    }
}
