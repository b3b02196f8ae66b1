/*
 * Saves the same capture wizard twice under one name, first at 30 and then at 60 frames per
 * second, through separate EFcBioModel contexts. It checks that one CaptureSetup row remains and
 * that it holds the wizard's latest XML.
 */
using System.Linq;
using Ralralin.CaptureUserControls;
using Ralralin.DB;
using Xunit;

namespace Ralralin.Tests.Database
{
    /// <summary>
    /// Capture setups stored from the capture wizard, one per wizard name.
    /// </summary>
    [Collection("Database")]
    public class CaptureSetupTests
    {
        [Fact]
        public void AWizardSavedTwiceUnderOneNameKeepsOneSetupWithItsLastSettings()
        {
            // Each test gets its own empty SQLite folder, so no row is left from another test.
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var wizard = new CaptureWizardUserControl { Name = "treadmill" })
            {
                wizard.dsFramerateNumericUpDown.Value = 30;
                using (var db = new EFcBioModel())
                    db.AddCaptureSetup(null, wizard);
                // The second save uses the same Name, so the test expects the stored setup to be
                // replaced rather than added.
                wizard.dsFramerateNumericUpDown.Value = 60;
                using (var db = new EFcBioModel())
                    db.AddCaptureSetup(null, wizard);
                using (var db = new EFcBioModel())
                {
                    CaptureSetup setup = db.CaptureSetups.Single();
                    Assert.Equal("treadmill", setup.Name);
                    // XmlDefinition holds the same bytes that ToXmlBinary gives now, and the next
                    // line shows that it is UTF-8 text holding the later framerate of 60.
                    Assert.Equal(wizard.ToXmlBinary(), setup.XmlDefinition);
                    Assert.Contains("<dsFramerateNumericUpDown>60</dsFramerateNumericUpDown>", System.Text.Encoding.UTF8.GetString(setup.XmlDefinition));
                }
            }
        }
    }
}
