/*
 * Sets up a TraceWriter inside a ConfigurationSite and opens a LoggerOperationContext over that
 * site. It writes two named entries and one global entry, then prints the path and text of each
 * log file. Last, it creates the data folder and prints the SQLite helper's connection string and
 * validity.
 */
using System;
using System.IO;
using System.Text;
using common.lanvitia.net;

namespace example
{
    /// <summary>
    /// Logs through a TraceWriter held by an operation context, checks the database, and prints where
    /// the files went and what they hold.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            TraceWriter writer = new TraceWriter(Encoding.UTF8, 1024, 3, "caller-1", "sponsor-1", true, true, true, false);
            ConfigurationSite site = new ConfigurationSite
            {
                ServiceName = "example",
                CallContextObj = new CallContext(),
                LogContextObj = writer,
                LoggingEnabled = true
            };
            using (LoggerOperationContext context = new LoggerOperationContext(site, false))
            {
                // The context is set as Current only around the three writes, and is cleared
                // before the using block disposes it.
                LoggerOperationContext.Current = context;
                writer.Write("orders", "order 42 received", LogMessageDirection.InBound, "34 32");
                writer.Write("payments", "payment for order 42 sent", LogMessageDirection.OutBound, null);
                writer.GlobalWrite("example finished its calls", LogMessageCategory.Success);
                LoggerOperationContext.Current = null;
            }

            foreach (string name in new[] { "orders", "payments", "global" })
            {
                // MyMapPath resolves against the AppDomain base directory, so every log is read
                // from the logs folder beside the executable.
                string path = Utils.MyMapPath("logs/" + name + ".log");
                Console.WriteLine(path);
                Console.WriteLine(File.ReadAllText(path));
            }

            // The folder must exist before the validity check, because DataTests shows IsValid is
            // true only when the data folder is present.
            Directory.CreateDirectory(Utils.MyMapPath("data"));
            Console.WriteLine(new SQLiteDBHelper().ConnectionString);
            Console.WriteLine("IsValid: " + new SQLiteDBHelper().IsValid);
        }
    }
}
