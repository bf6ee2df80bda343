using System;

namespace common.lanvitia.net
{
    /// <summary>
    /// The call's context: held by a ConfigurationSite as itself for local use, or as an ObjRef so a
    /// LoggerOperationContext in another AppDomain reaches it by remoting.
    /// </summary>
    public class CallContext : MarshalByRefObject
    {
    }
}
