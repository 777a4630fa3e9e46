// Stand-in for the phone's Silverlight core (System.Windows): the application object, elements,
// resources, the UI thread's dispatcher, message boxes, navigation arguments and media types.
// Only what the app and its XAML use; no layout and no drawing.
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyProperty
    {
    }

    public class DependencyObject
    {
        public Dispatcher Dispatcher
        {
            get { return Deployment.Current.Dispatcher; }
        }

        /// <summary>
        /// Does nothing here, unlike Silverlight, which clears the local value of the property.
        /// </summary>
        public void ClearValue(DependencyProperty property)
        {
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; set; }
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        public event Input.MouseButtonEventHandler MouseLeftButtonUp;

        public event EventHandler<Input.GestureEventArgs> Hold;

        /// <summary>For the host: a tap-and-hold on the element, or on the part of it that shows the item.</summary>
        public void RaiseHold(object originalSource)
        {
            if (Hold != null)
            {
                Hold(this, new Input.GestureEventArgs { OriginalSource = originalSource });
            }
        }

        /// <summary>For the host: the finger lifts off the element.</summary>
        public void RaiseMouseLeftButtonUp()
        {
            if (MouseLeftButtonUp != null)
            {
                MouseLeftButtonUp(this, new Input.MouseButtonEventArgs { OriginalSource = this });
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> NameScope;

        public FrameworkElement()
        {
            Resources = new ResourceDictionary();
        }

        public string Name { get; set; }

        public object DataContext { get; set; }

        public ResourceDictionary Resources { get; private set; }

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            object element = null;
            if (NameScope != null)
            {
                NameScope.TryGetValue(name, out element);
            }
            return element;
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null)
            {
                Loaded(this, new RoutedEventArgs { OriginalSource = this });
            }
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    /// <summary>
    /// Keeps the template's XAML, so that a list can show an item through its bindings.
    /// </summary>
    public class DataTemplate
    {
        internal Xml.Linq.XElement Content;
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
            ApplicationLifetimeObjects = new List<object>();
            Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public ResourceDictionary Resources { get; private set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public SilverlightHost Host { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Reads the XAML that the URI names ("/Assembly;component/path") into the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        /// <summary>
        /// Package content: a file shipped beside the app's assembly; null when there is none.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = Path.Combine(Path.GetDirectoryName(Current.GetType().Assembly.Location), uriResource.OriginalString.TrimStart('/'));
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path), null) : null;
        }
    }

    public class Deployment : DependencyObject
    {
        private static readonly Deployment current = new Deployment();
        private readonly Dispatcher dispatcher = new Dispatcher();

        public static Deployment Current
        {
            get { return current; }
        }

        public new Dispatcher Dispatcher
        {
            get { return dispatcher; }
        }
    }

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel
    }

    public static class MessageBox
    {
        /// <summary>
        /// Set by the host: shows the text and caption and returns the user's answer.
        /// </summary>
        public static Func<string, string, MessageBoxButton, MessageBoxResult> Answer = (text, caption, button) => MessageBoxResult.OK;

        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, string.Empty, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Answer(messageBoxText, caption, button);
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Content = new Content();
        }

        public Content Content { get; private set; }
    }

    /// <summary>The phone's screen: 480x800.</summary>
    public class Content
    {
        public double ActualWidth
        {
            get { return 480; }
        }

        public double ActualHeight
        {
            get { return 800; }
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType)
        {
            // The content type is dropped, unlike Silverlight, which keeps it as ContentType.
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// The UI thread's queue: BeginInvoke queues, and the host (or a test) runs the queue on the
    /// thread that started the app.
    /// </summary>
    public class Dispatcher
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public void BeginInvoke(Action action)
        {
            queue.Add(action);
        }

        /// <summary>For the host: runs what is queued, and what comes in, until the time is up.</summary>
        public void Run(TimeSpan time)
        {
            DateTime end = DateTime.UtcNow + time;
            Action action;
            while (queue.TryTake(out action, Max(end - DateTime.UtcNow)))
            {
                action();
            }
        }

        private static TimeSpan Max(TimeSpan left)
        {
            return left > TimeSpan.Zero ? left : TimeSpan.Zero;
        }
    }

    public class DispatcherTimer
    {
        /// <summary>
        /// Always false in this stub. It has no Start or Tick, so the timer never fires.
        /// </summary>
        public bool IsEnabled { get; private set; }

        public void Stop()
        {
            IsEnabled = false;
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
    }
}

namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public class GestureEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }

    public static class Colors
    {
        public static Color Red
        {
            get { return Color.FromArgb(255, 255, 0, 0); }
        }

        public static Color Blue
        {
            get { return Color.FromArgb(255, 0, 0, 255); }
        }
    }

    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        public override string ToString()
        {
            return Color.ToString();
        }
    }

    public enum MediaElementState
    {
        Closed,
        Opening,
        Buffering,
        Playing,
        Paused,
        Stopped
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>A decoded picture: only its size is kept.</summary>
    public class WriteableBitmap
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
        }

        public int PixelWidth { get; private set; }

        public int PixelHeight { get; private set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri)
        {
            Content = content;
            Uri = uri;
        }

        public object Content { get; private set; }

        public Uri Uri { get; private set; }
    }

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; private set; }

        public Exception Exception { get; private set; }
    }

    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    public sealed class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString)
        {
            QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; private set; }
    }

    public sealed class NavigationService
    {
        private readonly Controls.Frame frame;

        internal NavigationService(Controls.Frame frame)
        {
            this.frame = frame;
        }

        public bool CanGoBack
        {
            get { return frame.CanGoBack; }
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }

    public class UriMapping
    {
        public Uri Uri { get; set; }

        public Uri MappedUri { get; set; }
    }
}
