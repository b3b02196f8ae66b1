using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Basler.Pylon;
using Ralralin.Document_Forms.AcquisitionForms;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Cameras
{
	public class CameraCalibrationTests
	{
		// The calibration targets, 100 mm apart on a plane, as the camera sees them: at
		// (30 + 0.4 X, 30 + 0.5 Y), bright squares of 3 by 3 pixels on black.
		static readonly double[][] Grid = { new double[] { 0, 0 }, new double[] { 100, 0 }, new double[] { 200, 0 }, new double[] { 0, 100 }, new double[] { 100, 100 }, new double[] { 200, 100 } };

		static byte[] Image(long frame)
		{
			var image = new byte[160 * 120];
			foreach (double[] target in Grid)
				for (int dy = -1; dy <= 1; dy++)
					for (int dx = -1; dx <= 1; dx++)
						image[(int)(30 + 0.5 * target[1] + dy) * 160 + (int)(30 + 0.4 * target[0] + dx)] = 255;
			return image;
		}

		static bool WaitFor(Func<bool> done)
		{
			var watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < 10000)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return done();
		}

		static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

		[Fact]
		public void TheCameraPanelMenuTracksTheTargetsLiveAndCalibratesTheCameraOnThem()
		{
			var keys = new Dictionary<string, string> { { CameraInfoKey.FriendlyName, "Basler acA1300-30gm (31)" }, { CameraInfoKey.ModelName, "acA1300-30gm" }, { CameraInfoKey.SerialNumber, "31" } };
			var device = new EmulatedCameraInfo(keys, 160, 120, Image);
			CameraFinder.Connect(device);
			MoviaForm moviaForm = StartMainWindow();
			try
			{
				Item(moviaForm.MainMenuStrip, "camerasMenuItem").PerformClick();
				GenICamPanel panel = Hosted<GenICamPanel>(moviaForm).Single();
				Func<string, ToolStripItem> menu = text => panel.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text);

				// The 2D tracking settings: tracking on, and the targets of the calibration.
				menu("2D tracking settings...").PerformClick();
				RTTracking2DSettings settings = moviaForm.OwnedForms.OfType<RTTracking2DSettings>().Single();
				All(settings).OfType<CheckBox>().Single(c => c.Text == "Live 2D tracking").Checked = true;
				All(settings).OfType<NumericUpDown>().Single(c => c.Maximum == 100).Value = Grid.Length;
				DataGridView grid = All(settings).OfType<DataGridView>().Single();
				for (int i = 0; i < Grid.Length; i++)
				{
					grid.Rows[i].Cells[1].Value = Grid[i][0];
					grid.Rows[i].Cells[2].Value = Grid[i][1];
				}
				All(settings).OfType<Button>().Single(b => b.Text == "OK").PerformClick();

				int targetsSeen = 0;
				panel.TargetsCaptured += (s, e) => targetsSeen = e.Targets.Length;
				Assert.True(WaitFor(() => targetsSeen == Grid.Length));

				menu("Reset Geometric Calibration").PerformClick();
				menu("Add Calibration Sample").PerformClick();
				menu("Compute Geometric Calibration").PerformClick();
				Assert.True(panel.DltCalibrator.Succeeded);
				Assert.Equal(new Point(110, 55), panel.DltCalibrator.Project(new float[] { 200, 50, 0 }));

				menu("Stop undergoing capture session").PerformClick();
				Assert.False(panel.GenICamera.CaptureInProgress);
				menu("Test acquisition and restart capture context").PerformClick();
				Assert.True(panel.GenICamera.CaptureInProgress);
			}
			finally
			{
				moviaForm.Close();
				moviaForm.Dispose();
				CameraFinder.Disconnect(device);
				RTTracking2DSettings.Tracking2DEnabled = false;
				RTTracking2DSettings.DltCalibTargets = null;
			}
		}
	}
}
