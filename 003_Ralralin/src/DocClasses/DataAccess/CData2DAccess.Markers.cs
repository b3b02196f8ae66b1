using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.DocClasses.DataAccess
{
	public partial class CData2DAccess
	{
		/// <summary>
		/// The markers placed on this camera's images for the offline tracker to follow.
		/// </summary>
		public MarkersList RefMarkerList = new MarkersList();

		/// <summary>
		/// The markers of the document these images belong to.
		/// </summary>
		public CMarkers Markers
		{
			get { return doc?.Markers; }
		}
	}
}
