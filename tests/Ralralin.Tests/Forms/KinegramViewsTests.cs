/*
 * Opens a small C3D file in the main window and drives the 2D, 3D and live 3D kinegram views from
 * the View menu: their toolbar, zoom, right-click menus and the graphs those menus open. The
 * constructor writes the file and imports it, and Dispose deletes it and closes the window, so
 * each test starts from a freshly opened document. Screen points are filled in only when a view
 * paints, so each test refreshes the view before it right-clicks where a marker, camera, plate or
 * sensor was drawn. The graphs a view opens are read back through the Kinegram's private graphs
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.B3D;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.Kine_Forms;
using Ralralin.UserControls;
using Ralralin.WirelessSensor;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
	/// <summary>
	/// The View menu's kinegrams of a C3D document (see C3DReaderTests.WriteC3D: HEEL and TOE over three images at
	/// 100 Hz, TOE missing at image 1).
	/// </summary>
	public class KinegramViewsTests : IDisposable
	{
		readonly MoviaForm moviaForm = StartMainWindow();
		/// <summary>
		/// The temporary name gets a .c3d extension, and the constructor writes the file's bytes
		/// there before importing it.
		/// </summary>
		readonly string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
		readonly DocumentForm documentForm;
		readonly CDocument document;

		public KinegramViewsTests()
		{
			File.WriteAllBytes(path, C3DReaderTests.WriteC3D(false));
			documentForm = moviaForm.ImportDocFile(path);
			document = documentForm.Document;
		}

		public void Dispose()
		{
			File.Delete(path);
			moviaForm.Close();
			moviaForm.Dispose();
		}

		// A right-click where the marker was drawn.
		static ContextMenuStrip RightClickOn(Control view, PointF where)
		{
			// Rounds the drawn point to a whole pixel, both for the cursor and for the spot the
			// menu opens at.
			Point p = Point.Round(where);
			// The cursor is moved there too, since the menu acts on what lies under the cursor.
			Cursor.Position = view.PointToScreen(p);
			view.ContextMenuStrip.Show(view, p);
			return view.ContextMenuStrip;
		}

		static ToolStripMenuItem MenuItem(ToolStripItemCollection items, string text) => items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);

		[Fact]
		public void TheKinegramsToolbarCountsZoomsPlaysItsZoneAndItsMenuColoursTheMarkerUnderTheCursor()
		{
			Item(documentForm.MainMenuStrip, "kinegramMenuItem").PerformClick();
			KineUserControl kine = Hosted<KineUserControl>(moviaForm).Single();
			ToolStrip toolbar = kine.Controls.OfType<ToolStrip>().Single();
			KineContainer view = kine.Controls.OfType<KineContainer>().Single();

			document.SetCurrentImage(1);
			// At 100 Hz image 1 is at 1 / 100 = 0.010 s.
			Assert.Equal("0.010 s", toolbar.Items["currTimeLabel"].Text);
			Assert.Equal("Im 1", toolbar.Items["currTimeLabel2"].Text);

			// image 1 is nearer the start of the zone 0..2: it becomes the zone's start
			toolbar.Items["btnPlayInOutDelimitor"].PerformClick();
			Assert.Equal((1, 2), (document.DBImag, document.FNImag));
			document.SetCurrentImage(2);
			// Image 2 is current, and this button takes it back to image 1, the zone's start.
			toolbar.Items["bdtnBasStartIcon"].PerformClick();
			Assert.Equal(1, document.GetCurrentImage());
			toolbar.Items["btnPlayInOutZone"].PerformClick();
			var watch = System.Diagnostics.Stopwatch.StartNew();
			// Play advances on timer ticks, so messages are pumped until the image leaves 1,
			// giving up after 2 s.
			while (document.GetCurrentImage() == 1 && watch.ElapsedMilliseconds < 2000)
				Application.DoEvents();
			toolbar.Items["btnPlayInOutZone"].PerformClick();
			// Playing stopped at 2, the zone's end.
			Assert.Equal(2, document.GetCurrentImage());

			var zoom = (ToolStripDropDownButton)toolbar.Items["ddbZoom"];
			zoom.DropDownItems["zoomInMenuItem"].PerformClick();
			Assert.Equal("200 %", zoom.Text);
			// At 200 % the scrollable area is twice the view's size in each direction, and
			// resetting the zoom clears it.
			Assert.Equal(new Size(2 * view.Width, 2 * view.Height), view.AutoScrollMinSize);
			zoom.DropDownItems["resetZoomMenuItem"].PerformClick();
			Assert.Equal(Size.Empty, view.AutoScrollMinSize);

			// The refresh draws the current image so Markers[0].ScreenPoint matches what is on
			// screen.
			view.Refresh();
			ContextMenuStrip menu = RightClickOn(view, document.Markers[0].ScreenPoint.Value);
			// The rename submenu offers TOE, the document's other marker name.
			Assert.Contains("TOE", MenuItem(menu.Items, "Rename marker").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
			MenuItem(MenuItem(menu.Items, "Marker color").DropDownItems, "Red").PerformClick();
			menu.Close();
			Assert.Equal(Color.Red.ToArgb(), document.Markers[0].Color.ToArgb());
		}

		[Fact]
		public void The3DKinegramShowsTheDocumentIn3DAndItsMenuOpensAMarkersGraphAndDeletesIt()
		{
			Item(documentForm.MainMenuStrip, "kinegram3DMenuItem").PerformClick();
			Kine3DUserControl kine3D = Hosted<Kine3DUserControl>(moviaForm).Single();
			Kine3DContainer view = kine3D.KineContainer;
			Assert.Same(document, Assert.IsType<Kinegram3D>(view.Kine).Document);

			document.SetCurrentImage(2);
			view.Refresh();
			ContextMenuStrip menu = RightClickOn(view, document.Markers[0].ScreenPoint.Value);
			ToolStripMenuItem graphs = MenuItem(menu.Items, "Open markers graph");
			Assert.Equal(new[] { "Xt", "Yt", "Zt", "XYZt" }, graphs.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
			MenuItem(graphs.DropDownItems, "XYZt").PerformClick();
			// The graph is for HEEL, so Markers[0] is HEEL, the one the menu was opened on.
			Form graph = Application.OpenForms.Cast<Form>().Single(f => f.Text == "HEEL XYZt");
			// the graph draws the marker's coordinates without a fault (one would end the program)
			Exception painting = null;
			System.Threading.ThreadExceptionEventHandler caught = (s, e) => painting = e.Exception;
			// The handler is attached only for this one repaint and removed straight after.
			Application.ThreadException += caught;
			graph.Refresh();
			Application.ThreadException -= caught;
			Assert.Null(painting);
			graph.Close();

			MenuItem(menu.Items, "Delete marker").PerformClick();
			menu.Close();
			// Deleting HEEL leaves TOE alone, and one Undo brings the two markers back.
			Assert.Equal(new[] { "TOE" }, document.Markers.Select(m => m.Name));
			document.UndoMan.Undo();
			Assert.Equal(2, document.Markers.Count);
		}

		[Fact]
		public void The3DKinegramDrawsTheCalibratedCamerasThePlatesAndTheSensorsWhoseMenusShowTheCameraAndOpenTheirGraphs()
		{
			// a camera calibrated at (600, -2000, 150), its projection K [I | -C], as its calibration file gives it
			// (ready); the other has no calibration
			var model = new CALH2_Model { InternalParameters = new CameraInternalParam { focale = 1000 }, t = new VELDENOR.VectorD(-600, 2000, -150) };
			// The model is written out and read back below, as a calibration file would be loaded.
			var file = new MemoryStream();
			model.PutTo(new BinaryWriter(file));
			byte[] bytes = file.ToArray();
			bytes[bytes.Length - 1] = 1;
			VoieVideo3D camera = VoieVideo3D.CreateVideo3D(document, true);
			camera.Name = "Cam 1";
			// The camera takes the model read back from the changed bytes, not the object built
			// above.
			camera.model = CALH2_Model.CreateFrom(new BinaryReader(new MemoryStream(bytes)), 0x10204);
			document.Voies.Add(camera);
			// A second camera, left with no calibration.
			document.Voies.Add(VoieVideo3D.CreateVideo3D(document, true));
			var plate = new CForcePlate(document, 1) { Name = "FP1", itsLength = 400 };
			plate.SetLocation(50, 0, 0);
			document.ForcePlates.Add(plate);
			var sensor = new WlSensor(WlSensorModels.Unknown, 5) { Name = "S5" };
			foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
				sensor.AddChannel(new WlChannel(sensor, WlChannelTypes.ACC, (int)axis, axis));
			sensor.Poses = new List<WlPose> { new WlPose { X = 60f, Z = 150f }, new WlPose { X = 70f, Z = 150f }, new WlPose { X = 80f, Z = 150f } };
			document.WlSensors.Add(sensor);

			Item(documentForm.MainMenuStrip, "kinegram3DMenuItem").PerformClick();
			Kine3DContainer view = Hosted<Kine3DUserControl>(moviaForm).Single().KineContainer;
			document.SetCurrentImage(1);
			view.Refresh();
			// The camera with no calibration is not drawn, so it has no screen point.
			Assert.Null(document.Voies[1].ScreenPoint);
			Assert.InRange(camera.ScreenPoint.Value.X, 0, view.Width);

			ContextMenuStrip menu = RightClickOn(view, camera.ScreenPoint.Value);
			// The menu shows the camera's name and its optical center, the negative of the t
			// vector (-600, 2000, -150).
			Assert.Equal(new[] { "Cam 1", "Optical center 600, -2000, 150" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
			menu.Close();
			// the graphs of the plate's three forces and of the sensor's three accelerations
			FieldInfo graphs = typeof(Kinegram).GetField("graphs", BindingFlags.NonPublic | BindingFlags.Instance);
			foreach ((PointF where, string entry, string graphItem, string graphName) in new[]
			{
				(Center(plate.ScreenBounds), "Open force plate graph", "Fxyz", "FP1 Fxyz"),
				(Center(sensor.ScreenBounds), "Open sensor graph", "Acceleration", "S5 acceleration"),
			})
			{
				menu = RightClickOn(view, where);
				MenuItem(MenuItem(menu.Items, entry).DropDownItems, graphItem).PerformClick();
				menu.Close();
				Application.OpenForms.Cast<Form>().Single(f => f.Text == graphName).Close();
				// Each graph's variable is an array of three curves: Fx, Fy, Fz for the plate, X,
				// Y, Z for the sensor.
				Assert.Equal(3, ((CVarArray)((List<CCurve>)graphs.GetValue(view.Kine)).Single(g => g.Name == graphName).ParentVar).Count);
			}
		}

		/// <summary>
		/// Centre of a rectangle, where the plate or the sensor was drawn.
		/// </summary>
		static PointF Center(RectangleF bounds) => new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);

		[Fact]
		public void TheLive3DKinegramPlacesTheForcePlatesAndTheSensorsAtTheCurrentImage()
		{
			var plate = new CForcePlate(document, 1) { Name = "FP1" };
			plate.SetLocation(0.2f, 0.6f, 0f);
			document.ForcePlates.Add(plate);
			var sensor = new WlSensor(WlSensorModels.Unknown, 5) { Name = "S5", SampleRate = 100f };
			sensor.Poses = new List<WlPose> { new WlPose { X = 1f, Z = 0.9f }, new WlPose { X = 1.5f, Z = 0.9f }, new WlPose { X = 2f, Z = 0.9f } };
			document.WlSensors.Add(sensor);
			document.SetCurrentImage(1);

			Item(documentForm.MainMenuStrip, "kinegram3DRTMenuItem").PerformClick();
			var view = (Kine3DRTContainer)Hosted<Kine3DRTUserControl>(moviaForm).Single().KineContainer;
			// Each scene group points back to the document object it draws, which is how the plate
			// and the sensor are found.
			B3Group plateGroup = view.SceneGroups.Single(g => g.RefObject == plate);
			B3Group sensorGroup = view.SceneGroups.Single(g => g.RefObject == sensor);
			// M41, M42 and M43 hold the world matrix's translation, so the plate sits where
			// SetLocation put it.
			Assert.Equal((0.2f, 0.6f, 0f), (plateGroup.WorldMatrix.M41, plateGroup.WorldMatrix.M42, plateGroup.WorldMatrix.M43));
			// Image 1 picks the sensor's second pose, X 1.5 and Z 0.9.
			Assert.Equal((1.5f, 0.9f), (sensorGroup.WorldMatrix.M41, sensorGroup.WorldMatrix.M43));

			document.SetCurrentImage(2);
			// Changing the image moves the sensor to its third pose with no refresh of the view.
			Assert.Equal(2f, sensorGroup.WorldMatrix.M41);
		}
	}
}
