/*
 * Carries one log line from LogHelper.WriteLog to the timer that writes it: time, message, logger
 * name and the mapped file path.
 */
using System;

namespace common.lanvitia.net
{
    /// <summary>
    /// 日志对象
    /// </summary>
    public class LogEntity
    {
        /// <summary>
        /// 时间
        /// </summary>
        private DateTime _time;
        /// <summary>
        /// Set when the entry is queued, so the written stamp shows when WriteLog ran, not when the
        /// timer wrote the line.
        /// </summary>
        public System.DateTime Time
        {
            get { return _time; }
            set { this._time = value; }
        }

        /// <summary>
        /// 日志消息
        /// </summary>
        private string _message;
        public string Message
        {
            get { return _message; }
            set { this._message = value; }
        }

        /// <summary>
        /// 日志logger名称
        /// </summary>
        private string _loggerName;
        public string LoggerName
        {
            get { return _loggerName; }
            set { this._loggerName = value; }
        }

        /// <summary>
        /// 日志logger路径
        /// </summary>
        private string _filename;
        /// <summary>
        /// Full path from Utils.MyMapPath; LogHelper picks the RollingFlatFile by this value.
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set { this._filename = value; }
        }
    }
}
