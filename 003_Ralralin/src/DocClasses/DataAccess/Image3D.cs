/*
 * Holds one frame's marker positions as an array of SPoint3D indexed by marker number, plus a
 * scratch value V. The constructors fix the array size, and lookups and validity tests read each
 * point's GoodMarker flag. A null array counts as no data: Length gives 0 and IsImageComplete
 * gives false.
 */
using System;
using System.Collections.Generic;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.Utility_classes;
namespace Ralralin.DocClasses.DataAccess
{
	public partial class Image3D
	{
		public SPoint3D[] Points;
		/// <summary>The image's value of the coordinate being filtered (GaitDataPreprocessor).</summary>
		public double V;

		public Image3D()
		{
		}

		public Image3D(int nbf)
		{
			Points = new SPoint3D[nbf];
		}

		/// <summary>
		/// With goodPoint the array starts filled with SPoint3D.Origin, otherwise with
		/// SPoint3D.BadMarker; for example, (3, false) gives three BadMarker entries.
		/// </summary>
		public Image3D(int nbf, bool goodPoint)
		{
			Points = new SPoint3D[nbf];
			for(int i = 0; i < nbf; i++)
				Points[i] = goodPoint ? SPoint3D.Origin : SPoint3D.BadMarker;
		}

		public Image3D Copy()
		{
			Image3D im3d = new Image3D();

			if(Points != null)
				im3d.Points = (SPoint3D[])Points.Clone();

			return im3d;
		}

		/// <summary>
		/// A null source makes Points null. A same-length array is overwritten element by element
		/// and keeps its identity, while a null or differently sized one is replaced by a clone.
		/// </summary>
		public void CopyFrom(Image3D im3d)
		{
			if(im3d.Points == null)
				Points = null;
			else {
				if(Points == null)
					Points = (SPoint3D[])(im3d.Points.Clone());
				else {
					if(Points.Length != im3d.Points.Length)
						Points = (SPoint3D[])(im3d.Points.Clone());
					else {
						for(int i = 0; i < Points.Length; i++)
							Points[i] = im3d.Points[i];

					}
				}
			}
		}

		public int Length // renvoie le nombre d'éléments contenus dans le tableau des Points
		{
			get { return Points == null ? 0 : Points.Length; }
		}

		public int GoodMarkersCount
		{
			// renvoie le nombre de marqueurs non perturbés, pas NULL et définis
			get
			{
				int count = 0;

				if(Points != null)
					foreach(SPoint3D p in Points)
						if(p.GoodMarker)
						count++; // ne peut pas etre null !!!
                    else if (p.x == 0.0 && p.y == 0.0 && p.z == 0.0) // added 20130212
						p.SetBadMarker();

				return count;
			}
		}

		/// <summary>
		/// Requires Points to be non-null; coordinates stay unchanged and only the flags drop.
		/// </summary>
		public void InvalidateMarkers()
		{
			for(int i = 0; i < Points.Length; i++) {
				Points[i].GoodMarker = false;
			}
		}

		public bool IsImageComplete()
		{
			if(Points == null)
				return false;

			// An empty but non-null array passes as complete, since no point fails the test.
			bool rv = true;
			for(int i=0; i<Points.Length; i++)
				if(!Points[i].GoodMarker) // cf. 20130902
				{
					rv = false;
					break;
				}

			return rv;
		}

		public bool ContainsMarkerNumList(List<int> mrkNumList)
		{
			// An empty list returns true, and indices are not range-checked.
			bool rv = true;
			for(int i=0; i<mrkNumList.Count; i++)
				if(Points[mrkNumList[i]].GoodMarker==false) // cf. 20130902
				{
					rv = false;
					break;
				}
			return rv;
		}

		public bool ContainsMarker(Marker marker)
		{
			return (Points[marker.Number].GoodMarker); // cf. 20130902
		}

		public bool ContainsMarker(int markerIdx)
		{
            return Points[markerIdx].GoodMarker; // cf. 20130902
		}

		public void GetPoint3D(int index, float[] coord)
		{
			SPoint3D aPoint3D = Points[index];
			coord[0] = aPoint3D.x; coord[1] = aPoint3D.y; coord[2] = aPoint3D.z;
		}

        public double SqDistance(int index, SPoint3D pt3d)
		{
			return Points[index].SqDistanceTo(pt3d);
		}

		public double Distance(int number1, int number2)
		{
			return Points[number1].DistanceTo(Points[number2]);
		}
	} // fin class Image3D
}
