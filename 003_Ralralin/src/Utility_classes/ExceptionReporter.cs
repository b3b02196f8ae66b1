using System;
using System.Windows.Forms;

namespace Ralralin
{
    /// <summary>
    /// Tells the user about an exception a window caught, and logs it.
    /// </summary>
    public static class ExceptionReporter
    {
        public static void ReportException(Control owner, Exception exception)
        {
            Utility_classes.Log.Debug("{0}: {1}", owner?.Name, exception);
            MessageBox.Show(owner, exception.Message, owner?.Text ?? "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
