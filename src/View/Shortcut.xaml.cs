/*
 * A phone page that lists shortcuts and manages Start screen tiles for them. Tapping an item looks
 * for a pinned tile whose navigation URI contains the item's index. If there is none, it asks to
 * create one. If there is one, it asks to delete it. Releasing the mouse over the list hands the
 * selected index to ShortcutPage.Settings and then clears the selection. The page also has a set
 * of static helpers that each forward to one framework member.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using System.Net;
using System.Reflection;
using WP7Booster.Model;
using WP7Booster.ViewModel;
using WP7Booster.Data;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using WP7Booster.View.BackupPage;
using System.IO;
using System.IO.IsolatedStorage;
namespace WP7Booster.View
{
	public class Shortcut : PhoneApplicationPage
	{
		internal Grid LayoutRoot;

		internal StackPanel TitlePanel;

		internal TextBlock ApplicationTitle;

		internal TextBlock PageTitle;

		internal Grid ContentPanel;

		internal ListBox ShortcutList;

		private bool _contentLoaded;
        /// <summary>
        /// Binds the named elements first, so the event handlers below can use ShortcutList.
        /// </summary>
        public Shortcut()
        {
            this.InitializeComponent();
        }

        private void ShortcutList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Passes the index selected at release time, with false as the second argument, to the
        /// shared settings dispatcher.
        /// </summary>
        private void ShortcutList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ShortcutPage.Settings.DispatcheClickEvent(this.ShortcutList.SelectedIndex, false);
            // Clearing the selection to -1 lets the same item be selected again, and so dispatched
            // again, on a later release.
            this.ShortcutList.SelectedIndex = -1;
        }

        /// <summary>
        /// The tap's original source may be a child inside the item template. The item's data is
        /// reached through that element's inherited DataContext.
        /// </summary>
        private void ShortcutItem_Tap(object sender, GestureEventArgs e)
        {
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            if (element.DataContext is ShortcutItemData)
            {
                ShortcutItemData data = element.DataContext as ShortcutItemData;
                // Drops the first two characters of IconURI before it is used as a relative image
                // URI. The item title is used as both the front and back title.
                this.PinOrUnpinTile(data.IconURI.Substring(2), data.Index, data.Title, data.Title, ViewContacts.Ⴓ(1267225710));
            }
        }

        /// <summary>
        /// Matches tiles by substring only. The URI is built from a fixed prefix with the index
        /// appended, both when searching and when creating, so a tile created here can be found on
        /// a later tap.
        /// </summary>
        private void PinOrUnpinTile(string iconUri, int index, string title, string backTitle, string backContent)
        {
            ShellTile tile = ShellTile.ActiveTiles.FirstOrDefault<ShellTile>(t => t.NavigationUri.ToString().Contains(ViewContacts.ႥႭ(2046535733) + index));
            if (tile == null)
            {
                // The tile is created only after the user confirms with OK. Cancel leaves the
                // Start screen unchanged.
                if (MessageBox.Show(GlobalResources.MsgTip, string.Format(GlobalResources.MsgAddShortcut, title), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    StandardTileData tileData = new StandardTileData();
                    tileData.BackgroundImage = new Uri(iconUri, UriKind.Relative);
                    tileData.Title = title;
                    // A count of 0 shows no number badge on the tile.
                    tileData.Count = 0;
                    tileData.BackTitle = backTitle;
                    tileData.BackContent = backContent;
                    ShellTile.Create(new Uri(ViewContacts.ႥႥ(881668558) + index, UriKind.Relative), tileData);
                }
            }
            else if (MessageBox.Show(GlobalResources.MsgWarning, string.Format(GlobalResources.MsgDelShortcut, title), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Deletes the existing tile only after the user confirms the warning.
                tile.Delete();
            }
        }

        /// <summary>
        /// Same one-time load and name lookup as the other pages, against this page's own markup
        /// resource.
        /// </summary>
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Application.LoadComponent(this, new Uri(ViewContacts.ႥႥ(881668559), UriKind.Relative));
            this.LayoutRoot = (Grid)base.FindName(ViewContacts.ႥႥ(881668556));
            this.TitlePanel = (StackPanel)base.FindName(ViewContacts.Ⴓ(1267225709));
            this.ApplicationTitle = (TextBlock)base.FindName(ViewContacts.ႥႭ(2046535732));
            this.PageTitle = (TextBlock)base.FindName(ViewContacts.ႥႥ(881668557));
            this.ContentPanel = (Grid)base.FindName(ViewContacts.Ⴓ(1267225708));
            this.ShortcutList = (ListBox)base.FindName(ViewContacts.ႥႭ(2046535735));
        }

        /// <summary>
        /// These static helpers each pass their arguments to a single framework call and return its
        /// result.
        /// </summary>
        internal static double Pow(double x, double y, int keyA, int keyB)
        {
            return Math.Pow(x, y);
        }

        internal static object[] GetCustomAttributes(Assembly assembly, Type attributeType, bool inherit, int keyA, int keyB)
        {
            return assembly.GetCustomAttributes(attributeType, inherit);
        }

        internal static void SetMediaSource(MediaElement element, Stream stream, int keyA, int keyB)
        {
            element.SetSource(stream);
        }

        internal static System.Windows.Media.Color GetBlueColor(int keyA, int keyB)
        {
            return Colors.Blue;
        }

        internal static void SaveSettings(IsolatedStorageSettings settings, int keyA, int keyB)
        {
            settings.Save();
        }

        /// <summary>
        /// Adds the handler to the client's OpenReadCompleted event. Calling this twice with the
        /// same handler makes it run twice per completion.
        /// </summary>
        internal static void AddOpenReadCompleted(WebClient client, OpenReadCompletedEventHandler handler, int keyA, int keyB)
        {
            client.OpenReadCompleted += handler;
        }

        internal static Assembly LoadAssembly(string assemblyName, int keyA, int keyB)
        {
            return Assembly.Load(assemblyName);
        }

        internal static int GetLength(string text, int keyA, int keyB)
        {
            return text.Length;
        }
    }
}
