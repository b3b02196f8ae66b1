/*
 * Builds three summary images for post-processing tracking: a sum, a maximum and a minimum panel
 * with the size of one source image. TrackBefore takes the size from that image and sets the
 * panels (sum and max to 0, min to 255). It has to run before TrackAfter, which reads the panels
 * and the stored size. TrackAfter turns minimum pixels left at 255 into 0, builds the list of
 * tracked points from the reference markers, and writes the three panels into the last three
 * persistent images of the container, saving each one.
 */
using Ralralin.Document_Forms.MarkersForm;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Application_classes;
using Ralralin.DocClasses.Variable_Classes;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Ralralin.Document_Forms.ViewForms;

namespace Ralralin.DocClasses.Markers_Classes
{
   //**********************************************************************
   //                        Tracker2D
   // Tracking des images traitées en post production
   //**********************************************************************
   public partial class Tracker2D
	{
		CData2DAccess  data2DAccess;   // Classe maitresse des images
		/// <summary>
		/// Set by TrackBefore from the source image; they bound every loop over the panels.
		/// </summary>
		int   imageWidth;
		int   imageHeight;

		Tracker2DRT.Pannel sumPannel;   // Somme de toutes les images
		Tracker2DRT.Pannel maxPannel;   // Max de toutes les images
		Tracker2DRT.Pannel minPannel;   // Min de toutes les images

		//-------------------------------------------------------------
		//						Constructor
		//-------------------------------------------------------------
		public Tracker2D( CData2DAccess data2DAccess )
		{
			this.data2DAccess = data2DAccess;

		}


		//-------------------------------------------------------------
		//						TrackBefore
		//-------------------------------------------------------------
		public void TrackBefore( int ImageIdx )
		{
			// ImageIdx must be a valid index into persistantImages.
			Tracker2DRT.Pannel image2D = new Tracker2DRT.Pannel(data2DAccess.persistantImages[ImageIdx]);

			imageWidth = image2D.width;
			imageHeight = image2D.height;

			//-------------- Calcul Somme -----------------
			sumPannel = (Tracker2DRT.Pannel)(image2D.Clone());
			// Each panel is a clone of the source, so all three share its size; the sum is cleared
			// to 0.
			for ( int idx = 0; idx < imageWidth; idx++ )
			for ( int idy = 0; idy < imageHeight; idy++)
				sumPannel.datas[idx, idy] = 0;

			//-------------- Calcul Max -----------------
			maxPannel = (Tracker2DRT.Pannel)(image2D.Clone());
			for ( int idx = 0; idx < imageWidth; idx++ )
			for ( int idy = 0; idy < imageHeight; idy++)
				maxPannel.datas[idx, idy] = 0;

			//-------------- Calcul Min -----------------
			minPannel = (Tracker2DRT.Pannel)(image2D.Clone());
			// VerifyMinMax turns any pixel still holding this start value into 0.
			for ( int idx = 0; idx < imageWidth; idx++ )
				for ( int idy = 0; idy < imageHeight; idy++ )
					minPannel.datas[idx, idy] = 255;   // Le maxi

		}


