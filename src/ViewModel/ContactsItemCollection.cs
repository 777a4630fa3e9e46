using System;
using Microsoft.Phone;

namespace WP7Booster.ViewModel
{
    public class ContactsItemCollection
    {
        /// <summary>
        /// Milliseconds since the system started.
        /// </summary>
        internal static int GetTickCount(int code, int key)
        {
            // Wraps to negative after about 24.9 days of uptime; compare differences, not values.
            return Environment.TickCount;
        }

        internal static void StopRecording(VideoCamera camera, int code, int key)
        {
            camera.StopRecording();
        }
    }
}
