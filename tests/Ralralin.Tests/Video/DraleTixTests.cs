/*
 * Checks two pieces of video code end to end. The first test writes camera settings to XML, reads
 * them back, and compares every field. The second writes two short AVI files to a temporary folder
 * and opens both in a VideoPlayer on a 500×300 panel. It then checks the automatic layout, moving
 * one source, and fitting the picture to the panel. The unmanaged frame buffers are kept in a list
 * so the finally block can free them and delete the folder even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DraleTix;
using Xunit;

namespace Ralralin.Tests.Video
{
    public class DraleTixTests
    {
        [Fact]
        public void CameraSettingsSavedThenLoadedAreTheSame()
        {
            var settings = new DirectShowCameraSettings
            {
                deviceName = "Cam 1",
                exposureAutoMode = ExposureAutoModes.Once,
                exposure = 1234.5f,
                gainAutoMode = GainAutoModes.Continous,
                whiteBalanceAutoMode = WhiteBalanceModes.Once,
                UpDownMirror = true,
                ZoomFactor = 1.5,
                Contrast = 0.25,
                Sharpness = 7,
                Exposition = -6,
                Zoom = 3
            };
            // The four gains and four gain factors come back as arrays, so the order of the
            // arguments must match the asserted arrays.
            settings.SetHwGain(1, 2, 3, 4);
            settings.SetHwGainFactor(100, 110, 120, 130);

            var text = new StringWriter();
            // The writer is disposed before the text is read, which flushes its buffered output
            // into the StringWriter. Reading inside the using block could see incomplete XML.
            using (XmlWriter writer = XmlWriter.Create(text))
                settings.Save(writer);
            DirectShowCameraSettings loaded;
            using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                // XmlWriter.Create writes an XML declaration by default, so this skips to the root
                // element that CreateFrom expects to start on.
                reader.MoveToContent();
                loaded = DirectShowCameraSettings.CreateFrom(reader);
            }

            Assert.NotNull(loaded);
            Assert.Equal("Cam 1", loaded.deviceName);
            Assert.Equal(ExposureAutoModes.Once, loaded.exposureAutoMode);
            Assert.Equal(1234.5f, loaded.exposure);
            Assert.Equal(GainAutoModes.Continous, loaded.gainAutoMode);
            Assert.Equal(WhiteBalanceModes.Once, loaded.whiteBalanceAutoMode);
            Assert.True(loaded.UpDownMirror);
            Assert.Equal(1.5, loaded.ZoomFactor);
            Assert.Equal(0.25, loaded.Contrast);
            Assert.Equal(7, loaded.Sharpness);
            Assert.Equal(-6, loaded.Exposition);
            Assert.Equal(3, loaded.Zoom);
            Assert.Equal(new[] { 1, 2, 3, 4 }, loaded.HwGain);
            Assert.Equal(new[] { 100, 110, 120, 130 }, loaded.HwGainFactor);
        }

        [Fact]
        public void PlayerLayoutOnAKnownWindow()
        {
            // A GUID-named folder keeps parallel or repeated runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // WriteFrames adds its unmanaged frame buffers here; they are released with
            // FreeHGlobal in the finally block.
            var frames = new List<IntPtr>();
            try
            {
                var files = new StringCollection
                {
                    AviFileWriterTests.WriteFrames(Path.Combine(dir, "1.avi"), 320, 240, 3, frames),
                    AviFileWriterTests.WriteFrames(Path.Combine(dir, "2.avi"), 320, 240, 3, frames)
                };
                using var panel = new Panel { ClientSize = new System.Drawing.Size(500, 300) };
                panel.CreateControl();
                // The player and the panel are using-declarations, so they are disposed at the end
                // of the try block, before the finally block deletes the folder holding the files
                // they opened.
                using var player = new VideoPlayer(panel, panel.Handle, RendererTypes.VMR9, 2, 1);
                player.AddSrcFileNames(files);
                Assert.Equal(2, player.CountOfSources);
                // Three frames lasting 0.12 s gives 0.04 s a frame. The comparison is to three
                // decimal places.
                Assert.Equal(0.12, player.VideoDuration, 3);

                Assert.Equal(0, player.PlaceAutomatically(MIXER_MODE.Divide, MIXER_MODE.Vertical));
                var rect = new NormRect();
                player.GetOuputRect(1, rect);
                Assert.Equal((0.5f, 0f, 1.5f, 1f), (rect.left, rect.top, rect.right, rect.bottom));

                Assert.Equal(0, player.MoveOuputRect(0, 0.25f, 0.25f));
                player.GetOuputRect(0, rect);
                // The move adds 0.25 to both axes, so source 0 had been placed at (-0.5, 0, 0.5,
                // 1) before it.
                Assert.Equal((-0.25f, 0.25f, 0.75f, 1.25f), (rect.left, rect.top, rect.right, rect.bottom));

                Assert.Equal(0, player.FitToContainer(panel));
                // A 320×240 picture scaled to the panel's 300-pixel height is 400 wide. Centring
                // it in 500 pixels leaves (500 − 400) / 2 = 50 on each side.
                Assert.Equal(new System.Drawing.Rectangle(50, 0, 400, 300), player.VideoDestination);
            }
            finally
            {
                frames.ForEach(System.Runtime.InteropServices.Marshal.FreeHGlobal);
                Directory.Delete(dir, true);
            }
        }
    }
}
