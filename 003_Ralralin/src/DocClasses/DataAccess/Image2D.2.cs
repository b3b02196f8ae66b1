namespace Ralralin.DocClasses.DataAccess
{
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
