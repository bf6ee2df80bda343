/*
 * Appends lines to a text file and, once it reaches a byte limit, moves it to a time-stamped
 * archive beside it and prunes older archives. RollingFlatFile takes a lock around every call and
 * hands the work to its inner Disposer, which owns the StreamWriter and does the opening, writing
 * and rolling. Disposing rolls the file over as well. The next Write then opens a fresh file, so
 * an instance stays usable after Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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

            /// <summary>
            /// A size of zero or less turns rolling off; Write then only appends and RollOver only
            /// closes the writer.
            /// </summary>
            private bool PerformsRolling
            {
                get
                {
                    return (file.RollSizeInBytes > 0);
                }
            }

            /// <summary>
            /// Sorts names in reverse order; with the default pattern later stamps sort later, so
            /// the newest archive comes first.
            /// </summary>
            private static Comparison<FileInfo> FILECOMPARISON = delegate(FileInfo info1, FileInfo info2)
            {
                return -info1.Name.CompareTo(info2.Name);
            };

            /// <summary>
            /// Closing rolls the file too, so a disposed log is archived whenever rolling is on and
            /// the file exists.
            /// </summary>
            public void Dispose()
            {
                RollOver();
            }

            /// <summary>
            /// Appends one line, opening the file on first use, and rolls over once the size limit is reached.
            /// </summary>
            public void Write(string message)
            {
                if (writer == null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file.fileName)));
                    writer = new StreamWriter(file.fileName, true, file.encoding);
                }
                writer.WriteLine(message);
                // Flushing each line keeps BaseStream.Length equal to what is on disk, which the
                // size check below depends on.
                writer.Flush();
                // With the default 1024 KB, the line that brings the file to 1,048,576 bytes or
                // more triggers the roll, so a file can end slightly over the limit.
                if (PerformsRolling && writer.BaseStream.Length >= file.RollSizeInBytes)
                {
                    RollOver();
                }
            }

            /// <summary>
            /// Closes the writer, moves the file to a time-stamped archive and deletes the archives past
            /// MaxNumberOfRollingLogs.
            /// </summary>
            public void RollOver()
            {
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }
                if (!PerformsRolling || !File.Exists(file.fileName))
                {
                    return;
                }
                FileInfo current = new FileInfo(file.fileName);
                string name = Path.GetFileNameWithoutExtension(current.Name) + ".";
                string stamp = DateTime.Now.ToString(file.timeStampPattern);
                List<FileInfo> archives = new List<FileInfo>();
                int counter = -1;
                // A name whose middle is shorter than the stamp gets an empty middle and is
                // skipped.
                foreach (FileInfo info in current.Directory.GetFiles(name + "*" + current.Extension))
                {
                    int length = info.Name.Length - name.Length - current.Extension.Length;
                    string middle = length < stamp.Length ? string.Empty : info.Name.Substring(name.Length, length);
                    DateTime time;
                    // The middle must be a stamp matching the pattern followed only by digits;
                    // TryParseExact uses the current culture, since no provider is given.
                    if (middle.Length > 0 && middle.Substring(stamp.Length).All(char.IsDigit)
                        && DateTime.TryParseExact(middle.Substring(0, stamp.Length), file.timeStampPattern, null, DateTimeStyles.None, out time))
                    {
                        archives.Add(info);
                        if (middle.StartsWith(stamp, StringComparison.Ordinal))
                        {
                            // Only archives with this same stamp count: a plain stamp counts 0 and
                            // one ending in 002 counts 2, so the new archive takes 001 or 003.
                            counter = Math.Max(counter, middle.Length == stamp.Length ? 0 : int.Parse(middle.Substring(stamp.Length)));
                        }
                    }
                }
                // A time stamp already taken gets the next counter; a digit sorts after the extension's dot,
                // so the counted name still sorts newest first.
                string archive = name + stamp + (counter < 0 ? string.Empty : (counter + 1).ToString("D3")) + current.Extension;
                // MoveTo also repoints current at the archive, so the list below holds the new
                // archive rather than the live name.
                current.MoveTo(Path.Combine(current.DirectoryName, archive));
                archives.Add(current);
                archives.Sort(FILECOMPARISON);
                // Keeps the first MaxNumberOfRollingLogs names of the sorted list; with the
                // default of 1 only the archive just made survives.
                for (int i = file.MaxNumberOfRollingLogs; i < archives.Count; i++)
                {
                    archives[i].Delete();
                }
            }
        }

        protected Encoding encoding;
        protected string timeStampPattern;
        private Disposer disposer;
        private string fileName;
        /// <summary>
        /// Guards the Disposer, which has no locking of its own.
        /// </summary>
        protected object syncRoot = new object();
        private long m_RollSizeInBytes;
        private int m_maxNumberOfRollingLogs;
        /// <summary>
        /// Has no setter, so HeaderInfo stays empty unless set inside this class.
        /// </summary>
        private string headerinfo = string.Empty;

        public string FileName
        {
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// The default pattern uses 24-hour "HH", so archive names sort by time across the day.
        /// </summary>
        public RollingFlatFile(Encoding encoding, string fileName, long rollSizeKB = 1024, int maxNumberOfRollingLogs = 1, string timestampPattern = "yyyy-MM-dd [HH-mm-ss]")
        {
            this.encoding = encoding;
            this.fileName = fileName;
            // Converts KB to bytes: the default 1024 KB gives 1,048,576 bytes.
            RollSizeInBytes = rollSizeKB * 1024;
            timeStampPattern = timestampPattern;
            MaxNumberOfRollingLogs = maxNumberOfRollingLogs;
            // Checked after assignment and only here; the setter accepts any value.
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
                return m_RollSizeInBytes;
            }
            set
            {
                m_RollSizeInBytes = value;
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

        /// <summary>
        /// Writes one line to the file, rolling it over when it has grown past RollSizeInBytes.
        /// </summary>
        public void Write(string message)
        {
            lock (syncRoot)
            {
                disposer.Write(message);
            }
        }

        private void InternalClose()
        {
            lock (syncRoot)
            {
                disposer.Dispose();
            }
        }

        public void Dispose()
        {
            InternalClose();
        }
    }
}
