/*
 * Logging format choice; raw-and-text is its own value, not combined flags.
 */
namespace common.lanvitia.net
{
    public enum LogMessageOption
    {
        None,
        LogMessageAsRaw,
        LogMessageAsText,
        LogMessageAsRawAndText
    }
}
