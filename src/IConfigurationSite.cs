/*
 * Declares the settings and runtime context a component reads, from output path and connection
 * string to encoding, cancellation and logging choices.
 */
using System.Text;
using System.Collections.ObjectModel;

namespace common.lanvitia.net
{
    public interface IConfigurationSite
    {
        string OutputPath { get; }
        /// <summary>
        /// SponsorName and CallerIdentity are the only members callers can set.
        /// </summary>
        string SponsorName { get; set; }
        string CallerIdentity { get; set; }
        string ConnectionString { get; }
        bool GlobalTraceIsOn { get; }
        string ServiceName { get; }
        string Identity { get; }
        object CallContextObj { get; }
        object LogContextObj { get; }
        Encoding ProtocolEncoding { get; }
        bool IsCancelSignaled { get; }
        bool LoggingEnabled { get; }
        LogMessageOption LoggingOption { get; }
        ReadOnlyCollection<object> Notifiers { get; }
    }
}
