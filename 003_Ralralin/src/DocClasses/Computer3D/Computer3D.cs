/*
 * Groups 3D points, each reconstructed from a pair of 2D detections seen by two cameras, into
 * marker candidates and keeps a running mean position for each group. Point2D identifies a
 * detection by camera and index. Point3D holds a reconstructed position, its two detections, flag
 * bits and residual values, and Point3DList searches and flags these points. Group3D is a list of
 * Point3D whose P3D mean and Marque value change as points are added or removed; it can write its
 * number into the 2D data and its mean into the 3D data. Group3DList builds, merges, filters and
 * ranks groups, and its NextBetterGroup and NextBiggestGroup searches skip any group whose Marque
 * is nonzero until ResetSearch clears it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Numerics;


using NLog;

using VELDENOR;
using DraleTix;



using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses;


namespace Ralralin.DocClasses.Computer3D
{
    /// <summary>
    /// A marker candidate: the 3D points that are taken to be the same marker, with their mean
    /// position kept in mPoint3D.
    /// </summary>
    public class Group3D : List<Point3D>
    {
        /// <summary>
        /// Shared by every group. It stays 100 until SetSeuilDistGroupe replaces it.
        /// </summary>
        private static double mSeuilDistGroupe = 100.0; // Arbitraire
        static public double SeuilDistGroupe
        {
            get { return mSeuilDistGroupe; }
        }

        private SPoint3D mPoint3D; // coordonnées calculées 
        /// <summary>
        /// Returned by ref, so statements such as P3D.X = ... write straight into mPoint3D. The
        /// mean updates in this class depend on this.
        /// </summary>
        public ref SPoint3D P3D => ref mPoint3D;

        private double mDisparity;
        /// <summary>
        /// Returns the number of points in the group.
        /// </summary>
        public double Disparity 
        {
            get { return Count; }
        }


        /// <summary>
        /// VeryHigh gives 40, High gives 80, and any other level gives 200. All groups see the new
        /// value.
        /// </summary>
        static public void SetSeuilDistGroupe(Matching3DLevel matching3DLevel)
        {
            mSeuilDistGroupe = matching3DLevel == Matching3DLevel.VeryHigh ? 40.0 :
                              matching3DLevel == Matching3DLevel.High ? 80.0 : 200.0;
        }

        private int mNumber = -1;
        public int Number { get { return mNumber; } set { mNumber = value; } }


        /// <summary>
        /// After AddPoint3D this holds the OR of the added points' flags. Group3DList's searches
        /// also use it as a mark that they test for zero and increment.
        /// </summary>
        private int mMarque = 0;
        public int Marque { get { return mMarque; } set { mMarque = value; } }

        /// <summary>
        /// Adds the signed step to Marque and returns the new value, so passing -1 undoes a +1
        /// mark.
        /// </summary>
        public int IncOrDecMarque(int PlusOuMoins)
        {
            return (mMarque += PlusOuMoins);
        }

        // rend vrai s'il appartient
        public bool Contains(int idx, Point2D P1, Point2D P2)
        {
            int TestP1, TestP2;
            bool found = false;
            

            // Records which side of the stored pair holds each argument's camera: 1 for the P1
            // side, 2 for the P2 side, 0 for neither. The pair can therefore match in either
            // order.
            TestP1 = this[idx].P1.Camera == P1.Camera ? 1 : (this[idx].P2.Camera == P1.Camera ? 2 : 0);
            TestP2 = this[idx].P1.Camera == P2.Camera ? 1 : (this[idx].P2.Camera == P2.Camera ? 2 : 0);

            // A match needs the two arguments on opposite sides. If both map to the same side, or
            // either maps to 0, found stays false.
            if (TestP1 == 1 && TestP2 == 2)
                found = this[idx].P1.Equals(P1) && this[idx].P2.Equals(P2);
            else if (TestP1 == 2 && TestP2 == 1)
                found = this[idx].P2.Equals(P1) && this[idx].P1.Equals(P2);
            return found;
        }

        public bool Contains(Point2D P1, Point2D P2)
        {
            int idx = 0;
            // Stops at the first matching pair, so idx < Count means a match was found. An empty
            // group gives false.
            while (idx < Count && !Contains(idx, P1, P2))
                idx++;
            return idx < Count;
        }

        public void AddGroup(Group3D aGroup3D)
        {
            foreach (Point3D p3d in aGroup3D)
                AddPoint3D(p3d);
        }

        /// <summary>
        /// Keeps the mean incremental. Example: 2 points with mean X 10, then a point with X 16,
        /// gives (2*10+16)/3 = 12.
        /// </summary>
        public void AddPoint3D(Point3D aPoint3D)
        {
            if (Count == 0)
            { // init first cameras and coordinates
                P3D = aPoint3D.P;
                Marque = aPoint3D.flags;
            }
            else
            {
                P3D.X = (Count * P3D.X + aPoint3D.P.X) / (Count + 1);
                P3D.Y = (Count * P3D.Y + aPoint3D.P.Y) / (Count + 1);
                P3D.Z = (Count * P3D.Z + aPoint3D.P.Z) / (Count + 1);
                Marque |= aPoint3D.flags;
            }
            // The point is appended only after the update, because the formulas use Count as the
            // count before the addition.
            this.Add(aPoint3D);
        }
        /// <summary>
        /// Runs the same steps as AddPoint3D.
        /// </summary>
        public void AddPoint3D2(Point3D aPoint3D)
        {
            if (Count == 0)
            { // init first cameras and coordinates
                P3D = aPoint3D.P;
                Marque = aPoint3D.flags;
            }
            else
            {
                P3D.X = (Count * P3D.X + aPoint3D.P.X) / (Count + 1);
                P3D.Y = (Count * P3D.Y + aPoint3D.P.Y) / (Count + 1);
                P3D.Z = (Count * P3D.Z + aPoint3D.P.Z) / (Count + 1);
                Marque |= aPoint3D.flags;
            }
            this.Add(aPoint3D);
        }

        public int RemovePoint3D(Point3D aPoint3D)
        {
            int r = Remove(aPoint3D) ? 1 : 0;
            // With fewer than two points left, the mean and Marque are zeroed, even when one point
            // remains.
            if (Count < 2)
            {
                P3D.X = P3D.Y = P3D.Z = 0;
                Marque = 0;
            }
            else
            {
                // Count is already the count after removal, so (Count+1)*mean rebuilds the
                // previous sum. Example: points 6, 12, 18 have mean 12; removing 18 gives
                // (3*12-18)/2 = 9.
                double Count_P3DX = (Count + 1) * P3D.X;
                double Count_P3DY = (Count + 1) * P3D.Y;
                double Count_P3DZ = (Count + 1) * P3D.Z;
                // When the point is null, the current mean is subtracted
                // instead, which leaves that mean unchanged.
                double xA = aPoint3D != null ? aPoint3D.P.X : mPoint3D.X;
                double yA = aPoint3D != null ? aPoint3D.P.Y : mPoint3D.Y;
                double zA = aPoint3D != null ? aPoint3D.P.Z : mPoint3D.Z;
                mPoint3D.X = (float)((Count_P3DX - xA) / Count);
                mPoint3D.Y = (float)((Count_P3DY - yA) / Count);
                mPoint3D.Z = (float)((Count_P3DZ - zA) / Count);
            }
            return r;
	    }
        public int RemovePoint3D(int index)
        {
            // An index outside the list makes RemoveAt throw ArgumentOutOfRangeException.
            // Otherwise the method returns 1.
            base.RemoveAt(index);
			if (Count < 2)
			{
				P3D.X = P3D.Y = P3D.Z = 0;
				Marque = 0;
			}
			else
			{
                double Count_P3DX = Count * P3D.X;
                double Count_P3DY = Count * P3D.Y;
                double Count_P3DZ = Count * P3D.Z;
                double xA = mPoint3D.X;
                double yA = mPoint3D.Y;
                double zA = mPoint3D.Z;
                mPoint3D.X = (float)((Count_P3DX - xA) / (Count - 1));
                mPoint3D.Y = (float)((Count_P3DY - yA) / (Count - 1));
                mPoint3D.Z = (float)((Count_P3DZ - zA) / (Count - 1));
            }
            return 1;
        }

        /// <summary>
        /// Copies the mean into the components of v.
        /// </summary>
        public void GetP3D(VectorD v)
        {
            v.X = P3D.X;
            v.Y = P3D.Y;
            v.Z = P3D.Z;
        }

        public void SetP3D(VectorD v)
        {
            // The double components are narrowed to float.
            P3D.X = (float)v.X;
            P3D.Y = (float)v.Y;
            P3D.Z = (float)v.Z;
        }

        public void RecordToDocument(int Im, int number, CData3DAccess data3DPath, CData2DAccess[] data2DPaths)
        {
            // The marker number goes into the 2D detections first, then the mean goes into the 3D
            // data for image Im.
            RecordNumber2D(Im, number, data2DPaths);  // Enregistrement du tableau des points 2D ayant servi à calculer le point 3D
            RecordPoint3DToDocument(Im, number, data3DPath); // Enregistrement des coordonnées 3D
        }

        public void RecordNumber2D(int Im, int number, CData2DAccess[] data2DPaths)
        {
            for (int i = 0; i < Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    Point2D p2d = j == 0 ? this[i].P1 : this[i].P2;
                    // Indexes data2DPaths by camera number and Points by detection index. The
                    // number is truncated to short.
                    data2DPaths[p2d.Camera].GetImage(Im).Points[p2d.Index].num = (short)number;     //Numéro du marqueur
                }
            }
        }

        public void RecordPoint3DToDocument(int Im, int number, CData3DAccess data3DPath)
        {
            data3DPath.Set3DCoordinatesAtIm(Im, number, P3D); // Enregistrement des composantes X Y Z du point trouvé pour l'image
        }

        /// <summary>
        /// Returns true only if every point is inside the box, so an empty group gives true. &amp;=
        /// checks every point without stopping early.
        /// </summary>
        public bool IsGroupInBoundingBox(SagaBoundingBox aBoundingBox)
        {
            bool IsGroupInBoundingBox = true;
            foreach (Point3D p3d in this)
            {
                IsGroupInBoundingBox &= aBoundingBox.IsInside(p3d.P);
            }

            return IsGroupInBoundingBox;
        }
        /// <summary>
        /// Returns the code for the first pair of aGroup3D that has a detection in this group, and
        /// puts that pair's index in GroupeIndex. It returns 0 with index -1 when no pair shares a
        /// detection.
        /// </summary>
        public int IsGroupSharePoint2D(Group3D aGroup3D, out int GroupeIndex)
        {
            int GroupIsSharing = 0;
            GroupeIndex = -1;

            for (int i = 0; i < aGroup3D.Count; i++)
            {
                // ORs the codes of both detections. Bit 1 means a detection sits on a stored P1,
                // bit 2 means one sits on a stored P2.
                GroupIsSharing = IsPoint2DInGroup(aGroup3D[i].P1) | IsPoint2DInGroup(aGroup3D[i].P2);
                if (GroupIsSharing != 0)
                {
                    GroupeIndex = i;
                    break;
                }
            }
            return GroupIsSharing;
        }
        public int IsPoint2DInGroup(Point2D aPoint2D)
        {
            int InGroup = 0;
            for (int i = 0; i < Count; i++)
            {
                // Tests one stored pair at a time. It gives 1 if aPoint2D equals that pair's P1, 2
                // if it equals P2, and 3 if it equals both, then stops at the first nonzero
                // result.
                InGroup = (((this[i].P1.Camera == aPoint2D.Camera) && (this[i].P1.Index == aPoint2D.Index)) ? 1 : 0) |
                         (((this[i].P2.Camera == aPoint2D.Camera) && (this[i].P2.Index == aPoint2D.Index)) ? 2 : 0);
                if (InGroup != 0)
                    break;
            }
            return InGroup;
        }

        /// <summary>
        /// Returns the first point whose pair uses Camera on either side, or null.
        /// </summary>
        public Point3D IsCameraInGroup(int Camera)
        {
            Point3D marker = null; // inhibited point3d found for all couples in group
                                   // an instance of a point3d necessarily (found) uses cameras couple found in group
                                   // there are only one point3d instance allowed by point2d couple

            for (int iP = 0; iP < Count; ++iP)
            {
                var P = this[iP];
                if (P.P1.Camera == Camera || P.P2.Camera == Camera)
                {
                    marker = P;
                    break;
                }
            }
            return marker;
        }

        public Point3D GetPoint3DFromCamCouple(int Camera1, int Camera2)
        {
            Point3D marker = null;

            for (int iP = 0; iP < Count; ++iP)
            {
                var P = this[iP];
                // A point qualifies when each of its detections lies on one of the two given
                // cameras, whatever their order.
                bool p1CamInside = P.P1.Camera == Camera1 || P.P1.Camera == Camera2;
                bool p2CamInside = P.P2.Camera == Camera1 || P.P2.Camera == Camera2;

                if (p1CamInside && p2CamInside)
                {
                    marker = P;
                    break;
                }

            }
            return marker;
        }

        /// <summary>
        /// Two groups conflict when a P1 of aGroup3D sits only on a stored P2, or a P2 sits only on
        /// a stored P1. The method returns false at the first conflict, and an empty aGroup3D gives
        /// true.
        /// </summary>
        public bool IsGroupCompatible(Group3D aGroup3D)
        {
            bool isCompatible = true;

            for (int i = 0; i < aGroup3D.Count; i++)           
            {
                // Code 3 differs from both 1 and 2, so a detection that matches both sides passes.
                isCompatible &= (IsPoint2DInGroup(aGroup3D[i].P1) != 2) & (IsPoint2DInGroup(aGroup3D[i].P2) != 1);
                if (!isCompatible)
                    return isCompatible;
            }
            return isCompatible;
        }

        /// <summary>
        /// Each point of aGroup3D must have a point here with exactly equal float coordinates. An
        /// empty aGroup3D gives true.
        /// </summary>
        public bool IsGroupInGroup(Group3D aGroup3D)
        {
            bool IsAddingGroup = true;

            for (int i = 0; i < aGroup3D.Count; i++)
            {
                IsAddingGroup &= IsPoint3DInGroup(aGroup3D[i]);
            }
            return IsAddingGroup;
        }

        public bool IsPoint3DInGroup(Point3D aPoint3D)
        {
            bool IsPoint3DInGroup = false;

            for (int i = 0; i < Count; i++)
            {
                IsPoint3DInGroup = (this[i].P.X == aPoint3D.P.X) && (this[i].P.Y == aPoint3D.P.Y) && (this[i].P.Z == aPoint3D.P.Z);
                if (IsPoint3DInGroup)
                    break;
            }
            return IsPoint3DInGroup;
        }


        /// <summary>
        /// Gives -1 when the other group is empty. The emptiness of this group is not checked.
        /// </summary>
        public double DistanceTo(Group3D group3d)
        {
            double distance = -1.0;
            if (group3d.Count > 0)
                distance = P3D.DistanceTo(group3d.P3D);
            return distance;
        }

        public double SqDistanceTo(Group3D group3d)
        {
            double Sqdistance = -1.0;
            if (group3d.Count > 0)
                Sqdistance = P3D.SqDistanceTo(group3d.P3D);
            return Sqdistance;
        }

        /// <summary>
        /// Recomputes the mean from every point instead of incrementally and stores it as float. An
        /// empty group keeps its current P3D.
        /// </summary>
        public void Average3DCoordinates()
        {
            double SumX, SumY, SumZ;
            SumX = 0.0;
            SumY = 0.0;
            SumZ = 0.0;

            if (Count > 0)
            {
                double average;
                for (int i = 0; i < Count; i++)
                {
                    SumX += this[i].P.X;
                    SumY += this[i].P.Y;
                    SumZ += this[i].P.Z;
                }

                average = Count;
                P3D.X = (float)(SumX / average);
                P3D.Y = (float)(SumY / average);
                P3D.Z = (float)(SumZ / average);
            }        
        }
    }

    
    /// <summary>
    /// The working set of groups, with the steps that build, merge, filter and rank them.
    /// </summary>
    public class Group3DList : List<Group3D>
    {
        public void CreateGroups(Point3DList aPoint3DList)
        {
            int group3dCount = 0;
            if (Count > 0)
                group3dCount = Count;
 
            for (int i = 0; i < aPoint3DList.Count; i++)
            {
                // Every point is marked inhibited first. Only points picked below get the flag
                // cleared and the grouped flag set.
                aPoint3DList[i].flags |= Point3D.kPoint3DInhibited; // Tous les point3d mis en interdit
            }

            int p3dIndex = 0;
            // A fresh Point2D has Camera 0 and Index -1, and it is the key that LocateGroup
            // searches for.
            Point2D currentPt2d = new Point2D();
            while (p3dIndex >= 0)
            {
                // The loop runs until LocateGroup returns -1. Each hit creates a one-point group
                // from aPoint3DList at the returned position.
                p3dIndex = LocateGroup(currentPt2d, ref p3dIndex, p3dIndex);
                if (p3dIndex >= 0)
                {
                    Group3D aGroup3D = new Group3D();
                    aGroup3D.Add(aPoint3DList[p3dIndex]); // le 1er pt terminant le groupe comme pt de départ
                    aPoint3DList[p3dIndex].flags &= ~Point3D.kPoint3DInhibited; // Reinit Interdit
                    aPoint3DList[p3dIndex].flags |= Point3D.kPoint3DGrouped;    // GroupeCherche

                    aGroup3D.Average3DCoordinates();
                    this.Add(aGroup3D);
                    // Numbering continues from the number of groups that existed before the call.
                    aGroup3D.Number = group3dCount++;
                }
            }
        }

        // Locates points in a group with searchPointer array
        public int LocateGroup(Point2D aPoint2D, ref int Point3DIndex, int afterIndex)
        {
            int index = -1;
            for (int i = 0; i < Count; i++)
            {
                // Searches the groups in list order and stops at the first group holding a point
                // that uses aPoint2D. The returned index is a position inside that group, and -1
                // means no group has such a point.
                index = this[i].FindIndex(p3d => p3d.DoesEmploy(aPoint2D));
                if (index >= 0)
                {
                    // Point3D does not override Equals(object), so IndexOf looks for the same
                    // object reference and returns its first position.
                    Point3DIndex = this[i].IndexOf(this[i][index]);
                    break;
                }
            }
            return index;
        }
        public void RegroupeGroups()
        {
            List<Point2D> sharingPoints = new List<Point2D>();

            // For each ordered pair of distinct groups, i takes a point of j that shares a 2D
            // detection with i.
            for (int i = 0; i < Count - 1; i++)
            {
                int j = 0;
                while (j < Count - 1)
                {
                    if ((i != j))
                    {
                        int BelongingGroup = this[i].IsGroupSharePoint2D(this[j], out int GroupeIndex);
                        if (BelongingGroup != 0)
                        {
                            // Uses List.Add, not AddPoint3D, so group i's mean and Marque do not
                            // change. Group j keeps the point as well.
                            this[i].Add(this[j][GroupeIndex]);
                        }
                    }
                    j++;
                }
            }
        }
        /// <summary>
        /// Drops groups whose mean lies outside the box and flags their source points as inhibited.
        /// </summary>
        public void ClearOutOfBoundingBox(SagaBoundingBox aBoundingBox, Point3DList srcPoint3DList)
        {
            for (int i = 0; i < Count; i++)
            {
                SPoint3D point3D = this[i].P3D;
                // Only the group mean is tested, not each member point.
                if (!aBoundingBox.IsInside(point3D))
                {
                    for (int j = 0; j < this[i].Count; j++)
                        srcPoint3DList.SetFlags(this[i][j].P1.Index, Point3D.kPoint3DInhibited);
                    // i-- makes the loop revisit the position that the next group slides into
                    // after the removal.
                    RemoveAt(i--);
                }
            }
        }

        public void ClearLessThanMiniCountPoints(Point3DList srcPoint3DList)
        {
            for (int i = 0; i < Count; i++)
            {
                // A group needs at least two points to be kept. Points of dropped groups are
                // marked inhibited in the source list.
                if (this[i].Count < 2)
                {
                    for (int j = 0; j < this[i].Count; j++)
                        srcPoint3DList.SetFlags(this[i][j].P1.Index, Point3D.kPoint3DInhibited);
                    RemoveAt(i--);
                }
            }
        }

        public void ClearLessThanMiniCountPoints()
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Count < 2)
                {
                    for (int j = 0; j < this[i].Count; j++)
                        Utilities.LogMessage("Info", "Camera: {0}, Index: {1}", this[i][j].P1.Camera, this[i][j].P1.Index);
                    RemoveAt(i--);
                }
            }
        }
 
        public void ResetSearch()
        {
            // Clearing every mark lets NextBetterGroup and NextBiggestGroup return each group
            // again.
            for (int i = 0; i < Count; i++)
                this[i].Marque = 0;
        }

        /// <summary>
        /// Returns the largest unmarked group, keeping the first one on ties, and marks it so the
        /// next call moves on. Example: unmarked counts 3, 5, 5 are returned as index 1, then 2,
        /// then 0. Empty groups are never returned.
        /// </summary>
        public Group3D NextBetterGroup()
        {
            Group3D groupR = null;

            int best = 0;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Marque == 0)
                {
                    int score = this[i].Count ;
                    if (score > best)
                    {
                        best = score;
                        groupR = this[i];
                    }
                }
            }
            if (groupR != null)
                groupR.IncOrDecMarque(1);

            return groupR;
        }

        public Group3D NextBiggestGroup(int minPoints)
        {
            Group3D groupR = null;

            // Like NextBetterGroup, but a group must have strictly more than minPoints points.
            // With minPoints 2, a 2-point group is skipped.
            int best = minPoints;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Marque == 0)
                {
                    int score = this[i].Count;
                    if (score > best)
                    {
                        best = score;
                        groupR = this[i];
                    }
                }
            }
            if (groupR != null)
                groupR.IncOrDecMarque(1);

            return groupR;
        }

        /// <summary>
        /// Returns the last group carrying the number and logs when more than one group has it. It
        /// returns null when none has it.
        /// </summary>
        public Group3D GetGroupNumber(int number)
        {
            Group3D groupR = null;

            int best = 0;
            for (int i = 0; i < Count; i++)
            {
                Group3D group3d = this[i];
                if (group3d.Number == number)
                {
                    groupR = group3d;
                    best++;
                }
            }
            if (best > 1)
                Utilities.LogMessage("Info", "Number in groups: {0}", number);

            return groupR;
        }

        public double DistanceBetween(int index1, int index2)
        {
            double returnValue = -1.0;
            // Only checks that the list is not empty. Both indexes must be valid.
            if (Count > 0)
                returnValue = this[index1].DistanceTo(this[index2]);

            return returnValue;
        }

        public double SqDistanceBetween(int index1, int index2)
        {
            double returnValue = -1.0;
            if (Count > 0)
                returnValue = this[index1].SqDistanceTo(this[index2]);

            return returnValue;
        }

        /// <summary>
        /// Moves group 0's mean along the line from group 1's mean so that their distance becomes
        /// WL. Groups numbered 0 and 1 must exist and their means must differ.
        /// </summary>
        public void AdjustWandLength(float WL)
        { // ajuste la longueur de la baguette
            Group3D group3d1 = GetGroupNumber(0);
            Group3D group3d2 = GetGroupNumber(1);

            SPoint3D p3d1 = group3d1.P3D;
            SPoint3D p3d2 = group3d2.P3D;
            double d = Math.Sqrt((p3d1.X - p3d2.X) * (p3d1.X - p3d2.X) + 
                                 (p3d1.Y - p3d2.Y) * (p3d1.Y - p3d2.Y) + 
                                 (p3d1.Z - p3d2.Z) * (p3d1.Z - p3d2.Z));
            // Subtracts (d-WL)/d of the offset. Example: d = 12 and WL = 10 move point 1 by 2
            // units toward point 2 along that line.
            p3d1.X -= (float)((d - WL) * (p3d1.X - p3d2.X) / d);
            p3d1.Y -= (float)((d - WL) * (p3d1.Y - p3d2.Y) / d);
            p3d1.Z -= (float)((d - WL) * (p3d1.Z - p3d2.Z) / d);
            // The adjusted value is written back through the ref property P3D.
            group3d1.P3D = p3d1;

            // In debug builds, checks that the new distance equals WL within 1e-7.
            System.Diagnostics.Debug.Assert(Math.Abs(WL - group3d1.DistanceTo(group3d2)) < 0.0000001);
        }
    }
    
    /// <summary>
    /// Identifies one 2D detection by camera number and point index. Index -1 means unset.
    /// </summary>
    public class Point2D
    {
        public int Camera = 0;
        public int Index = -1;
        public int useCount = 0;

        public bool Equals (Point2D p2d)
        {
            // Compares camera and index only; useCount is ignored.
            return (p2d.Camera == Camera) && (p2d.Index == Index);
        }
    }

    public class Point3D
    {
        public const int kPoint3DAllFlagsReset = 0;
        /// <summary>
        /// Bit values that are combined with | in flags: grouped 1, under test 2, inhibited 4.
        /// </summary>
        public const int kPoint3DGrouped = 1;
        public const int kPoint3DUnderTest = 2;
        public const int kPoint3DInhibited = 4;

        public SPoint3D P;
        public Point2D P1 = new Point2D();
        public Point2D P2 = new Point2D();
		public int flags = Point3D.kPoint3DAllFlagsReset;
        public double dH1H2; // inutile...

        public float
			sinus,
			dist1,
			dist2,
			weight;

        /// <summary>
        /// True when the point's pair uses the detection on either side.
        /// </summary>
        public bool DoesEmploy(Point2D aPoint2D)
        {
            return (P1.Equals(aPoint2D) || P2.Equals(aPoint2D));
        }
    }

    // This class records merged points between pairs of cameras.
    public class Point3DList : List<Point3D>
    {
        /// <summary>
        /// Appends nbMarkers default points, each with its own empty Point2D pair.
        /// </summary>
        public void AddN(int nbMarkers)
        {
            for (int i = 0; i < nbMarkers; i++)
                Add(new Point3D());
        }

        public void GetCamerasUsed(int index, out int camera1, out int camera2)
        {
            camera1 = camera2 = -1;
            // Both outputs stay -1 when index is at or past Count.
            if (index < Count)
            {
                camera1 = this[index].P1.Camera;
                camera2 = this[index].P2.Camera;
            }
        }

        /// <summary>
        /// ORs the bits in, so bits already set are never cleared. Indexes at or past Count are
        /// ignored.
        /// </summary>
        public void SetFlags(int index, int flags)
        {
            if (index < Count)
                this[index].flags |= flags;
        }
        public int TestFlags(int index, int flags)
        {
            // With flags 0 the whole flag value is returned. Example: stored 5 gives 4 for mask 4
            // and 5 for mask 0, and an index past the end gives 0.
            int uncheckedTest = index < Count ? this[index].flags : 0;
            return flags != 0 ? (uncheckedTest & flags) : uncheckedTest;
        }
        /// <summary>
        /// Returns true when no point shares the same coordinates after truncation to integers.
        /// Casting to long truncates toward zero, so 2.7 and 2.1 both become 2.
        /// </summary>
        public bool Contains2(Point3D P)
		{
			bool contratest = true ;
			long X = (long)(P.P.X);
			long Y = (long)(P.P.Y);
			long Z = (long)(P.P.Z);
			for (int m = 0; m < Count; m++)
			{
				Point3D Q = this[m];
				long X1 = (long)(Q.P.X);
                long Y1 = (long)(Q.P.Y);
                long Z1 = (long)(Q.P.Z);
                if ((Math.Abs(X1 - X) == 0.0) && (Math.Abs(Y1 - Y) == 0.0) && (Math.Abs(Z1 - Z) == 0.0))
				{
					contratest = false;
					break;
				}		
			}
			return contratest;
		}

        //Find a Point3D from a Point2D pair
        public int FindPoint3DAfter(int index, Point2D P1, Point2D P2, int interdit)
        {
            // Scans from index for the first point whose pair uses both P1 and P2, in either
            // order. When interdit is nonzero, the point must also have one of those flag bits
            // set. It returns -1 if no point qualifies.
            int i = index;
            bool found = false;


            while ((i < Count) && !found)
            {
                Point3D p3d = this[i];
                found = p3d.DoesEmploy(P1) && p3d.DoesEmploy(P2);
                if (found)
                    found = (interdit == 0) || (TestFlags(i, interdit) != 0);
                if (!found)
                    i++;
            }
            return found ? i : -1;
        } // FindPoint3DAfter

        //Find a Point3D from a Point2D pair
        public int FindPoint3DAfter2(int index, Point2D P1, Point2D P2)
        {
            // Same scan as FindPoint3DAfter, with no flag test.
            int i = index;
            int j = -1;


            while ((i < Count) && (j < 0))
            {
                Point3D p3d = this[i];
                if (p3d.DoesEmploy(P1) && p3d.DoesEmploy(P2))
                    j = i;
                else
                    i++;
            }
            return j;
        } // FindPoint3DAfter

        // Inhibe les point 3d[j] dont un des points d'un couple contient un pointeur sur les points 
        // 2d dans la liste des pointeurs vers les points 2d dont un des points d'un couple a déjà 
        // servi pour calculer un point3d[i]
        public int InhibeOtherPt3DWithThesePt2D(List<Point2D> thePoint2DList, bool unlessBestInhibit)
        {
            // Counts each time a flag is set, so a point flagged for two detections counts twice.
            int NInhibs = 0;

            for (int thisIm2dPointer = 0; thisIm2dPointer < thePoint2DList.Count; thisIm2dPointer++)
            {
                var thisPtr = thePoint2DList[thisIm2dPointer];
                int bestForCam = -1;
                double smallerSin = 888.0;

                // find best residuals for each point2d in List
                for (int Pt3dIdx = 0; Pt3dIdx < Count; Pt3dIdx++)
                {
                    var thisPt3d = this[Pt3dIdx];
                    // Compares the whole flag value with 4. A point that has the inhibited bit
                    // plus another bit, such as 5, is still a candidate.
                    if (thisPt3d.flags != Point3D.kPoint3DInhibited && thisPt3d.DoesEmploy(thisPtr))
                    {
                        bool doesEmployAPoint1 = thisPtr.Equals(thisPt3d.P1);
                        // The sign depends on the side that uses the detection, but the absolute
                        // value taken next removes it.
                        float thisSin = doesEmployAPoint1 ? thisPt3d.sinus : -thisPt3d.sinus;
                        float errorToSee = Math.Abs(thisSin);
                        if (errorToSee < smallerSin)
                        {
                            bestForCam = Pt3dIdx;
                            // With unlessBestInhibit, the bound becomes the error plus 1, so a
                            // later candidate within 1 can replace the current pick. Example:
                            // errors 0.5 then 1.2 give bounds 1.5 then 2.2, and the second point
                            // is kept.
                            smallerSin = unlessBestInhibit ? (errorToSee + 1) : errorToSee;
                        }
                    }
                }

                // inhib worst ones
                for (int Pt3dIdx = 0; Pt3dIdx < Count; Pt3dIdx++)
                {
                    var thisPt3d = this[Pt3dIdx];
                    if (thisPt3d.flags != Point3D.kPoint3DInhibited)
                        if (thisPt3d.DoesEmploy(thisPtr))
                            if (Pt3dIdx != bestForCam || !unlessBestInhibit)
                            {
                                NInhibs++;
                                thisPt3d.flags |= Point3D.kPoint3DInhibited;
                            }
                }
            }

            return NInhibs;
        }
    }
}
