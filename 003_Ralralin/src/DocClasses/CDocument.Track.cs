using Ralralin.DocClasses.DataAccess;

namespace Ralralin.DocClasses
{
	public partial class CDocument
	{
		/// <summary>
		/// The images chosen to work on; null for the whole recording.
		/// </summary>
		public ImageSequence ImageSeq { get; set; }

		/// <summary>
		/// The smallest and largest size of the points found in the 2D image Im; false when the
		/// image holds none.
		/// </summary>
		public bool GetThresholds(int Im, out float low, out float high)
		{
			low = float.MaxValue;
			high = 0;
			Image2D im2d = Data2DPath.GetImage(Im);
			if (im2d != null)
				foreach (SPoint2D p in im2d.Points)
					if (p.x != 0 || p.y != 0)
					{
						low = System.Math.Min(low, p.size);
						high = System.Math.Max(high, p.size);
					}
			if (high > 0)
				return true;
			low = 0;
			return false;
		}
	}
}
