using System;
using System.Windows.Forms;
using NLog;

namespace Ralralin
{
    /// <summary>
    /// Reports an error caught by a window: written to the log and shown to the user.
    /// </summary>
    public static class ExceptionReporter
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        public static void ReportException(Control source, Exception ex)
        {
            string where = source != null ? source.GetType().Name : "";
            log.Error(ex, where);
            Utility_classes.MessageUtilities.ShowError(where + ": " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
