/*
 * Checks the preferences round trip through their file. Values changed and written by
 * PutPreferences are overwritten in memory, and GetPreferences must read the written values back.
 * With no file, a fresh read must build one key entry per keyboard function.
 */
using System.IO;
using System.Windows.Forms;
using Ralralin.Application_classes;
using Xunit;

namespace Ralralin.Tests.Start
{
    public class PreferencesFileTests
    {
        [Fact]
        public void PreferencesFileGivesBackWhatWasWritten()
        {
            Preferences.GetPreferences();
            Preferences.Generalities.Culture = Preferences.Language.French;
            Preferences.Keyboard.KeyFunctions[0].Key = Keys.F5;
            Preferences.PutPreferences();

            Preferences.Generalities.Culture = Preferences.Language.English;
            // Nulling the list shows that the read rebuilds it rather than keeping the old one in
            // memory.
            Preferences.Keyboard.KeyFunctions = null;
            Preferences.GetPreferences();

            Assert.Equal(Preferences.Language.French, Preferences.Generalities.Culture);
            Assert.Equal(Keys.F5, Preferences.Keyboard.KeyFunctions[0].Key);
            File.Delete(Preferences.FileName);
        }

        [Fact]
        public void WithoutFileEveryKeyboardFunctionHasAnEntry()
        {
            File.Delete(Preferences.FileName);
            Preferences.Keyboard.KeyFunctions = null;
            Preferences.GetPreferences();
            // One entry is expected for each value of the MoviaFunctions enum.
            Assert.Equal(typeof(Preferences.KeyboardPref.MoviaFunctions).GetEnumValues().Length, Preferences.Keyboard.KeyFunctions.Count);
        }
    }
}
