using Ralralin.DocClasses;
using Ralralin.Document_Forms.Calibration;
using VELDENOR;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class PreCalibFormTests
	{
		/// <summary>
		/// A camera of focal 800 (ratio 1.1), principal point (320, 240), turned 0.3 rad about y
		/// and 5 m away, sees the corners of a 1 m cube (and its centre).
		/// </summary>
		static CalibPointsList Points(MatrixD projection, int count)
		{
			var points = new CalibPointsList();
			for (int i = 0; i < count; i++)
			{
				double x = i & 1, y = (i >> 1) & 1, z = (i >> 2) & 1;
				if (i == 8)
					x = y = z = 0.5;
				var image = new VectorD(3);
				projection.Mult(new VectorD(new[] { x, y, z, 1.0 }), image);
				points.Add(new CalibrationPoints.CalibPoint { X = x, Y = y, Z = z, U = (float)(image[0] / image[2]), V = (float)(image[1] / image[2]) });
			}
			return points;
		}

		static MatrixD Camera()
		{
			var k = new CameraInternalParam { focale = 800, scaleRatio = 1.1, u0 = 320, v0 = 240 };
			var projection = new MatrixD(3, 4);
			CALH2_Model.MakeCameraCalibMatrix(projection, k.ToMatrixD(), MatrixD.Rodrigues(new VectorD(0, 0.3, 0)), new VectorD(-0.5, -0.5, 5));
			return projection;
		}

		[Fact]
		public void TheDltOfKnownPointsReprojectsThemAndGivesTheCameraInternals()
		{
			CalibPointsList points = Points(Camera(), 9);
			MatrixD dlt = PreCalibForm.ComputeDLT(points);
			foreach (var p in points)
			{
				var image = new VectorD(3);
				dlt.Mult(new VectorD(new[] { p.X, p.Y, p.Z, 1.0 }), image);
				Assert.Equal(p.U, image[0] / image[2], 2);
				Assert.Equal(p.V, image[1] / image[2], 2);
			}
			CameraInternalParam k = PreCalibForm.GetInternalParams(dlt);
			Assert.Equal(320, k.u0, 0);
			Assert.Equal(240, k.v0, 0);
			Assert.Equal(800, k.focale, 0);
			Assert.Equal(1.1, k.scaleRatio, 2);
		}

		[Fact]
		public void FewerThanSixPointsGiveNoDlt()
		{
			Assert.Null(PreCalibForm.ComputeDLT(Points(Camera(), 5)));
		}
	}
}
