/*
 * Real-time counterpart of the post-processing tracker; it works on the sum, max and min panels
 * held by the class. ProcessImageRT runs MinMaxSumPannels for each frame and, on the first call
 * only, copies the three panels into the last three persistent images without saving.
 * DoEndTracking copies them again and saves each with saveDataMeasureOnly. Both read the panels,
 * so these must exist before either call.
 */
using Ralralin.Document_Forms.MarkersForm;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Application_classes;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Ralralin.DocClasses.Markers_Classes
{
   //**********************************************************************
   //                        Tracker2DRT
   // Tracking temps réel
   //**********************************************************************
   public partial class Tracker2DRT
	{
		private CData2DAccess  data2DAccess;   // Classe maitresse des images
		/// <summary>
		/// Scale factor given to the constructor; the blob routines use it as the tile size and to
		/// scale centre coordinates.
		/// </summary>
		private int			blobsMagnification;
		/// <summary>
		/// Exposed only through BlobsCount.
		/// </summary>
		private int			blobsCount;
		/// <summary>
		/// True until the first ProcessImageRT has written the three images.
		/// </summary>
		private bool firstBlobs = true;


		//-------------------------------------------------------------
		//						Constructor
		//-------------------------------------------------------------
		public Tracker2DRT( int blobsMagnification, CData2DAccess data2DAccess )
		{
			this.blobsMagnification = blobsMagnification;
			this.data2DAccess = data2DAccess;
		}

		//-------------------------------------------------------------
		//						BlobsCount 
		//-------------------------------------------------------------
		public int BlobsCount {
			get
			{	return blobsCount; }
			set
			{	blobsCount = value;   }
		}

		//-------------------------------------------------------------
		//							ProcessImageRT
		//-------------------------------------------------------------
		public void ProcessImageRT(int imageIdx, BioGenICam.Target[] targets)
		{
			//------------- Calcul somme, max, min ---------------
			MinMaxSumPannels();

			// Only the first frame writes the images; later frames only run MinMaxSumPannels.
			if ( firstBlobs)
			{
				DataAccess.DocumentFrames persistantImage;
				//-------------- Ecriture unique -----------------
				int imagesCount = data2DAccess.container.ImagesCount;
				//-------------- Ecriture sum -----------------
				persistantImage = data2DAccess.persistantImages[imagesCount - 3];
				persistantImage.setWidth(0, 0,
						sumPannel.width, sumPannel.height);
					persistantImage.setImages(0, 0,
						sumPannel.width, sumPannel.height, sumPannel.datas);

				//-------------- Ecriture max -----------------
				persistantImage = data2DAccess.persistantImages[imagesCount - 2];
				persistantImage.setWidth(0, 0,
						sumPannel.width, sumPannel.height);
					persistantImage.setImages(0, 0,
						sumPannel.width, sumPannel.height, maxPannel.datas);

				//-------------- Ecriture min -----------------
				persistantImage = data2DAccess.persistantImages[imagesCount - 1];
				persistantImage.setWidth(0, 0,
						sumPannel.width, sumPannel.height);
					persistantImage.setImages(0, 0,
						sumPannel.width, sumPannel.height, minPannel.datas);
				firstBlobs = false;
			}
		}

		//******************* utilitaires ********************
		//-------------------------------------------------------------
		//						DoEndTracking
		//-------------------------------------------------------------
		public void DoEndTracking()
		{
			DataAccess.DocumentFrames persistantImage;
			// Needs at least three images, with the same layout as TrackAfter: sum, max, min from
			// count-3 onwards.
			int imagesCount = data2DAccess.container.ImagesCount;
			//-------------- Ecriture sum -----------------
			persistantImage = data2DAccess.persistantImages[imagesCount - 3];
			persistantImage.setWidth(0, 0,
					sumPannel.width, sumPannel.height);
			persistantImage.setImages(0, 0,
					sumPannel.width, sumPannel.height, sumPannel.datas);
			persistantImage.saveDataMeasureOnly();

			//-------------- Ecriture max -----------------
			persistantImage = data2DAccess.persistantImages[imagesCount - 2];
			persistantImage.setWidth(0, 0,
					sumPannel.width, sumPannel.height);
			persistantImage.setImages(0, 0,
					sumPannel.width, sumPannel.height, maxPannel.datas);
			persistantImage.saveDataMeasureOnly();

			//-------------- Ecriture min -----------------
			persistantImage = data2DAccess.persistantImages[imagesCount - 1];
			persistantImage.setWidth(0, 0,
					sumPannel.width, sumPannel.height);
			persistantImage.setImages(0, 0,
					sumPannel.width, sumPannel.height, minPannel.datas);
			persistantImage.saveDataMeasureOnly();
		}


		//-------------------------------------------------------------
		//						Utilities
		//-------------------------------------------------------------

		//-------------------------------------------------------------
		//						MakeSum
		//-------------------------------------------------------------
		private int MakeSum(int a)
		{
			try
			{
				return a;
			}
			catch
			{
				return 255;
			}
		}

		//-------------------------------------------------------------
		//						MakeMax
		//-------------------------------------------------------------
		private int MakeMax(int a)
		{
			try
			{
				return a;
			}
			catch
			{
				return 255;
			}
		}

		//-------------------------------------------------------------
		//						MakeBlobsList
		// Retourne la liste des blobs issus de l'image d'interférence
		//-------------------------------------------------------------
		private void MakeBlobsList( BioGenICam.Target[] luminescentTargets )
		{
			// An empty array returns at once; a null array throws on Length.
			if ( luminescentTargets.Length == 0 )
				return;	   // A rien trouvé

			List<BioGenICam.Target> selectedList = CalcSelectedList ();
			List<int> weightVector = new List<int>();
			// Pour chaque zone
			int[] pixels = new int[255];

			foreach ( BioGenICam.Target target in selectedList )
			{
				weightVector = new List<int>();
				for ( int ZNum = 0; ZNum < target.UpperLeft.Length; ZNum ++)
				{
					// Source index: centre of intensity plus the zone's upper-left offset, minus
					// half the bounding box.
					int indexX = target.CenterOfIntensity.GetValue(0) + target.UpperLeft[ZNum][0] - target. BoundingBox.GetValue(0) / 2;
					int indexY = target.CenterOfIntensity.GetValue(1) + target.UpperLeft[ZNum][1] - target.BoundingBox.GetValue(1) / 2;
					// Centre of intensity scaled by the magnification.
					int tabX = target.CenterOfIntensity.GetValue(0) * blobsMagnification;
					int tabY = target.CenterOfIntensity.GetValue(1) * blobsMagnification;
					for ( int x = 0; x < blobsMagnification; x++)
					{
						for ( int y = 0; y <  blobsMagnification; y++)
						{
							// The tile is flattened as x * mag + y into a 255-entry array, so a
							// magnification of 15 (225 cells) fits and 16 would need index 255 and
							// throw.
							pixels[x * ( blobsMagnification - 0 ) + y] = minPannel.datas[indexX, indexY];
							// In the first row and first column, the min value at the scaled
							// centre is subtracted.
							if (x == 0 || y ==  0)
							{
								pixels[x * ( blobsMagnification - 0 ) + y] -= minPannel.datas[tabX, tabY];
							}
						}
					}

				}
			}
		}

		//-------------------------------------------------------------
		//						MinMaxSumPannels
		// Calcule les trois panneaux associés à une image
		//-------------------------------------------------------------
		private void MinMaxSumPannels()
		{
			// Loops over sumPannel's size, so the max and min panels must be at least that large.
			for ( int idx = 0; idx < sumPannel.width; idx++ )
			for ( int idy = 0; idy < sumPannel.height; idy++ )
			{
				byte datum;	   // Variable issue d'une image fonction (idx, idy)

				int datumInt = MakeSum(sumPannel.datas[idx, idy]);   // Ici le résultat n'est pas byte
				// Values are clamped to 255 before the byte cast; without the clamp 300 would wrap
				// to 44.
				if ( datumInt > 255 )
					datumInt = 255;   // Saturation à ce stade
				sumPannel.datas[idx, idy] = (byte)datumInt;   // On return un byte
				// Pour les cas des max
				datumInt = MakeMax(maxPannel.datas[idx, idy]);   // Ici le résultat n'est pas byte
				if ( datumInt > 255 )
					datumInt = 255;   // Saturation à ce stade
				maxPannel.datas[idx, idy] = (byte)datumInt;   // On return un byte

				// Pour les cas des min
				datum = minPannel.datas[idx, idy];
				if ( datum < minPannel.datas[idx, idy] )
					minPannel.datas[idx, idy] = datum;
			}
		}

		//-------------------------------------------------------------
		//						CalcSelectedList
		// Calcule la liste des points de plus grande importance
		// par ordre d'importance
		//-------------------------------------------------------------
		private List<BioGenICam.Target> CalcSelectedList()
		{
			List<BioGenICam.Target> blobsList = new List<BioGenICam.Target>();

			// Cap of 5 on the running counter below; the counter is not reset between targets.
			int blobsNumber = 5;
			int counter = 0;
			int index = 0;
			// Pour chaque zone
			foreach ( BioGenICam.Target target in blobsList )
			{
				int indexX = target.CenterOfIntensity.GetValue(0) - target.BoundingBox.GetValue(0) / 2;
				int indexY = target.CenterOfIntensity.GetValue(1) - target.BoundingBox.GetValue(1) / 2;
				int tabX = target.CenterOfIntensity.GetValue(0) * blobsMagnification;
				int tabY = target.CenterOfIntensity.GetValue(1) * blobsMagnification;

				for ( int x = 0; x < blobsMagnification; x++)
				{
					for ( int y = 0; y <  blobsMagnification; y++)
					{
						// A tile cell matches when the target's first upper-left corner equals
						// (2x, 2y).
						if (target.UpperLeft[0][0] == x * 2 && target.UpperLeft[0][1] == y * 2)
						{
							// Rating is the sum minus the minimum at the target's corner pixel.
							int rating = (int)(sumPannel.datas[indexX, indexY] - minPannel.datas[indexX, indexY]);
							foreach ( int ratingIdx in target.UpperLeft)
							{
								counter++;
								// Counting stops at an entry of 255 or when the counter reaches 5.
								if ( ratingIdx == 255 ) break;
								if (counter == blobsNumber) break;
							}
							index++;
						}
					}
				}
			}
			return blobsList;
		}
	}
}
