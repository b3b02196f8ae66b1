using System.Collections.Generic;
using Ralralin.DocClasses.DataAccess;

namespace Ralralin.DocClasses.Markers_Classes
{
	public partial class Marker
	{
		/// <summary>The marker's position at each image of the document's 3D data where it is found, with the image's frame.</summary>
		public IEnumerable<Image3D> Images(IDocument workingDoc)
		{
			for (int frame = 0; frame < workingDoc.Data3DPath.NbImages; frame++)
				if (workingDoc.Data3DPath.Get3DCoordinatesAtIm(frame, index, out SPoint3D p))
					yield return new Image3D { Points = new[] { p }, Frame = frame };
		}
	}
}
