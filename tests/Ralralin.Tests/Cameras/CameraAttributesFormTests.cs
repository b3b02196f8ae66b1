/*
 * Opens the camera attributes dialog from the main window's menu and checks three things. OK
 * leaves the form open while a newly added row is still blank, and again while it repeats the
 * first attribute's text. Once the new text and a deletion are accepted, the list shows again on
 * the next opening, and it survives a save and reload of the program settings. The global
 * CameraAttribute.Attributes list and the working directory are copied first and put back in
 * finally, so later tests see them unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.Application_Forms;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Cameras
{
    public class CameraAttributesFormTests
    {
        /// <summary>
        /// Reads the first cell of every row, in grid order, as a string; a cell holding any other
        /// type would make the cast throw.
        /// </summary>
        private static string[] Texts(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();

        [Fact]
        public void ANewViewNeedsATextOfItsOwnAndTheListKeptByOkComesBackAtTheNextOpeningAndTheNextStart()
        {
            CameraAttribute[] before = CameraAttribute.Attributes.ToArray();
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string previous = Environment.CurrentDirectory;
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                Item(moviaForm.MainMenuStrip, "cameraAttributesMenuItem").PerformClick();
                CameraAttributesForm form = moviaForm.OwnedForms.OfType<CameraAttributesForm>().Single();
                DataGridView grid = Hosted<DataGridView>(form).Single();
                Button ok = Hosted<Button>(form).Single(b => b.Name == "btnOK");
                // The new row must be left in edit mode, since the next steps type into
                // grid.EditingControl, which is null when no cell is being edited.
                Hosted<Button>(form).Single(b => b.Name == "newAttribute").PerformClick();
                ok.PerformClick();
                Assert.False(form.IsDisposed);
                grid.EditingControl.Text = before[0].Text;
                ok.PerformClick();
                Assert.False(form.IsDisposed);
                grid.EditingControl.Text = "SIDE";
                // Moving the current cell commits "SIDE" and puts the second original attribute
                // under the cursor for the delete button; this assumes the new row was appended
                // after the existing ones.
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Hosted<Button>(form).Single(b => b.Name == "deleteAttribute").PerformClick();
                ok.PerformClick();
                Assert.True(form.IsDisposed);

                // Expected list: the original texts without index 1, then "SIDE" at the end, so A,
                // B, C becomes A, C, SIDE; the test needs at least two attributes to begin with.
                string[] kept = before.Select(a => a.Text).Where((t, i) => i != 1).Concat(new[] { "SIDE" }).ToArray();
                Item(moviaForm.MainMenuStrip, "cameraAttributesMenuItem").PerformClick();
                Assert.Equal(kept, Texts(Hosted<DataGridView>(moviaForm.OwnedForms.OfType<CameraAttributesForm>().Single()).Single()));

                // kept with the program's settings
                Environment.CurrentDirectory = folder;
                // SaveSettings is non-public, so it is reached by reflection; the list is then
                // cleared before LoadSettings, so the assertion can only pass on what was read
                // back from the temp folder.
                typeof(Program).GetMethod("SaveSettings", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                CameraAttribute.Attributes.Clear();
                Program.LoadSettings();
                Assert.Equal(kept, CameraAttribute.Attributes.Select(a => a.Text));
            }
            finally
            {
                // Static state this run may have set is cleared so later tests start without it.
                Application_classes.WorkSpace.LoadedTabs = null;
                Environment.CurrentDirectory = previous;
                Directory.Delete(folder, true);
                moviaForm.Close();
                moviaForm.Dispose();
                CameraAttribute.Attributes.Clear();
                CameraAttribute.Attributes.AddRange(before);
            }
        }
    }
}
