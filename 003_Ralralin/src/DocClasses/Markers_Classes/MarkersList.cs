using System.Collections.Generic;
using System.Drawing;

namespace Ralralin.DocClasses.Markers_Classes
{
	/// <summary>
	/// Markers placed on a video image.
	/// </summary>
	public class MarkersList : List<CMarker>
	{
	}

	/// <summary>
	/// A mark placed on a video image, at Position in the view showing the video.
	/// </summary>
	public class CMarker
	{
		public VisualMarkerType VisualMarkerType;
		public string Name;
		public int Number = -1;
		public Point Position;

		/// <summary>
		/// Takes the number of the document's marker of the same name (-1 when there is none).
		/// </summary>
		public virtual void FinishBuild(CMarkers markers)
		{
			Number = markers == null ? -1 : markers.GetIndexByName(Name);
		}
	}

	/// <summary>
	/// A 2D point mark, with the variable that follows it.
	/// </summary>
	public class Point2D : CMarker
	{
		public object RefVariable;
	}

	/// <summary>
	/// Settings of the automatic follow-up of a 2D point.
	/// </summary>
	public class Point2DARFModel
	{
		/// <summary>
		/// Half-width in pixels of the square of pixels scored around a point.
		/// </summary>
		public int GroupSize = 1;
	}

	/// <summary>
	/// A 2D point followed automatically, with its post-tracking settings.
	/// </summary>
	public class Point2DARF
	{
		public Point2DARFModel Model;
		public int TolPost;
		public float GainPost;
		public int FilterPost;

		public Point2DARF(Point2DARFModel model)
		{
			Model = model;
		}

		/// <summary>
		/// Default post-tracking settings: a search as wide as the group, unit gain, no filter.
		/// </summary>
		public void SetDefTrackingParams()
		{
			TolPost = Model.GroupSize;
			GainPost = 1f;
			FilterPost = 0;
		}
	}
}
