using System.IO;

namespace WP7Booster.ViewModel
{
    public class SocketStream
    {
        internal static long GetLength(Stream stream, int code, int key)
        {
            // Streams that cannot seek, such as network streams, throw NotSupportedException here.
            return stream.Length;
        }
    }
}
