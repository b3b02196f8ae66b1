/*
 * Sends info-level messages to the NLog logger named "LogOutput", shared by every caller.
 */
using NLog;

namespace Ralralin.Utility_classes
{
    /// <summary>Writes to the program's log.</summary>
    public static class LogOutput
    {
        private static readonly Logger logger = LogManager.GetLogger("LogOutput");

        public static void logInfo(string message) => logger.Info(message);
    }
}
