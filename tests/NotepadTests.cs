using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using WP7Booster.Model;
using WP7Booster.View;
using WP7Booster.View.NotepadPage;
using Xunit;

namespace WP7Booster.Tests
{
    public class NotepadTests
    {
        private readonly Notepad list;

        public NotepadTests()
        {
            // The store is emptied before the list page opens, so it loads no notes left by
            // another test.
            Phone.ClearStore();
            list = Phone.Open<Notepad>("/View/NotepadPage.xaml");
        }

        [Fact]
        public void SavedNoteIsListedWithItsTitleAndLocalSaveTime()
        {
            string zone = Environment.GetEnvironmentVariable("TZ");
            // This zone's offset is not a whole number of hours, so a save time shown in UTC or
            // rounded to the hour would not match. TimeZoneInfo caches the local zone, so the
            // cache is cleared here and again after restoring TZ.
            Environment.SetEnvironmentVariable("TZ", "Asia/Kathmandu");
            TimeZoneInfo.ClearCachedData();
            try
            {
                Save("Groceries", "Eggs and milk");

                NotepadItem note = Assert.Single(Notes());
                Assert.Equal("Groceries", note.Title);
                // Either the current or the previous minute is accepted, since the save may cross
                // a minute boundary.
                Assert.Contains(note.DateTime, new[] { DateTime.Now, DateTime.Now.AddMinutes(-1) }.Select(Recorder.ConvertDateTimeToString));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void UntitledNoteTakesItsFirstCharactersAndABlankOneIsNotSaved()
        {
            // A title and text of only whitespace save nothing.
            Save(" ", "  ");
            Assert.Empty(Notes());

            // With no title, the first 20 characters of the text become the title.
            Save(string.Empty, "Buy milk and bread for the weekend trip");
            Assert.Equal("Buy milk and bread f", Assert.Single(Notes()).Title);
        }

        [Fact]
        public void DeleteAsksAndRemovesTheNoteOnlyOnOk()
        {
            Save("Groceries", "Eggs");
            ((ListBox)list.FindName("ListViewNotepad")).SelectedIndex = 0;

            MessageBox.Answer = (text, caption, button) => MessageBoxResult.Cancel;
            // Button 2 deletes. Cancel keeps the note, while OK removes it from the list and its
            // file from Notepad.
            Press(list, 2);
            Assert.Single(Notes());

            MessageBox.Answer = (text, caption, button) => MessageBoxResult.OK;
            Press(list, 2);
            Assert.Empty(Notes());
            Assert.Empty(IsolatedStorageFile.GetUserStoreForApplication().GetFileNames("Notepad/*"));
        }

        [Fact]
        public void CancelDiscardsTheEdits()
        {
            // Button 1 leaves the editor without saving.
            Save("Groceries", "Eggs", 1);
            Assert.Empty(Notes());
        }

        [Fact]
        public void EditorOpenedWithoutANoteNameSavesANewOne()
        {
            // Opened without a note name, the editor treats the text as a new note.
            Editor editor = Phone.Open<Editor>("/View/NotepadPage/Editor.xaml");
            ((TextBox)editor.FindName("TextContent")).Text = "Eggs";
            Press(editor, 0);
            Assert.Single(Notes());
        }

        /// <summary>
        /// Button 0 on the list opens an empty editor, and button 0 in the editor saves. Each path
        /// must return to the same list page.
        /// </summary>
        private void Save(string title, string text, int button = 0)
        {
            Press(list, 0);
            Editor editor = Assert.IsType<Editor>(Phone.App.RootFrame.Content);
            ((TextBox)editor.FindName("TextTitle")).Text = title;
            ((TextBox)editor.FindName("TextContent")).Text = text;
            Press(editor, button);
            Assert.Same(list, Phone.App.RootFrame.Content);
        }

        private NotepadItem[] Notes()
        {
            return ((ListBox)list.FindName("ListViewNotepad")).ItemsSource.Cast<NotepadItem>().ToArray();
        }

        private static void Press(PhoneApplicationPage page, int button)
        {
            ((ApplicationBarIconButton)page.ApplicationBar.Buttons[button]).PerformClick();
        }
    }
}
