using System;
using System.IO;

namespace common.lanvitia.net
{
    /// <summary>
    /// Path helpers shared by the library.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Gives the full path of a relative path under the application folder.
        /// </summary>
        public static string MyMapPath(string path)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
        }
    }
}
