using System.Diagnostics;

namespace common.lanvitia.net
{
    internal class RollingDefaultTraceListener : DefaultTraceListener
    {
        private long m_RollingSizeKB;
        private int m_maxRollingLogs;
        private RollingFlatFile file;

        public string LogFileName { get; set; }

        /// <summary>
        /// Sizes are only stored here; no file is opened by the constructor.
        /// </summary>
        public RollingDefaultTraceListener(long rollingSizeKB, int maxRollingLogs) : base()
        {
            this.m_RollingSizeKB = rollingSizeKB;
            this.m_maxRollingLogs = maxRollingLogs;
        }


        /// <summary>
        /// Every Write is sent to WriteLine, so partial writes always end in a line break.
        /// </summary>
        public override void Write(string message)
        {
            WriteLine(message);
        }

        /// <summary>
        /// The indent is written as it is, not sent to WriteLine, so it can't ask for another indent.
        /// </summary>
        protected override void WriteIndent()
        {
            NeedIndent = false;
            base.Write(new string(' ', IndentLevel * IndentSize));
        }
    }
}
