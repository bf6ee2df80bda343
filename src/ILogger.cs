/*
 * Declares per-logger writes with an optional direction and hex dump, plus a global categorized
 * message.
 */
namespace common.lanvitia.net
{
    public interface ILogger
    {
        void Write(string loggerID, string logMessage, LogMessageDirection direction, string hexdump);
        void Write(string loggerID, string logMessage, string hexdump);
        void GlobalWrite(string message, LogMessageCategory category);
    }
}
