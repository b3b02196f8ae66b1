using System.Drawing;

namespace Ralralin.DocClasses.Markers_Classes
{
	public partial class Tracker2D
	{
		private MarkerVideoMapping igv;

		/// <summary>
		/// The mapping between the view the markers are placed in and the video.
		/// </summary>
		private MarkerVideoMapping IgV => igv ?? (igv = new MarkerVideoMapping());

		/// <summary>
		/// The view shows the video unscaled at VideoLocation.
		/// </summary>
		private class MarkerVideoMapping
		{
			public Point VideoLocation;

			public MarkerVideoMapping videoToShowControl => this;

			public Point ToVideoPoint(CMarker marker)
			{
				return new Point(marker.Position.X - VideoLocation.X, marker.Position.Y - VideoLocation.Y);
			}
		}
	}
}
