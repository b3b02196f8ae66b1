/*
 * Checks the camera path from discovery to an AVI file on disk, using an emulated camera, and
 * checks the manager's memory estimate for a recording. An emulated device is registered with
 * CameraFinder and then counted, listed and opened by GenICameraManager. It is shown live in a
 * GenICamPanel and recorded through PrepareToRecordAvi and StartToRecordAvi. The file is read back
 * as bytes, and its RIFF header, frame count and compressor code are checked. Both tests dispose
 * the manager and disconnect the device in finally, so a failed assertion leaves no device
 * registered for the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using Basler.Pylon;
using BioGenICam;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class CaptureToAviTests
    {
        /// <summary>
        /// Polls every 20 ms for up to 10 s, then evaluates done once more, so a condition that
        /// turns true right at the deadline still counts.
        /// </summary>
        static bool WaitFor(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(20);
            return done();
        }

        [Fact]
        public void ATestCameraIsListedShownLiveAndRecordedToAnAvi()
        {
            var keys = new Dictionary<string, string>
            {
                { CameraInfoKey.FriendlyName, "Basler acA1300-30gm (21000001)" },
                { CameraInfoKey.ModelName, "acA1300-30gm" },
                { CameraInfoKey.SerialNumber, "21000001" },
            };
            // Pixel i of frame n holds (byte)(i + n), so successive frames differ and values wrap
            // past 255; in frame 0, pixel 300 holds 44.
            var device = new EmulatedCameraInfo(keys, 64, 48, n => { var im = new byte[64 * 48]; for (int i = 0; i < im.Length; i++) im[i] = (byte)(i + n); return im; });
            // A new name for each run, so runs never share a file; finally deletes it.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".avi");
            CameraFinder.Connect(device);
            var manager = new GenICameraManager();
            try
            {
                Assert.Equal(1, manager.RefreshCameraList());
                CameraInfoList cameras = manager.GetCameraListInfo(false);
                // The listed part number comes from the model name given in the keys.
                Assert.Equal("acA1300-30gm", cameras[0].PartNumber);
                manager.CloseAndCreateAgain();
                GenICamera camera = manager.CreateNextCamera(cameras, false);
                var panel = new GenICamPanel(camera, 0, false);
                camera.AllowedToDisplay = true;

                manager.StartLiveCapture();
                Assert.True(WaitFor(() => panel.CurrentImage != null));
                Assert.Equal(new Size(64, 48), panel.CurrentImage.Size);

                // Five is the frame count that the header check below reads back; the name
                // callback ignores the video number and always returns the one temp file.
                manager.PrepareToRecordAvi(5, BayerCompressors.Bic0, videoNum => file, BayerCompressors.none, "");
                manager.StartToRecordAvi();
                Assert.True(WaitFor(() => manager.AviFilesReady));
                manager.StopCapture(true);

                byte[] avi = File.ReadAllBytes(file);
                // ASCII decoding turns each byte into exactly one character, so an index found in
                // text is also the byte offset in avi.
                string text = Encoding.ASCII.GetString(avi);
                Assert.Equal("RIFF", text.Substring(0, 4));
                // The avih code and its 4-byte size take 8 bytes, then four 4-byte fields of the
                // AVI main header take 16, so the offset lands on its total frame count.
                Assert.Equal(5, BitConverter.ToInt32(avi, text.IndexOf("avih") + 8 + 16));
                Assert.Contains("BIC0", text);
            }
            finally
            {
                manager.Dispose();
                CameraFinder.Disconnect(device);
                File.Delete(file);
            }
        }

        [Fact]
        public void TheMemoryEstimateIsZeroUntilTheListedCameraIsOpenedThenItsImagesBytes()
        {
            var keys = new Dictionary<string, string>
            {
                { CameraInfoKey.FriendlyName, "Basler acA1300-30gm (21000002)" },
                { CameraInfoKey.ModelName, "acA1300-30gm" },
                { CameraInfoKey.SerialNumber, "21000002" },
            };
            var device = new EmulatedCameraInfo(keys, 64, 48, n => new byte[64 * 48]);
            CameraFinder.Connect(device);
            var manager = new GenICameraManager();
            try
            {
                Assert.Equal(1, manager.RefreshCameraList());
                CameraInfoList cameras = manager.GetCameraListInfo(false);
                // The camera is listed but not yet opened, and the estimate stays 0 until it is.
                Assert.Equal(0, manager.EstimateMemoryRequirement(10, BayerCompressors.NoCompressor2));
                manager.CloseAndCreateAgain();
                manager.CreateNextCamera(cameras, false);
                // Ten uncompressed images of 64 * 48 one-byte pixels come to 3072 * 10 = 30720
                // bytes.
                Assert.Equal(64 * 48 * 10, manager.EstimateMemoryRequirement(10, BayerCompressors.NoCompressor2));
            }
            finally
            {
                manager.Dispose();
                CameraFinder.Disconnect(device);
            }
        }
    }
}
