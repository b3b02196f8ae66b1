using Ralralin.Utility_classes;

namespace Ralralin.Documents.Gait
{
    /// <summary>Log of the gait computations.</summary>
    public static class Global
    {
        /// <summary>Writes the message to the program's log, with its level (0: information, 1: warning).</summary>
        public static void conLogExt(string message, int level = 0)
        {
            Log.Debug("[{0}] {1}", level, message);
        }
    }
}
