/*
 * Saves a CameraSettingsList, holding list-wide values and two cameras' settings, to a temp XML
 * file. It reads the file back, compares the values, then checks matching by camera info and
 * exchanging entries. The second test shows that the same model with another serial number matches
 * nothing.
 */
using System.Drawing;
using System.IO;
using BioGenICam;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class CameraSettingsListTests
    {
        /// <summary>
        /// The two cameras differ in model and serial number.
        /// </summary>
        static readonly CameraInfo CamA = new CameraInfo("front", "acA1300-30gm", "21000001", "1.0", "Basler", "BaslerGigE");
        static readonly CameraInfo CamB = new CameraInfo("side", "acA1300-30gc", "21000002", "1.0", "Basler", "BaslerGigE");

        [Fact]
        public void SettingsListSavedToXmlLoadsBackAndMatchesItsCameras()
        {
            var list = new CameraSettingsList { FrameRate = 50, ExternalTrigger = true, EdgeMode = TriggerActivations.FallingEdge, MasterCameraIdx = 1, RTCompressorType = BayerCompressors.Bic0 };
            list.Add(new CameraSettings { cameraInfo = CamA, AOI = new Rectangle(8, 4, 640, 480), Width = 640, Height = 480, PixelFormat = PixelFormatGenICam.BayerRG8, FrameRate = 50, Exposure = 2.5f, TriggerInOn = true, TriggerInSource = TriggerSources.Line2 });
            // Only the frame rate of this second entry is checked later, after it has been moved
            // to index 0.
            list.Add(new CameraSettings { cameraInfo = CamB, AOI = new Rectangle(0, 0, 1280, 1024), Width = 1280, Height = 1024, FrameRate = 25 });
            string file = Path.GetTempFileName();
            try
            {
                list.SaveXml(file);
                CameraSettingsList loaded = CameraSettingsList.CreateFromXml(file);

                // Values are boxed so all five are compared in one assertion; each literal must
                // have the property's own type, since a boxed 50 and a boxed 50f are not equal.
                Assert.Equal(new object[] { 50f, true, TriggerActivations.FallingEdge, 1, BayerCompressors.Bic0 },
                             new object[] { loaded.FrameRate, loaded.ExternalTrigger, loaded.EdgeMode, loaded.MasterCameraIdx, loaded.RTCompressorType });
                Assert.Equal(2, loaded.Count);
                CameraSettings first = loaded[0];
                Assert.Equal(new object[] { new Rectangle(8, 4, 640, 480), PixelFormatGenICam.BayerRG8, 2.5f, true, TriggerSources.Line2 },
                             new object[] { first.AOI, first.PixelFormat, first.Exposure, first.TriggerInOn, first.TriggerInSource });
                // A new CameraInfo copied from CamB is still found at index 1, so matching goes by
                // content, not by reference.
                Assert.Equal(1, loaded.FindMatch(new CameraInfo(CamB)));
                Assert.True(loaded.Exchange(CamA, CamB));
                Assert.Equal(0, loaded.FindMatch(CamB));
                // The exchange moved CamB's settings, frame rate 25 included, to index 0.
                Assert.Equal(25f, loaded[0].FrameRate);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void SameModelWithAnotherSerialNumberIsNoMatch()
        {
            var list = new CameraSettingsList { new CameraSettings { cameraInfo = CamA } };
            var other = new CameraInfo("front", "acA1300-30gm", "21000009", "1.0", "Basler", "BaslerGigE");

            // Name and model match, but the serial number differs, so there is no match; Exchange
            // then returns false because the camera to swap in is not found.
            Assert.Equal(-1, list.FindMatch(other));
            Assert.False(list.Exchange(CamA, other));
        }
    }
}
