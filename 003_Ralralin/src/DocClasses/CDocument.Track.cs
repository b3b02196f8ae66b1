using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Utility_classes;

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

		private RawData docDataSource;
		private readonly Dictionary<kFileSectionNames, string> sectionFiles = new Dictionary<kFileSectionNames, string>();

		/// <summary>
		/// The recorded data as the tracker reads them.
		/// </summary>
		public RawData DocDataSource
		{
			get { return docDataSource ?? (docDataSource = new RawData(this)); }
		}

		/// <summary>
		/// Moves the document to image Im; with redraw, its views follow.
		/// </summary>
		public void SetScrollPos(object source, int Im, bool redraw)
		{
			if (redraw)
				SetCurrentTime(cImTime(Im), source);
			else
			{
				currentImage = Im;
				currentTime = cImTime(Im);
			}
		}

		public bool AreCalibrationDataFilesOpen
		{
			get { return Voies.Exists(v => v.model != null); }
		}

		/// <summary>
		/// The cameras' models, one a camera of the document.
		/// </summary>
		public ProjectionTable CameraDataBase
		{
			get
			{
				var table = new ProjectionTable { CameraCount = Voies.Count };
				table.AddRange(Voies.Select(v => v.model));
				return table;
			}
		}

		/// <summary>
		/// The file last opened for the section, else the document's folder.
		/// </summary>
		public string InitialGuessOrFileFromSection(kFileSectionNames section)
		{
			string file;
			if (sectionFiles.TryGetValue(section, out file))
				return file;
			return string.IsNullOrEmpty(FileName) ? null : Path.GetDirectoryName(FileName);
		}

		/// <summary>
		/// Lets the user choose a camera models file (starting from initialGuess) and reads the
		/// cameras' models from it; without loadIfAbsent nothing is asked and the answer is false.
		/// </summary>
		public bool SelectAndOpenCameraModels(string initialGuess, bool loadIfAbsent)
		{
			if (!loadIfAbsent)
				return false;
			using (var dialog = new OpenFileDialog { Title = "Camera models" })
			{
				if (!string.IsNullOrEmpty(initialGuess))
				{
					if (Directory.Exists(initialGuess))
						dialog.InitialDirectory = initialGuess;
					else
						dialog.FileName = initialGuess;
				}
				if (dialog.ShowDialog() != DialogResult.OK)
					return false;
				bool multiCameraFile = false;
				using (var file = new CSagaFile(dialog.FileName, false))
					if (!Voies.r_model(file, -1, ref multiCameraFile))
						return false;
				sectionFiles[kFileSectionNames.sECTIONCamerasModels] = dialog.FileName;
				return CameraDataBase.IsTableComplete();
			}
		}
	}

	/// <summary>
	/// The kinds of files a document remembers.
	/// </summary>
	public enum kFileSectionNames
	{
		sECTIONCamerasModels
	}
}
