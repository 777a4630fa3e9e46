using Microsoft.Phone.Shell;

namespace WP7Booster.View.BackupPage
{
    public class ViewContacts
    {
        // The code's own strings are hidden behind these three lookups by its author. No decoder
        // is written for them: each returns an empty string, and what needs one stops there.
        internal static string Ⴓ(int id)
        {
            return string.Empty;
        }

        internal static string ႥႭ(int id)
        {
            return string.Empty;
        }

        internal static string ႥႥ(int id)
        {
            return string.Empty;
        }

        internal static PhoneApplicationService GetPhoneApplicationService(int code, int key)
        {
            return PhoneApplicationService.Current;
        }
    }
}
