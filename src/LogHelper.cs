using System;
using System.Collections.Concurrent;
using System.Text;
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

        /// <summary>
        /// The shared instance, made on first use.
        /// </summary>
        public static LogHelper Instance
        {
            get
            {
                lock (_lock)
                {
                    if (logger == null)
                    {
                        logger = new LogHelper();
                    }
                    return logger;
                }
            }
        }

        /// <summary>
        /// Queues a message for logs/loggerName.log and returns at once; the timer writes it.
        /// </summary>
        public void WriteLog(string loggerName, string message)
        {
            LogEntity entity = new LogEntity();
            entity.Time = DateTime.Now;
            entity.Message = message;
            entity.LoggerName = loggerName;
            entity.Filename = Utils.MyMapPath("logs/" + loggerName + ".log");
            logQueue.Enqueue(entity);
        }

        /// <summary>
        /// Drains the queue in order; the lock keeps two ticks from interleaving entries.
        /// </summary>
        private void LogTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (logQueue)
            {
                LogEntity entity;
                while (logQueue.TryDequeue(out entity))
                {
                    RollingFlatFile file = GlobalLoggers.GetLogger(entity.Filename, Encoding.UTF8, fileMaxSize / 1024, 1);
                    file.Write(entity.Time.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + entity.Message);
                }
            }
        }
    }
}
