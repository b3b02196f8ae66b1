/*
 * Drives two camera context menus through their items, the way a user's click would. The first
 * test registers an emulated camera with CameraFinder, lists and opens it through
 * GenICameraManager, and shows it in a GenICamPanel. It then toggles the connection twice from the
 * panel's menu. The second test builds a VideoCaptureGraph on a bare panel and checks that moving
 * the exposure slider of its menu lands in the graph's fields. Each test disposes or disconnects
 * what it set up, even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Basler.Pylon;
using DraleTix;
using Ralralin.Document_Forms.AcquisitionForms;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class CameraMenuTests
    {
        [Fact]
        public void TheConnectItemOfThePanelMenuClosesAndReopensTheCameraAndRestartsTheLiveImage()
        {
            var keys = new Dictionary<string, string>
            {
                { CameraInfoKey.FriendlyName, "Basler acA1300-30gm (21000002)" },
                { CameraInfoKey.ModelName, "acA1300-30gm" },
                { CameraInfoKey.SerialNumber, "21000002" },
            };
            // A 32 by 24 camera whose frame source returns a blank image of 32 * 24 = 768 bytes,
            // one per pixel, whatever the frame number.
            var device = new EmulatedCameraInfo(keys, 32, 24, n => new byte[32 * 24]);
            CameraFinder.Connect(device);
            var manager = new GenICameraManager();
            try
            {
                manager.RefreshCameraList();
                CameraInfoList cameras = manager.GetCameraListInfo(false);
                // The manager is closed and created again before CreateNextCamera, the same order
                // the other camera tests follow.
                manager.CloseAndCreateAgain();
                GenICamera camera = manager.CreateNextCamera(cameras, false);
                var panel = new GenICamPanel(camera, 0, false);
                camera.AllowedToDisplay = true;
                // Single throws unless exactly one item carries this exact text, so renaming the
                // menu entry makes the test fail here.
                ToolStripItem connect = panel.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Connect to BU Device");

                connect.PerformClick();
                Assert.False(camera.BUDevice.DeviceOpened);

                connect.PerformClick();
                Assert.True(camera.BUDevice.DeviceOpened);
                var watch = Stopwatch.StartNew();
                // Polls every 20 ms for up to 10 s, giving the reopened camera time to deliver a
                // frame to the panel.
                while (panel.CurrentImage == null && watch.ElapsedMilliseconds < 10000)
                    Thread.Sleep(20);
                Assert.NotNull(panel.CurrentImage);
                manager.StopCapture(true);
            }
            finally
            {
                manager.Dispose();
                CameraFinder.Disconnect(device);
            }
        }

        [Fact]
        public void TheExposureSliderOfTheCaptureMenuGivesTheGraphItsNewValue()
        {
            using var panel = new Panel();
            // Creating the control gives the panel a window handle before the graph is built on
            // it.
            panel.CreateControl();
            using var graph = new VideoCaptureGraph(panel, RendererTypes.VMR9, 0);
            using var menu = new VideoCapturerContextMenu(graph, 0);
            var exposure = (ToolStripMenuItem)menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Exposure (camera like R&C)");
            // The slider is the control hosted by the first item of the exposure submenu; the cast
            // fails if some other item comes first.
            var slider = (TrackBar)((ToolStripControlHost)exposure.DropDown.Items[0]).Control;

            // Setting Value from code raises the slider's change event like a drag; the test
            // expects that event to write both the value and the desired flag into the graph.
            slider.Value = 40;

            Assert.Equal(40, graph.m3Exposure);
            Assert.True(graph.m3ExposureDesired);
        }
    }
}
