/*
 * Drives the video overlay setup form through the main window's menu. It checks that controls in
 * the IxlaLix settings panels don't overlap, then picks overlay type 2, the "name" test
 * information and the default picture. Reloading preferences from their file shows the choices
 * were stored when the form closed, and reopening the form shows them again. Finally it draws the
 * overlay on a grey 320×240 frame and checks that the top-left and bottom-left corners changed
 * while the centre did not. The finally block resets the overlay preferences and deletes the
 * preferences file so later tests start from defaults.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.Application_classes;
using Ralralin.Application_Forms;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Video
{
    public class VideoOverlayTests
    {
        [Fact]
        public void TheOverlayChosenIsKeptAndDrawsTheTimeAndTheTestsInformationOnAFrame()
        {
            // Preferences are loaded before the main window starts, so the window and the form
            // read the stored values.
            Preferences.GetPreferences();
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                Item(moviaForm.MainMenuStrip, "videoOverlayMenuItem").PerformClick();
                Form form = moviaForm.OwnedForms.OfType<VideoScreenOverlaySetupForm>().Single();
                // each setting of the pictures and the texts has a place of its own
                foreach (UserControl settings in Hosted<UserControl>(form).Where(c => c.GetType().Namespace == "IxlaLix"))
                    Assert.DoesNotContain(settings.Controls.Cast<Control>(), c => settings.Controls.Cast<Control>().Any(o => o != c && o.Bounds.IntersectsWith(c.Bounds)));
                Hosted<RadioButton>(form).Single(b => b.Name == "rbOverlayType2").PerformClick();
                Hosted<ComboBox>(form).Single(c => c.Name == "cbTestInfo").SelectedItem = "name";
                Hosted<IxlaLix.ImageOverlayUserControl>(form).First().Source = IxlaLix.PictureSource.defaultPicture;
                form.Close();

                // The in-memory values are overwritten before reloading, so the assertions below
                // can pass only if the values came back from the preferences file.
                Preferences.Video.OverlayType = 0;
                Preferences.Video.PictureOverlay1 = null;
                Preferences.GetPreferences();
                Assert.Equal(2, Preferences.Video.OverlayType);
                Assert.Equal(IxlaLix.PictureSource.defaultPicture, Preferences.Video.PictureOverlay1.PictureSrc);
                Item(moviaForm.MainMenuStrip, "videoOverlayMenuItem").PerformClick();
                form = moviaForm.OwnedForms.OfType<VideoScreenOverlaySetupForm>().Single();
                Assert.True(Hosted<RadioButton>(form).Single(b => b.Name == "rbOverlayType2").Checked);
                form.Close();

                // the time band at the top left, the patient's name at the bottom left under it
                Preferences.Video.OverlayTestInfoPosition = IxlaLix.Position.bottomLeft;
                // The document supplies the name drawn as test information at the bottom left.
                var document = new DocClasses.CDocument("walk") { PatientDisplayName = "Ada" };
                using (Bitmap frame = new Bitmap(320, 240))
                {
                    using (Graphics gr = Graphics.FromImage(frame))
                        gr.Clear(Color.Gray);
                    VideoScreenOverlaySetupForm.OverlayOn(frame, document.GetScreenVideoOverlayInfo(1.5));
                    // Pixel (1, 238) is two rows above the bottom edge of the 240-row frame. Pixel
                    // (160, 120) is the exact centre, which no overlay band may reach.
                    Assert.NotEqual(Color.Gray.ToArgb(), frame.GetPixel(1, 1).ToArgb());
                    Assert.NotEqual(Color.Gray.ToArgb(), frame.GetPixel(1, 238).ToArgb());
                    Assert.Equal(Color.Gray.ToArgb(), frame.GetPixel(160, 120).ToArgb());
                }
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                Preferences.Video.OverlayType = 0;
                Preferences.Video.OverlayTestInfo = TestInfoMode.none;
                Preferences.Video.PictureOverlay1 = Preferences.Video.PictureOverlay2 = null;
                File.Delete(Preferences.FileName);
            }
        }
    }
}
