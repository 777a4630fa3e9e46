/*
 * Turns a ContactsItemData in a binding into an image. It uses the contact's own picture if that
 * decodes, otherwise a bundled default user picture, and returns null for any other value.
 * ConvertBack always yields null, so the binding works one way only. The class also holds static
 * helpers that gate a platform call on the XOR of a key and a check.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WP7Booster.Model;
using Microsoft.Phone.Controls;

using System.Net.NetworkInformation;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Shell;
using System.Windows.Resources;
using Microsoft.Phone;
using Microsoft.Phone.UserData;
using System.IO;
using System.ComponentModel;
using System.Windows.Navigation;
using WP7Booster.View;

using Microsoft.Phone.Tasks;
using NotepadPage = WP7Booster.View.NotepadPage;

namespace WP7Booster.ViewModel
{
    public class ContactsImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var item = value as ContactsItemData;
            // A null value or one that is not a contact yields null, so the bound image shows
            // nothing.
            if (item == null)
            {
                return null;
            }
            if (item.Picture != null)
            {
                // An ArgumentException while decoding the contact's picture drops through to the
                // default image instead of failing the binding.
                try
                {
                    return NotepadPage.Editor.DecodePicture(item.Picture, 656, 748);
                }
                catch (ArgumentException)
                {
                }
               
            }
            // If the resource is missing, sr is null and the converter returns null.
            StreamResourceInfo sr = Downloads.GetResourceStream(new Uri("/Assets/Contacts/Users.png", UriKind.Relative), 96, 105);
            if (sr != null)
                return Microsoft.Phone.PictureDecoder.DecodeJpeg(ShortcutItemData.GetStream(sr, 126, 50));
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        internal static NavigationService GetNavigationService(Page page, int key, int check)
        {
            // Equal key and check give an XOR of 0 and return null; for example 5 and 5 give null,
            // while 5 and 6 give the page's NavigationService.
            return (0 != (check ^ key)) ? page.NavigationService : null;

        }

        /// <summary>
        /// With an XOR of 51 the parts are joined by Path.Combine; with 52 they are concatenated as
        /// is, so "docs" and "a.wav" give "docsa.wav". Any other pair loops forever.
        /// </summary>
        internal static string CombinePath(string path, string name, int key, int check)
        {
            while (true)
            {
                switch (check ^ key)
                {
                    case 51:
                        return System.IO.Path.Combine(path, name);
                    case 52:
                        return path + name;
                }
            }
        }

        /// <summary>
        /// Sets the background only when check XOR key is 35; other pairs never return.
        /// </summary>
        internal static void SetBackground(Control control, Brush brush, int key, int check)
        {
            while ((check ^ key) != 35)
            {
            }
            control.Background = brush;
        }

        /// <summary>
        /// Sets IsIndeterminate only when check XOR key is 126; other pairs never return.
        /// </summary>
        internal static void SetIsIndeterminate(ProgressBar progressBar, bool isIndeterminate, int key, int check)
        {
            while ((check ^ key) != 126)
            {
            }
            progressBar.IsIndeterminate = isIndeterminate;
        }
    }    
}
