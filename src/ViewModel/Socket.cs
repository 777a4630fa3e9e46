using System;

namespace WP7Booster.ViewModel
{
    /// <summary>
    /// A socket over the handles of the native socket server (see Native).
    /// </summary>
    public class Socket
    {
        public nint InternalSocket { get; set; }

        internal static string GetRuntimeVersion(int code, int key)
        {
            return Environment.Version.ToString();
        }
    }
}
