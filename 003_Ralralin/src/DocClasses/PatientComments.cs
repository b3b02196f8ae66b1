using NLog;

namespace Ralralin.DocClasses
{
    /// <summary>
    /// Journal of the events that concern a patient's data (medical tables, recordings...).
    /// </summary>
    public static class PatientComments
    {
        public enum EventType
        {
            Information,
            Medical,
            Recording,
        }

        public static class ELog
        {
            private static readonly Logger logger = LogManager.GetLogger(nameof(PatientComments));

            /// <summary>
            /// Writes one entry: its type, its caption and its text.
            /// </summary>
            public static void Log(string message, EventType type, string caption)
            {
                logger.Log(type == EventType.Information ? LogLevel.Info : LogLevel.Warn, "[{0}] {1}: {2}", type, caption, message);
            }
        }
    }
}
