using System;
using System.Linq;
using System.Windows.Forms;

namespace Ralralin.Tests.Start
{
    /// <summary>
    /// Answers the program's dialogs as a user would: Mono's file dialog is a form with a file name box, a file type
    /// list and a Save or Open button; its message box keeps its message in msgbox_text.
    /// </summary>
    internal static class Dialogs
    {
        /// <summary>
        /// Runs an action whose next file dialog is answered with a path (and a file type, from 1, when given).
        /// </summary>
        internal static void Answering(string path, Action action, int fileType = 0)
        {
            EventHandler answer = (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
                if (dialog == null)
                    return;
                var combos = dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
                if (fileType > 0)
                    combos.Single(c => c.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = fileType - 1;
                combos.Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
            Application.Idle += answer;
            try
            {
                action();
            }
            finally
            {
                Application.Idle -= answer;
            }
        }

        /// <summary>
        /// The message of the box an action shows (closed as soon as it shows), null when none shows.
        /// </summary>
        internal static string MessageShownBy(Action action)
        {
            string message = null;
            EventHandler close = (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null)
                    return;
                message = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            Application.Idle += close;
            try
            {
                action();
            }
            finally
            {
                Application.Idle -= close;
            }
            return message;
        }
    }
}
