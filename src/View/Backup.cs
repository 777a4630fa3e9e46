using System;

namespace WP7Booster.View
{
    public class Backup
    {
        internal static long ႭႰ(ref IntPtr pointer, int code, int key)
        {
            return pointer.ToInt64();
        }
    }
}
