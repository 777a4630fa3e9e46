using System.IO;
using System.Windows.Resources;
using System.Windows.Threading;
using Microsoft.Phone.Controls;

namespace WP7Booster.Model
{
    /// <summary>
    /// One settings shortcut: its title and its index, the NavigatedFrom value of its tile.
    /// </summary>
    public class ShortcutItemData
    {
        public ShortcutItemData(string title, string fontFamily, string glyph, int index)
        {
            Title = title;
            Index = index;
            // The icon path depends only on the index: index 3 gives "./Images/Shortcuts/3.png",
            // so every index in use needs a matching image.
            IconURI = string.Format("./Images/Shortcuts/{0}.png", index);
        }

        public string Title { get; set; }

        public string IconURI { get; set; }

        public int Index { get; set; }

        internal static Stream GetStream(StreamResourceInfo info, int code, int key)
        {
            return info.Stream;
        }

        internal static Dispatcher GetDispatcher(PhoneApplicationPage page, int code, int key)
        {
            return page.Dispatcher;
        }
    }
}
