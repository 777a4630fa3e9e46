namespace WP7Booster.View
{
    public class Sync
    {
        internal static string Concat(string first, string second, string third, int code, int key)
        {
            // A null part counts as an empty string, so no null is returned.
            return string.Concat(first, second, third);
        }
    }
}
