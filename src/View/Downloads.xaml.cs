/*
 * A phone page with a back button that returns to the previous page, plus a set of static helpers.
 * Each helper hands its arguments to one framework member and returns that member's result.
 * InitializeComponent must run before the element fields are used. The constructor does this.
 */
using System;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Resources;
using System.Threading;
using System.ServiceModel.Syndication;
using System.ComponentModel;
using WP7Booster.Data;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Xna.Framework.Audio;
using WP7Booster.ViewModel;
using WP7Booster.View.BackupPage;
namespace WP7Booster.View
{
	public class Downloads : PhoneApplicationPage
	{
		internal Grid LayoutRoot;

		internal StackPanel TitlePanel;

		internal TextBlock ApplicationTitle;

		internal TextBlock PageTitle;

		internal Grid ContentPanel;

		internal Button BackButton;

		internal TextBlock InfoText;

		/// <summary>
		/// Guards InitializeComponent so the markup is loaded and the fields are bound once per
		/// instance, even if it is called again.
		/// </summary>
		private bool _contentLoaded;
        public Downloads()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Pops the navigation back stack, so the page shown is the one that navigated here.
        /// </summary>
        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }

        /// <summary>
        /// Loads the page markup from a relative resource URI into this instance. It then looks up
        /// each named element and casts it to its field's type. A name that is not found leaves its
        /// field null. An element of another type makes the cast throw.
        /// </summary>
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Application.LoadComponent(this, new Uri(ViewContacts.ႥႥ(881668546), UriKind.Relative));
            this.LayoutRoot = (Grid)base.FindName(ViewContacts.ႥႥ(881668556));
            this.TitlePanel = (StackPanel)base.FindName(ViewContacts.Ⴓ(1267225709));
            this.ApplicationTitle = (TextBlock)base.FindName(ViewContacts.ႥႭ(2046535732));
            this.PageTitle = (TextBlock)base.FindName(ViewContacts.ႥႥ(881668557));
            this.ContentPanel = (Grid)base.FindName(ViewContacts.Ⴓ(1267225708));
            this.BackButton = (Button)base.FindName(ViewContacts.ႥႭ(2046535735));
            this.InfoText = (TextBlock)base.FindName(ViewContacts.ႥႥ(881668547));
        }

        internal static void RaisePropertyChanged(PropertyChangedEventHandler handler, object sender, PropertyChangedEventArgs args, int keyA, int keyB)
        {
            handler(sender, args);
        }

        /// <summary>
        /// Looks the resource up in the application package by URI and returns whatever
        /// Application.GetResourceStream returns for it.
        /// </summary>
        internal static StreamResourceInfo GetResourceStream(Uri uri, int keyA, int keyB)
        {
            return Application.GetResourceStream(uri);
        }

        internal static void StartThread(Thread thread, int keyA, int keyB)
        {
            thread.Start();
        }

        internal static int ToInt32(string value, int keyA, int keyB)
        {
            return Convert.ToInt32(value);
        }

        internal static DateTimeOffset GetPublishDate(SyndicationItem item, int keyA, int keyB)
        {
            return item.PublishDate;
        }

        internal static DateTime ParseDate(string value, int keyA, int keyB)
        {
            return DateTime.Parse(value);
        }

        internal static int GetSampleSizeInBytes(Microphone microphone, TimeSpan duration, int keyA, int keyB)
        {
            return microphone.GetSampleSizeInBytes(duration);
        }

        internal static int GetSampleRate(Microphone microphone, int keyA, int keyB)
        {
            return microphone.SampleRate;
        }

        /// <summary>
        /// Takes the date by reference, so the caller's DateTime value itself is read rather than a
        /// copy passed in.
        /// </summary>
        internal static long GetTicks(ref DateTime date, int keyA, int keyB)
        {
            return date.Ticks;
        }
    }
}
