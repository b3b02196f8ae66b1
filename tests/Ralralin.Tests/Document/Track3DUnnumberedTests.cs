/*
 * Simulates three pinhole cameras filming markers and runs the document's 3D tracking from its
 * menu. Only the first frame's 2D points carry marker numbers; later points are unnumbered and sit
 * in shuffled slots, so tracking must number them itself. The first test hides a marker for one
 * frame and checks that it is tracked again afterwards with its own number. The second tracks with
 * a one-link body model chosen through the kinegram view's file dialog, and checks that a marker
 * whose link length breaks the model loses its point.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.Application_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Computer3D;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Document_Forms;
using VELDENOR;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Document
{
	public class Track3DUnnumberedTests
	{
		const int Frames = 4;
		/// <summary>
		/// Camera translations in mm: camera 1 is shifted by -200 along X and camera 2 by -200
		/// along Y, so each camera projects the markers to different pixels.
		/// </summary>
		static readonly double[][] CameraT = { new double[] { 0, 0, 0 }, new double[] { -200, 0, 0 }, new double[] { 0, -200, 0 } };
		static readonly double[][] Markers = { new double[] { 100, 50, 1000 }, new double[] { -200, 80, 2000 }, new double[] { 40, -60, 1250 }, new double[] { -50, 120, 1500 } };

		// Three cameras of focal 1000 px see the markers, numbered in 2D at the first frame only;
		// seen(n, im) says whether marker n is in sight, position(n, im) where it is.
		static CDocument Capture(Func<int, int, bool> seen, Func<int, int, double[]> position)
		{
			var doc = new CDocument("capture");
			doc.SetNbImage(Frames);
			for (int c = 0; c < 3; c++)
			{
				VoieVideo3D voie = VoieVideo3D.CreateVideo3D(doc, true);
				voie.model.InternalParameters = new CameraInternalParam { focale = 1000, u0 = 320, v0 = 240 };
				voie.model.t = new VectorD(CameraT[c]);
				voie.NbTrames = Frames;
				doc.Voies.Add(voie);
			}
			doc.Data3DPath = new CData3DAccess(doc, Frames, Markers.Length, 0);
			// The seen test is part of the camera loop's condition, so a hidden marker gets no
			// point in any camera at that frame.
			for (int im = 0; im < Frames; im++)
				for (short n = 0; n < Markers.Length; n++)
					for (int c = 0; c < 3 && seen(n, im); c++)
					{
						// Projection with focal 1000 and centre (320, 240), truncated to int.
						// Marker 0 at frame 0 in camera 0 lands at (1000·100/1000+320,
						// 1000·50/1000+240) = (420, 290). The point carries number n at frame 0
						// and -1 after.
						double[] m = position(n, im), t = CameraT[c];
						// The points sit in the images in another order than the markers.
						doc.Voies[c].Data2D.GetImage(im).Points[(n + im + c) % Markers.Length] = new SPoint2D(
							(int)(1000 * (m[0] + t[0]) / (m[2] + t[2]) + 320), (int)(1000 * (m[1] + t[1]) / (m[2] + t[2]) + 240), im == 0 ? n : (short)-1, 1);
					}
			return doc;
		}

		static double[] Moving(int n, int im)
		{
			// Each marker moves 10 mm along X per frame.
			return new[] { Markers[n][0] + 10 * im, Markers[n][1], Markers[n][2] };
		}

		static void Track3D(CDocument doc)
		{
			// The track3D item is searched for among the drop-down items of every top menu, then
			// clicked.
			using (var documentForm = new Ralralin.Document_Forms.DocumentForm(doc))
				documentForm.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>())
					.Single(i => i.Name == "track3DMenuItem").PerformClick();
		}

		[Fact]
		public void TrackingNumbersThePointsLeftUnnumberedIn2DAndGivesAMarkerBackAfterAGapAnUnusedNumber()
		{
			// Marker 3 is hidden at frame 1.
			Func<int, int, bool> seen = (n, im) => n < 3 || im != 1;
			CDocument doc = Capture(seen, Moving);
			// The preference is global, so it is saved and restored in finally whatever the
			// tracking does.
			bool give = Preferences.Tracking3D.GiveUnusedNumToUnknoxnMarker;
			Preferences.Tracking3D.GiveUnusedNumToUnknoxnMarker = true;
			try
			{
				Track3D(doc);
			}
			finally
			{
				Preferences.Tracking3D.GiveUnusedNumToUnknoxnMarker = give;
			}

			for (int im = 0; im < Frames; im++)
				for (int n = 0; n < Markers.Length; n++)
				{
					SPoint3D p;
					Assert.Equal(seen(n, im), doc.Data3DPath.Get3DCoordinatesAtIm(im, n, out p));
					if (seen(n, im))
					{
						Assert.InRange(p.X - Moving(n, im)[0], -2, 2);
						Assert.InRange(p.Z - Moving(n, im)[2], -15, 15);
						// Camera 1 stored marker n's point in slot (n + im + 1) % 4, and tracking
						// must have given it number n, marker 3 included after its hidden frame.
						Assert.Equal(n, doc.Voies[1].Data2D.GetImage(im).Points[(n + im + 1) % Markers.Length].num);
					}
				}
		}

		[Fact]
		public void ABodyModelChosenInTheKinegramViewForTrackingKeepsAPointFromTheNumberWhoseLinkLengthItBreaks()
		{
			// Markers 0 and 3 move apart by 80 mm each at frame 1: near enough to follow, but their
			// link of the model grows by 160 mm.
			double length = Math.Sqrt(Enumerable.Range(0, 3).Sum(k => (Markers[3][k] - Markers[0][k]) * (Markers[3][k] - Markers[0][k])));
			Func<int, int, double[]> position = (n, im) => Enumerable.Range(0, 3).Select(k => Markers[n][k]
				+ (im > 0 && (n == 0 || n == 3) ? (n == 0 ? -80 : 80) * (Markers[3][k] - Markers[0][k]) / length : 0)).ToArray();
			// One-link model with the rounded frame-0 length, saved to a temporary file for the
			// dialog to pick.
			var model = new BodyModel { new BodyLink { Number1 = 0, Number2 = 3, Length = (int)Math.Round(length) } };
			string file = Path.GetTempFileName();
			model.SaveBodyModel(file);
			CDocument doc = Capture((n, im) => true, position);
			bool withModel = Preferences.Tracking3D.TrackWithBodyModel;
			Preferences.Tracking3D.TrackWithBodyModel = true;
			MoviaForm moviaForm = StartMainWindow();
			DocumentForm documentForm = moviaForm.OpenDocument(doc);
			// The kinegram view is the document's 3D window: the body model is chosen in the file dialog it opens.
			Item(documentForm.MainMenuStrip, "kinegramMenuItem").PerformClick();
			Form owner = null;
			try
			{
				// Clicking track opens a form named DialogForm; its owner is kept and the model
				// file is chosen in it.
				Database.DatabaseWindows.Answer(Item(documentForm.MainMenuStrip, "track3DMenuItem").PerformClick, f => f.GetType().Name == "DialogForm", dialog =>
				{
					owner = dialog.Owner;
					Database.DatabaseWindows.ChooseFile(dialog, file);
				});
			}
			finally
			{
				Preferences.Tracking3D.TrackWithBodyModel = withModel;
				File.Delete(file);
				moviaForm.Close();
				moviaForm.Dispose();
			}

			// The dialog belongs to the main window. At frame 1 markers 0 and 1 have 3D points,
			// but marker 3, whose link grew by 160 mm, has none.
			Assert.Same(moviaForm, owner);
			Assert.True(doc.Data3DPath.Get3DCoordinatesAtIm(1, 0, out SPoint3D _));
			Assert.True(doc.Data3DPath.Get3DCoordinatesAtIm(1, 1, out SPoint3D _));
			Assert.False(doc.Data3DPath.Get3DCoordinatesAtIm(1, 3, out SPoint3D _));
		}
	}
}
