/*
 * Holds the settings a LoggerOperationContext copies when it is built; each is a plain settable
 * property with no checks.
 */
using System.Text;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Services;

using System.Runtime.Remoting.Messaging;



using System.Collections.ObjectModel;

namespace common.lanvitia.net
{
    public class ConfigurationSite : IConfigurationSite
    {
        public string OutputPath { get; set; }
        public string SponsorName { get; set; }
        public string CallerIdentity { get; set; }
        public string ConnectionString { get; set; }
        public bool GlobalTraceIsOn { get; set; }
        public string ServiceName { get; set; }
        public string Identity { get; set; }

        /// <summary>
        /// Holds an ObjRef when the context is made for another AppDomain and a CallContext
        /// otherwise; LogContextObj is read the same way for an ILogger.
        /// </summary>
        public object CallContextObj { get; set; }
        public object LogContextObj { get; set; }

        public Encoding ProtocolEncoding { get; set; }

        public bool IsCancelSignaled { get; set; }
        public bool LoggingEnabled { get; set; }

        public LogMessageOption LoggingOption { get; set; }
        public ReadOnlyCollection<object> Notifiers { get; set; }
    }
}
