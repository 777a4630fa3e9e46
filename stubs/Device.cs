// Stand-in for the phone's device parts: the camera and its lamp (Microsoft.Phone.VideoCamera,
// CameraVisualizer), the picture decoder, device and network figures (this machine's), sensors
// (none here), pinned handles and the COM bridge, and the microphone (Microsoft.Xna.Framework.Audio),
// which plays a 16-bit mono WAV file named by PHONE_MICROPHONE, silence without it.
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Microsoft.Phone
{
    public class Camera
    {
    }

    /// <summary>The camera whose lamp the app uses: lit while LampEnabled and recording.</summary>
    public class VideoCamera : Camera
    {
        private bool lampEnabled;
        private bool recording;

        public event EventHandler Initialized;

        public bool LampEnabled
        {
            get { return lampEnabled; }
            set { Switch(value, recording); }
        }

        public bool IsRecording
        {
            get { return recording; }
        }

        public void StartRecording()
        {
            Switch(lampEnabled, true);
        }

        public void StopRecording()
        {
            Switch(lampEnabled, false);
        }

        internal void RaiseInitialized()
        {
            if (Initialized != null)
            {
                Initialized(this, EventArgs.Empty);
            }
        }

        private void Switch(bool enabled, bool record)
        {
            bool wasLit = lampEnabled && recording;
            lampEnabled = enabled;
            recording = record;
            if (wasLit != (enabled && record))
            {
                Console.WriteLine("VideoCamera: lamp {0}", enabled && record ? "on" : "off");
            }
        }
    }

    public class CameraVisualizer : FrameworkElement
    {
        public void SetSource(Camera camera)
        {
            VideoCamera video = camera as VideoCamera;
            if (video != null)
            {
                // The camera starts up in the background and reports when it is ready.
                Deployment.Current.Dispatcher.BeginInvoke(video.RaiseInitialized);
            }
        }
    }

    /// <summary>Reads a JPEG's or PNG's size from its header; anything else is refused.</summary>
    public static class PictureDecoder
    {
        /// <summary>
        /// Only the size is read and the pixels are left unset, while the phone's decoder fills
        /// them in.
        /// </summary>
        public static WriteableBitmap DecodeJpeg(Stream source)
        {
            BinaryReader reader = new BinaryReader(source);
            byte[] head = reader.ReadBytes(24);
            if (head.Length == 24 && head[0] == 0x89 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
            {
                return new WriteableBitmap(BigEndian(head, 16, 4), BigEndian(head, 20, 4));
            }
            if (head.Length < 4 || head[0] != 0xFF || head[1] != 0xD8)
            {
                throw new ArgumentException("Not a JPEG or PNG picture.");
            }
            source.Position = 2;
            while (true)
            {
                byte[] marker = reader.ReadBytes(4);
                if (marker.Length < 4 || marker[0] != 0xFF)
                {
                    throw new ArgumentException("The JPEG has no frame header.");
                }
                if (marker[1] >= 0xC0 && marker[1] <= 0xC3)
                {
                    byte[] frame = reader.ReadBytes(5);
                    return new WriteableBitmap(BigEndian(frame, 3, 2), BigEndian(frame, 1, 2));
                }
                source.Position += BigEndian(marker, 2, 2) - 2;
            }
        }

        private static int BigEndian(byte[] bytes, int offset, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | bytes[offset + i];
            }
            return value;
        }
    }
}

namespace Microsoft.Phone.Info
{
    public static class DeviceExtendedProperties
    {
        public static bool TryGetValue(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "DeviceName":
                    propertyValue = Environment.MachineName;
                    return true;
                case "DeviceFirmwareVersion":
                case "DeviceHardwareVersion":
                    propertyValue = Environment.OSVersion.VersionString;
                    return true;
                case "DeviceTotalMemory":
                    propertyValue = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
                    return true;
                // Other names the phone knows, such as DeviceManufacturer or DeviceUniqueId, give
                // false here.
                default:
                    propertyValue = null;
                    return false;
            }
        }
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public static class DeviceNetworkInformation
    {
        /// <summary>This machine has no cellular network.</summary>
        public static string CellularMobileOperator
        {
            get { return string.Empty; }
        }
    }
}

