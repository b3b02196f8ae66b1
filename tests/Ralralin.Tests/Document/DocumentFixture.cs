using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.Tests.Document
{
	/// <summary>
	/// A document of four markers over five frames at 100 Hz: M1 (i, 0, 0), M2 (i+3, 4, 0),
	/// M3 (i, 0, 2), M4 (i, 5, 2) at frame i.
	/// </summary>
	static class DocumentFixture
	{
		public const int Frames = 5;

		public static CDocument Build()
		{
			var doc = new CDocument("walk") { VideoFrameRate = 100.0 };
			for (short n = 1; n <= 4; n++)
				doc.MarkersDef.Add(new Marker(n, "M" + n) { Index = n - 1 });
			var data = new CData3DAccess(doc, Frames, 4, 0);
			for (int i = 0; i < Frames; i++)
			{
				data.Set3DCoordinatesAtIm(i, 0, new SPoint3D(i, 0, 0));
				data.Set3DCoordinatesAtIm(i, 1, new SPoint3D(i + 3, 4, 0));
				data.Set3DCoordinatesAtIm(i, 2, new SPoint3D(i, 0, 2));
				data.Set3DCoordinatesAtIm(i, 3, new SPoint3D(i, 5, 2));
			}
			doc.SetData3D(data, 4, 0);
			return doc;
		}
	}
}
