/*
 * Checks that Program's settings survive a save and a load. The start tab name, the private
 * softType character and the SkipStartingQuery setting are saved, overwritten, then loaded back.
 * The private members are reached by reflection. The run uses a fresh temporary folder as the
 * current directory, which the finally block restores and deletes.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Ralralin.Tests.Start
{
    public class ProgramSettingsTests
    {
        /// <summary>
        /// The private static softType field of Program, read and written by reflection because it
        /// has no public accessor.
        /// </summary>
        private static readonly FieldInfo softType = typeof(Program).GetField("softType", BindingFlags.Static | BindingFlags.NonPublic);

        private static void SaveSettings() => typeof(Program).GetMethod("SaveSettings", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

        [Fact]
        public void SettingsFileGivesBackWhatWasSaved()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string previous = Environment.CurrentDirectory;
            // Anything written or read relative to the current directory stays in this throwaway
            // folder.
            Environment.CurrentDirectory = folder;
            try
            {
                Program.StartTabName = "Gait";
                softType.SetValue(null, 'q');
                Properties.Settings.Default.SkipStartingQuery = true;
                SaveSettings();

                // Each value is changed after saving, so the asserts can only pass if LoadSettings
                // put the saved values back.
                Program.StartTabName = "other";
                softType.SetValue(null, 'a');
                Properties.Settings.Default.SkipStartingQuery = false;
                Program.LoadSettings();

                Assert.Equal("Gait", Program.StartTabName);
                Assert.Equal('q', (char)softType.GetValue(null));
                Assert.True(Properties.Settings.Default.SkipStartingQuery);
            }
            finally
            {
                // The workspace read with the settings would otherwise be restored by the next main window of another test.
                Application_classes.WorkSpace.LoadedTabs = null;
                Environment.CurrentDirectory = previous;
                Directory.Delete(folder, true);
            }
        }
    }
}
