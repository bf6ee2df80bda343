using System.Collections.Generic;
using System.Text;

namespace common.lanvitia.net
{
    public static class GlobalLoggers
    {
        private static readonly object syncRoot = new object();

        /// <summary>
        /// Never initialized here, so it stays null until something assigns it.
        /// </summary>
        private static Dictionary<string, RollingFlatFile> loggers;

        /// <summary>
        /// Returns the file kept for fileName, making it with the given settings on first use, so every
        /// writer of one file shares one instance and its lock.
        /// </summary>
        public static RollingFlatFile GetLogger(string fileName, Encoding encoding, long rollSizeKB, int maxNumberOfRollingLogs)
        {
            lock (syncRoot)
            {
                if (loggers == null)
                {
                    loggers = new Dictionary<string, RollingFlatFile>();
                }
                RollingFlatFile file;
                if (!loggers.TryGetValue(fileName, out file))
                {
                    file = new RollingFlatFile(encoding, fileName, rollSizeKB, maxNumberOfRollingLogs);
                    loggers.Add(fileName, file);
                }
                return file;
            }
        }
    }
}
