using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.Audio;
using WP7Booster.ViewModel;
using Xunit;

namespace WP7Booster.Tests
{
    public class RecorderTests
    {
        [Fact]
        public void RecordingComesBackSampleForSampleAfterTheHeader()
        {
            // 32000 16-bit samples at 16000 Hz mono make two seconds. Each value i × 7 is cut to a
            // short, so every sample can be matched in the saved file.
            byte[] samples = Enumerable.Range(0, 32000).SelectMany(i => BitConverter.GetBytes((short)(i * 7))).ToArray();
            string source = Path.GetTempFileName();
            using (FileStream wave = File.Create(source))
            {
                PcmToWave.GenerateHeader(wave, samples.Length, 1, 16000);
                wave.Write(samples, 0, samples.Length);
            }
            // The microphone reads from this wave file.
            Environment.SetEnvironmentVariable("PHONE_MICROPHONE", source);
            // A 100 ms buffer at 16000 Hz × 2 bytes holds 3200 bytes, so a length above 3200 means
            // more than one buffer was saved.
            Microphone.Default.BufferDuration = TimeSpan.FromMilliseconds(100);
            Phone.ClearStore();
            RecorderHelper recorder = App.ViewModel;
            List<string> changes = new List<string>();
            recorder.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            recorder.StartRecording();
            Assert.True(recorder.IsRecording);
            // IsRecording is raised synchronously and exactly once on start.
            Assert.Equal(new[] { "IsRecording" }, changes);
            Phone.RunUi(300);
            recorder.RequestStopRecording();
            // A stop is only requested, so this waits up to 50 × 100 ms for it to finish.
            for (int i = 0; i < 50 && recorder.IsRecording; i++)
            {
                Phone.RunUi(100);
            }
            Assert.False(recorder.IsRecording);

            byte[] file;
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string name = Assert.Single(store.GetFileNames("Recorder/*.wav"));
                Assert.Matches(@"^\d{14}\.wav$", name);
                using (Stream stream = store.OpenFile("Recorder/" + name, FileMode.Open))
                using (MemoryStream copy = new MemoryStream())
                {
                    stream.CopyTo(copy);
                    file = copy.ToArray();
                }
            }
            int length = file.Length - 44;
            Assert.Equal("RIFF", Encoding.ASCII.GetString(file, 0, 4));
            Assert.Equal(length, BitConverter.ToInt32(file, 40));
            Assert.True(length > 3200);
            // The data after the 44-byte header must be the source samples from the first one on,
            // unchanged.
            Assert.Equal(samples.Take(length), file.Skip(44));
            Environment.SetEnvironmentVariable("PHONE_MICROPHONE", null);
        }
    }
}
