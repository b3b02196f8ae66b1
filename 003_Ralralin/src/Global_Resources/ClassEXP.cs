using System;

namespace Ralralin.Global_Resources
{
    /// <summary>
    /// Last-resort handling of exceptions that are caught and not rethrown: they are logged.
    /// </summary>
    public static class ClassEXP
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetLogger("Ralralin");

        public static void HandleException(Exception e)
        {
            logger.Error(e, e.Message);
        }
    }
}
