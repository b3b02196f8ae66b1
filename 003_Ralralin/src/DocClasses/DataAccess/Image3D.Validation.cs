namespace Ralralin.DocClasses.DataAccess
{
	public partial class Image3D
	{
		private Element2D[] elements;

		/// <summary>Frame (image index) of the image in its document, for an image taken out of it (Marker.Images).</summary>
		public int Frame;

		/// <summary>
		/// One validation element per slot of Points.
		/// </summary>
		public Element2D[] Elements
		{
			get
			{
				if (elements == null || elements.Length != Length)
					elements = new Element2D[Length];
				return elements;
			}
		}

		/// <summary>
		/// Keeps the first count markers; the others become bad markers and lose their validation.
		/// </summary>
		public void Erase(int count)
		{
			for (int i = count; i < Length; i++)
			{
				Points[i].SetBadMarker();
				Elements[i].Status = Element2D.DestStatus.UnValidated;
			}
		}
	}
}
