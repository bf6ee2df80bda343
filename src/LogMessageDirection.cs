/*
 * Direction tag for a logged message: none, inbound or outbound.
 */
namespace common.lanvitia.net
{
    public enum LogMessageDirection
    {
        None,
        InBound,
        OutBound
    }
}
