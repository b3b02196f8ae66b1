/*
 * Turns the 2D points seen by several cameras into numbered 3D markers, one image at a time.
 * Computer3D triangulates each numbered marker from every camera pair that sees it, then refines
 * each group by least squares over all its views. CALH2_Computer3D adds MatchFrame, which pairs
 * the still unnumbered 2D points across cameras by reprojection residual and merges pairs that
 * share a point into unnumbered groups. C3DIdentifier takes its data paths and lists from a
 * CALH2_Computer3D, calls MatchFrame, then gives the new groups the numbers of the nearest markers
 * of the previous image, or free numbers. The expected order per image is Compute3DAtIm, which
 * rebuilds the numbered groups, then IdentifyImage, which appends and numbers the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralralin;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Application_classes;
using Ralralin.DocClasses.Markers_Classes;
using VELDENOR;

namespace Ralralin.DocClasses.Computer3D
{
    /// <summary>
    /// Works on the data and lists of computer3D, which the constructor does not set;
    /// InitIdentifier reports false until it is assigned.
    /// </summary>
    public class C3DIdentifier : IDisposable
    {
        public C3DIdentifier(CDocument doc)
        {
            this.thisDoc = doc;
            
           
        }

        public virtual void Dispose()
        {
        }

        protected virtual void OnNewDataCollected()
        {
            ;
        }
         

        /// <summary>
        /// The preference: a marker that no marker of the previous image explains gets a number
        /// that no marker uses.
        /// </summary>
        public bool GiveUnusedNumToUnknoxnMarker
        {
            
            get
            {
                // Reads and writes the shared tracking preference rather than a field of this
                // instance, so every identifier sees the same value.
                return Preferences.Tracking3D.GiveUnusedNumToUnknoxnMarker;
            }
            set
            {
                Preferences.Tracking3D.GiveUnusedNumToUnknoxnMarker = value;
            }
        }

        /// <summary>
        /// Takes the 2D and 3D data and the groups of the 3D computer.
        /// </summary>
        public bool InitIdentifier()
        {
            // The fields below hold whatever the computer returns at this call; if the computer's
            // paths or lists are replaced later, InitIdentifier has to run again.
            isInitialized = computer3D != null;
            if (isInitialized)
            {
                data2DPaths = computer3D.Data2DPaths;
                data3DPath = computer3D.Data3DPath;
                // One 2D data path per camera, so the camera count is the path count.
                NbCamera = data2DPaths.Length;
                itsGroupe3DList = computer3D.Groupe3DList;
                itsPoint3DList = computer3D.Point3DList;
            }
            return isInitialized;
        }

        private void ResetTables()
        {
        }

        /// <summary>
        /// Readies the identifier for a tracking that starts at image Im.
        /// </summary>
        public void InitTracker3D(int Im, kPilotage sens)
        {
            // Re-reads the computer every time, even when already initialized.
            InitIdentifier();
            frameCount = 0;
            currentIndex = Im;
        }

        public void InitTracker3D(int Im)
        {
            InitTracker3D(Im, kPilotage.Forward);
        }

        private void InitTrackerFrame(int im)
        {
        }

        private void InitTrackerDirection(int im, kPilotage direction)
        {
        }

        /// <summary>
        /// Each unnumbered group of image im takes the number of the nearest marker of previousIm
        /// within the group distance threshold that no group of im holds and that it is
        /// compatible with, nearest pairs first.
        /// </summary>
        private void LinkFrames(int im, int previousIm)
        {
            // Candidates are every unnumbered group against every marker number of previousIm that
            // has 3D coordinates there and that no group already holds. Example: groups A and B,
            // markers 3 and 5, with A-3 = 2, B-3 = 1, A-5 = 4, all under the threshold: B takes 3
            // first, A-3 is then refused because 3 is held, and A takes 5.
            var links = new List<Tuple<double, Group3D, int>>();
            foreach (Group3D group in itsGroupe3DList.Where(g => g.Number < 0))
                for (int number = 0; number < data3DPath.Data3D[previousIm].Length; number++)
                {
                    SPoint3D previous;
                    // FindGroup searches the whole current group list for the number, so numbers
                    // already held by the numbered groups of im are never offered again.
                    if (FindGroup(im, number) != null || !data3DPath.Get3DCoordinatesAtIm(previousIm, number, out previous))
                        continue;
                    double distance = Mathematics.Distance(group.P3D, previous);
                    // The threshold is inclusive; a pair exactly at SeuilDistGroupe is still a
                    // candidate.
                    if (distance <= Group3D.SeuilDistGroupe)
                        links.Add(Tuple.Create(distance, group, number));
                }
            // OrderBy is a stable sort, so equal distances keep their group-then-number order.
            foreach (var link in links.OrderBy(l => l.Item1))
                if (link.Item2.Number < 0 && FindGroup(im, link.Item3) == null && IsCompatible(itsGroupe3DList.IndexOf(link.Item2), link.Item3))
                    link.Item2.Number = link.Item3;
        }

        private bool CheckTables()
        {
            return true;
        }

        public int IdentifyImage(int Im, kPilotage sens, Group3DList aGroup3DList, Point3DList aPoint3DList)
        {
            // The previous image is Im minus the integer value of sens; when that falls outside
            // the images, the other overload skips the linking step.
            return IdentifyImage(Im, Im - (int)sens, aGroup3DList, aPoint3DList);
        }

        /// <summary>
        /// Numbers the markers of image Im, whose numbered 2D points are already grouped: its
        /// unnumbered points are paired into groups, which take the numbers of the markers of
        /// image Im_1 they continue, else (by preference) numbers no marker uses. Returns how
        /// many groups stay unnumbered.
        /// </summary>
        public int IdentifyImage(int Im, int Im_1, Group3DList aGroup3DList, Point3DList aPoint3DList)
        {
            // Initializes lazily; with no computer it returns 0, which then means nothing was
            // identified rather than that every group was numbered.
            if (!isInitialized && !InitIdentifier())
                return 0;
            // The passed lists become the ones searched and counted below, while MatchFrame
            // appends its new groups to the computer's own lists, so new groups reach linking only
            // when the lists passed are the computer's.
            itsGroupe3DList = aGroup3DList;
            itsPoint3DList = aPoint3DList;
            // Adds the newly paired groups with Number -1.
            computer3D.MatchFrame(Im);
            // Linking needs a valid previous image; an out-of-range Im_1 leaves every new group
            // for the fallback below.
            if (Im_1 >= 0 && Im_1 < data3DPath.NbImages)
                LinkFrames(Im, Im_1);
            // Fallback: each remaining group takes the lowest number that no group holds and that
            // had no 3D point at Im_1 (any free number when Im_1 is out of range). Example:
            // Data3D[Im] has 4 numbers, 0 and 2 are held, marker 1 existed at Im_1: the group gets
            // 3. Groups left when no such number remains stay unnumbered.
            if (GiveUnusedNumToUnknoxnMarker)
                foreach (Group3D group in itsGroupe3DList.Where(g => g.Number < 0))
                {
                    SPoint3D previous;
                    for (int number = 0; number < data3DPath.Data3D[Im].Length && group.Number < 0; number++)
                        if (FindGroup(Im, number) == null && (Im_1 < 0 || Im_1 >= data3DPath.NbImages || !data3DPath.Get3DCoordinatesAtIm(Im_1, number, out previous)))
                            group.Number = number;
                }
            // The count of groups still unnumbered after linking and fallback.
            return CountUnknown();
        }

        private void MatchGroups(int im, int previousIm)
        {
        }

        private void ClearCodes()
        {
        }

        private void AssignCode(int im, int code)
        {
        }

        private void FindLassoNumbers(int im)
        {
        }

        private void FindCode()
        {
        }

        private void FreeAllNumbers()
        {
        }

        private double ComputeScore()
        {
            return 0;
        }

        private void ResetCodes()
        {
        }

        private void RecordFrame(int im)
        {
        }

        private void UpdateFrame(int im)
        {
        }

        /// <summary>
        /// Whether the group at index first among the groups of the image being identified may
        /// take the number second.
        /// </summary>
        protected virtual bool IsCompatible(int first, int second)
        {
            // Accepts every pairing by default; a subclass overrides it to refuse links during
            // LinkFrames.
            return true;
        }

        private bool IsGroupValid(Group3D group)
        {
            return true;
        }

        private void ApplyCodes(int im)
        {
        }

        private void SortCodes()
        {
        }

        private void ResetPending()
        {
        }

        private int FindIndex(int im, int number, ref int index)
        {
            return 0;
        }

        private int DecodeValue(int code)
        {
            return 0;
        }

        private double Distance(int number1, int number2)
        {
            return 0;
        }

        private void SwapNumbers(int number1, int number2)
        {
        }

        private void CopyNumbers(int source, int target)
        {
        }

        private Group3D FindGroup(int im, int number)
        {
            // Returns the first group with this number anywhere in the current list; im does not
            // narrow the search.
            return itsGroupe3DList.Find(g => g.Number == number);
        }

        private int CountMarkers(int im)
        {
            return 0;
        }

        private int CountUnknown()
        {
            // Unnumbered groups are those with a negative Number.
            return itsGroupe3DList.Count(g => g.Number < 0);
        }

        private static int searchDepth = 2;

        private static double[] toleranceSteps = new double[] { 1000.0, 100.0, 10.0, 5.0, 2.0 };

        /// <summary>
        /// Set by InitIdentifier and checked by IdentifyImage so that initialization happens on
        /// first use.
        /// </summary>
        private bool isInitialized;

        private static int maxCodeCount = 20;

        protected CDocument thisDoc;

         protected Ralralin.DocClasses.DataAccess.CData2DAccess[] data2DPaths;

        protected Ralralin.DocClasses.DataAccess.CData3DAccess data3DPath;

        /// <summary>
        /// Source of the data paths and lists; MatchFrame is called on it for each identified
        /// image.
        /// </summary>
        protected CALH2_Computer3D computer3D;

        /// <summary>
        /// The groups IdentifyImage numbers; replaced by the list passed to IdentifyImage.
        /// </summary>
        protected Group3DList itsGroupe3DList;

        protected Point3DList itsPoint3DList;

        private CSticks sticks;

        private List<CSticks> sticksByMarker;

        private MarkerCode[] markerCodes;

        protected int NbCamera;

        protected int NbfToFind;

        private double lowThreshold;

        private double highThreshold;

        private double[,,] imagePositions;

        private double[,] referencePoints;

        private double[] codeWeights;

        private int[,] imageIndexTable;

        private int[] identifiedIndexes;

        private int[] assignedIndexes;

        private int[] channelCodes;

        private int[] pendingCodes;

        private int[] certainCodes;

        /// <summary>
        /// Reset to 0 by InitTracker3D, as currentIndex is set to the starting image there.
        /// </summary>
        private int frameCount;

        private int maxImages;

        private int maxCodes;

        private int currentIndex;

        private int codeCount;

        private int markerCount;

        private double lowLimit;

        private double highLimit;
    }

    public partial class CALH2_Computer3D: Computer3D
    {
        private VectorD[,][] candidateVectors;

        private short[][][][] matchTable = null;

        private short[][] pairTable = null;

        private int pairCount;

        private static int disparitySteps = 100;

        /// <summary>
        /// Static, so shared by every instance; DisparityLevel writes it too, but InitDisparity
        /// overwrites it from the preferences at each PrepareFrame, so a value set through
        /// DisparityLevel lasts only until the next MatchFrame.
        /// </summary>
        private static double maxDisparity;

        private static double minDisparity;

        private bool isPrepared;

        private int matchCount;

        private int[] pointCounts;

        private int[] firstIndexes;

        private int[] lastIndexes;

        private int[] usedCounts;

        private int[] freeCounts;

        /// <summary>
        /// The image PrepareFrame prepared: per camera, its unnumbered 2D points, and the pairs of
        /// them that the camera pairs matched.
        /// </summary>
        private int preparedIm;

        /// <summary>
        /// Per camera, the indexes of the unnumbered 2D points of preparedIm that are not at (0,
        /// 0).
        /// </summary>
        private List<int>[] freeIndexes;

        /// <summary>
        /// The accepted two-view points of the current frame, accumulated over all camera pairs and
        /// reset by PrepareFrame.
        /// </summary>
        private List<Point3D> pairs;

       public override void IC3DComputer()
        {
            base.IC3DComputer();
        }

        /// <summary>
        /// The largest reprojection residual, in pixels, of two matched points: 2 at the strictest
        /// level, doubling at each looser one.
        /// </summary>
        private static void InitDisparity()
        {
            // Example: a level of 2 gives 2 * 4 = 8 pixels, and level 0 gives 2.
            maxDisparity = 2.0 * (1 << (int)Preferences.Tracking3D.DisparityLevel);
        }

        protected override int NbCamera
        {
            
            set
            {
                // Passes the count through to the base field unchanged.
                base.NbCamera = value;
            }
        }

        public MatrixD[,] FundMatrixTab {
           get {
                if (this.cameraModels.FundMatrixTab == null)
                {
                    return null;
                }
                return this.cameraModels.FundMatrixTab;
            }
            set => base.nbCamera = this.cameraModels.NbCam;
        }

        public static double DisparityLevel
        {
           
            get
            {
                // The same static value that InitDisparity computes, in pixels.
                return maxDisparity;
            }
            set
            {
                maxDisparity = value;
            }
        }

        public override bool Compute3DAtIm(int Im)
        {
            return base.Compute3DAtIm(Im);
        }

        private void BuildTables()
        {
           
            
        }

        private void PrepareFrame(int im)
        {
            // Recomputed each frame so a change of the preference applies from the next matched
            // image.
            InitDisparity();
            preparedIm = im;
            pairs = new List<Point3D>();
            // Pairs and free points of the previous frame are dropped here.
            freeIndexes = new List<int>[nbCamera];
            for (int camera = 0; camera < nbCamera; camera++)
            {
                // A camera with no image for im contributes no free points.
                Image2D im2d = data2DPaths[camera].GetImage(im);
                freeIndexes[camera] = new List<int>();
                for (int i = 0; im2d != null && i < im2d.Points.Length; i++)
                    if (im2d.Points[i].num < 0 && (im2d.Points[i].x != 0 || im2d.Points[i].y != 0))
                        freeIndexes[camera].Add(i);
            }
        }

        /// <summary>
        /// Pairs the unnumbered 2D points of image im across the cameras: each group of points
        /// seen as one joins the 3D groups, unnumbered (Number -1).
        /// </summary>
        internal void MatchFrame(int im)
        {
            PrepareFrame(im);
            // Each unordered camera pair is visited once with camera1 below camera2, so every
            // pair's P1 is in the lower camera, which the duplicate test in MatchCameraPair relies
            // on.
            for (int camera1 = 0; camera1 < nbCamera - 1; camera1++)
                for (int camera2 = camera1 + 1; camera2 < nbCamera; camera2++)
                    MatchCameraPair(camera1, camera2);
            BuildGroups(im);
        }

        /// <summary>
        /// Each unnumbered point of camera1 with each of camera2: the pairs whose 3D point
        /// reprojects within the disparity are kept, best first, each point in one pair at most.
        /// </summary>
        private void MatchCameraPair(int camera1, int camera2)
        {
            // Costs one triangulation and one refinement per combination of free points, n1 * n2
            // for a camera pair.
            var candidates = new List<KeyValuePair<double, Point3D>>();
            foreach (int index1 in freeIndexes[camera1])
                foreach (int index2 in freeIndexes[camera2])
                {
                    Point3D p3d = ComputePoint(preparedIm, camera1, index1, camera2, index2);
                    var pair = new Group3D();
                    pair.AddPoint3D(p3d);
                    // The one-point group is refined on the same two views, so the residual is the
                    // RMS reprojection error of the two points; -1 means triangulation failed.
                    double residual = OptimizeGroup3D(pair, preparedIm);
                    if (residual >= 0 && residual <= maxDisparity)
                        candidates.Add(new KeyValuePair<double, Point3D>(residual, p3d));
                }
            // Greedy: with residuals a1-b1 0.5, a1-b2 0.8, a2-b2 1.0, a1-b1 is kept, a1-b2 is
            // refused because a1 is used, and a2-b2 is kept. The test only looks at pairs of the
            // same two cameras, so one point can still appear in pairs with other cameras.
            foreach (Point3D p3d in candidates.OrderBy(c => c.Key).Select(c => c.Value))
                if (!pairs.Exists(p => p.P1.Camera == camera1 && p.P2.Camera == camera2 && (p.P1.Equals(p3d.P1) || p.P2.Equals(p3d.P2))))
                    pairs.Add(p3d);
        }

        /// <summary>
        /// Pairs that share a 2D point make one group, placed on all its points; a group whose
        /// points don't meet within the disparity is dropped.
        /// </summary>
        private void BuildGroups(int im)
        {
            // Groups are built in one pass: a pair joins the first group sharing any 2D point with
            // it, and a pair touching two existing groups does not merge them.
            var groups = new List<Group3D>();
            foreach (Point3D pair in pairs)
            {
                Group3D group = groups.Find(g => g.Exists(p => p.P1.Equals(pair.P1) || p.P1.Equals(pair.P2) || p.P2.Equals(pair.P1) || p.P2.Equals(pair.P2)));
                if (group == null)
                    groups.Add(group = new Group3D { Number = -1 });
                group.AddPoint3D(pair);
            }
            foreach (Group3D group in groups)
            {
                // Refinement places the group on all its distinct 2D points; a failed or too poor
                // fit drops the whole group.
                double residual = OptimizeGroup3D(group, im);
                if (residual < 0 || residual > maxDisparity)
                    continue;
                // Only kept groups enter the computer's lists, after the numbered groups that
                // Compute3DAtIm built.
                itsPoint3DList.AddRange(group);
                itsGroupe3DList.Add(group);
            }
        }

        private Group3DList CollectGroups(int im)
        {
           
            return null;
        }

        private bool FindTriplet(int im, ref int first, ref int second, ref int third)
        {

            return true;
        }

        private Point3D ComputePoint(int im, int camera1, int index1, int camera2, int index2)
        {
            Point3D result = new Point3D { P1 = new Point2D { Camera = camera1, Index = index1 }, P2 = new Point2D { Camera = camera2, Index = index2 } };
            // The images exist here because PrepareFrame only listed indexes of images that were
            // found.
            Compute3DPoint(camera1, camera2, data2DPaths[camera1].GetImage(im).Points[index1], data2DPaths[camera2].GetImage(im).Points[index2], ref result.P);
            return result;
        }

        private Point3D ComputePairPoint(int camera1, int index1, int camera2, int index2)
        {
            return null;
        }

        private void ClearFrame(int im)
        {
        }

        private bool IsMatchValid(int camera, int index1, int index2)
        {
            return true;
        }

        private int FindMatch(int camera, int index1, int index2)
        {
        
            return 0;
        }

        private bool TryFindMatch(int camera1, int index1, int camera2, int index2, ref int match)
        {
            

            return true;
        }

        private void RemoveMatch(int camera, int index1, int index2)
        {
            
        }

        private void AddMatch(int camera1, int index1, int camera2, int index2)
        {
            
        }
    }




    /// <summary>
    /// Holds the camera models, the 2D and 3D data paths and the current frame's points and groups;
    /// an IC3DComputer overload must run before computing, and each call starts with fresh lists.
    /// </summary>
    public class Computer3D
    {
        public virtual void IC3DComputer()
        {
            // Fresh lists, so anything built for an earlier setup is dropped.
            itsPoint3DList = new Point3DList();
            itsGroupe3DList = new Group3DList();
        }

        public virtual void IC3DComputer(CData2DAccess[] data2DPaths, CData3DAccess data3DPath)
        {
            this.data2DPaths = data2DPaths;
            this.data3DPath = data3DPath;
            // The camera count must be set before the lists are created and used by the loops that
            // run over camera pairs.
            NbCamera = data2DPaths.Length;
            IC3DComputer();
        }

        /// <summary>
        /// Each channel is one camera: its model and its 2D data, in the list's order.
        /// </summary>
        public virtual void IC3DComputer(VoieVideo3DList voies, CData3DAccess data3DPath)
        {
            // Models are added in channel order, so model i, data path i and camera index i all
            // refer to the same camera; GetProjMat relies on that.
            cameraModels = new CALH2_ModelList();
            cameraModels.AddRange(voies.Select(v => v.model));
            IC3DComputer(voies.Select(v => v.Data2D).ToArray(), data3DPath);
        }

        protected virtual int NbCamera
        {
           
            set
            {
                nbCamera = value;
            }
        }

        public SagaBoundingBox BBox
        {
            get
            {
                return boundingBox;
            }
            set
            {
                boundingBox = value;
            }
        }

        public virtual CData2DAccess[] Data2DPaths
        {
            get
            {
                return data2DPaths;
            }
            set
            {
                data2DPaths = value;
            }
        }

        public virtual CData3DAccess Data3DPath
        {
            get
            {
                return data3DPath;
            }
            set
            {
                data3DPath = value;
            }
        }

        public CALH2_ModelList CameraModels
        {
          get => cameraModels;
          set 
            {
                cameraModels = value;
            }
        }

        public Point3DList Point3DList
        {
            get => itsPoint3DList;
        }

        public Group3DList Groupe3DList
        {
            get => itsGroupe3DList;
        }

        public double RMS_Distance(int num1, int num2, double dist, double errLimit)
        {
            double result = 0.0;
            
            return result;
        }

        public double RMS_Distance(int num1, int num2, double errLimit)
        {
            double result = 0.0;
        

            return result;
        }

        public bool IsImageComplete(int Im)
        {
           
            return data3DPath.IsImageComplete(Im);
        }

        /// <summary>
        /// Triangulates the numbered markers of image Im and records them in the 3D data; true
        /// when at least one marker was reconstructed.
        /// </summary>
        public virtual bool Compute3DAtIm(int Im)
        {
            // Clears and rebuilds every numbered marker of Im, drops those outside the bounding
            // box, then records the rest; the result is true when at least one group survives.
            ReCompute3DPoints(Im);
            Select3DComputedAtIm(Im, true);
            return itsGroupe3DList.Count > 0;
        }

        public virtual void Optimize3DCoordinates()
        {
           ;
        }

        /// <summary>
        /// Places the group's point by least squares on all the 2D points of its members (every
        /// camera that sees it) and returns the RMS reprojection residual in pixels.
        /// </summary>
        public double OptimizeGroup3D(Group3D group3d, int Im)
        {
            // Pairs share 2D points, so they are collected once each: a group of pairs (0,1),
            // (0,2), (1,2) yields three points, one per camera, and each camera weighs once in the
            // fit and in the residual.
            double result = 0.0;
            var points2D = new List<Point2D>();
            foreach (Point3D p3d in group3d)
                foreach (Point2D p2d in new[] { p3d.P1, p3d.P2 })
                    if (!points2D.Exists(p => p.Equals(p2d)))
                        points2D.Add(p2d);
            var projs = points2D.Select(p => cameraModels.GetProjMat(p.Camera)).ToList();
            var pts = points2D.Select(p => data2DPaths[p.Camera].GetImage(Im).Points[p.Index]).ToList();
            SPoint3D M = new SPoint3D();
            // On failure the group's P3D is left unchanged.
            if (!Triangulate(projs, pts, ref M))
                return -1.0;
            group3d.P3D = M;
            for (int i = 0; i < projs.Count; i++)
            {
                MatrixD p = projs[i];
                // w is the homogeneous depth of M in this camera; dividing by it gives the
                // projected pixel position.
                double w = p[2, 0] * M.X + p[2, 1] * M.Y + p[2, 2] * M.Z + p[2, 3];
                double du = (p[0, 0] * M.X + p[0, 1] * M.Y + p[0, 2] * M.Z + p[0, 3]) / w - pts[i].x;
                double dv = (p[1, 0] * M.X + p[1, 1] * M.Y + p[1, 2] * M.Z + p[1, 3]) / w - pts[i].y;
                result += du * du + dv * dv;
            }

            // RMS over the views: squared errors of 1 and 3 on two views give sqrt(4 / 2), about
            // 1.41 pixels.
            return Math.Sqrt(result / projs.Count);
        }

        /// <summary>
        /// Linear least squares: each camera's projection P and point (u, v) give the rows
        /// (P0 - u P2) M = 0 and (P1 - v P2) M = 0 on M = (X, Y, Z, 1).
        /// </summary>
        private static bool Triangulate(IList<MatrixD> projs, IList<SPoint2D> points, ref SPoint3D M)
        {
            // The fourth coordinate is fixed at 1, so column 3 of each projection moves to the
            // right side b; two cameras give four equations for three unknowns.
            var a = new MatrixD(2 * projs.Count, 3);
            var b = new VectorD(2 * projs.Count);
            for (int i = 0; i < projs.Count; i++)
            {
                double[] uv = { points[i].x, points[i].y };
                for (int r = 0; r < 2; r++)
                {
                    for (int k = 0; k < 3; k++)
                        a[2 * i + r, k] = projs[i][r, k] - uv[r] * projs[i][2, k];
                    b[2 * i + r] = uv[r] * projs[i][2, 3] - projs[i][r, 3];
                }
            }
            // Normal equations: x starts as A transposed times b and is read back as (X, Y, Z)
            // after LU.Solve on A transposed times A.
            VectorD x = a.ATxV(b);
            bool solved = LU.Solve(a.ATxA(), x);
            // A singular system, such as views that do not constrain the point, yields
            // SPoint3D.BadMarker and false.
            M = solved ? new SPoint3D(x) : SPoint3D.BadMarker;
            return solved;
        }

        /// <summary>
        /// Records the numbered groups in the 3D data (and numbers their 2D points).
        /// </summary>
        public void Select3DComputedAtIm(int Im, bool record3D)
        {
            // Only numbered groups are recorded; groups with a negative Number are left out.
            foreach (Group3D group3d in itsGroupe3DList)
                if (group3d.Number >= 0)
                    AffectNumberFromGroup(Im, group3d.Number, group3d, record3D);
        }

        public void AffectNumberFromGroup(int Im, int Number, Group3D aGroup3D, bool record3D)
        {
            // The number is set on the group even when nothing is recorded.
            aGroup3D.Number = Number;
            if (record3D)
                aGroup3D.RecordToDocument(Im, Number, data3DPath, data2DPaths);
        }

        public void ReCompute3DPoints(int Im)
        {
            ReCompute3DPoints(Im, true);
        }

        public void ReCompute3DPoints(int Im, bool withBBox)
        {
            // Clears both lists, so any unnumbered groups added by an earlier MatchFrame are
            // discarded as well.
            itsPoint3DList.Clear();
            itsGroupe3DList.Clear();
            // Marker numbers run over the length of the 3D data at Im.
            for (int num = 0; num < data3DPath.Data3D[Im].Length; num++)
            {
                Group3D group3d = CreateGroup3D(Im, num);
                if (group3d != null)
                    itsGroupe3DList.Add(group3d);
            }
            // Filtering is skipped when no bounding box was set.
            if (withBBox && boundingBox != null)
                itsGroupe3DList.ClearOutOfBoundingBox(boundingBox, itsPoint3DList);
        }

        /// <summary>
        /// The group of marker num at image Im: one point per pair of cameras that both see it
        /// (a 2D point at (0, 0) is absent), placed then on all of them; null when fewer than two
        /// cameras see it.
        /// </summary>
        public Group3D CreateGroup3D(int Im, int num)
        {
            Group3D result = null;
            // Index of the first point of this marker in the camera's image, skipping points at
            // (0, 0); -1 when the image is missing or the marker is not there.
            Func<int, int> indexIn = cam =>
            {
                Image2D im2d = data2DPaths[cam].GetImage(Im);
                return im2d == null ? -1 : Array.FindIndex(im2d.Points, p => p.num == num && (p.x != 0 || p.y != 0));
            };
            // Example: a marker seen by cameras 0, 2 and 3 gives the pairs (0,2), (0,3) and (2,3),
            // so three points; a marker seen by one camera gives null.
            for (int c1 = 0; c1 < nbCamera - 1; c1++)
            {
                int i1 = indexIn(c1);
                for (int c2 = c1 + 1; c2 < nbCamera && i1 >= 0; c2++)
                {
                    int i2 = indexIn(c2);
                    if (i2 < 0)
                        continue;
                    Point3D p3d = ComputePoint(Im, new Point2D { Camera = c1, Index = i1 }, new Point2D { Camera = c2, Index = i2 });
                    itsPoint3DList.Add(p3d);
                    if (result == null)
                        result = new Group3D { Number = num };
                    result.AddPoint3D(p3d);
                }
            }
            if (result != null)
                OptimizeGroup3D(result, Im);
            return result;
        }

        private Point3D ComputePoint(int im, Point2D point1, Point2D point2)
        {
            Point3D result = new Point3D { P1 = point1, P2 = point2 };
            Compute3DPoint(point1.Camera, point2.Camera, data2DPaths[point1.Camera].GetImage(im).Points[point1.Index],
                data2DPaths[point2.Camera].GetImage(im).Points[point2.Index], ref result.P);
            return result;
        }

        public virtual void Compute3DPoint(int camera1, int camera2, SPoint2D Point1, SPoint2D Point2, ref SPoint3D aPoint3D)
        {
            MatrixD p = new MatrixD(3, 4);
            MatrixD p2 = new MatrixD(3, 4);
            // Projection matrices come from the camera models by camera index.
            p = this.CameraModels.GetProjMat(camera1);
            p2 = this.CameraModels.GetProjMat(camera2);
            this.Compute3DPoint(p, p2, Point1, Point2, ref aPoint3D);
        }

        public virtual void Compute3DPoint(MatrixD P1, MatrixD P2, SPoint2D Point1, SPoint2D Point2, ref SPoint3D M)
        {
            // On failure M becomes SPoint3D.BadMarker, which is the only sign of it callers get,
            // since the result of Triangulate is not returned.
            Triangulate(new[] { P1, P2 }, new[] { Point1, Point2 }, ref M);
        }

        public void CheckAllGroup3D(int Im)
        {
         ;
        }

        public void CheckGroup3D(Group3D group3d, int Im)
        {
          
        }

        /// <summary>
        /// When null, ReCompute3DPoints keeps all groups.
        /// </summary>
        protected SagaBoundingBox boundingBox;

        protected CData2DAccess[] data2DPaths;

        protected CData3DAccess data3DPath;

        protected int nbCamera;

        protected CALH2_ModelList cameraModels;

        private VectorD workVector1 = null;

        private VectorD workVector2 = null;

        /// <summary>
        /// Every pair point built for the current frame, including those of groups later dropped by
        /// the bounding box.
        /// </summary>
        protected Point3DList itsPoint3DList;

        protected Group3DList itsGroupe3DList;
    }
    public class CSticks : List<Stick>
    {
        public void CreateSticksList(CSegments srcSegmentList)
        {
        }

        public void UpdateSticksList(CSegments srcSegmentList)
        {
        }

        public bool IsStickInSegmentList(int index, CSegments srcSegmentList)
        {
            return true;
        }

        public bool IsBatonInSticksList(Baton theBaton)
        {
            return true;
        }

        public void AddStick(int Number1, int Number2)
        {
        }

        public List<CSticks> FindSticksByMarker(int nbMarqueurs)
        {
            return null;
        }

        public virtual void CalculStickLength(int Im, CDataAccess dataPath)
        {
        }
    }

    public class CSticks2D : CSticks
    {
        public override void CalculStickLength(int Im, CDataAccess dataPath)
        {
           
        }
    }

    /// <summary>
    /// Holds two numbers, Number1 and Number2, with distance fields; all are public fields filled
    /// after construction.
    /// </summary>
    public class Stick
    {
        public Stick()
        {
        }

        public bool distAvailable;

        public double dist;

        public double vadist;

        public int Number1;

        public int Number2;

        public int etat1;
    }
}
