using Ralralin.DocClasses.DataAccess;

namespace Ralralin.DocClasses.Computer3D
{
	/// <summary>
	/// What a tracker asks of the 3D computer when it fills images.
	/// </summary>
	public interface IImComputerWithTracker
	{
		void CCopyCoordsFromTo(int fromIm, int toIm);
		void ClearImagePoints(int Im);
		void AddAllMarkersToMissing(int Im);
	}

	public partial class CALH2_Computer3D : IImComputerWithTracker
	{
		private string debugMessage;
		private int firstImComplete = -1;

		/// <summary>
		/// The computer the tracker works with.
		/// </summary>
		public static CALH2_Computer3D CurrentComputer { get; set; }

		/// <summary>
		/// Whether the computer describes its runtime errors in CDebugMessage.
		/// </summary>
		public bool RuntimeErrorsDescribed { get; set; } = true;

		public string CDebugMessage
		{
			get { return RuntimeErrorsDescribed ? debugMessage : null; }
		}

		public CData3DAccess P3D
		{
			get { return data3DPath; }
		}

		public void ClearImageErrorDescription()
		{
			debugMessage = null;
		}

		/// <summary>
		/// Reconstructs the images startIm to lastIm.
		/// </summary>
		public void CComputeImageSeq(int startIm, int lastIm)
		{
			for (int Im = startIm; Im <= lastIm; Im++)
				Compute3DAtIm(Im);
		}

		public void CCopyCoordsFromTo(int fromIm, int toIm)
		{
			data3DPath.Data3D[toIm].CopyFrom(data3DPath.Data3D[fromIm]);
		}

		/// <summary>
		/// Forgets the markers identified in the images firstIm to lastIm.
		/// </summary>
		public void ResetIden3State(int firstIm, int lastIm)
		{
			for (int Im = firstIm; Im <= lastIm && Im < data3DPath.NbImages; Im++)
				AddAllMarkersToMissing(Im);
			firstImComplete = -1;
		}

		/// <summary>
		/// The first image from startIm, within firstIm..lastIm and the nbIm images, whose markers
		/// are all known (reconstructed first when by3DComputation); searched backward when not
		/// forward. The image found stays the answer while it is in the range and complete, until
		/// CResetFP. -1 when there is none.
		/// </summary>
		public int CFindFirstImComplete(int startIm, bool by3DComputation, bool forward, int nbIm, int firstIm, int lastIm)
		{
			if (lastIm >= nbIm)
				lastIm = nbIm - 1;
			if (firstImComplete >= firstIm && firstImComplete <= lastIm && IsImageComplete(firstImComplete))
				return firstImComplete;
			for (int Im = System.Math.Max(startIm, firstIm); Im >= firstIm && Im <= lastIm; Im += forward ? 1 : -1)
			{
				if (by3DComputation)
					Compute3DAtIm(Im);
				if (IsImageComplete(Im))
					return firstImComplete = Im;
			}
			debugMessage = string.Format("No image with all the markers from image {0} to {1}", firstIm, lastIm);
			return -1;
		}

		/// <summary>
		/// Forgets the first complete image found: the next search starts anew.
		/// </summary>
		public void CResetFP()
		{
			firstImComplete = -1;
		}

		/// <summary>
		/// Unnumbers the 2D points of image Im in every camera.
		/// </summary>
		public void ClearImagePoints(int Im)
		{
			foreach (CData2DAccess data2D in data2DPaths)
			{
				Image2D im2d = data2D.GetImage(Im);
				if (im2d != null)
					for (int i = 0; i < im2d.Points.Length; i++)
						im2d.Points[i].num = -1;
			}
		}

		public void AddAllMarkersToMissing(int Im)
		{
			for (int number = 0; number < data3DPath.Data3D[Im].Length; number++)
				data3DPath.SuppressMarkerNum(Im, number);
		}
	}
}
