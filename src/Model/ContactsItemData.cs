using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace WP7Booster.Model
{
    /// <summary>
    /// One contact row; Picture holds the contact's picture bytes, or null.
    /// </summary>
    public class ContactsItemData
    {
        public byte[] Picture { get; set; }

        internal static void AddNavigatedHandler(PhoneApplicationFrame frame, NavigatedEventHandler handler, int code, int key)
        {
            frame.Navigated += handler;
        }
    }
}
