using System;
using System.Linq;
using System.Windows.Forms;
using static Ralralin.Tests.Database.DatabaseWindows;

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
        internal static void Answering(string path, Action action, int fileType = 0) =>
            Answer(action, f => f.GetType().Name == "DialogForm", dialog =>
            {
                if (fileType > 0)
                    dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = fileType - 1;
                ChooseFile(dialog, path);
            });

        /// <summary>
        /// The message of the box an action shows, closed as soon as it shows.
        /// </summary>
        internal static string MessageShownBy(Action action)
        {
            string message = null;
            Answer(action, f => f.GetType().Name == "MessageBoxForm",
                box => message = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box));
            return message;
        }
    }
}
