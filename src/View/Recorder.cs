using System;
using System.Text;

namespace WP7Booster.View
{
    public class Recorder
    {
        /// <summary>
        /// A note's save time as the list shows it.
        /// </summary>
        public static string ConvertDateTimeToString(DateTime time)
        {
            return time.ToString("g");
        }

        internal static string ToText(string text, int code, int key)
        {
            return text;
        }

        /// <summary>
        /// The backup's text encoding (see ContactsData.wrap).
        /// </summary>
        internal static Encoding GetUTF8(int code, int key)
        {
            return Encoding.UTF8;
        }
    }
}
