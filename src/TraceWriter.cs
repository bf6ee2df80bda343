/*
 * Writes log entries, one file per logger ID under logs/, plus a shared logs/global.log. Being a
 * MarshalByRefObject, it can serve as the ILogger that LoggerOperationContext unmarshals from
 * another AppDomain. Each entry gets optional bracketed prefixes and the current time. It then
 * goes either onto LogHelper's queue for its timer to write or straight to a RollingFlatFile from
 * GlobalLoggers. The constructor fetches the global file at once, and Close disposes it.
 */
using System;
using System.Text;
using System.Security.Permissions;


namespace common.lanvitia.net
{
    public sealed partial class TraceWriter : MarshalByRefObject, IDisposable, ILogger
    {
        RollingFlatFile file;
        Encoding encoding;
        bool identity_in_log;
        bool sponsor_in_log;
        bool log_asynchronously;

        /// <summary>
        /// Same as the full constructor, with asynchronous logging on.
        /// </summary>
        public TraceWriter(Encoding encoding, long rollKBThreshold, int maxRollKBLogs,
            string callerIdentityInLog, string sponsorNameInLog, bool identity_in_log, bool sponsor_in_log, bool caller_in_log
            )
            : this(encoding, rollKBThreshold, maxRollKBLogs, callerIdentityInLog, sponsorNameInLog, identity_in_log, sponsor_in_log, caller_in_log, true)
        {

        }

        private string sponsorNameInLog = String.Empty;
        private bool callerInLog = true;
        /// <summary>
        /// Default of 10 * 1024 KB, 10 MB; both constructors overwrite it.
        /// </summary>
        private long rollKBThreshold = 10 * 1024;
        private int maxRollKBLogs = 1;
        /// <summary>
        /// Set only through SponsorName; Write prints sponsorNameInLog instead, so changing
        /// SponsorName leaves entries unchanged.
        /// </summary>
        private string sponsorName = string.Empty;
        private string callerIdentityInLog = string.Empty;

        public TraceWriter(Encoding encoding, long rollKBThreshold, int maxRollKBLogs, string callerIdentityInLog, string sponsorNameInLog,
            bool identity_in_log, bool sponsor_in_log, bool caller_in_log,
            bool log_asynchronously)
        {
            this.encoding = encoding;
            this.rollKBThreshold = rollKBThreshold;
            this.maxRollKBLogs = maxRollKBLogs;
            this.sponsorNameInLog = sponsorNameInLog;
            this.identity_in_log = identity_in_log;
            this.sponsor_in_log = sponsor_in_log;
            this.callerInLog = caller_in_log;
            this.callerIdentityInLog = callerIdentityInLog;
            this.log_asynchronously = log_asynchronously;
            // Fetched here with the settings just stored, so later threshold changes do not apply
            // to this file.
            this.file = GetFile("global");
        }

        /// <summary>
        /// Writes one entry to logs/loggerID.log, prefixed with the names the flags ask for and the
        /// direction; a hex dump goes on the next line.
        /// </summary>
        public void Write(string loggerID, string logMessage, LogMessageDirection direction, string hexdump)
        {
            // With identity and caller on, sponsor off and no direction, an entry reads "[orders]
            // [client] text".
            StringBuilder entry = new StringBuilder();
            if (identity_in_log)
            {
                entry.Append("[" + loggerID + "] ");
            }
            if (sponsor_in_log)
            {
                entry.Append("[" + sponsorNameInLog + "] ");
            }
            if (callerInLog)
            {
                entry.Append("[" + callerIdentityInLog + "] ");
            }
            if (direction != LogMessageDirection.None)
            {
                // Prints the enum member's name followed by a space.
                entry.Append(direction + " ");
            }
            entry.Append(logMessage);
            if (!string.IsNullOrEmpty(hexdump))
            {
                entry.Append(Environment.NewLine + hexdump);
            }
            // The file is fetched even in asynchronous mode, where WriteEntry ignores it.
            WriteEntry(GetFile(loggerID), loggerID, entry.ToString());
        }

        public void Write(string loggerID, string logMessage, string hexdump)
        {
            Write(loggerID, logMessage, LogMessageDirection.None, hexdump);
        }

        /// <summary>
        /// Writes "[category] message" to logs/global.log.
        /// </summary>
        public void GlobalWrite(string message, LogMessageCategory category)
        {
            WriteEntry(file, "global", "[" + category + "] " + message);
        }

        /// <summary>
        /// Closes logs/global.log; the next entry opens it again.
        /// </summary>
        public void Close()
        {
            // Disposing a RollingFlatFile rolls it over, so with rolling on this also archives
            // global.log.
            file.Dispose();
        }

        private RollingFlatFile GetFile(string loggerName)
        {
            // loggerID goes into the path as it is, so each distinct ID gives its own file.
            return GlobalLoggers.GetLogger(Utils.MyMapPath("logs/" + loggerName + ".log"), encoding, rollKBThreshold, maxRollKBLogs);
        }

        /// <summary>
        /// Queues the entry for LogHelper when logging asynchronously, else writes it at once.
        /// </summary>
        private void WriteEntry(RollingFlatFile logFile, string loggerName, string message)
        {
            // LogHelper requests the file with its own 3072 KB and one archive rather than this
            // writer's settings, and it takes the time when the entry is queued.
            if (log_asynchronously)
            {
                LogHelper.Instance.WriteLog(loggerName, message);
            }
            else
            {
                logFile.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message);
            }
        }

        public long LogKByteThreshold
        {
            get
            {
                return this.rollKBThreshold;
            }
            set
            {
                // Affects only files fetched afterwards; the global file was fetched in the
                // constructor.
                this.rollKBThreshold = value;
            }
        }

        public int MaxNumberOfRollingLogs
        {
            get
            {
                return this.maxRollKBLogs;
            }
            set
            {
                this.maxRollKBLogs = value;
            }
        }

        /// <summary>
        /// Has no setter, so only a constructor can assign it; the ones here do not.
        /// </summary>
        public string OutputPath { get; }

        public string SponsorName
        {
            get { return sponsorName; }
            set { sponsorName = value; }
        }

        public string CallerIdentity
        {
            // Returns the caller name printed in entries; there is no setter.
            get { return callerIdentityInLog; }
        }

        void IDisposable.Dispose()
        {
            Close();
        }
    }
}
