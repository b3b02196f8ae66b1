using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public enum UnifiedMessageBox { OK, OKCancel, YesNo, YesNoCancel }

    public enum MessageType { Information, Warning, Error, Question }

    public enum UnifiedDialogResult { None, OK, Cancel, Yes, No }

    /// <summary>
    /// A message box with the program's buttons, icons and answers.
    /// </summary>
    public static class UnifiedMessage
    {
        public static UnifiedDialogResult Show(string text, string caption, UnifiedMessageBox buttons, MessageType type)
        {
            MessageBoxButtons b = buttons == UnifiedMessageBox.OKCancel ? MessageBoxButtons.OKCancel
                : buttons == UnifiedMessageBox.YesNo ? MessageBoxButtons.YesNo
                : buttons == UnifiedMessageBox.YesNoCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.OK;
            MessageBoxIcon icon = type == MessageType.Error ? MessageBoxIcon.Error
                : type == MessageType.Warning ? MessageBoxIcon.Warning
                : type == MessageType.Question ? MessageBoxIcon.Question : MessageBoxIcon.Information;
            switch (MessageBox.Show(text, caption, b, icon))
            {
                case DialogResult.OK: return UnifiedDialogResult.OK;
                case DialogResult.Cancel: return UnifiedDialogResult.Cancel;
                case DialogResult.Yes: return UnifiedDialogResult.Yes;
                case DialogResult.No: return UnifiedDialogResult.No;
                default: return UnifiedDialogResult.None;
            }
        }
    }

    /// <summary>
    /// One choice of a pop-up: the text of its button and the value it gives.
    /// </summary>
    public class PopUpItem
    {
        public PopUpItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }
        public object Value { get; private set; }
    }

    public static class NetworkUtils
    {
        /// <summary>
        /// Asks the user to pick one of the items, a button each; gives the picked item's value, or
        /// defaultValue when the window is closed without a choice.
        /// </summary>
        public static object PopUp(PopUpItem[] items, object defaultValue, string title)
        {
            object result = defaultValue;
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
                foreach (PopUpItem item in items)
                {
                    var button = new Button { Text = item.Text, AutoSize = true, MinimumSize = new Size(220, 0) };
                    button.Click += (s, e) => { result = item.Value; form.DialogResult = DialogResult.OK; };
                    panel.Controls.Add(button);
                }
                form.Controls.Add(panel);
                form.ShowDialog();
            }
            return result;
        }
    }

    /// <summary>
    /// The information panel of a document window, shown above its content.
    /// </summary>
    public class MdiChildInformation : Panel
    {
        public bool IsInformationRevealed => Visible;
    }
}
