/*
 * Keeps a message's text, caption, buttons and icon, fixed at construction, and shows them as a
 * modal message box whenever ShowDialog is called.
 */
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// A message with its caption, buttons and icon, shown when asked.
    /// </summary>
    public class MessageBoxDialog
    {
        readonly string text;
        readonly string caption;
        readonly MessageBoxButtons buttons;
        readonly MessageBoxIcon icon;

        public MessageBoxDialog(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            this.text = text;
            this.caption = caption;
            this.buttons = buttons;
            this.icon = icon;
        }

        /// <summary>
        /// Each call opens a new box and returns the DialogResult of the button pressed, so one
        /// instance can be shown again.
        /// </summary>
        public DialogResult ShowDialog()
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
