// Stand-in for the phone's Silverlight controls (System.Windows.Controls): the elements that the
// app's XAML names, with their state and events; no layout and no drawing.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public Control()
        {
            IsEnabled = true;
        }

        public bool IsEnabled { get; set; }

        public Brush Background { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>For the host: a tap on the button; a disabled button takes none.</summary>
        public void PerformClick()
        {
            if (IsEnabled && Click != null)
            {
                Click(this, new RoutedEventArgs { OriginalSource = this });
            }
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextBox : Control
    {
        public TextBox()
        {
            Text = string.Empty;
        }

        public string Text { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new List<UIElement>();
        }

        public List<UIElement> Children { get; private set; }
    }

    public class StackPanel : Panel
    {
    }

    public class Grid : Panel
    {
    }

    public class ProgressBar : Control
    {
        public bool IsIndeterminate { get; set; }
    }

    public class ItemsControl : Control
    {
        private IEnumerable itemsSource;

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                OnItemsChanged();
            }
        }

        public DataTemplate ItemTemplate { get; set; }

        public string DisplayMemberPath { get; set; }

        internal List<object> ItemList()
        {
            return itemsSource == null ? new List<object>() : itemsSource.Cast<object>().ToList();
        }

        internal virtual void OnItemsChanged()
        {
        }

        /// <summary>
        /// The item as the list shows it: its DisplayMemberPath, else the values that the item
        /// template binds, else its text.
        /// </summary>
        public string GetItemText(object item)
        {
            if (DisplayMemberPath != null)
            {
                return Convert.ToString(XamlLoader.GetPath(item, DisplayMemberPath));
            }
            if (ItemTemplate == null)
            {
                return Convert.ToString(item);
            }
            IEnumerable<string> values = ItemTemplate.Content.DescendantsAndSelf().Attributes()
                .Select(attribute => Regex.Match(attribute.Value, @"^\{Binding\s+(\w+)\}$"))
                .Where(match => match.Success)
                .Select(match => Convert.ToString(XamlLoader.GetPath(item, match.Groups[1].Value)))
                .Where(value => !string.IsNullOrEmpty(value));
            return string.Join("  ", values);
        }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class ListBox : Selector
    {
    }

    public class MediaElement : FrameworkElement
    {
        private Stream source;

        public MediaElementState CurrentState { get; private set; }

        public event RoutedEventHandler CurrentStateChanged;

        public void SetSource(Stream stream)
        {
            source = stream;
            // Playback does not start here, unlike Silverlight's MediaElement, which starts on its
            // own because AutoPlay is true by default.
            SetState(MediaElementState.Stopped);
        }

        /// <summary>Plays on the speaker, which is not here: the sound is read in the background.</summary>
        public void Play()
        {
            if (source != null)
            {
                SetState(MediaElementState.Playing);
                Stream playing = source;
                Deployment.Current.Dispatcher.BeginInvoke(() => playing.CopyTo(Stream.Null));
            }
        }

        public void Stop()
        {
            SetState(MediaElementState.Stopped);
        }

        private void SetState(MediaElementState state)
        {
            if (CurrentState != state)
            {
                CurrentState = state;
                if (CurrentStateChanged != null)
                {
                    CurrentStateChanged(this, new RoutedEventArgs { OriginalSource = this });
                }
            }
        }
    }

    public class Page : FrameworkElement
    {
        public object Content { get; set; }

        public NavigationContext NavigationContext { get; internal set; }

        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    /// <summary>
    /// Navigation by URI: the page is the one whose XAML lies at the URI's path (its x:Class).
    /// </summary>
    public class Frame : ContentControl
    {
        private readonly Stack<KeyValuePair<Page, Uri>> backStack = new Stack<KeyValuePair<Page, Uri>>();
        private Uri source;

        public event NavigatedEventHandler Navigated;

        public event NavigationFailedEventHandler NavigationFailed;

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        /// <summary>
        /// The new page is shown before this returns, unlike Silverlight's Frame, which finishes
        /// navigating asynchronously.
        /// </summary>
        public bool Navigate(Uri source)
        {
            string text = source.OriginalString;
            int query = text.IndexOf('?');
            string path = (query < 0 ? text : text.Substring(0, query)).TrimStart('/');
            Type pageType = path.Length == 0 ? null : XamlLoader.FindClass(Application.Current.GetType().Assembly, path);
            if (pageType == null)
            {
                if (NavigationFailed != null)
                {
                    NavigationFailed(this, new NavigationFailedEventArgs(source, new InvalidOperationException("No XAML at " + text)));
                }
                return false;
            }
            Page page;
            try
            {
                page = (Page)Activator.CreateInstance(pageType);
            }
            catch (Reflection.TargetInvocationException e)
            {
                Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (query >= 0)
            {
                foreach (string pair in text.Substring(query + 1).Split('&'))
                {
                    string[] parts = pair.Split(new[] { '=' }, 2);
                    values[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
                }
            }
            page.NavigationContext = new NavigationContext(values);
            page.NavigationService = new NavigationService(this);
            Show(page, source, true);
            return true;
        }

        public void GoBack()
        {
            KeyValuePair<Page, Uri> entry = backStack.Pop();
            Show(entry.Key, entry.Value, false);
        }

        private void Show(Page page, Uri uri, bool forward)
        {
            NavigationEventArgs e = new NavigationEventArgs(page, uri);
            Page current = Content as Page;
            if (current != null)
            {
                current.OnNavigatedFrom(e);
                if (forward)
                {
                    backStack.Push(new KeyValuePair<Page, Uri>(current, source));
                }
            }
            Content = page;
            source = uri;
            if (Navigated != null)
            {
                Navigated(this, e);
            }
            page.OnNavigatedTo(e);
            page.RaiseLoaded();
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class Selector : ItemsControl
    {
        private int selectedIndex = -1;
        private object selectedItem;

        public event SelectionChangedEventHandler SelectionChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                List<object> items = ItemList();
                Select(value >= 0 && value < items.Count ? value : -1, value >= 0 && value < items.Count ? items[value] : null);
            }
        }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                int index = ItemList().IndexOf(value);
                Select(index, index < 0 ? null : value);
            }
        }

        internal override void OnItemsChanged()
        {
            selectedIndex = -1;
            selectedItem = null;
        }

        private void Select(int index, object item)
        {
            if (index == selectedIndex && Equals(item, selectedItem))
            {
                return;
            }
            selectedIndex = index;
            selectedItem = item;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionChangedEventArgs { OriginalSource = this });
            }
        }
    }
}
