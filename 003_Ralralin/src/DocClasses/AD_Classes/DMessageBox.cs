using System.Windows.Forms;

namespace Ralralin.DocClasses.AD_Classes
{
    public enum DMessageBoxButtons
    {
        OK = MessageBoxButtons.OK,
        OKCancel = MessageBoxButtons.OKCancel,
        YesNo = MessageBoxButtons.YesNo,
    }

    /// <summary>
    /// Message box whose buttons come first.
    /// </summary>
    public static class DMessageBox
    {
        public static DialogResult Show(DMessageBoxButtons buttons, string message, string caption)
        {
            return MessageBox.Show(message, caption, (MessageBoxButtons)buttons);
        }
    }

    /// <summary>
    /// The application as named in its messages.
    /// </summary>
    public static class SecondApp
    {
        public static string appName => Application.ProductName;
    }
}
