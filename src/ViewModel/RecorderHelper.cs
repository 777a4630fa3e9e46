using System;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System.IO.IsolatedStorage;
using System.ComponentModel;
using Microsoft.Phone;
using Microsoft.Phone.InteropServices;
using System.Windows.Controls;
using System.Windows.Interop;


namespace WP7Booster.ViewModel
{
    /// <summary>
    /// Records microphone audio into a WAV file under the Recorder folder of isolated storage and
    /// raises IsRecording changes so the UI can follow the start and stop.
    /// </summary>
    public class RecorderHelper : INotifyPropertyChanged
    {
        public const string _RecorderPath = "Recorder";
        Microphone _Microphone;
        MemoryStream _Stream;
        byte[] _Buffer;
        bool _StopRequested;
        int _SampleRate;

        bool _IsRecording;
        public bool IsRecording
        {
            get { return _IsRecording; }
            set
            {
                if (_IsRecording == value) return;
                _IsRecording = value;
                RaisePropertyChanged("IsRecording");
            }
        }

        public void StartRecording()
        {
            if (_Microphone == null)
            {
                _Microphone = Microphone.Default;
                _Microphone.BufferReady += new EventHandler<EventArgs>(_Microphone_BufferReady);
                // The buffer holds exactly one BufferReady period of samples, so each event drains
                // the whole microphone buffer in one GetData call.
                _Buffer = new byte[_Microphone.GetSampleSizeInBytes(_Microphone.BufferDuration)];
                _SampleRate = _Microphone.SampleRate;
            }

            // Clears a stop left over from the previous recording, otherwise the first buffer
            // would end the new one.
            _StopRequested = false;
            // A fresh stream per recording keeps earlier audio out of the next file; the 1 MB is
            // only the starting capacity and grows as needed.
            _Stream = new MemoryStream(1024 * 1024);
            IsRecording = true;
            _Microphone.Start();
        }

        void _Microphone_BufferReady(object sender, EventArgs e)
        {
            _Microphone.GetData(_Buffer);
            _Stream.Write(_Buffer, 0, _Buffer.Length);

            // Stopping waits for the next buffer, so the file ends on the last full buffer after
            // RequestStopRecording rather than mid-buffer.
            if (_StopRequested)
            {
                _Microphone.Stop();
                using (var storageFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (!storageFile.DirectoryExists(RecorderHelper._RecorderPath))
                        storageFile.CreateDirectory(RecorderHelper._RecorderPath);
                    // The name has one-second resolution, so two recordings stopped within the
                    // same second get the same path.
                    using (var stream = storageFile.CreateFile(RecorderHelper._RecorderPath + "/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".wav"))
                    {
                        // The header is written first and needs the PCM byte count up front, which
                        // is why audio is collected in memory until stop.
                        PcmToWave.GenerateHeader(stream, (int)_Stream.Length, 1, _SampleRate); 
                        // GetBuffer returns the whole backing array, which is larger than the data
                        // written, so the write below is limited to _Stream.Length.
                        byte[] b = _Stream.GetBuffer();
                        stream.Write(b, 0, (int)_Stream.Length);
                        stream.Flush();
                    }
                }
                IsRecording = false;
            }
        }

        public void RequestStopRecording()
        {
            // Only sets a flag; the file is written and IsRecording cleared from the next
            // BufferReady handler.
            _StopRequested = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal static UIElement GetRootVisual(Application app, int code, int key)
        {
            return app.RootVisual;
        }

        internal static void SetRootVisual(Application app, UIElement visual, int code, int key)
        {
            app.RootVisual = visual;
        }

        /// <summary>
        /// True while the camera's lamp is lit.
        /// </summary>
        internal static bool isOpenFlash(VideoCamera camera, int code, int key)
        {
            return camera.LampEnabled && camera.IsRecording;
        }

        internal static string GetDisplayName(System.Globalization.CultureInfo culture, int code, int key)
        {
            return culture.DisplayName;
        }

        internal static GCHandle AllocHandle(object value, System.Runtime.InteropServices.GCHandleType type, int code, int key)
        {
            return GCHandle.Alloc(value, type);
        }

        void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