namespace Microsoft.Phone.InteropServices
{
    public struct GCHandle
    {
        private System.Runtime.InteropServices.GCHandle handle;

        public static GCHandle Alloc(object value, System.Runtime.InteropServices.GCHandleType type)
        {
            return new GCHandle { handle = System.Runtime.InteropServices.GCHandle.Alloc(value, type) };
        }

        public IntPtr AddrOfPinnedObject()
        {
            return handle.AddrOfPinnedObject();
        }

        public void Free()
        {
            handle.Free();
        }
    }

    /// <summary>The native server is built in (WP7Booster.CSocketServer): nothing to register.</summary>
    public static class ComBridge
    {
        public static void RegisterComDll(string componentName, Guid clsid)
        {
        }
    }
}

namespace Microsoft.Devices
{
    public enum CameraType
    {
        Primary,
        FrontFacing
    }

    public class PhotoCamera
    {
        /// <summary>The stand-in has one camera, the primary one with its lamp.</summary>
        public static bool IsCameraTypeSupported(CameraType type)
        {
            return type == CameraType.Primary;
        }
    }
}

namespace Microsoft.Devices.Sensors
{
    public class Accelerometer
    {
        public static bool IsSupported
        {
            get { return false; }
        }
    }

    public class Compass
    {
        public static bool IsSupported
        {
            get { return false; }
        }
    }

    public class Gyroscope
    {
        public static bool IsSupported
        {
            get { return false; }
        }
    }

    public class Motion
    {
        public static bool IsSupported
        {
            get { return false; }
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    /// <summary>
    /// 16 kHz, 16-bit mono. While started, BufferReady is raised once each BufferDuration, and
    /// GetData hands out the next samples of the WAV file that PHONE_MICROPHONE names.
    /// </summary>
    public sealed class Microphone
    {
        private static readonly Microphone defaultMicrophone = new Microphone();
        private Stream source;
        private string sourcePath;
        private Thread thread;
        private bool started;

        private Microphone()
        {
            BufferDuration = TimeSpan.FromSeconds(1);
        }

        public static Microphone Default
        {
            get { return defaultMicrophone; }
        }

        public int SampleRate
        {
            get { return 16000; }
        }

        /// <summary>
        /// Any value is taken here, while XNA throws outside 100 to 1000 ms or off a 10 ms step.
        /// </summary>
        public TimeSpan BufferDuration { get; set; }

        public event EventHandler<EventArgs> BufferReady;

        public int GetSampleSizeInBytes(TimeSpan duration)
        {
            return (int)(duration.TotalMilliseconds * SampleRate / 1000) * 2;
        }

        public void Start()
        {
            string path = Environment.GetEnvironmentVariable("PHONE_MICROPHONE");
            if (path != sourcePath)
            {
                sourcePath = path;
                source = path == null ? null : OpenData(path);
            }
            lock (this)
            {
                started = true;
                if (thread == null)
                {
                    thread = new Thread(Listen) { IsBackground = true };
                    thread.Start();
                }
            }
        }

        public void Stop()
        {
            started = false;
        }

        public int GetData(byte[] buffer)
        {
            int read = 0;
            while (source != null && read < buffer.Length)
            {
                int count = source.Read(buffer, read, buffer.Length - read);
                if (count == 0)
                {
                    break;
                }
                read += count;
            }
            // A full buffer is always reported, padded with silence, while the phone returns only
            // what it recorded.
            Array.Clear(buffer, read, buffer.Length - read);
            return buffer.Length;
        }

        private void Listen()
        {
            while (true)
            {
                Thread.Sleep(BufferDuration);
                lock (this)
                {
                    if (!started)
                    {
                        thread = null;
                        return;
                    }
                }
                // Raised on this background thread, while XNA raises it from
                // FrameworkDispatcher.Update.
                if (BufferReady != null)
                {
                    BufferReady(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>The WAV file, positioned at the start of its samples.</summary>
        private static Stream OpenData(string path)
        {
            FileStream file = File.OpenRead(path);
            BinaryReader reader = new BinaryReader(file);
            file.Position = 12;
            while (file.Position < file.Length)
            {
                string chunk = new string(reader.ReadChars(4));
                int length = reader.ReadInt32();
                if (chunk == "data")
                {
                    return file;
                }
                file.Position += length;
            }
            return null;
        }
    }
}
