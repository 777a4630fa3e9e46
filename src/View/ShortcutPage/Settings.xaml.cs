/*
 * Maps an integer shortcut index to a phone action: one of four connection settings pages, a
 * reboot or power-off through Utility, or an empty email or SMS composer. When the page opens with
 * a NavigatedFrom query value, OnNavigatedTo parses it and runs the matching action at once as a
 * tile launch. DispatcheClickEvent is static and keeps no state, so it can be called without an
 * instance of the page. An index outside 0 to 7 matches no case and does nothing. Two internal
 * static helpers pass some of their arguments on to ComBridge and return the current CultureInfo.
 */
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Controls.Primitives;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using WP7Booster.ViewModel;
using WP7Booster.Model;
using WP7Booster.Engine;
using WP7Booster.Data;

namespace WP7Booster.View.ShortcutPage
{
    public partial class Settings : PhoneApplicationPage
    {
        #region Const

        // Configuration Group
        internal const int iWiFiSetting = 0;
        /// <summary>
        /// These values are both case labels in DispatcheClickEvent and NavigatedFrom query values,
        /// so they must stay distinct; a duplicate case label would not compile.
        /// </summary>
        internal const int iCellularSetting = 1;
        internal const int iBluetoothSetting = 2;
        internal const int iAirplaneModeSetting = 3;

        // Functions Group
        internal const int iReboot = 4;
        internal const int iPowerOff = 5;

        // Email Group
        internal const int iEmailHotmail = 6;

        // SMS Group
        internal const int iSms = 7;
        #endregion

        #region

        /// <summary>
        /// Creates and initializes instance of page
        /// </summary>
        public Settings()
        {
            InitializeComponent();         
        }
        #endregion (private)

        #region Page Events
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {          
            // Stays null when the key is absent, and the check below uses that to skip
            // dispatching.
            string tempNavigationInformation = null;

            if (NavigationContext.QueryString != null)
            {
                NavigationContext.QueryString.TryGetValue("NavigatedFrom", out tempNavigationInformation);

                if (tempNavigationInformation != null)
                {
                    // A value such as "2" opens Bluetooth settings and then exits the app; text
                    // that is not an integer makes int.Parse throw before the base call runs.
                    DispatcheClickEvent(int.Parse(tempNavigationInformation), true);
                }
            }

            // The base navigation handling runs only after the action has been started.
            base.OnNavigatedTo(e);
        }
        #endregion

        #region Click events handlers
        /// <summary>
        /// This is the factory method to dispatch specific Click events in response to application request. Both the tiles and list items use this method to lunch the shortcut
        /// </summary>
        /// <param name="bFromTiles">Determines whether this function was called from a tile; the application then exits after opening the settings</param>
        public static void DispatcheClickEvent(int nIndex, bool bFromTiles)
        {
            // There is no default branch, so an unknown index falls through without any effect.
            switch(nIndex)
            {
                case iWiFiSetting:
                    {
                        ConnectionSettingsTask connectionSettingsTask = new ConnectionSettingsTask();

                        connectionSettingsTask.ConnectionSettingsType = ConnectionSettingsType.WiFi;
                        connectionSettingsTask.Show();
                        // Only tile launches close the app, right after the settings page is
                        // requested, by calling Exit on a newly made XNA Game object; list-item
                        // launches leave the app running.
                        if (bFromTiles == true)
                            (new Microsoft.Xna.Framework.Game()).Exit();
                        break;
                    }
                  
                case iCellularSetting:
                    {
                        ConnectionSettingsTask connectionSettingsTask = new ConnectionSettingsTask();
                        connectionSettingsTask.ConnectionSettingsType = ConnectionSettingsType.Cellular;
                        connectionSettingsTask.Show();
                        if (bFromTiles == true)
                            (new Microsoft.Xna.Framework.Game()).Exit(); 
                        break;
                    }

                case iBluetoothSetting:
                    {
                        ConnectionSettingsTask connectionSettingsTask = new ConnectionSettingsTask();
                        connectionSettingsTask.ConnectionSettingsType = ConnectionSettingsType.Bluetooth;
                        connectionSettingsTask.Show();
                        if (bFromTiles == true)
                            (new Microsoft.Xna.Framework.Game()).Exit();
                        break;
                    }
                    
                case iAirplaneModeSetting:
                    {
                        ConnectionSettingsTask connectionSettingsTask = new ConnectionSettingsTask();
                        connectionSettingsTask.ConnectionSettingsType = ConnectionSettingsType.AirplaneMode;
                        connectionSettingsTask.Show();

                        if (bFromTiles == true)
                            (new Microsoft.Xna.Framework.Game()).Exit(); 
                        break;
                    }

                case iReboot:
                    {
                        // Reboot and power-off ignore bFromTiles and never exit the app.
                        Utility.Reboot();
                        break;
                    }

                case iPowerOff:
                    {
                        Utility.PowerOff();
                        break;
                    }                   

                #region Send Email (Hotmail)
                // No recipient, subject or body is set, so the composer opens empty.
                case iEmailHotmail:
                    {
                        EmailComposeTask emailcomposetask = new EmailComposeTask();
                        emailcomposetask.Show();
                        break;
                    }
                #endregion

                #region Send SMS
                case iSms:
                    {
                        SmsComposeTask sms = new SmsComposeTask();
                        // Like the email case, this ignores bFromTiles and shows an empty message.
                        sms.Show();
                        break;
                    }
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Passes dllName and clsid on to ComBridge.RegisterComDll.
        /// </summary>
        internal static void RegisterComDll(string dllName, System.Guid clsid, int code, int key)
        {
            Microsoft.Phone.InteropServices.ComBridge.RegisterComDll(dllName, clsid);
        }

        /// <summary>
        /// Returns the culture of the current thread.
        /// </summary>
        internal static System.Globalization.CultureInfo GetCurrentCulture(int code, int key)
        {
            return System.Globalization.CultureInfo.CurrentCulture;
        }
    }
}
