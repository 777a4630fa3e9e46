/*
 * Builds the list of device facts shown as rows. Each row is an InfoItemData that pairs a resource
 * title and an icon string with a value read from SysInfo, the current cultures, the tick count,
 * the runtime version or the sensor list. The constructor builds the rows at once, and they live
 * in DataCollection rather than in the List base, which this code leaves empty. The static helpers
 * at the end each spin on a key and check pair before one media or task call.
 */
using System.Collections.Generic;
using WP7Booster.ViewModel;
using System.Collections.ObjectModel;
using WP7Booster.Model;
using Microsoft.Phone.Shell;
using WP7Booster.Data;
using WP7Booster.View;
using System;
using Microsoft.Phone.Tasks;
using System.Windows.Controls;
using System.Windows;
using BackupPage = WP7Booster.View.BackupPage;
using ShortcutPage = WP7Booster.View.ShortcutPage;

namespace WP7Booster.ViewModel
{
    public class InfoItemCollection : List<InfoItemData>
    {
        private ObservableCollection<InfoItemData> dataCollection;

        public InfoItemCollection()
        {
            BuildCollection();
        }

        public ObservableCollection<InfoItemData> DataCollection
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
        /// Each call replaces DataCollection with a new ObservableCollection instead of clearing
        /// the old one, and the setter raises no notification. A view bound to the earlier instance
        /// therefore keeps the old rows until it reads the property again. Values are read once per
        /// call and do not refresh by themselves.
        /// </summary>
        public ObservableCollection<InfoItemData> BuildCollection()
        {
            DataCollection = new ObservableCollection<InfoItemData>();
            DataCollection.Add(new InfoItemData(GlobalResources.InfoModel, SysInfo.GetModel(), BackupPage.ViewContacts.ႥႭ(2046535741)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoOS, SysInfo.GetOSVer(), BackupPage.ViewContacts.ႥႥ(881668550)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoFirmware, SysInfo.GetFirmwareVer(), BackupPage.ViewContacts.Ⴓ(1267225703)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoBattery, SysInfo.GetBattery(), BackupPage.ViewContacts.ႥႭ(2046535740)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoResolution, SysInfo.GetResolution(), BackupPage.ViewContacts.ႥႥ(881668551)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoRAM, SysInfo.GetTotalMemory(), BackupPage.ViewContacts.Ⴓ(1267225702)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoAvailableROM, SysInfo.GetAvailableInternalStorage(), BackupPage.ViewContacts.ႥႭ(2046535743)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoTimezone, SysInfo.GetTimeZone(), BackupPage.ViewContacts.ႥႥ(881668548)));
            // The region row uses the current culture and the language row the current UI culture.
            // The key pair 104 and 19 meets the 123 check in GetCurrentUICulture.
            DataCollection.Add(new InfoItemData(GlobalResources.InfoRegion, RecorderHelper.GetDisplayName(ShortcutPage.Settings.GetCurrentCulture(254, 209), 180, 178), BackupPage.ViewContacts.ႥႥ(881668549)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoLanguage, RecorderHelper.GetDisplayName(InfoItemData.GetCurrentUICulture(104, 19), 625, 631), BackupPage.ViewContacts.ႥႥ(881668570)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoCellular, SysInfo.GetCellularName(), BackupPage.ViewContacts.Ⴓ(1267225703)));
            // This TimeSpan constructor takes milliseconds as its last argument, so a count of
            // 90061000 becomes 1 day, 1 hour, 1 minute and 1 second before formatting.
            DataCollection.Add(new InfoItemData(GlobalResources.InfoUptime, Utility.FormatDatetime(new TimeSpan(0, 0, 0, 0, ContactsItemCollection.GetTickCount(437, 398))), BackupPage.ViewContacts.Ⴓ(1267225701)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoRuntime, Recorder.ToText(Socket.GetRuntimeVersion(101, 60), 272, 260), BackupPage.ViewContacts.Ⴓ(1267225700)));
            // The sensor list is indexed 0 to 3 without a length check, so fewer than four entries
            // throws here.
            Collection<string> item = SysInfo.EnumSensor();
            DataCollection.Add(new InfoItemData(GlobalResources.InfoGyroscope, Recorder.ToText(item[0], 806, 818), BackupPage.ViewContacts.ႥႥ(881668571)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoAccelerometer, Recorder.ToText(item[1], 11, 31), BackupPage.ViewContacts.ႥႭ(2046535742)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoCompass, item[2].ToString(), BackupPage.ViewContacts.Ⴓ(1267225703)));
            DataCollection.Add(new InfoItemData(GlobalResources.InfoMotion, item[3].ToString(), BackupPage.ViewContacts.ႥႥ(881668570)));
            return DataCollection;
        }

		/// <summary>
		/// Each helper here loops until check XOR key equals its own constant (28, 12, 127 or 39),
		/// so callers must pass a matching pair or the call never returns. For example, key 10 with
		/// check 22 gives 28.
		/// </summary>
		internal static void StopMedia(MediaElement media, int key, int check)
		{
			while ((check ^ key) != 28)
			{
			}
			media.Stop();
		}

		internal static void SetRingtoneSource(SaveRingtoneTask task, Uri source, int key, int check)
		{
			while ((check ^ key) != 12)
			{
			}
			task.Source = source;
		}

		internal static void SetConnectionSettingsType(ConnectionSettingsTask task, ConnectionSettingsType type, int key, int check)
		{
			while ((check ^ key) != 127)
			{
			}
			task.ConnectionSettingsType = type;
		}

		internal static void PlayMedia(MediaElement media, int key, int check)
		{
			while ((check ^ key) != 39)
			{
			}
			media.Play();
		}
    }
}
