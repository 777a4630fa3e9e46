/*
 * Builds the app's single phone frame and a lazily created shared RecorderHelper view model. The
 * constructor hooks unhandled exceptions, loads the XAML, creates the frame once and turns off
 * idle detection. The frame's first Navigated event makes it the root visual and then unhooks
 * itself, so later navigations leave the root alone. Navigation failures and unhandled exceptions
 * reach Debugger.Break only when the AppointmentData check returns true.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using WP7Booster.Data;
using WP7Booster.Model;
using WP7Booster.View;
using WP7Booster.ViewModel;
using BackupPage = WP7Booster.View.BackupPage;

namespace WP7Booster
{
    public partial class App : Application
    {
        /// <summary>
        /// Backing field for ViewModel; it stays null until the first read of the property creates
        /// it.
        /// </summary>
        private static RecorderHelper viewModel;
        private bool phoneApplicationInitialized;

        /// <summary>
        /// Lazy getter: the first call creates the RecorderHelper and every later call returns that
        /// same instance, with no locking around the null check.
        /// </summary>
        public static RecorderHelper ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = new RecorderHelper();
                }
                return viewModel;
            }
        }

        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            // Subscribed before InitializeComponent so that exceptions thrown while loading the
            // XAML also reach the handler.
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
            InitializePhoneApplication();
            AppointmentData.IsDebuggerAttached(96, 50);
            // Disabling idle detection on the returned service lets the app keep running when the
            // phone locks.
            BackupPage.ViewContacts.GetPhoneApplicationService(145, 135).ApplicationIdleDetectionMode = IdleDetectionMode.Disabled;
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (AppointmentData.IsDebuggerAttached(681, 763))
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (AppointmentData.IsDebuggerAttached(794, 840))
            {
                Debugger.Break();
            }
        }

        private void InitializePhoneApplication()
        {
            // Guard so a repeated call does not create a second frame or attach the handlers
            // twice.
            if (phoneApplicationInitialized)
            {
                return;
            }
            RootFrame = new PhoneApplicationFrame();
            // The Navigated handler finishes setup once the first page has loaded.
            ContactsItemData.AddNavigatedHandler(RootFrame, new NavigatedEventHandler(CompleteInitializePhoneApplication), 934, 908);
            MainItemCollection.AddNavigationFailedHandler(RootFrame, new NavigationFailedEventHandler(RootFrame_NavigationFailed), 446, 407);
            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // The frame becomes the root visual only after a page exists, which avoids showing an
            // empty frame.
            if (RecorderHelper.GetRootVisual(this, 1005, 1021) != RootFrame)
            {
                RecorderHelper.SetRootVisual(this, RootFrame, 823, 772);
            }
            // Unsubscribing here makes this run only on the first navigation.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
