/*
 * Static helpers that forward to single platform calls: setting a tile's back title, looking up a
 * type by name in an assembly, and reading Debugger.IsAttached.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Phone.Shell;

namespace WP7Booster.Data
{
    public class AppointmentData
    {
        internal static void SetBackTitle(StandardTileData tileData, string backTitle, int first, int second)
        {
            tileData.BackTitle = backTitle;
        }

        /// <summary>
        /// Assembly.GetType returns null when the assembly has no type of that name, so callers get
        /// null rather than an exception.
        /// </summary>
        internal static Type GetAssemblyType(Assembly assembly, string typeName, int first, int second)
        {
            return assembly.GetType(typeName);
        }

        internal static bool IsDebuggerAttached(int first, int second)
        {
            return Debugger.IsAttached;
        }
    }
}
