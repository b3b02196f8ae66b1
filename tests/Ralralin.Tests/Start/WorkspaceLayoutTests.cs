/*
 * Checks that the workspace layout saved with the settings is rebuilt at the next start. A
 * document is opened, viewers are added to two tabs, SaveSettings is invoked and the window is
 * closed. After LoadSettings, a new main window must show the same tabs with the same control
 * kinds and titles in the same order. Closing one restored control with its button must then
 * remove it from the workspace. The run uses a temporary current folder, and the static tab list
 * is cleared at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.Application_classes;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Start
{
    public class WorkspaceLayoutTests
    {
        // The tabs of the workspace, each with the kinds and titles of its hosted controls in the order they were hosted.
        private static string Workspace(MoviaForm moviaForm) =>
            string.Join(" | ", Hosted<BioTabPage>(moviaForm).Where(p => p.MultiViewersHost != null).Select(p => p.Text + ": " + string.Join(", ",
                p.MultiViewersHost.Controls.Cast<Control>().Reverse().Select(c => ((IHostableControl)c).Kind + " " + c.Text))));

        [Fact]
        public void TheWorkspaceSavedWithTheSettingsComesBackAtTheNextStartWithItsTabsAndTheKindsOfTheirControls()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            string saved;
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(Document.DocumentFixture.Build());
                // One time-events viewer goes into the first tab, then a new tab is opened and
                // receives two coordinates viewers.
                Item(documentForm.MainMenuStrip, "timeEventsMenuItem").PerformClick();
                Item(moviaForm.MainMenuStrip, "newTabMenuItem").PerformClick();
                Item(documentForm.MainMenuStrip, "coordinatesMenuItem").PerformClick();
                Item(documentForm.MainMenuStrip, "coordinatesMenuItem").PerformClick();
                saved = Workspace(moviaForm);
                // The two coordinates viewers must sit side by side in the same tab.
                Assert.Contains("coordinatesViewer walk, coordinatesViewer walk", saved);
                // SaveSettings is private, so it is invoked by reflection while the window and its
                // workspace still exist.
                typeof(Program).GetMethod("SaveSettings", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
            try
            {
                // Settings are loaded before the window is built, so the saved workspace is
                // available when the window starts.
                Program.LoadSettings();
                moviaForm = StartMainWindow();
                Assert.Equal(saved, Workspace(moviaForm));
                // The selected tab must be the one named by StartTabName as loaded.
                Assert.Equal(Program.StartTabName, Hosted<TabControl>(moviaForm).Single().SelectedTab.Text);

                // a restored control closed by its button leaves the workspace
                Control restored = ((BioTabPage)Hosted<TabControl>(moviaForm).Single().SelectedTab).MultiViewersHost.Controls[0];
                ((Button)restored.Controls.Find("imageButton1", true).Single()).PerformClick();
                Assert.True(restored.IsDisposed);
                // Three viewers were saved; once one is closed, the layouts of all workspace tabs
                // must hold two controls in total.
                Assert.Equal(2, WorkSpace.Tabs.Sum(t => t.Layout.Sum(row => row.Count)));
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                WorkSpace.Tabs.Clear();
                Environment.CurrentDirectory = previous;
                Directory.Delete(folder, true);
            }
        }
    }
}
