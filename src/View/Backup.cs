using System;

namespace WP7Booster.View
{
    public class Backup
    {
        internal static long ToInt64(ref IntPtr pointer, int code, int key)
        {
            // In a 32-bit process the pointer value is sign-extended to 64 bits.
            return pointer.ToInt64();
        }
    }
}
