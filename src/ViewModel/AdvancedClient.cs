using System;

namespace WP7Booster.ViewModel
{
    public class AdvancedClient
    {
        /// <summary>
        /// Gives null once nothing is left.
        /// </summary>
        internal static Delegate RemoveDelegate(Delegate source, Delegate value, int code, int key)
        {
            return Delegate.Remove(source, value);
        }

        /// <summary>
        /// Hours part only: 1.02:30:00 gives 2.
        /// </summary>
        internal static int GetHours(ref TimeSpan span, int code, int key)
        {
            return span.Hours;
        }
    }
}
