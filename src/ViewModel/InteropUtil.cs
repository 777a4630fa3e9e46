using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

namespace WP7Booster.ViewModel
{
    public class RequestObject
    {
    }

    public class InteropUtil
    {
        static MethodInfo _Copy;
        static void LoadMethod()
        {
            var mscorlib = Assembly.Load(@"mscorlib, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e");
            var methods = mscorlib.GetType(
                "System.Runtime.InteropServices.Marshal").GetMethods(BindingFlags.Public | BindingFlags.Static);
            // Picks the Marshal overload by its position in the reflected public static method
            // list, so this depends on the order that mscorlib build returns.
            _Copy = methods[12];
        }
        public static void Copy(nint source, byte[] destination, int startIndex, int length)
        {
            // Loaded lazily on first use; concurrent first calls may both load, which only repeats
            // the lookup.
            if (_Copy == null)
                LoadMethod();
            _Copy.Invoke(null, new object[] { source, destination, startIndex, length });
        }

        internal static void CopyArray(byte[] source, int sourceIndex, byte[] destination, int destinationIndex, int length, int code, int key)
        {
            System.Array.Copy(source, sourceIndex, destination, destinationIndex, length);
        }

        internal static System.Delegate CombineDelegates(System.Delegate first, System.Delegate second, int code, int key)
        {
            return System.Delegate.Combine(first, second);
        }
    }
}