		//-------------------------------------------------------------
		//						TrackAfter
		//-------------------------------------------------------------
		public void TrackAfter( int ImageIdx )
		{
			// Runs before writing, so the stored minimum image shows 0 where the start value was
			// left.
			VerifyMinMax();
			List<SPoint2D> pointList = MakePointList();

         //-------------- Ecriture unique -----------------
         DataAccess.DocumentFrames persistantImage;

			// The last three images are reserved: count-3 for the sum, count-2 for the max,
			// count-1 for the min. With fewer than three images the index is negative and the
			// access throws.
			int imagesCount = data2DAccess.container.ImagesCount;
			//-------------- Ecriture sum -----------------
			persistantImage = data2DAccess.persistantImages[imagesCount - 3];
			persistantImage.setWidth(0, 0,
						sumPannel.width, sumPannel.height );
			persistantImage.setImages(0, 0,
						sumPannel.width, sumPannel.height, sumPannel.datas );
			persistantImage.saveData();

			//-------------- Ecriture max -----------------
			persistantImage = data2DAccess.persistantImages[imagesCount - 2];
			// The max and min writes take their size from sumPannel, which holds because all three
			// panels are clones of the same image.
			persistantImage.setWidth(0, 0,
						sumPannel.width, sumPannel.height);
			persistantImage.setImages(0, 0,
						sumPannel.width, sumPannel.height, maxPannel.datas);
			persistantImage.saveData();

			//-------------- Ecriture min -----------------
			persistantImage = data2DAccess.persistantImages[imagesCount - 1];
			persistantImage.setWidth(0, 0,
						sumPannel.width, sumPannel.height);
			persistantImage.setImages(0, 0,
						sumPannel.width, sumPannel.height, minPannel.datas);
			persistantImage.saveData();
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
		//						VerifyMinMax
		//-------------------------------------------------------------
		private void VerifyMinMax()
		{
			// Filtre? de minPannel
			for ( int idx = 0; idx < imageWidth; idx++ )
			for ( int idy = 0; idy < imageHeight; idy++ )
			{
				// A pixel left at the start value of 255 is shown as 0.
				if ( minPannel.datas[idx, idy] == 255 )
					minPannel.datas[idx, idy] = 0;   // pour l'affichage
			}
		}

		//-------------------------------------------------------------
		//						MakePointList
		// Retourne la liste des points de cinétique 2D
		//-------------------------------------------------------------
		private List<SPoint2D> MakePointList()
		{
			// Only entries whose visual type is Marker and whose reference variable is a
			// Point2DARF yield a point.
			List<SPoint2D> result = new List<SPoint2D>();
         MarkersList refMarkerList = data2DAccess.container.RefMarkerList;

         foreach ( CMarker refMarker in refMarkerList )
			{
				if ( refMarker.VisualMarkerType != VisualMarkerType.Marker )
					continue;	   // On a rien fait pour les non-marqueurs
				// A Marker entry that is not a Point2D makes the as-cast null, and reading
				// RefVariable throws.
				if ( (refMarker as Point2D).RefVariable is Point2DARF )
				{
					Point2DARFModel model = ((Point2DARF)((refMarker as Point2D).RefVariable)).Model;
					// A fresh variable built from the marker's model gets the default tracking
					// parameters; it supplies the tolerance, gain and filter, and the model
					// supplies the group size.
					Point2DARF variable = new Point2DARF(model);
					// FinishBuild runs on the marker before ToVideoPoint reads its position.
					refMarker.FinishBuild(data2DAccess.container.Markers);
               variable.SetDefTrackingParams();
               result.Add(
						new SPoint2D(
									IgV.videoToShowControl.ToVideoPoint( refMarker ),   // La position de départ
									model.GroupSize,			// Idem les paramètres
									variable.TolPost,
									variable.GainPost,
									false,			// Idem les flags auto
									variable.FilterPost
								)
							);
				}
			}

			return result;
		}

		//-------------------------------------------------------------
		//						CalcGroup
		// Calcule le score d'un groupe
		//-------------------------------------------------------------
		private int CalcGroup(Tracker2DRT.Pannel imageOri, int idx, int idy, int groupSize)
		{
			// Sums a (2g+1) by (2g+1) square centred on (idx, idy) and skips cells outside the
			// image: with g = 1 at corner (0, 0) only 4 pixels count, and g = 0 gives the single
			// pixel.
			int result = 0;

			for ( int i2 = -groupSize; i2 <= groupSize; i2++ )
			{
				int x = idx + i2;
				if ( (x < 0) || (x >= imageWidth) ) continue;
				for ( int i1 = -groupSize; i1 <= groupSize; i1++ )
				{
					int y = idy + i1;
					if ( (y < 0) || (y >= imageHeight) ) continue;

					result += imageOri.datas[x, y];
				}
			}

			return result;
		}
	}
}
