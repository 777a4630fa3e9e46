using System;

using System.Collections.Generic;

using System.Collections.ObjectModel;

using System.IO.IsolatedStorage;


using System.Windows;

using System.Windows.Controls;

using System.Windows.Navigation;

using Microsoft.Phone.UserData;

using WP7Booster.Model;

namespace WP7Booster.ViewModel
{
    /// <summary>
    /// Source for the start page's ListBox. The tiles live in DataCollection, not in the list this
    /// class inherits from.
    /// </summary>
    public class MainItemCollection : List<MainItemData>
    {
        private ObservableCollection<MainItemData> dataCollection;

        public MainItemCollection()
        {
            // Filled in the constructor, so the page resource already has its tiles when the
            // ListBox binds.
            BuildCollection();
        }

        public ObservableCollection<MainItemData> DataCollection
        {
            get
            {
                return dataCollection;
            }
            set
            {
                dataCollection = value;
            }
        }

        /// <summary>
        /// Replaces DataCollection with a new collection each time it is called. Anything bound to
        /// the old instance keeps the old items.
        /// </summary>
        public ObservableCollection<MainItemData> BuildCollection()
        {
            DataCollection = new ObservableCollection<MainItemData>();

            // The order added here is the tile index. MainPage.GoNavigate switches on the same
            // positions, so reordering tiles means reordering its cases too.
            DataCollection.Add(new MainItemData(
                GlobalResources.TilesRSS,WP7Booster.View.BackupPage.ViewContacts.ႥႥ(881668560)));

            DataCollection.Add(new MainItemData(
                GlobalResources.TilesSettings, WP7Booster.View.BackupPage.ViewContacts.ႥႭ(2046535697)));

            DataCollection.Add(new MainItemData(
                GlobalResources.TilesNotepad,WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225720)));

            DataCollection.Add(new MainItemData(
                GlobalResources.TilesSync, WP7Booster.View.BackupPage.ViewContacts.ႥႥ(881668561)));

            DataCollection.Add(new MainItemData(
                GlobalResources.TilesSysInfo, WP7Booster.View.BackupPage.ViewContacts.ႥႭ(2046535696)));

            DataCollection.Add(new MainItemData(
                GlobalResources.TilesFlashlight,WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225719)));

            DataCollection.Add(new MainItemData(
                GlobalResources.TilesRecorder, WP7Booster.View.BackupPage.ViewContacts.ႥႥ(881668566)));

            DataCollection.Add(new MainItemData(
                GlobalResources.TilesRingtone, WP7Booster.View.BackupPage.ViewContacts.ႥႭ(2046535699)));

            DataCollection.Add(new MainItemData(
                GlobalResources.TilesBackup,WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225718)));

            DataCollection.Add(new MainItemData(
                GlobalResources.TilesDownloads, WP7Booster.View.BackupPage.ViewContacts.ႥႥ(881668567)));

            return DataCollection;
        }

        /// <summary>
        /// The last two arguments are ignored by every helper below; each just forwards to the
        /// framework call.
        /// </summary>
        internal static IsolatedStorageFileStream CreateFile(IsolatedStorageFile storage, string path, int code, int key)
        {
            return storage.CreateFile(path);
        }

        internal static bool Navigate(NavigationService navigation, Uri target, int code, int key)
        {
            return navigation.Navigate(target);
        }

        internal static string GetCompanyName(ContactCompanyInformation company, int code, int key)
        {
            return company.CompanyName;
        }

        internal static void AddNavigationFailedHandler(Frame frame, NavigationFailedEventHandler handler, int code, int key)
        {
            frame.NavigationFailed += handler;
        }
    }
}
