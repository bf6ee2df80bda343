/*
 * Severity levels that ILogger.GlobalWrite takes for a global message.
 */
namespace common.lanvitia.net
{
    public enum LogMessageCategory
    {
        Info,
        Success,
        Warning,
        Error
    }
}
