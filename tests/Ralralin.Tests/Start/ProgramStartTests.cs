/*
 * Runs the real program start twice against fresh user folders and checks that the tabs of the
 * first run come back in the second. Start hooks Application.Idle while Main's message loop runs.
 * Each Idle call either records and closes a message box that appeared, or acts on the visible
 * main window and exits through the menu, which ends Main. The test points XDG_DATA_HOME and
 * XDG_CONFIG_HOME to a temporary folder. Afterwards it restores them, the workspace event handlers
 * and Program's static fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.Application_classes;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Start
{
    public class ProgramStartTests
    {
        // Runs the program's start (Program.Main); once the main window shows, acts on it and leaves it by File > Exit.
        // Gives back the text of a message box that showed instead.
        private static string Start(Action<MoviaForm> act)
        {
            string message = null;
            // Idle fires again and again while the loop runs. Each call handles an open message
            // box first, and only when none is open acts on the main window once it is visible.
            EventHandler idle = (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    // Takes the box's private msgbox_text field when that type has one holding a
                    // string, and otherwise falls back to the box caption.
                    message = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string ?? box.Text;
                    box.Close();
                }
                else if (Program.MoviaFormInstance?.Visible == true)
                {
                    act(Program.MoviaFormInstance);
                    // Exiting through the menu is what lets Main, and with it this helper, return
                    // to the test.
                    Item(Program.MoviaFormInstance.MainMenuStrip, "exitMenuItem").PerformClick();
                }
            };
            Application.Idle += idle;
            try
            {
                // Main is private, so it is invoked by reflection; it runs the message loop until
                // the window exits.
                typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            }
            finally
            {
                // Unhooked even when Main throws, so this handler does not act on the loops of
                // later tests.
                Application.Idle -= idle;
            }
            return message;
        }

        private static string[] Tabs(MoviaForm moviaForm) => Hosted<TabControl>(moviaForm).Single().TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();

        [Fact]
        public void TheSecondStartOnTheSameUserFoldersRestoresTheTabsOfTheFirst()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ralralin-start-" + Guid.NewGuid().ToString("N"));
            string previous = Environment.CurrentDirectory;
            string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME"), config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // The handlers of the private WorkSpaceModifiedEvent are kept here and put back in the
            // finally block, so handlers added during these starts do not outlive the test.
            FieldInfo modified = typeof(WorkSpace).GetField("WorkSpaceModifiedEvent", BindingFlags.Static | BindingFlags.NonPublic);
            object handlers = modified.GetValue(null);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(folder, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
            try
            {
                // the databases folder is there, as after the database setup: the start moves the working folder to it
                Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(DB.DBSetupForm.DBSettingsFilename), "Databases"));
                Properties.Settings.Default.SkipStartingQuery = true;
                string[] first = null, second = null;
                Assert.Null(Start(moviaForm =>
                {
                    Item(moviaForm.MainMenuStrip, "newTabMenuItem").PerformClick();
                    first = Tabs(moviaForm);
                }));
                // The second start only reads the tabs, so a match with the first shows they were
                // restored from what the first run left behind.
                Assert.Null(Start(moviaForm => second = Tabs(moviaForm)));
                // The first run ends with three tabs after newTabMenuItem added one.
                Assert.Equal(3, first.Length);
                Assert.Equal(first, second);
                // The start must also have filled the Delsys sensor sample modes list.
                Assert.NotEmpty(WirelessSensor.Delsys.WlDelsysSensor.SensorsSampleModesList);
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                modified.SetValue(null, handlers);
                WorkSpace.Tabs.Clear();
                // Program's private mainApplication and moviaForm fields are cleared, so the next
                // test does not see this run's instances.
                typeof(Program).GetField("mainApplication", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                typeof(Program).GetField("moviaForm", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                Directory.Delete(folder, true);
            }
        }
    }
}
