using System.Linq;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Computer3D;
using Ralralin.DocClasses.DataAccess;
using VELDENOR;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class Computer3DTests
	{
		// Cameras of focal 1000 px, centre (320, 240), looking along Z from three places.
		static readonly double[][] CameraT = { new double[] { 0, 0, 0 }, new double[] { -200, 0, 0 }, new double[] { 0, -200, 0 } };
		static readonly double[][] Markers = { new double[] { 100, 50, 1000 }, new double[] { -200, 80, 2000 }, new double[] { 40, -60, 1250 }, new double[] { 10, 10, 1000 } };

		[Fact]
		public void MarkersSeenByTwoOrThreeCamerasAreReconstructedIntoTheDocument()
		{
			var doc = new CDocument("capture");
			for (int c = 0; c < 3; c++)
			{
				VoieVideo3D voie = VoieVideo3D.CreateVideo3D(doc, true);
				voie.model.InternalParameters = new CameraInternalParam { focale = 1000, u0 = 320, v0 = 240 };
				voie.model.t = new VectorD(CameraT[c]);
				voie.NbTrames = 1;
				doc.Voies.Add(voie);
			}
			doc.Data3DPath = new CData3DAccess(doc, 1, Markers.Length, 0);
			// Marker 2 is seen by cameras 0 and 1 only, marker 3 by camera 0 only; the points sit in
			// the images in another order than their numbers.
			int[] seenBy = { 3, 3, 2, 1 };
			for (short n = 0; n < Markers.Length; n++)
				for (int c = 0; c < seenBy[n]; c++)
				{
					double[] m = Markers[n], t = CameraT[c];
					doc.Voies[c].Data2D.GetImage(0).Points[Markers.Length - 1 - n] = new SPoint2D(
						(int)(1000 * (m[0] + t[0]) / (m[2] + t[2]) + 320), (int)(1000 * (m[1] + t[1]) / (m[2] + t[2]) + 240), n, 1);
				}
			using (var documentForm = new Ralralin.Document_Forms.DocumentForm(doc))
				documentForm.MainMenuStrip.Items.Cast<System.Windows.Forms.ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>())
					.Single(i => i.Name == "compute3DMenuItem").PerformClick();

			for (int n = 0; n < 3; n++)
			{
				Assert.True(doc.Data3DPath.Get3DCoordinatesAtIm(0, n, out SPoint3D p));
				Assert.Equal(Markers[n][0], p.X, 3);
				Assert.Equal(Markers[n][1], p.Y, 3);
				Assert.Equal(Markers[n][2], p.Z, 3);
			}
			Assert.False(doc.Data3DPath.Get3DCoordinatesAtIm(0, 3, out SPoint3D _));
		}
	}
}
