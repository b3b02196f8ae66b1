namespace Ralralin.DocClasses.DataAccess
{
	public partial struct SPoint2D
	{
		/// <summary>
		/// Tracking settings of a start point: the tolerance, gain and filter of the search, and
		/// whether they are set automatically.
		/// </summary>
		public int tol;
		public float gain;
		public bool autoParams;
		public int filter;

		/// <summary>
		/// A tracking start point: the group size is kept as the point's size.
		/// </summary>
		public SPoint2D(System.Drawing.Point start, int groupSize, int aTol, float aGain, bool aAutoParams, int aFilter)
			: this(start.X, start.Y, -1, (short)groupSize)
		{
			tol = aTol;
			gain = aGain;
			autoParams = aAutoParams;
			filter = aFilter;
		}
	}

	public partial class Image2D
	{
		private Element2D[] elements;

		/// <summary>
		/// One validation element per slot of Points.
		/// </summary>
		public Element2D[] Elements
		{
			get
			{
				if (elements == null || elements.Length != Points.Length)
					elements = new Element2D[Points.Length];
				return elements;
			}
		}

		/// <summary>
		/// Keeps the first count points; the others are emptied and lose their validation.
		/// </summary>
		public void Erase(int count)
		{
			for (int i = count; i < Points.Length; i++)
			{
				Points[i] = SPoint2D.Empty;
				Elements[i].Status = Element2D.DestStatus.UnValidated;
			}
			if (SPoint2DCount > count)
				SPoint2DCount = count;
		}
	}
}
