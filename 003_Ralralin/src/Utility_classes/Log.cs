namespace Ralralin.Utility_classes
{
    /// <summary>
    /// Debug trace of the program, written to the program's log.
    /// </summary>
    public static class Log
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetLogger("Ralralin");

        public static void Debug(string format, params object[] args)
        {
            if (args == null || args.Length == 0)
                logger.Debug(format);
            else
                logger.Debug(format, args);
        }
    }
}
