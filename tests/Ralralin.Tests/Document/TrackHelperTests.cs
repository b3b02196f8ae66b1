/*
 * Fills image 0 of the 2D data with three numbered points and image 2 of the 3D data with three
 * points. It then runs one 2D helper step from image 0 and two 3D helper steps at image 2. Each
 * first step keeps point 0 (validated in 2D, unvalidated in 3D) and clears the rest, while a 3D
 * point set between the two 3D steps survives the second one.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Track2D;
using Ralralin.DocClasses.Track3D;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class TrackHelperTests
	{
		[Fact]
		public void FirstStepKeepsTheStartImagesFirstPointWithItsValidation()
		{
			var doc = new CDocument("track");
			doc.Data2DPath.Reserve(3, 4);
			for (short i = 0; i < 3; i++)
				doc.Data2DPath.Coors2D[0].Points[i] = new SPoint2D(10 + i, 20, i, 2);
			doc.Data3DPath = new CData3DAccess(doc, 3, 3, 0);
			for (int i = 0; i < 3; i++)
				doc.Data3DPath.Set3DCoordinatesAtIm(2, i, new SPoint3D(i, 1, 2));

			new Track2DHelper(doc, 0, true, true, 0, 2).Advance(1);
			// Only the first step resets the start image.
			var helper3D = new Track3DHelper(doc, true, false, 2, 2);
			helper3D.Advance(1);
			doc.Data3DPath.Set3DCoordinatesAtIm(2, 2, new SPoint3D(5, 5, 5));
			helper3D.Advance(1);

			Image2D im2d = doc.Data2DPath.Coors2D[0];
			Assert.Equal(new SPoint2D(10, 20, 0, 2), im2d.Points[0]);
			Assert.Equal(Element2D.DestStatus.Validated, im2d.Elements[0].Status);
			Assert.Equal(SPoint2D.Empty, im2d.Points[1]);
			Assert.Equal(SPoint2D.Empty, im2d.Points[2]);
			Assert.True(doc.Data3DPath.Get3DCoordinatesAtIm(2, 0, out SPoint3D _));
			Assert.Equal(Element2D.DestStatus.UnValidated, doc.Data3DPath.Data3D[2].Elements[0].Status);
			Assert.False(doc.Data3DPath.Get3DCoordinatesAtIm(2, 1, out SPoint3D _));
			Assert.True(doc.Data3DPath.Get3DCoordinatesAtIm(2, 2, out SPoint3D _));
		}
	}
}
