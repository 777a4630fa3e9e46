/*
 * Static pass-through helpers, each reading or writing one property on a platform object: a
 * ringtone task's display name, a page's navigation context, a syndication content's text and a
 * microphone's buffer duration. No argument is checked, so a null target fails on the property
 * access itself.
 */
using System;
using System.ServiceModel.Syndication;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework.Audio;

namespace WP7Booster.Accessors
{
    internal sealed class PlatformAccessors
    {
        internal static void SetRingtoneDisplayName(SaveRingtoneTask task, string displayName, int first, int second)
        {
            task.DisplayName = displayName;
        }

        internal static NavigationContext GetNavigationContext(Page page, int first, int second)
        {
            return page.NavigationContext;
        }

        internal static string GetText(TextSyndicationContent content, int first, int second)
        {
            return content.Text;
        }

        internal static TimeSpan GetBufferDuration(Microphone microphone, int first, int second)
        {
            return microphone.BufferDuration;
        }
    }
}
