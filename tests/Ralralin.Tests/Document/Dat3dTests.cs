/*
 * Checks that 3D marker data written with s_dat3d reads back through r_dat3d unchanged, for all
 * frames and for a frame range, the range also through ToBinary and LoadFrom.
 */
using System.IO;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Utility_classes;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class Dat3dTests
	{
		[Fact]
		public void Dat3dWrittenThenReadGivesTheSameCoordinates()
		{
			var doc = DocumentFixture.Build();
			// One point is marked not good, so the comparison below covers the good flag as well
			// as the coordinates.
			doc.Data3DPath.SetMarkerGood(1, 2, false);
			var stream = new MemoryStream();
			doc.Data3DPath.s_dat3d(new CSagaFile(stream), 0, -1);

			// Rewound so the reader starts at the written data.
			stream.Position = 0;
			var read = new CData3DAccess(doc, DocumentFixture.Frames, 4, 0);
			Assert.True(read.r_dat3d(new CSagaFile(stream), false));

			for (int i = 0; i < DocumentFixture.Frames; i++)
				for (int n = 0; n < 4; n++)
				{
					bool good = doc.Data3DPath.Get3DCoordinatesAtIm(i, n, out SPoint3D expected);
					Assert.Equal(good, read.Get3DCoordinatesAtIm(i, n, out SPoint3D actual));
					Assert.Equal(expected.x, actual.x);
					Assert.Equal(expected.y, actual.y);
					Assert.Equal(expected.z, actual.z);
				}
		}

		[Fact]
		public void ARangeOfFramesWrittenThenReadGivesThoseFramesFromTheFirstPlace()
		{
			var doc = DocumentFixture.Build();
			var stream = new MemoryStream();
			// Frames 1 to 3 are written, so the reader is sized for 3 frames; frame 0 read back is
			// source frame 1, where M2 sits at (4, 4, 0).
			doc.Data3DPath.s_dat3d(new CSagaFile(stream), 1, 4);
			stream.Position = 0;
			var read = new CData3DAccess(doc, 3, 4, 0);
			Assert.True(read.r_dat3d(new CSagaFile(stream), false));
			var loaded = new CData3DAccess(doc);
			Assert.True(loaded.LoadFrom(doc.Data3DPath.ToBinary(1, 4)));

			Assert.Equal(3, loaded.NbImages);
			// M2 is at (i + 3, 4, 0) at frame i: frames 1 to 3 come back at 0 to 2
			foreach (CData3DAccess data in new[] { read, loaded })
				for (int i = 0; i < 3; i++)
				{
					Assert.True(data.Get3DCoordinatesAtIm(i, 1, out SPoint3D point));
					Assert.Equal((i + 4f, 4f, 0f), (point.x, point.y, point.z));
				}
		}
	}
}
