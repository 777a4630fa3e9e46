// Stand-in for the phone's own parts (Microsoft.Phone.Controls, Microsoft.Phone.Shell,
// Microsoft.Phone.Tasks, Microsoft.Xna.Framework.Game): pages, the frame, the browser control,
// the application bar, the tray, tiles, the application service and the launchers. Each launcher
// and Game.Exit prints one line saying what the phone would do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
        public Shell.IApplicationBar ApplicationBar { get; set; }

        public event EventHandler<CancelEventArgs> BackKeyPress;

        protected virtual void OnBackKeyPress(CancelEventArgs e)
        {
            if (BackKeyPress != null)
            {
                BackKeyPress(this, e);
            }
        }

        internal void PressBackKey(CancelEventArgs e)
        {
            OnBackKeyPress(e);
        }
    }

    public class PhoneApplicationFrame : Frame
    {
        /// <summary>
        /// For the host: the hardware Back key. False when the app has no page to go back to and
        /// closes.
        /// </summary>
        public bool PressBackKey()
        {
            CancelEventArgs e = new CancelEventArgs();
            PhoneApplicationPage page = Content as PhoneApplicationPage;
            if (page != null)
            {
                page.PressBackKey(e);
            }
            if (e.Cancel)
            {
                return true;
            }
            if (!CanGoBack)
            {
                return false;
            }
            GoBack();
            return true;
        }
    }

    /// <summary>The browser control: it renders nothing; Navigated follows on the UI thread.</summary>
    public class WebBrowser : Control
    {
        public Uri Source { get; private set; }

        public event EventHandler<NavigationEventArgs> Navigated;

        public void Navigate(Uri uri)
        {
            Source = uri;
            Dispatcher.BeginInvoke(() =>
            {
                if (Navigated != null)
                {
                    Navigated(this, new NavigationEventArgs(null, uri));
                }
            });
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public interface IApplicationBar
    {
        double Opacity { get; set; }
        Color BackgroundColor { get; set; }
        IList Buttons { get; }
    }

    public class ApplicationBar : IApplicationBar
    {
        public ApplicationBar()
        {
            Buttons = new List<object>();
        }

        public double Opacity { get; set; }

        public Color BackgroundColor { get; set; }

        public IList Buttons { get; private set; }
    }

    public class ApplicationBarIconButton
    {
        public ApplicationBarIconButton(Uri iconUri)
        {
            IconUri = iconUri;
        }

        public Uri IconUri { get; set; }

        public string Text { get; set; }

        public event EventHandler Click;

        /// <summary>For the host: a press on the button.</summary>
        public void PerformClick()
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }
    }

    public class ProgressIndicator : DependencyObject
    {
        public bool IsIndeterminate { get; set; }
        public bool IsVisible { get; set; }
        public string Text { get; set; }
    }

    /// <summary>The tray above the current page: shown or hidden, with its progress indicator.</summary>
    public static class SystemTray
    {
        private static readonly ConditionalWeakTable<DependencyObject, ProgressIndicator> indicators = new ConditionalWeakTable<DependencyObject, ProgressIndicator>();
        private static readonly ConditionalWeakTable<object, object> hidden = new ConditionalWeakTable<object, object>();

        public static bool IsVisible
        {
            get
            {
                object value;
                return !hidden.TryGetValue(CurrentPage(), out value);
            }
            set
            {
                hidden.Remove(CurrentPage());
                if (!value)
                {
                    hidden.Add(CurrentPage(), null);
                }
            }
        }

        public static void SetProgressIndicator(DependencyObject element, ProgressIndicator indicator)
        {
            indicators.AddOrUpdate(element, indicator);
        }

        public static ProgressIndicator GetProgressIndicator(DependencyObject element)
        {
            ProgressIndicator indicator;
            indicators.TryGetValue(element, out indicator);
            return indicator;
        }

        private static object CurrentPage()
        {
            return ((Frame)Application.Current.RootVisual).Content;
        }
    }

    public abstract class ShellTileData
    {
        public string Title { get; set; }
        public Uri BackgroundImage { get; set; }
    }

    public class StandardTileData : ShellTileData
    {
        public int? Count { get; set; }
        public string BackTitle { get; set; }
        public string BackContent { get; set; }
        public Uri BackBackgroundImage { get; set; }
    }

    /// <summary>The Start screen's tiles of this app, in memory; the app's own tile first.</summary>
    public class ShellTile
    {
        private static readonly List<ShellTile> tiles = new List<ShellTile> { new ShellTile { NavigationUri = new Uri("/", UriKind.Relative) } };

        public static IEnumerable<ShellTile> ActiveTiles
        {
            get { return tiles; }
        }

        public Uri NavigationUri { get; private set; }

        public static void Create(Uri navigationUri, ShellTileData initialData)
        {
            // A second tile with the same URI is added here, while the phone throws
            // InvalidOperationException.
            tiles.Add(new ShellTile { NavigationUri = navigationUri });
            Console.WriteLine("ShellTile: pinned \"{0}\" to Start, opening {1}", initialData.Title, navigationUri);
        }

        public void Delete()
        {
            // The app's own tile can be removed here, while the phone throws
            // InvalidOperationException.
            tiles.Remove(this);
            Console.WriteLine("ShellTile: unpinned {0}", NavigationUri);
        }
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        /// <summary>
        /// It can go back to Enabled here, while the phone throws once it has been Disabled.
        /// </summary>
        public IdleDetectionMode ApplicationIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        /// <summary>For the host: the app starts fresh.</summary>
        public void RaiseLaunching()
        {
            if (Launching != null)
            {
                Launching(this, new LaunchingEventArgs());
            }
        }

        /// <summary>For the host: the app closes; its settings are kept.</summary>
        public void RaiseClosing()
        {
            if (Closing != null)
            {
                Closing(this, new ClosingEventArgs());
            }
            IsolatedStorageSettings.ApplicationSettings.Save();
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public enum ConnectionSettingsType
    {
        WiFi,
        Bluetooth,
        Cellular,
        AirplaneMode
    }

    public class ConnectionSettingsTask
    {
        public ConnectionSettingsType ConnectionSettingsType { get; set; }

        public void Show()
        {
            Console.WriteLine("ConnectionSettingsTask: the phone's {0} settings open", ConnectionSettingsType);
        }
    }

    public class EmailComposeTask
    {
        public void Show()
        {
            Console.WriteLine("EmailComposeTask: a new e-mail opens");
        }
    }

    public class SmsComposeTask
    {
        public string To { get; set; }

        public void Show()
        {
            Console.WriteLine("SmsComposeTask: a new text message opens, to \"{0}\"", To);
        }
    }

    public class SaveRingtoneTask
    {
        private const string LocalFolder = "ms-appdata:///Local/";

        public Uri Source { get; set; }
        public string DisplayName { get; set; }
        public bool IsShareable { get; set; }

        /// <summary>The file that Source names in isolated storage (under ms-appdata:///Local/).</summary>
        public void Show()
        {
            string uri = Source.OriginalString;
            string path = uri.StartsWith(LocalFolder) ? uri.Substring(LocalFolder.Length) : uri;
            bool exists;
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                exists = store.FileExists(path);
            }
            Console.WriteLine("SaveRingtoneTask: save \"{0}\" from {1} as a ringtone{2}", DisplayName, path, exists ? string.Empty : " (no such file in isolated storage)");
        }
    }
}

namespace Microsoft.Xna.Framework
{
    public class Game
    {
        /// <summary>Set once the app has asked to close; the host then ends it.</summary>
        public static bool ExitRequested { get; set; }

        public void Exit()
        {
            ExitRequested = true;
            Console.WriteLine("Game.Exit: the app closes");
        }
    }
}
