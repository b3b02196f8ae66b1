using System.Collections.Generic;

namespace Ralralin.DocClasses.DataAccess
{
	/// <summary>
	/// The 2D data of one camera: per video image, the markers' image points (Image2D).
	/// </summary>
	public partial class CData2DAccess : CDataAccess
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
		/// <summary>
		/// The holder of the stored frames: the trackers write their sum, max and min images into
		/// its last three.
		/// </summary>
		public CData2DAccess container
		{
			get { return this; }
		}

		public int ImagesCount
		{
			get { return persistantImages.Count; }
		}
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
		/// The points of the image Im as x, y, 0 triples, one per marker slot: an occurrence (a
		/// segment) takes the six values of the slots 2 oc and 2 oc + 1.
		/// </summary>
		public float[] GetMarkerValueArray(int Im)
		{
			Image2D im = GetImage(Im);
			if (im == null)
				return new float[0];
			float[] values = new float[3 * im.Points.Length];
			for (int i = 0; i < im.Points.Length; i++)
			{
				values[3 * i] = im.Points[i].x;
				values[3 * i + 1] = im.Points[i].y;
			}
			return values;
		}

		/// <summary>
		/// Status of the occurrence oc (slots 2 oc and 2 oc + 1) on the image Im: valid when both
		/// ends were seen, a gap to fill when one was.
		/// </summary>
		public AcqTimeStatus GetMarkerStatus(int Im, int oc)
		{
			Image2D im = GetImage(Im);
			int seen = 0;
			if (im != null)
				for (int k = 2 * oc; k <= 2 * oc + 1 && k < im.Points.Length; k++)
					if (im.Points[k].x != 0 || im.Points[k].y != 0)
						seen++;
			return new AcqTimeStatus { Timestatus = seen == 2 ? EStatus.Valid : seen == 1 ? EStatus.FillGap : EStatus.Missing };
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
		/// A data frame is usable when it holds at least one marker.
		/// </summary>
		public static bool IsDataFProper(MarkersDataF dataF)
		{
			return dataF != null && dataF.Mat.GetLength(1) > 0;
		}
	}

	public enum EStatus
	{
		Valid,
		FillGap,
		Missing,
	}

	public struct AcqTimeStatus
	{
		public EStatus Timestatus;
	}
}
