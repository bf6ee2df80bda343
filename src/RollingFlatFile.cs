using System;
using System.IO;
using System.Text;

namespace common.lanvitia.net
{
    public partial class RollingFlatFile : IDisposable
    {
        private sealed partial class Disposer : IDisposable
        {
            private RollingFlatFile file;
            private StreamWriter writer;

            public Disposer(RollingFlatFile file)
            {
                this.file = file;
            }

            private bool PerformsRolling
            {
                get
                {
                    // Rolling is off when the size limit is zero or negative.
                    return (file.RollSizeInBytes > 0);
                }
            }

            /// <summary>
            /// Sorts file names in descending order; with the default timestamp pattern, names
            /// compare as dates, so the newest comes first.
            /// </summary>
            private static Comparison<FileInfo> FILECOMPARISON = delegate(FileInfo info1, FileInfo info2)
            {
                return -info1.Name.CompareTo(info2.Name);
            };

            /// <summary>
            /// Disposing rolls the file over once more before it is released.
            /// </summary>
            public void Dispose()
            {
                RollOver();
            }
        }

        protected Encoding encoding;
        protected string timeStampPattern;
        private Disposer disposer;
        private string fileName;
        protected object syncRoot = new object();
        private long m_RollingSizeKB;
        private int m_maxNumberOfRollingLogs;
        private string headerinfo = string.Empty;

        public string FileName
        {
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// The default pattern uses 12-hour "hh" with no AM/PM marker, so morning and evening times
        /// give the same text.
        /// </summary>
        public RollingFlatFile(Encoding encoding, string fileName, long rollSizeKB = 1024, int maxNumberOfRollingLogs = 1, string timestampPattern = "yyyy-MM-dd [hh-mm-ss]")
        {
            this.encoding = encoding;
            this.fileName = fileName;
            // Converts KB to bytes: the default 1024 KB gives 1,048,576 bytes. The property name
            // aside, the field stores bytes.
            RollSizeInBytes = rollSizeKB * 1024;
            timeStampPattern = timestampPattern;
            MaxNumberOfRollingLogs = maxNumberOfRollingLogs;
            // Zero or negative counts are rejected before the disposer is built, so a bad value
            // leaves no half-built object.
            if (this.MaxNumberOfRollingLogs <= 0)
            {
                throw new ArgumentException("Invalid number of rolling logs.");
            }
            disposer = new Disposer(this);
        }

        public long RollSizeInBytes
        {
            get
            {
                return m_RollingSizeKB;
            }
            set
            {
                m_RollingSizeKB = value;
            }
        }

        public int MaxNumberOfRollingLogs
        {
            get
            {
                return m_maxNumberOfRollingLogs;
            }
            set
            {
                m_maxNumberOfRollingLogs = value;
            }
        }

        public string HeaderInfo
        {
            get { return headerinfo; }
        }

        public void Dispose()
        {
            InternalClose();
        }
    }
}
