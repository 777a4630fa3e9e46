/*
 * Holds one static helper that turns a VideoCamera's lamp on or off by assigning its LampEnabled
 * property; the constructor does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Tasks;
using System.Security;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Phone;

namespace WP7Booster.ViewModel
{
    public class FileServer
    {
        public FileServer()
        {
        }

        internal static void SetLampEnabled(VideoCamera camera, bool lampEnabled, int code, int key)
        {
            camera.LampEnabled = lampEnabled;
        }
    }
}
