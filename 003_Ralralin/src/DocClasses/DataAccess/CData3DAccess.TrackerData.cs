using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Ralralin.DocClasses.DataAccess
{
	public partial class CData3DAccess
	{
		private Point3dData primaryPoint3dData;

		/// <summary>
		/// The file the 3D data are saved back to.
		/// </summary>
		public Data3DFile BackPath { get; } = new Data3DFile();

		/// <summary>
		/// The tracker's state of these data, image by image; made from the data on first use and
		/// again when the image count changes.
		/// </summary>
		public Point3dData PrimaryPoint3dData
		{
			get
			{
				if (primaryPoint3dData == null || primaryPoint3dData.ImageStatus.Count != NbImages)
					primaryPoint3dData = new Point3dData(this, (myDocPtr as CDocument)?.Voies);
				return primaryPoint3dData;
			}
		}

		/// <summary>
		/// The markers' positions at image Im.
		/// </summary>
		public AnimationFrame Frame(int Im)
		{
			return new AnimationFrame(Im, Data3DList[Im].Points);
		}

		/// <summary>
		/// Writes the data to their back file, after asking the user when askUser is set; false when
		/// there is no back file or the user declines.
		/// </summary>
		public bool SaveModifiedFile(bool askUser)
		{
			if (!BackPath.IsOpen)
				return false;
			if (askUser && MessageBox.Show("Save the modified 3D data?", "3D data", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;
			File.WriteAllBytes(BackPath.FileName, ToBinary());
			return true;
		}
	}

	public class Data3DFile
	{
		public string FileName;

		public bool IsOpen
		{
			get { return !string.IsNullOrEmpty(FileName); }
		}
	}

	/// <summary>
	/// Whether an image's markers were found, and all of them.
	/// </summary>
	public class Image3DStatus
	{
		public bool Found;
		public bool ImageComplete;
		public ImageSequence Sequence;

		/// <summary>
		/// An image filled in a sequence from the sequence's complete image.
		/// </summary>
		public static implicit operator Image3DStatus(ImageSequence seq)
		{
			return new Image3DStatus { Found = true, ImageComplete = true, Sequence = seq };
		}
	}

	/// <summary>
	/// The 2D points of one image in every camera.
	/// </summary>
	public class ImagePoints2D : List<Image2D>
	{
		/// <summary>
		/// Copies the points of src, camera by camera, into these.
		/// </summary>
		public void CopyFromTo(ImagePoints2D src)
		{
			for (int c = 0; c < Count && c < src.Count; c++)
				if (this[c] != null && src[c] != null)
					src[c].CopyTo(this[c]);
		}
	}

	/// <summary>
	/// A 3D data set as the tracker follows it: each image's status and its 2D points.
	/// </summary>
	public class Point3dData
	{
		public List<Image3DStatus> ImageStatus = new List<Image3DStatus>();
		public List<ImagePoints2D> ImagesPoints2Ds = new List<ImagePoints2D>();

		public Point3dData(CData3DAccess data3D, VoieVideo3DList voies)
		{
			for (int Im = 0; Im < data3D.NbImages; Im++)
			{
				ImageStatus.Add(new Image3DStatus { Found = data3D.Data3D[Im].GoodMarkersCount > 0, ImageComplete = data3D.IsImageComplete(Im) });
				var points = new ImagePoints2D();
				if (voies != null)
					foreach (VoieVideo3D voie in voies)
						points.Add(voie.Data2D.GetImage(Im));
				ImagesPoints2Ds.Add(points);
			}
		}
	}

	/// <summary>
	/// The recorded data of a document as the tracker reads them: the 3D data set it follows.
	/// </summary>
	public class RawData
	{
		private readonly CDocument doc;

		public RawData(CDocument doc)
		{
			this.doc = doc;
			SetPoint3dSourceToPrimaryData();
		}

		public Point3dData Point3dMan { get; private set; }

		public List<Image3DStatus> ImageStatus
		{
			get { return Point3dMan.ImageStatus; }
		}

		public void SetPoint3dSourceToPrimaryData()
		{
			Point3dMan = doc.Data3DPath.PrimaryPoint3dData;
		}
	}
}
