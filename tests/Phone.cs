using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WP7Booster.Tests
{
    /// <summary>
    /// Drives the app as the start program does: one App for the run, pages opened by their URI,
    /// the UI thread's queue run by the test.
    /// </summary>
    internal static class Phone
    {
        private static App app;

        public static App App
        {
            get
            {
                if (app == null)
                {
                    app = new App();
                    PhoneApplicationService.Current.RaiseLaunching();
                }
                return app;
            }
        }

        public static T Open<T>(string uri) where T : PhoneApplicationPage
        {
            App.RootFrame.Navigate(new Uri(uri, UriKind.Relative));
            RunUi(0);
            return (T)App.RootFrame.Content;
        }

        public static void RunUi(int milliseconds)
        {
            Deployment.Current.Dispatcher.Run(TimeSpan.FromMilliseconds(milliseconds));
        }

        /// <summary>What the action prints: the lines of the launchers and the device.</summary>
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        public static void ClearStore()
        {
            IsolatedStorageFile.GetUserStoreForApplication().Remove();
        }
    }
}
