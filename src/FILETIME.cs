/*
 * A 64-bit Windows file time split into two 32-bit halves, low part first.
 */
using System.Runtime.InteropServices;

namespace WP7Booster
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]

    public struct FILETIME
    {
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }
}
