/*
 * Drives the preferences dialog through the main window's menu. Both Cancel and OK must dispose
 * the window. A DebugMode value typed into the dialog's first grid and accepted by OK must survive
 * a reload of the preferences file. The finally block resets the flag and deletes the file, so
 * later tests start from the defaults.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.Application_classes;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Start
{
    public class PreferencesDialogTests
    {
        /// <summary>
        /// Clicks the one button hosted in the form whose text matches exactly; Single throws if no
        /// button, or more than one, carries that text.
        /// </summary>
        private static void Press(Form form, string text) => Hosted<Button>(form).Single(b => b.Text == text).PerformClick();

        [Fact]
        public void AValueSetInThePreferencesIsKeptByOkAndReadBackAtTheNextStartAndBothButtonsCloseTheWindow()
        {
            // Fills the static preferences before the main window is built on them.
            Preferences.GetPreferences();
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                Item(moviaForm.MainMenuStrip, "preferencesMenuItem").PerformClick();
                Press(moviaForm.PreferencesForm, "Cancel");
                Assert.True(moviaForm.PreferencesForm.IsDisposed);

                Item(moviaForm.MainMenuStrip, "preferencesMenuItem").PerformClick();
                Form form = moviaForm.PreferencesForm;
                DataGridView generalities = Hosted<DataGridView>(form).First();
                // The first grid holds name and value rows; the value is written as a string, here
                // "True" on the DebugMode row.
                generalities.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "DebugMode").Cells[1].Value = "True";
                Press(form, "OK");
                Assert.True(form.IsDisposed);

                // Cleared in memory, so only the reload from the file can bring true back.
                Preferences.Generalities.DebugMode = false;
                Preferences.GetPreferences();
                Assert.True(Preferences.Generalities.DebugMode);
            }
            finally
            {
                Preferences.Generalities.DebugMode = false;
                File.Delete(Preferences.FileName);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
