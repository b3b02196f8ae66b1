/*
 * Tests the 3D tracker on a synthetic capture. Capture projects known marker positions through
 * three pinhole cameras into each channel's 2D points. The tests then check that tracking, started
 * from the document window's menu or called on Tracker3D directly, rebuilds those positions or
 * stops where a marker jumps. Two more tests check FirstCompleteImage on a bare CData3DAccess, and
 * that a camera model read back from a stream counts as present.
 */
using System.Linq;
using System.ComponentModel;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Computer3D;
using Ralralin.DocClasses.DataAccess;
using VELDENOR;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class Tracker3DTests
	{
		const int Frames = 4;
		/// <summary>
		/// Translations added to each marker's position before projection: camera 1 is shifted by
		/// -200 in X and camera 2 by -200 in Y, so the three cameras see different 2D points.
		/// </summary>
		static readonly double[][] CameraT = { new double[] { 0, 0, 0 }, new double[] { -200, 0, 0 }, new double[] { 0, -200, 0 } };
		static readonly double[][] Markers = { new double[] { 100, 50, 1000 }, new double[] { -200, 80, 2000 }, new double[] { 40, -60, 1250 } };

		// Three cameras of focal 1000 px see the markers, which move 10 mm along X each frame
		// (marker 0 jumps by jump at the last frame).
		static CDocument Capture(double jump)
		{
			var doc = new CDocument("capture");
			doc.SetNbImage(Frames);
			for (int c = 0; c < 3; c++)
			{
				// Every camera gets focal 1000 and centre (320, 240), the same constants the
				// projection below uses.
				VoieVideo3D voie = VoieVideo3D.CreateVideo3D(doc, true);
				voie.model.InternalParameters = new CameraInternalParam { focale = 1000, u0 = 320, v0 = 240 };
				voie.model.t = new VectorD(CameraT[c]);
				voie.NbTrames = Frames;
				doc.Voies.Add(voie);
			}
			doc.Data3DPath = new CData3DAccess(doc, Frames, Markers.Length, 0);
			for (int im = 0; im < Frames; im++)
				for (short n = 0; n < Markers.Length; n++)
					for (int c = 0; c < 3; c++)
					{
						// Pinhole projection truncated to whole pixels. For marker 0 at frame 0,
						// camera 0 gives (1000*100/1000+320, 1000*50/1000+240) = (420, 290).
						// Camera 1 sees X as 100-200 = -100, so u = 220.
						double[] m = Position(n, im, jump), t = CameraT[c];
						doc.Voies[c].Data2D.GetImage(im).Points[n] = new SPoint2D(
							(int)(1000 * (m[0] + t[0]) / (m[2] + t[2]) + 320), (int)(1000 * (m[1] + t[1]) / (m[2] + t[2]) + 240), n, 1);
					}
			return doc;
		}

		static double[] Position(int n, int im, double jump)
		{
			// X moves 10 per frame, and the jump is added only to marker 0 at the last frame: 100
			// + 30 + 300 = 430 with a jump of 300.
			return new[] { Markers[n][0] + 10 * im + (n == 0 && im == Frames - 1 ? jump : 0), Markers[n][1], Markers[n][2] };
		}

		[Fact]
		public void TrackingFollowsTheMarkersFrameAfterFrame()
		{
			CDocument doc = Capture(0);
			using (var documentForm = new Ralralin.Document_Forms.DocumentForm(doc))
				documentForm.MainMenuStrip.Items.Cast<System.Windows.Forms.ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>())
					.Single(i => i.Name == "track3DMenuItem").PerformClick();

			for (int im = 0; im < Frames; im++)
				for (int n = 0; n < Markers.Length; n++)
				{
					Assert.True(doc.Data3DPath.Get3DCoordinatesAtIm(im, n, out SPoint3D p));
					// Only X and Z are compared, both rounded to whole units.
					Assert.Equal(Position(n, im, 0)[0], p.X, 0);
					Assert.Equal(Position(n, im, 0)[2], p.Z, 0);
				}
		}

		[Fact]
		public void TrackingStopsBeforeAMarkerThatJumps()
		{
			CDocument doc = Capture(300);
			var tracker = new Tracker3D(doc) { TrackerUsed = true };

			Assert.False(tracker.HandFreeTrack(new BackgroundWorker(), new ImageSequence(0, Frames - 1)));

			// With the jump at frame 3, frame 2 is the last identified image, and at frame 3 no
			// marker gets coordinates, not even marker 1, which did not move.
			Assert.Equal(Frames - 2, tracker.LastImIdentified);
			Assert.True(doc.Data3DPath.Get3DCoordinatesAtIm(Frames - 2, 0, out SPoint3D _));
			Assert.False(doc.Data3DPath.Get3DCoordinatesAtIm(Frames - 1, 1, out SPoint3D _));
		}

		[Fact]
		public void TheFirstCompleteImageOfASequenceIsTheOneAfterItsLastIncompleteImage()
		{
			// 6 images of one marker, not seen at the images 2 and 4: in the images 0 to 3, the first complete one
			// after the incomplete ones is 3, whatever follows the sequence
			var data = new CData3DAccess(null, 6, 1, 0);
			foreach (int im in new[] { 0, 1, 3, 5 })
				data.ClearMarkerCoordinatesAtIm(im, 0);

			Assert.Equal(3, data.FirstCompleteImage(new ImageSequence(0, 3)));
		}

		[Fact]
		public void CalibratedCamerasHaveTheirModelsWithoutAskingForThem()
		{
			// one camera whose model its calibration file gives ready
			var file = new System.IO.MemoryStream();
			new CALH2_Model().PutTo(new System.IO.BinaryWriter(file));
			byte[] bytes = file.ToArray();
			// The last byte of the serialized default model is set to 1 before CreateFrom reads
			// the stream back; the test expects the resulting model to count as present without
			// asking.
			bytes[bytes.Length - 1] = 1;
			var doc = new CDocument("capture");
			VoieVideo3D voie = VoieVideo3D.CreateVideo3D(doc, true);
			voie.model = CALH2_Model.CreateFrom(new System.IO.BinaryReader(new System.IO.MemoryStream(bytes)), 0x10204);
			doc.Voies.Add(voie);

			Assert.True(new Tracker3D(doc).AreCameraModelsHere(false));
		}
	}
}
