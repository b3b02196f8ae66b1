/*
 * Checks what the import control asks for when a folder is imported. If an onsite settings file is
 * present, pressing Import raises FilesMustBeImported with the folder's C3D files and the options
 * chosen in the control. Without that file nothing is requested, and the control's list of files
 * stays empty. Each test builds its folder of small files under the temp path and deletes it
 * afterwards.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Forms
{
    public class ImportUserControlTests
    {
        /// <summary>
        /// Runs the named button's Click handlers by calling its protected OnClick through
        /// reflection.
        /// </summary>
        private static void Click(Control control, string buttonName)
        {
            var button = (Button)control.Controls.Find(buttonName, true)[0];
            typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { System.EventArgs.Empty });
        }

        [Fact]
        public void ImportingAFolderRequestsItsFilesWithTheChosenOptions()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                // The onsite settings file that the second test leaves out.
                File.WriteAllText(Path.Combine(folder, Constants.OnsiteSettingsFileName), "<Onsite/>");
                File.WriteAllText(Path.Combine(folder, "walk1.c3d"), "x");
                File.WriteAllText(Path.Combine(folder, "walk2.c3d"), "x");
                using (var form = new Form())
                {
                    var import = new ImportUserControl();
                    form.Controls.Add(import);
                    form.Show();
                    // Set by the handler, which also reports the first file as imported.
                    ImportRequestEventArgs request = null;
                    import.FilesMustBeImported += (s, e) => { request = e; e.FileImported = e.FilesToImport.First(); };
                    ((CheckBox)import.Controls.Find("checkBoxDoGaitAnalysis", true)[0]).Checked = false;

                    import.SetSourceFolder(folder);
                    Click(import, "buttonImport");

                    Assert.NotNull(request);
                    // Only the two C3D files are requested, not the settings file; the names are
                    // sorted so that any order passes.
                    Assert.Equal(new[] { "walk1.c3d", "walk2.c3d" }, request.FilesToImport.Select(Path.GetFileName).OrderBy(n => n));
                    Assert.False(request.DoGaitAnlysisOnImport);
                    // Never set in this test, so this is the value the control gives by default.
                    Assert.True(request.CreateTestOn1fileImport);
                    // The import type is also left at what the control gives without any choice
                    // made here.
                    Assert.Equal(ImportFileTypes.DemographicsFile, request.ImportFileType);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AFolderWithoutOnsiteSettingsImportsNothing()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                // A C3D file alone, with no onsite settings file beside it.
                File.WriteAllText(Path.Combine(folder, "walk1.c3d"), "x");
                using (var form = new Form())
                {
                    var import = new ImportUserControl();
                    form.Controls.Add(import);
                    form.Show();
                    bool requested = false;
                    import.FilesMustBeImported += (s, e) => requested = true;

                    import.SetSourceFolder(folder);
                    Click(import, "buttonImport");

                    // Without the settings file, pressing Import raises no request.
                    Assert.False(requested);
                    // The control itself lists no files to import.
                    Assert.Empty(import.FilesToImport);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
