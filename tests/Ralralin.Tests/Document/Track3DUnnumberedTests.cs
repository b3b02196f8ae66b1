using System.Linq;
using Ralralin.Application_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using VELDENOR;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class Track3DUnnumberedTests
	{
		const int Frames = 4;
		static readonly double[][] CameraT = { new double[] { 0, 0, 0 }, new double[] { -200, 0, 0 }, new double[] { 0, -200, 0 } };
		static readonly double[][] Markers = { new double[] { 100, 50, 1000 }, new double[] { -200, 80, 2000 }, new double[] { 40, -60, 1250 }, new double[] { -50, 120, 1500 } };

		static double[] Position(int n, int im)
		{
			return new[] { Markers[n][0] + 10 * im, Markers[n][1], Markers[n][2] };
		}

		[Fact]
		public void TrackingNumbersThePointsLeftUnnumberedIn2DAndGivesAMarkerBackAfterAGapAnUnusedNumber()
		{
			// Three cameras of focal 1000 px; the markers move 10 mm along X each frame and are
			// numbered in 2D at the first frame only; marker 3 is hidden at frame 1.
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
			for (int im = 0; im < Frames; im++)
				for (short n = 0; n < Markers.Length; n++)
					for (int c = 0; c < 3 && (n < 3 || im != 1); c++)
					{
						double[] m = Position(n, im), t = CameraT[c];
						// The points sit in the images in another order than the markers.
						doc.Voies[c].Data2D.GetImage(im).Points[(n + im + c) % Markers.Length] = new SPoint2D(
							(int)(1000 * (m[0] + t[0]) / (m[2] + t[2]) + 320), (int)(1000 * (m[1] + t[1]) / (m[2] + t[2]) + 240), im == 0 ? n : (short)-1, 1);
					}
			bool give = Preferences.Tracking3D.GiveUnusedNumToUnknoxnMarker;
			Preferences.Tracking3D.GiveUnusedNumToUnknoxnMarker = true;
			try
			{
				using (var documentForm = new Ralralin.Document_Forms.DocumentForm(doc))
					documentForm.MainMenuStrip.Items.Cast<System.Windows.Forms.ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>())
						.Single(i => i.Name == "track3DMenuItem").PerformClick();
			}
			finally
			{
				Preferences.Tracking3D.GiveUnusedNumToUnknoxnMarker = give;
			}

			for (int im = 0; im < Frames; im++)
				for (int n = 0; n < Markers.Length; n++)
				{
					SPoint3D p;
					Assert.Equal(n < 3 || im != 1, doc.Data3DPath.Get3DCoordinatesAtIm(im, n, out p));
					if (n < 3 || im != 1)
					{
						Assert.InRange(p.X - Position(n, im)[0], -2, 2);
						Assert.InRange(p.Z - Position(n, im)[2], -15, 15);
						Assert.Equal(n, doc.Voies[1].Data2D.GetImage(im).Points[(n + im + 1) % Markers.Length].num);
					}
				}
		}
	}
}
