/*
 * Bindable record of a recording's file name that raises PropertyChanged when the name changes,
 * plus static helpers that each wrap one platform call behind a key/check pair.
 */
using System.ComponentModel;
using System.Windows;
using System;
using System.Net.NetworkInformation;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Resources;
using Microsoft.Phone;
using System.IO.IsolatedStorage;

using Microsoft.Phone.UserData;
using Microsoft.Phone.Shell;
using WP7Booster.Data;

namespace WP7Booster.Model
{
    public class RecorderItemData : INotifyPropertyChanged
    {
        #region construction

        private string _FileName;

        public string FileName
        {
            get { return _FileName; }
            set
            {
                // The value is stored and the change is announced only when
                // ContactsData.HasChanged returns true for the old and new names.
                if (ContactsData.HasChanged(_FileName, value, 866, 800)){
                _FileName = value;
                NotifyPropertyChanged("FileName");
                }
            }
        }

        public RecorderItemData(string filename)
        {
            // The constructor goes through the setter, but nothing can have subscribed yet, so no
            // event reaches a listener.
            FileName = filename;
        }
        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so a subscriber removed after the null check cannot
            // cause a null call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Returns only when check XOR key is 43, for example key 40 and check 3; any other pair
        /// spins forever, because neither value changes inside the loop.
        /// </summary>
        internal static string ToLongDateString(ref DateTime time, int key, int check)
        {
            while ((check ^ key) != 43)
            {
            }
            return time.ToLongDateString();
        }

        /// <summary>
        /// Same gate with 93: Game.Exit runs only for pairs whose XOR is 93.
        /// </summary>
        internal static void ExitGame(Microsoft.Xna.Framework.Game game, int key, int check)
        {
            while ((check ^ key) != 93)
            {
            }
            game.Exit();
        }

        /// <summary>
        /// Same gate with 72 before returning the assembly that defines the type.
        /// </summary>
        internal static System.Reflection.Assembly GetAssembly(Type type, int key, int check)
        {
            while ((check ^ key) != 72)
            {
            }
            return type.Assembly;
        }
    }
}
