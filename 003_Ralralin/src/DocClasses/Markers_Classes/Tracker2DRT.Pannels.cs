namespace Ralralin.DocClasses.Markers_Classes
{
	public partial class Tracker2DRT
	{
		/// <summary>
		/// An image of the tracking kept pixel by pixel, indexed [x, y].
		/// </summary>
		internal class Pannel : System.ICloneable
		{
			public int width;
			public int height;
			public byte[,] datas;

			public Pannel(int width, int height, byte value)
			{
				this.width = width;
				this.height = height;
				datas = new byte[width, height];
				for (int idx = 0; idx < width; idx++)
					for (int idy = 0; idy < height; idy++)
						datas[idx, idy] = value;
			}

			/// <summary>
			/// The pixels of a stored frame, which keeps them row after row.
			/// </summary>
			public Pannel(DataAccess.DocumentFrames frame) : this(frame.Width, frame.Height, 0)
			{
				for (int idx = 0; idx < width; idx++)
					for (int idy = 0; idy < height; idy++)
						datas[idx, idy] = frame.Pixels[idy * width + idx];
			}

			public object Clone()
			{
				Pannel copy = (Pannel)MemberwiseClone();
				copy.datas = (byte[,])datas.Clone();
				return copy;
			}
		}

		private Pannel sumPannel;   // Somme de toutes les images
		private Pannel maxPannel;   // Max de toutes les images
		private Pannel minPannel;   // Min de toutes les images

		/// <summary>
		/// Makes the panels for images of the given size, as the offline tracker does before its
		/// first image: sum and max start at 0, min at 255.
		/// </summary>
		public void InitPannels(int width, int height)
		{
			sumPannel = new Pannel(width, height, 0);
			maxPannel = new Pannel(width, height, 0);
			minPannel = new Pannel(width, height, 255);
		}
	}
}
