using System;
using System.Linq;
using System.Windows.Forms;

namespace Ralralin.Tests.Start
{
    /// <summary>
    /// Answers the program's file dialogs as a user would: Mono's dialog is a form with a file name box, a file type
    /// list and a Save or Open button.
    /// </summary>
    internal static class FileDialogs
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
    }
}
