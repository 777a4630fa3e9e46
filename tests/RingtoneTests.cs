using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using WP7Booster.Model;
using WP7Booster.View;
using Xunit;

namespace WP7Booster.Tests
{
    public class RingtoneTests
    {
        private readonly Ringtone page;
        private readonly ListBox music;

        public RingtoneTests()
        {
            Phone.ClearStore();
            page = Phone.Open<Ringtone>("/View/Ringtone.xaml");
            music = (ListBox)page.FindName("Music");
        }

        [Fact]
        public void SampleAndTheOtherTonesAreListed()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.CreateFile("Ringtones/Bell.mp3").Dispose();
                store.CreateFile("Ringtones/Chime.wma").Dispose();
                store.CreateFile("Ringtones/notes.txt").Dispose();
            }
            // Button 0 reloads the list, so the files created above are picked up.
            Press(0);

            RingtoneItem[] tones = music.ItemsSource.Cast<RingtoneItem>().ToArray();
            // The built-in Sample comes first. The .mp3 and .wma files follow by name without
            // extension, and notes.txt is left out.
            Assert.Equal(new[] { "Sample", "Bell", "Chime" }, tones.Select(tone => tone.Title));
            Assert.All(tones, tone => Assert.NotNull(tone.CreationDate));
        }

        [Fact]
        public void SelectedToneIsPlayedStoppedAndHandedToTheSaveRingtoneTask()
        {
            // Saving with nothing selected launches no task, so nothing is printed.
            Assert.Equal(string.Empty, Phone.Output(() => Press(2)));
            Press(0);
            music.SelectedIndex = 0;

            Press(1);
            // Playback starts only once the UI queue runs. The button shows Stop after that, and a
            // second press restores Play.
            Phone.RunUi(0);
            Assert.Equal(GlobalResources.ButtonStop, Button(1).Text);
            Press(1);
            Assert.Equal(GlobalResources.ButtonPlay, Button(1).Text);

            string task = Phone.Output(() => Press(2));
            // The task gets the title and the path of the sample, and that file must exist.
            Assert.Contains("\"Sample\" from Ringtones/Sample.wav", task);
            Assert.DoesNotContain("no such file", task);
        }

        private ApplicationBarIconButton Button(int index)
        {
            return (ApplicationBarIconButton)page.ApplicationBar.Buttons[index];
        }

        private void Press(int index)
        {
            Button(index).PerformClick();
        }
    }
}
