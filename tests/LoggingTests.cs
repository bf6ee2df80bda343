/*
 * Tests four pieces of logging. RollingFlatFile keeps its archive count, and the surviving lines
 * form an unbroken tail. The trace listener indents its output. The synchronous TraceWriter adds
 * prefixes according to its flags. The asynchronous writer delivers its entries in order. The
 * helpers read files with full sharing, so a file still held or being rolled can be opened. They
 * also join archives and the live file oldest first, so tests can check consecutive sequence
 * numbers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace common.lanvitia.net.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// The stamp is yyyy-MM-dd HH:mm:ss.fff plus one space, which is 10 + 1 + 12 + 1 = 24
        /// characters, so message text starts at index 24.
        /// </summary>
        private const string Stamp = @"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3} ";

        internal static string[] ReadLines(string path)
        {
            // Sharing ReadWrite and Delete lets this read open a file that a writer still holds,
            // or may rename while rolling.
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (StreamReader reader = new StreamReader(stream))
            {
                // RemoveEmptyEntries drops the empty piece after the final newline, so a file with
                // three entries yields three lines.
                return reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>
        /// The archives of a log, newest first, then the live file.
        /// </summary>
        private static string[] ArchivesOf(string path)
        {
            // Ordinal descending order is read as newest first, so the check relies on archive
            // names sorting by age.
            return Directory.GetFiles(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + ".*.log")
                .OrderByDescending(name => name, StringComparer.Ordinal).ToArray();
        }

        private static string[] LinesOldestFirst(string path)
        {
            // The archives are reversed to oldest first, and the live file is added only if it
            // exists, since it is absent after Dispose.
            string[] files = ArchivesOf(path).Reverse().Concat(File.Exists(path) ? new[] { path } : new string[0]).ToArray();
            return files.SelectMany(ReadLines).ToArray();
        }

        [Fact]
        public void RollingKeepsNewestWholeArchives()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string path = Path.Combine(dir, "roll.log");
            RollingFlatFile file = new RollingFlatFile(Encoding.UTF8, path, 1, 2);
            for (int i = 0; i < 200; i++)
            {
                // Each line is 5 + 3 + 40 = 48 characters, so 200 lines force many rolls.
                file.Write("line " + i.ToString("D3") + new string('x', 40));
            }

            Assert.Equal(2, ArchivesOf(path).Length);
            string[] lines = LinesOldestFirst(path);
            Assert.All(lines, line => Assert.Matches(@"^line \d{3}x{40}$", line));
            int first = 200 - lines.Length;
            Assert.Equal(Enumerable.Range(first, lines.Length).Select(i => "line " + i.ToString("D3")), lines.Select(line => line.Substring(0, 8)));

            file.Dispose();
            Assert.False(File.Exists(path));
            string[] archives = ArchivesOf(path);
            Assert.Equal(2, archives.Length);
            Assert.StartsWith("line 199", ReadLines(archives[0]).Last());

            // A zero in the archive-count position is rejected when the object is built.
            Assert.Throws<ArgumentException>(() => new RollingFlatFile(Encoding.UTF8, path, 1, 0));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TraceListenerWritesIndentedLines()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".log");
            RollingDefaultTraceListener listener = new RollingDefaultTraceListener(1024, 1);
            ((DefaultTraceListener)listener).LogFileName = path;
            // TraceListener.IndentSize defaults to 4, so level 2 gives the 8 spaces expected
            // below.
            listener.IndentLevel = 2;
            listener.Write("indented");
            Assert.Equal(new string(' ', 8) + "indented", ReadLines(path).Single());
            File.Delete(path);
        }

        [Fact]
        public void SynchronousWriterPrefixesEntriesByFlags()
        {
            string id = "sync-" + Guid.NewGuid().ToString("N");
            // With these flags on, each entry gets the bracketed id, sponsor and caller plus the
            // direction word, and the fourth argument is written as its own line.
            TraceWriter on = new TraceWriter(Encoding.UTF8, 1024, 1, "caller", "sponsor", true, true, true, false);
            on.Write(id, "hello", LogMessageDirection.InBound, "0A 0B");
            on.Write(id, "again", "");
            // All flags are off and the extra argument is null, so this entry is just the stamp
            // and the message with no second line. That is how the file ends up with four lines.
            TraceWriter off = new TraceWriter(Encoding.UTF8, 1024, 1, "caller", "sponsor", false, false, false, false);
            off.Write(id, "plain", LogMessageDirection.None, null);
            // Global entries go to global.log tagged with their category, not to the id's file.
            off.GlobalWrite("global " + id, LogMessageCategory.Warning);

            string[] lines = ReadLines(Utils.MyMapPath("logs/" + id + ".log"));
            Assert.Equal(4, lines.Length);
            Assert.Matches(Stamp + @"\[" + id + @"\] \[sponsor\] \[caller\] InBound hello$", lines[0]);
            Assert.Equal("0A 0B", lines[1]);
            Assert.Matches(Stamp + @"\[" + id + @"\] \[sponsor\] \[caller\] again$", lines[2]);
            Assert.Matches(Stamp + "plain$", lines[3]);
            // Contains is used because global.log is shared by other tests and earlier runs.
            Assert.Contains(ReadLines(Utils.MyMapPath("logs/global.log")), line => line.EndsWith(" [Warning] global " + id));
        }

        [Fact]
        public void AsynchronousWriterQueuesInOrderIntoItsSharedFile()
        {
            string id = "async-" + Guid.NewGuid().ToString("N");
            string path = Utils.MyMapPath("logs/" + id + ".log");
            // One KB and one archive: the queue must write into the writer's file, not one of its own.
            TraceWriter writer = new TraceWriter(Encoding.UTF8, 1, 1, "", "", false, false, false);
            for (int i = 0; i < 60; i++)
            {
                // Each message is 8 + 30 = 38 characters, so with the 24-character stamp a line is
                // 62 characters and the small file rolls often.
                writer.Write(id, "entry " + i.ToString("D2") + new string('y', 30), "");
            }

            // A read that meets a roll in progress finds a file gone, and is tried again.
            Stopwatch watch = Stopwatch.StartNew();
            string[] lines = new string[0];
            // The read is retried every 50 ms, for up to 5 seconds, until the last entry appears.
            while (!lines.Any(line => line.Contains("entry 59")) && watch.Elapsed < TimeSpan.FromSeconds(5))
            {
                Thread.Sleep(50);
                try
                {
                    lines = LinesOldestFirst(path);
                }
                catch (IOException)
                {
                }
            }
            Assert.Single(ArchivesOf(path));
            Assert.All(lines, line => Assert.Matches(Stamp + @"entry \d{2}y{30}$", line));
            int first = 60 - lines.Length;
            // Substring(24, 8) skips the stamp and takes "entry NN". The surviving entries must
            // run consecutively up to 59.
            Assert.Equal(Enumerable.Range(first, lines.Length).Select(i => "entry " + i.ToString("D2")), lines.Select(line => line.Substring(24, 8)));
        }
    }
}
