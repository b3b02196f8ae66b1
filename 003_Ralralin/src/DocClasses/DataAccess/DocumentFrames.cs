using System.Collections.Generic;
using System.IO;

namespace Ralralin.DocClasses.DataAccess
{
	/// <summary>
	/// An image kept with the document (the sum, max and min images of a tracking): its size, its
	/// pixels, and the file they are saved to.
	/// </summary>
	public class DocumentFrames
	{
		public int X, Y, Width, Height;
		public byte[] Pixels;
		public string FileName;

		public DocumentFrames()
		{
		}

		public DocumentFrames(string fileName)
		{
			FileName = fileName;
		}

		public void setWidth(int x, int y, int width, int height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public void setImages(int x, int y, int width, int height, byte[] data)
		{
			setWidth(x, y, width, height);
			Pixels = data;
		}

		/// <summary>
		/// Pixels given as [x, y] are stored row after row.
		/// </summary>
		public void setImages(int x, int y, int width, int height, byte[,] data)
		{
			byte[] pixels = new byte[width * height];
			for (int row = 0; row < height; row++)
				for (int col = 0; col < width; col++)
					pixels[row * width + col] = data[col, row];
			setImages(x, y, width, height, pixels);
		}

		/// <summary>
		/// Writes the size and the pixels to FileName (nothing to do without one).
		/// </summary>
		public bool saveData()
		{
			if (string.IsNullOrEmpty(FileName) || Pixels == null)
				return false;
			using (var w = new BinaryWriter(File.Create(FileName)))
			{
				w.Write(Width);
				w.Write(Height);
				w.Write(Pixels.Length);
				w.Write(Pixels);
			}
			return true;
		}

		/// <summary>
		/// A frame holds only its measure (size and pixels): this writes what saveData writes.
		/// </summary>
		public bool saveDataMeasureOnly()
		{
			return saveData();
		}

		public bool loadData()
		{
			if (string.IsNullOrEmpty(FileName) || !File.Exists(FileName))
				return false;
			using (var r = new BinaryReader(File.OpenRead(FileName)))
			{
				Width = r.ReadInt32();
				Height = r.ReadInt32();
				Pixels = r.ReadBytes(r.ReadInt32());
			}
			return true;
		}
	}

	/// <summary>
	/// The markers' 3D positions of one image, by marker number.
	/// </summary>
	public class AnimationFrame : List<SPoint3D>
	{
		public int Image;

		public AnimationFrame()
		{
		}

		public AnimationFrame(int image, IEnumerable<SPoint3D> points) : base(points)
		{
			Image = image;
		}
	}

	/// <summary>
	/// The cameras' projection models of a document, one per camera.
	/// </summary>
	public class ProjectionTable : List<CALH2_Model>
	{
		public int CameraCount;

		/// <summary>
		/// Complete when every camera has a model ready.
		/// </summary>
		public bool IsTableComplete()
		{
			return Count > 0 && Count >= CameraCount && TrueForAll(m => m != null && m.ModelReady);
		}
	}
}
