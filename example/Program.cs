// The start: does the phone's part for the app. Creates App, raises Launching, navigates the root
// frame to /MainPage.xaml (or to the URI given, as a pinned tile starts the app), prints the
// screen, then reads one command a line from standard input and prints the screen after each.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Phone;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;

namespace WP7Booster.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Set before App is created so that every message box raised from here on, including
            // any during launch or the first navigation, reads its answer from standard input.
            MessageBox.Answer = Ask;
            App app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            app.RootFrame.NavigationFailed += (sender, e) => Console.WriteLine("navigation failed: {0}", e.Uri);
            // The start page goes through the same Do path as a typed "open", so it is printed the
            // same way and a bad URI is reported instead of thrown.
            bool running = Do(app, "open " + (args.Length > 0 ? args[0] : "/MainPage.xaml"));
            string line;
            // Stops on end of input, "quit", Game.ExitRequested, or a back press that closes the
            // app; Closing is raised in every one of these cases.
            while (running && !Game.ExitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                running = Do(app, line.Trim());
            }
            PhoneApplicationService.Current.RaiseClosing();
            return 0;
        }

        /// <summary>Carries out one command, then prints the screen; false when the app closes.</summary>
        private static bool Do(App app, string command)
        {
            // At most three words, so the last one keeps its spaces: "type Box hello world" gives
            // "type", "Box" and "hello world".
            string[] words = command.Split(new[] { ' ' }, 3);
            // Read before the command runs, so every command acts on the page shown when it was
            // typed; if the content is not a page this is null, and the failure is caught below.
            PhoneApplicationPage page = app.RootFrame.Content as PhoneApplicationPage;
            try
            {
                switch (words[0])
                {
                    case "open":
                        app.RootFrame.Navigate(new Uri(words[1], UriKind.Relative));
                        break;
                    case "tap":
                        ((Button)page.FindName(words[1])).PerformClick();
                        break;
                    case "select":
                        ListBox list = (ListBox)page.FindName(words[1]);
                        list.SelectedIndex = int.Parse(words[2]);
                        // The selection is set first so the raised mouse-up finds the chosen item
                        // already selected.
                        list.RaiseMouseLeftButtonUp();
                        break;
                    case "hold":
                        ListBox held = (ListBox)page.FindName(words[1]);
                        // The hold is raised on a new element whose DataContext is the item at
                        // that index of ItemsSource, not on the list's own item container.
                        held.RaiseHold(new FrameworkElement { DataContext = held.ItemsSource.Cast<object>().ElementAt(int.Parse(words[2])) });
                        break;
                    case "type":
                        ((TextBox)page.FindName(words[1])).Text = words.Length > 2 ? words[2] : string.Empty;
                        break;
                    case "appbar":
                        ((ApplicationBarIconButton)page.ApplicationBar.Buttons[int.Parse(words[1])]).PerformClick();
                        break;
                    case "back":
                        // False means there is no page to go back to, and the app closes as it
                        // would on the phone.
                        if (!app.RootFrame.PressBackKey())
                        {
                            Console.WriteLine("the app closes");
                            return false;
                        }
                        break;
                    case "wait":
                        Deployment.Current.Dispatcher.Run(TimeSpan.FromMilliseconds(int.Parse(words[1])));
                        break;
                    default:
                        Console.WriteLine("unknown command: {0}", command);
                        // Returns before Print, so an unknown command does not print the screen
                        // again.
                        return true;
                }
            }
            catch (Exception e)
            {
                // A bad name, a missing word, a non-number or a wrong cast ends up here; only the
                // innermost exception is shown, and the screen is still printed afterwards.
                Console.WriteLine("exception: {0}", e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message);
            }
            Print(app);
            return true;
        }

        private static MessageBoxResult Ask(string text, string caption, MessageBoxButton button)
        {
            Console.WriteLine("message box: {0} | {1} (ok or cancel)", caption, text);
            string answer = Console.ReadLine();
            Console.WriteLine("> {0}", answer);
            // Only "cancel" on an OK/Cancel box gives Cancel; any other answer, or end of input,
            // counts as OK.
            return answer != null && answer.Trim() == "cancel" && button == MessageBoxButton.OKCancel ? MessageBoxResult.Cancel : MessageBoxResult.OK;
        }

        private static void Print(App app)
        {
            PhoneApplicationPage page = app.RootFrame.Content as PhoneApplicationPage;
            if (page == null)
            {
                return;
            }
            Console.WriteLine("=== {0}", page.GetType().FullName);
            PrintElement(page.Content);
            if (page.ApplicationBar != null)
            {
                Console.WriteLine("appbar: {0}", string.Join("  ", page.ApplicationBar.Buttons.Cast<ApplicationBarIconButton>().Select((b, i) => "[" + i + "] " + b.Text)));
            }
            ProgressIndicator progress = SystemTray.GetProgressIndicator(page);
            // The progress text is printed only when the tray is shown and the page's indicator is
            // visible.
            if (!SystemTray.IsVisible)
            {
                Console.WriteLine("tray: hidden");
            }
            else if (progress != null && progress.IsVisible)
            {
                Console.WriteLine("tray: {0}", progress.Text);
            }
            Console.WriteLine();
        }

        private static void PrintElement(object element)
        {
            FrameworkElement framework = element as FrameworkElement;
            if (framework == null)
            {
                return;
            }
            string state = Describe(framework);
            // Only named elements of a kind Describe knows are printed, but lists and panels are
            // still walked whatever their name.
            if (framework.Name != null && state != null)
            {
                Console.WriteLine("{0}: {1}{2}", framework.Name, state, framework.Visibility == Visibility.Collapsed ? " (collapsed)" : string.Empty);
            }
            ListBox list = framework as ListBox;
            if (list != null)
            {
                int index = 0;
                // A list with no ItemsSource prints no rows.
                foreach (object item in list.ItemsSource ?? new object[0])
                {
                    // The index is compared before it is incremented, so row 0 is tested against
                    // 0; a SelectedIndex of -1 stars no row.
                    Console.WriteLine("  [{0}]{1} {2}", index, index++ == list.SelectedIndex ? "*" : string.Empty, list.GetItemText(item));
                }
            }
            Panel panel = framework as Panel;
            if (panel != null)
            {
                panel.Children.ForEach(PrintElement);
            }
        }

        private static string Describe(FrameworkElement element)
        {
            if (element is TextBlock)
            {
                return ((TextBlock)element).Text;
            }
            if (element is TextBox)
            {
                return "[" + ((TextBox)element).Text + "]";
            }
            if (element is Button)
            {
                Button button = (Button)element;
                return string.Format("button \"{0}\"{1}{2}", button.Content, button.IsEnabled ? string.Empty : " disabled", button.Background == null ? string.Empty : " on " + button.Background);
            }
            if (element is ListBox)
            {
                return "list";
            }
            if (element is ProgressBar)
            {
                return "progress bar";
            }
            if (element is MediaElement)
            {
                return "media " + ((MediaElement)element).CurrentState;
            }
            if (element is WebBrowser)
            {
                return "browser at " + ((WebBrowser)element).Source;
            }
            if (element is CameraVisualizer)
            {
                return "camera view";
            }
            // Null means the element itself is not printed; a Grid or StackPanel still has its
            // children printed.
            return null;
        }
    }
}
