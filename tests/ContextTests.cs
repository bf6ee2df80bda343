/*
 * Checks that a LoggerOperationContext exposes the site's call context and logger, and exposes no
 * logger when logging is off. One test runs locally and one runs across AppDomains. The
 * cross-domain test marshals the call context and writer to ObjRefs and passes them through
 * AppDomain data. It then runs a static callback in the new domain and unloads that domain. Only
 * after the unload does it read the file the writer produced.
 */
using System;
using System.Runtime.Remoting;
using System.Text;
using Xunit;

// Mono can crash when an AppDomain is made or unloaded while other tests load assemblies, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace common.lanvitia.net.Tests
{
    public class ContextTests
    {
        [Fact]
        public void LocalContextTakesTheSiteLoggerOnlyWhenEnabled()
        {
            TraceWriter writer = new TraceWriter(Encoding.UTF8, 1024, 1, "", "", true, false, false, false);
            CallContext call = new CallContext();
            ConfigurationSite site = new ConfigurationSite { CallContextObj = call, LogContextObj = writer, LoggingEnabled = true };
            using (LoggerOperationContext context = new LoggerOperationContext(site, false))
            {
                // Assert.Same shows that the local context hands back the very objects held by the
                // site.
                Assert.Same(writer, context.LogContext);
                Assert.Same(call, context.ChannelContext);
            }
            // A second context built from the same site with logging off must report no logger.
            site.LoggingEnabled = false;
            using (LoggerOperationContext context = new LoggerOperationContext(site, false))
            {
                Assert.Null(context.LogContext);
            }
        }

        [Fact]
        public void RemotingContextWritesAcrossAppDomains()
        {
            // A fresh id gives a new domain name and a new log file, so the single-line check
            // later cannot see lines from earlier runs.
            string id = "remote-" + Guid.NewGuid().ToString("N");
            TraceWriter writer = new TraceWriter(Encoding.UTF8, 1024, 1, "", "", true, false, false, false);
            // Reusing the current setup information gives the new domain the same application
            // base, so it can load this test assembly.
            AppDomain domain = AppDomain.CreateDomain(id, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // RemotingServices.Marshal turns each object into an ObjRef, so the other domain
                // gets a proxy and the write runs on the writer in this domain.
                domain.SetData("call", RemotingServices.Marshal(new CallContext()));
                domain.SetData("log", RemotingServices.Marshal(writer));
                domain.SetData("id", id);
                // DoCallBack needs a callback that captures no state, so the callback reads all of
                // its input back through GetData.
                domain.DoCallBack(WriteFromOtherDomain);
            }
            finally
            {
                // Unloading in finally frees the domain even when an assertion in the callback
                // throws out of DoCallBack.
                AppDomain.Unload(domain);
            }
            string line = Assert.Single(LoggingTests.ReadLines(Utils.MyMapPath("logs/" + id + ".log")));
            Assert.EndsWith(" [" + id + "] from the other domain", line);
        }

        private static void WriteFromOtherDomain()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            ConfigurationSite site = new ConfigurationSite { CallContextObj = domain.GetData("call"), LogContextObj = domain.GetData("log"), LoggingEnabled = true };
            using (LoggerOperationContext context = new LoggerOperationContext(site, true))
            {
                Assert.True(context.IsRemotingContext);
                // The id doubles as the log name, which is why the host reads logs/<id>.log.
                context.LogContext.Write((string)domain.GetData("id"), "from the other domain", "");
            }
            site.LoggingEnabled = false;
            using (LoggerOperationContext context = new LoggerOperationContext(site, true))
            {
                Assert.Null(context.LogContext);
            }
        }
    }
}
