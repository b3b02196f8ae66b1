/*
 * Builds synthetic camera targets by projecting known 3-D points through a hand-made projection
 * matrix. It feeds those targets to VideoDltCalibator and checks the reprojection, the RMS error
 * and the recovered internals. It also checks that an XML save and load keeps the projection, and
 * that five points are too few to calibrate.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using BioGenICam;
using Ralralin.DocClasses;
using Ralralin.Document_Forms.AcquisitionForms;
using VELDENOR;
using Xunit;

namespace Ralralin.Tests.Cameras
{
	public class VideoDltCalibatorTests
	{
		/// <summary>
		/// A camera of focal 800 (ratio 1.1), principal point (320, 240), turned 0.3 rad about y
		/// and 5 m away, sees the corners of a 1 m cube and its centre: the targets it gives, at
		/// the blob finder's magnification.
		/// </summary>
		static Target[] Targets(List<PointD> points)
		{
			// These intrinsics become the matrix K, which is then combined with a rotation of 0.3
			// rad about y from the Rodrigues vector and a translation of (-0.5, -0.5, 5) into a 3
			// by 4 projection.
			var k = new CameraInternalParam { focale = 800, scaleRatio = 1.1, u0 = 320, v0 = 240 };
			var projection = new MatrixD(3, 4);
			CALH2_Model.MakeCameraCalibMatrix(projection, k.ToMatrixD(), MatrixD.Rodrigues(new VectorD(0, 0.3, 0)), new VectorD(-0.5, -0.5, 5));
			return points.Select(p =>
			{
				var image = new VectorD(3);
				// Each point is made homogeneous by appending 1, and a point with only two
				// dimensions gets z = 0.
				projection.Mult(new VectorD(new[] { p.X, p.Y, p.Dim > 2 ? p.Z : 0, 1.0 }), image);
				// Dividing by the third coordinate gives pixels, and multiplying by 16 and
				// rounding puts them in blob-finder units; every target gets number -1 and size 4.
				return new Target((int)System.Math.Round(image[0] / image[2] * 16), (int)System.Math.Round(image[1] / image[2] * 16), -1, 4);
			}).ToArray();
		}

		static List<PointD> Cube(int count)
		{
			// Bits 0, 1 and 2 of i give x, y and z, so i = 0 to 7 are the cube corners (for
			// example, i = 6 gives (0, 1, 1)), and i = 8 is the centre.
			return Enumerable.Range(0, count).Select(i => i == 8 ? new PointD(0.5, 0.5, 0.5) : new PointD(i & 1, (i >> 1) & 1, (i >> 2) & 1)).ToList();
		}

		[Fact]
		public void ACalibrationInSpaceProjectsTheReferencePointsBackAndGivesTheCameraInternalsWhichASavedCopyKeeps()
		{
			List<PointD> cube = Cube(9);
			// A BlobsMagnification of 16 matches the × 16 in Targets, so the calibrator can turn
			// targets back into pixels.
			var calibrator = new VideoDltCalibator(0, "cam") { BlobsMagnification = 16, RefPoints = cube };
			calibrator.PushTargets(Targets(cube));
			calibrator.Calibrate();

			Assert.True(calibrator.Succeeded);
			Assert.True(calibrator.RmsError < 0.1);
			Target[] targets = Targets(cube);
			for (int i = 0; i < cube.Count; i++)
			{
				System.Drawing.PointF image = calibrator.Project(cube[i]);
				// Rounding to 1/16 pixel leaves at most 1/32 px of error, which is well within the
				// one-decimal comparison.
				Assert.Equal(targets[i].x / 16.0, image.X, 1);
				Assert.Equal(targets[i].y / 16.0, image.Y, 1);
			}
			Assert.InRange(calibrator.InternalParameters.u0, 318, 322);
			Assert.InRange(calibrator.InternalParameters.v0, 238, 242);
			Assert.InRange(calibrator.InternalParameters.focale, 795, 805);
			Assert.Equal(1.1, calibrator.InternalParameters.scaleRatio, 2);

			var text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text))
			{
				// Save writes into a wrapping element, and VideoProjector.Load reads from that
				// element and returns the saved calibrator type, which the cast relies on.
				writer.WriteStartElement("Projector");
				calibrator.Save(writer);
				writer.WriteEndElement();
			}
			using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
			{
				reader.MoveToContent();
				var loaded = (VideoDltCalibator)VideoProjector.Load(reader);
				Assert.Equal(calibrator.Project(new float[] { 1, 0, 1 }), loaded.Project(new float[] { 1, 0, 1 }));
				// The optical center is compared to 6 decimals after the round trip.
				Assert.Equal(calibrator.OpticalCenter[0], loaded.OpticalCenter[0], 6);
			}
		}

		[Fact]
		public void FewerThanSixTargetsInSpaceGiveNoCalibration()
		{
			var few = new VideoDltCalibator(0, "cam") { BlobsMagnification = 16, RefPoints = Cube(5) };
			few.PushTargets(Targets(Cube(5)));
			few.Calibrate();
			// Five points fall short of the six that DLT needs, since its 11 unknowns need two
			// equations from each of six points; the test therefore expects Succeeded to be false.
			Assert.False(few.Succeeded);
		}
	}
}
