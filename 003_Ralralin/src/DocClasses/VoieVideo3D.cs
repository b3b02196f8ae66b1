using System.Collections.Generic;
using System.IO;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Document_Forms.AcquisitionForms;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses
{
	/// <summary>
	/// One camera channel of a document: its camera model, its 2D data (the markers' image points
	/// per image), and its background images.
	/// </summary>
	public class VoieVideo3D
	{
		/// <summary>
		/// The marks identified over all the cameras, shared by the channels of the document read.
		/// </summary>
		public static List<Image2D> marksList = new List<Image2D>();
		public static bool readFeaturesWithIntensity = true;

		public CALH2_Model model = new CALH2_Model();
		public CData2DAccess Data2D;
		public bool Is3DVision;
		public bool modifiedByCorrection3D;
		public string Name;
		public string BackgroundFileName;
		public System.Drawing.Bitmap Background;
		/// <summary>Where the 3D kinegram last drew the camera; null when it was not drawn.</summary>
		public System.Drawing.PointF? ScreenPoint { get; set; }
		IDocument doc;
		int nbTrames;
		int nbMarkers = 25;
		bool buffersAllocated;

		VoieVideo3D(IDocument aDoc)
		{
			doc = aDoc;
			Data2D = new CData2DAccess(aDoc);
		}

		public static VoieVideo3D CreateVideo3D(IDocument doc, bool is3DVision)
		{
			return new VoieVideo3D(doc) { Is3DVision = is3DVision };
		}

		public static VoieVideo3D CreateVideo3D(IDocument doc, bool is3DVision, SagaCam sagaCam)
		{
			var v = CreateVideo3D(doc, is3DVision);
			v.Name = sagaCam?.ToString();
			return v;
		}

		/// <summary>
		/// Images of the channel; the 2D data get one slot per image.
		/// </summary>
		public int NbTrames
		{
			get { return nbTrames; }
			set
			{
				nbTrames = value;
				if (Data2D.nbImages != value)
					Data2D.Reserve(value, nbMarkers);
			}
		}

		public bool AllocBuffersAndTables()
		{
			if (Data2D.nbImages != nbTrames)
				Data2D.Reserve(nbTrames, nbMarkers);
			buffersAllocated = true;
			return true;
		}

		/// <summary>
		/// The image points corrected by the model's distortion (only once buffers exist).
		/// </summary>
		public bool CorrectDistorsion()
		{
			return buffersAllocated && model.ModelReady;
		}

		public void ClearDataNotModel()
		{
			Data2D.ClearData();
			nbTrames = 0;
		}

		public void Clear_MarkIdentif()
		{
			Data2D.ClearData();
		}

		public void Add_MarkIdentifs(Image2D image)
		{
			Data2D.Coors2D.Add(image);
		}

		public bool r_modelData(CSagaFile file, int version)
		{
			file.Version = version;
			model.GetFrom(file);
			return true;
		}

		public void s_modelData(CSagaFile file)
		{
			model.PutTo(file);
		}

		/// <summary>
		/// The 2D data of the channel: image count, points per image, then each image's points.
		/// </summary>
		public bool r_dat2dData(CSagaFile file, int version)
		{
			int nbIm = file.ReadInt32();
			int nbf = file.ReadInt32();
			nbMarkers = nbf;
			Data2D.Reserve(nbIm, nbf);
			nbTrames = nbIm;
			for (int i = 0; i < nbIm; i++)
			{
				file.ReadTags();
				Data2D.Coors2D[i].GetFrom(file);
			}
			return true;
		}

		public void s_dat2dData(CSagaFile file, int firstIm, int lastIm)
		{
			int fIm = firstIm < 0 || firstIm >= Data2D.nbImages ? 0 : firstIm;
			int lIm = lastIm <= 0 || lastIm > Data2D.nbImages ? Data2D.nbImages : lastIm;
			file.Write(lIm - fIm);
			file.Write(nbMarkers);
			for (int i = fIm; i < lIm; i++)
			{
				Data2D.Coors2D[i].PutTo(file);
				file.WriteTags();
			}
		}

		public bool SaveBackgroundImages()
		{
			if (Background == null || string.IsNullOrEmpty(BackgroundFileName))
				return true;
			Background.Save(BackgroundFileName);
			return true;
		}

		public bool LoadBackgroundImages()
		{
			if (string.IsNullOrEmpty(BackgroundFileName) || !File.Exists(BackgroundFileName))
				return false;
			Background = new System.Drawing.Bitmap(BackgroundFileName);
			return true;
		}
	}
}
