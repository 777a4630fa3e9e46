/*
 * Holds one row of device information: a title, a detail string and an icon string, and tells
 * bound listeners when any of them changes. Each setter stores the new value and raises
 * PropertyChanged only when ContactsData.HasChanged returns true. The handler list is updated
 * without locks through compare-and-swap retries. The static helpers each make one framework call
 * after a spin check on their key and check arguments, and other classes call them.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using Microsoft.Phone.Shell;
using WP7Booster.Data;
using WP7Booster.View;
using WP7Booster.ViewModel;
using BackupPage = WP7Booster.View.BackupPage;

namespace WP7Booster.Model
{
    public class InfoItemData : INotifyPropertyChanged
    {
		private string title;
		private string iconUri;
		private string detail;
		private PropertyChangedEventHandler propertyChanged;
		
		public string Title {
			get {
				return title;
			}
			set {
				if (ContactsData.HasChanged(title, value, 702, 764)) {
					title = value;
					OnPropertyChanged(BackupPage.ViewContacts.Ⴓ(1267225711));
				}
			}
		}
		public string IconURI {
			get {
				return iconUri;
			}
			set {
				if (ContactsData.HasChanged(iconUri, value, 542, 604)) {
					iconUri = value;
					OnPropertyChanged(BackupPage.ViewContacts.ႥႥ(881668554));
				}
			}
		}
		public string Detail {
			get {
				return detail;
			}
			set {
				if (ContactsData.HasChanged(detail, value, 378, 312)) {
					detail = value;
					OnPropertyChanged(BackupPage.ViewContacts.ႥႭ(2046535729));
				}
			}
		}

        /// <summary>
        /// Assigning through the properties runs the change check. No handler can be attached yet,
        /// so propertyChanged is still null and no notification goes out during construction.
        /// </summary>
        public InfoItemData(string title, string detail, string iconUri)
        {
            Title = title;
            Detail = detail;
            IconURI = iconUri;
        }

		/// <summary>
		/// Adding reads the current list, builds a combined one and swaps it in only if the field
		/// still holds what was read. If another thread changed it in between, CompareExchange
		/// returns the newer list and the loop retries with it, so no concurrent subscription is
		/// lost.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged {
			add {
				PropertyChangedEventHandler current = propertyChanged;
				PropertyChangedEventHandler expected;
				do {
					expected = current;
					PropertyChangedEventHandler combined = (PropertyChangedEventHandler)InteropUtil.CombineDelegates(expected, value, 254, 180);
					current = Interlocked.CompareExchange(ref propertyChanged, combined, expected);
				}
				while ((object)current != (object)expected);
			}
			// Removal follows the same retry loop, swapping in the list that
			// AdvancedClient.RemoveDelegate returns.
			remove {
				PropertyChangedEventHandler current = propertyChanged;
				PropertyChangedEventHandler expected;
				do {
					expected = current;
					PropertyChangedEventHandler remaining = (PropertyChangedEventHandler)AdvancedClient.RemoveDelegate(expected, value, 2, 36);
					current = Interlocked.CompareExchange(ref propertyChanged, remaining, expected);
				}
				while ((object)current != (object)expected);
			}
		}
        
		private void OnPropertyChanged(string propertyName) {
			// The field is read into a local once, so a handler removed by another thread after
			// the null check does not leave this call with a null field.
			PropertyChangedEventHandler handler = propertyChanged;
			if (handler != null) {
				Downloads.RaisePropertyChanged(handler, this, new PropertyChangedEventArgs(propertyName), 589, 536);
			}
		}
		
		/// <summary>
		/// Each helper below spins until check XOR key equals its constant and only then does its
		/// work, so a mismatched pair never returns. Native passes 104 and 19 here, and 104 ^ 19 =
		/// 123, so the loop exits at once.
		/// </summary>
		internal static IntPtr GetPinnedAddress(Microsoft.Phone.InteropServices.GCHandle handle, int key, int check)
		{
			while ((check ^ key) != 123)
			{
			}
			return handle.AddrOfPinnedObject();
		}

		internal static CultureInfo GetCurrentUICulture(int key, int check)
		{
			while ((check ^ key) != 123)
			{
			}
			return CultureInfo.CurrentUICulture;
		}
		
		internal static void SetCancel(CancelEventArgs args, bool cancel, int key, int check)
		{
			while ((check ^ key) != 123)
			{
			}
			args.Cancel = cancel;
		}

        internal static TimeZoneInfo GetLocalTimeZone(int key, int check)
        {
			while ((check ^ key) != 115)
			{
			}
            return TimeZoneInfo.Local;
        }

        internal static void SetVisibility(UIElement element, Visibility visibility, int key, int check)
        {
			while ((check ^ key) != 50)
			{
			}
            element.Visibility = visibility;
        }

		internal static void SetProgressText(ProgressIndicator indicator, string text, int key, int check)
		{
			while ((check ^ key) != 20)
			{
			}
			indicator.Text = text;
		}
		
		internal static bool CanWrite(Stream stream, int key, int check)
		{
			while ((check ^ key) != 109)
			{
			}
			return stream.CanWrite;
		}
    }
}
