using System.Collections.Concurrent;
using System.Timers;

namespace common.lanvitia.net
{
    /// <summary>
    /// 异步非阻塞写日志帮助类
    /// </summary>
    public partial class LogHelper
    {
        /// <summary>
        /// 单例
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// The single shared instance, created lazily under _lock.
        /// </summary>
        private static LogHelper logger = null;

        /// <summary>
        /// 队列
        /// </summary>
        private ConcurrentQueue<LogEntity> logQueue = null;

        /// <summary>
        /// 定时器
        /// </summary>
        private System.Timers.Timer logTimer = null;

        /// <summary>
        /// 日志文件大小
        /// </summary>
        private int fileMaxSize = 3145728;//3MB

        /// <summary>
        /// Private, so instances come only from inside the class.
        /// </summary>
        private LogHelper()
        {
            if (logQueue == null)
            {
                logQueue = new ConcurrentQueue<LogEntity>();
            }
            logTimer = new System.Timers.Timer();
            // The queue is drained every 200 ms, so an entry can wait up to about that long before
            // it is written.
            logTimer.Interval = 200;//200ms
            logTimer.Elapsed += new ElapsedEventHandler(LogTimer_Elapsed);
            // The timer starts at construction and keeps firing for the life of the process.
            logTimer.Enabled = true;
        }
    }
}
