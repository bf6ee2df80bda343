using System.Collections.Generic;

namespace common.lanvitia.net
{
    public static class GlobalLoggers
    {
        /// <summary>
        /// Never initialized here, so it stays null until something assigns it.
        /// </summary>
        private static Dictionary<string, RollingFlatFile> loggers;
    }
}
