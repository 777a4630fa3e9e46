/*
 * Exposes one static GlobalResources instance through an instance property, so every
 * LocalizedStrings object returns the same shared resources.
 */
using System.Windows;
using Microsoft.Phone.Shell;

namespace WP7Booster
{
    public class LocalizedStrings
    {
        private static GlobalResources localizedResources = new GlobalResources();

        public GlobalResources LocalizedResources
        {
            get
            {
                return localizedResources;
            }
        }
    }
}
