using System.Collections.Generic;

namespace Ralralin.DocClasses.DataAccess
{
	/// <summary>
	/// The 2D data of one camera: per video image, the markers' image points (Image2D).
	/// </summary>
	public class CData2DAccess : CDataAccess
	{
		public struct Const
		{
			/// <summary>
			/// Index of the first camera's object count in a reply's parameters.
			/// </summary>
			public const int nbObjectsInter = 8;
		}

		public List<Image2D> Coors2D = new List<Image2D>();
		public List<DocumentFrames> persistantImages = new List<DocumentFrames>();
		public object container;
		IDocument doc;

		public CData2DAccess()
		{
		}

		public CData2DAccess(IDocument theDoc)
		{
			doc = theDoc;
		}

		public CData2DAccess(IDocument theDoc, int nbIm, int nbf) : this(theDoc)
		{
			Reserve(nbIm, nbf);
		}

		public void Reserve(int nbIm, int nbf)
		{
			Coors2D = new List<Image2D>(nbIm);
			for (int i = 0; i < nbIm; i++)
				Coors2D.Add(new Image2D(nbf));
		}

		public int nbImages
		{
			get { return Coors2D.Count; }
		}

		public override int NbImages
		{
			get { return Coors2D.Count; }
		}

		public Image2D GetImage(int Im)
		{
			return Im >= 0 && Im < Coors2D.Count ? Coors2D[Im] : null;
		}

		/// <summary>
		/// The points of the image Im, one per marker slot.
		/// </summary>
		public SPoint2D[] GetMarkerValueArray(int Im)
		{
			Image2D im = GetImage(Im);
			return im != null ? im.Points : new SPoint2D[0];
		}

		/// <summary>
		/// Whether the marker number n was seen on the image Im.
		/// </summary>
		public AcqTimeStatus GetMarkerStatus(int Im, int n)
		{
			Image2D im = GetImage(Im);
			return im != null && im.IsMarkerPresent(n) ? AcqTimeStatus.Present : AcqTimeStatus.Missing;
		}

		public bool Get2DCoordinatesAtIm(int Im, int number, out SPoint2D point)
		{
			point = SPoint2D.Empty;
			Image2D im = GetImage(Im);
			return im != null && im.GetMarker(number, ref point);
		}

		public override void ClearData()
		{
			Coors2D.Clear();
		}

		/// <summary>
		/// A data frame is usable when it holds at least a header and whole points.
		/// </summary>
		public static bool IsDataFProper(int[] dataF)
		{
			return dataF != null && dataF.Length > Const.nbObjectsInter;
		}
	}

	public enum AcqTimeStatus
	{
		Missing,
		Present,
	}
}
