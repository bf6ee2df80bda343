/*
 * Gathers, for one logging operation, the settings of an IConfigurationSite together with the call
 * context and logger it names. The constructor copies identity, service name, encoding and options
 * from the site. When the context belongs to another AppDomain, it unmarshals the call context and
 * logger from ObjRefs instead of casting them. It also makes a message buffer, which Dispose
 * releases, and an empty response queue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting;


using System.IO;
using System.Collections.ObjectModel;

namespace common.lanvitia.net
{
    public sealed partial class LoggerOperationContext : IDisposable
    {
        private string sponsorGroupStr;

        private string callerIdentityStr;

        internal readonly IConfigurationSite Site;

        internal readonly string Identity;

        internal readonly bool IsRemotingContext;

        internal readonly string ServiceName;

        /// <summary>
        /// Outside remoting this is null when the site's object is not a CallContext, because the
        /// cast uses as.
        /// </summary>
        internal readonly CallContext ChannelContext;

        /// <summary>
        /// Null whenever the site has logging disabled, so it must be checked before use.
        /// </summary>
        internal readonly ILogger LogContext;

        internal Encoding ProtocolEncoding;

        internal readonly LogMessageOption LoggingOption;

        internal MemoryStream MessageBuffer;

        internal bool SerialHeaderAvailable = false;

        internal Func<IMessage, bool> MessageFilter;

        internal readonly Queue<IMessage> QueueResponses;

        internal ReadOnlyCollection<object> Notifiers;

        internal bool GlobalTraceIsOn;

        /// <summary>
        /// Getter-only and not set by the constructor here, so it stays false unless another
        /// constructor of this class sets it.
        /// </summary>
        internal bool IsCancelSignaled { get; }

        /// <summary>
        /// Returns the sponsor group; there is no setter, so it stays null unless set
        /// inside this class.
        /// </summary>
        internal string SponsorGroup
        {
            get { return sponsorGroupStr; }
        }

        internal string SponsorName
        {
            get { return sponsorNameStr; }
            set { sponsorNameStr = value; }
        }

        internal string CallerIdentity
        {
            get { return callerIdentityStr; }
        }

        internal string TID
        {
            get { return TIDStr; }
            set { TIDStr = value; }
        }

        internal string SerialNo
        {
            get { return serialNoStr; }
        }

        /// <summary>
        /// Static and starts null; it is one field for the whole AppDomain, not one per thread.
        /// </summary>
        public static LoggerOperationContext Current = null;

        internal static string CompanyName;

        private string sponsorNameStr;

        private string TIDStr;

        private string serialNoStr;

        static LoggerOperationContext()
        {
        }

        ///<param name="IsRemotingContext">true if the message comes from another AppDomain</param>
        public LoggerOperationContext(IConfigurationSite Site, bool IsRemotingContext)
        {
            this.Site = Site;
            this.IsRemotingContext = IsRemotingContext;
            this.Identity = Site.Identity;
            this.ServiceName = Site.ServiceName;

            // Copied once, so later changes to the site's encoding do not reach this context,
            // though this field can still be reassigned here.
            this.ProtocolEncoding = Site.ProtocolEncoding;

            this.LoggingOption = Site.LoggingOption;

            // One buffer per context; Dispose disposes it, and writes to a disposed MemoryStream
            // throw.
            this.MessageBuffer = new MemoryStream();

            if (IsRemotingContext)
            {
                this.ChannelContext = (CallContext)RemotingServices.Unmarshal(Site.CallContextObj as ObjRef);
            }
            else
            {
                this.ChannelContext = Site.CallContextObj as CallContext;
            }

            if (Site.LoggingEnabled)
            {
                if (IsRemotingContext)
                {
                    this.LogContext = (ILogger)RemotingServices.Unmarshal(Site.LogContextObj as ObjRef);
                }
                else
                {
                    this.LogContext = Site.LogContextObj as ILogger;
                }
            }
            else
            {
                this.LogContext = null;
            }

            this.QueueResponses = new Queue<IMessage>();

            this.Notifiers = this.Site.Notifiers;

            this.MessageFilter = null;

            GlobalTraceIsOn = Site.GlobalTraceIsOn;
        }

        /// <summary>
        /// Releases the message buffer.
        /// </summary>
        public void Dispose()
        {
            MessageBuffer.Dispose();
        }

    }
}
