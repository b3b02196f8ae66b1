using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using System;
using System.Collections.Generic;
using Ralralin.DocClasses.Variable_Classes;
using System.Numerics;
using System.Runtime.CompilerServices;
using unvell.D2DLib.WinForm;
using System.Management.Instrumentation;

namespace Ralralin.DocClasses.Gait
{
    public partial class MarkerWorkingObjects
    {
        //####################################################################################
        #region fields & properties

        private IDocument docMarkerOwner;                           // the IDocument instance that contains the marker
        private Marker marker;                                      // the marker
        private Marker forefootMarker;                              // the forefoot marker
        private CCoor3DVar markerCoordinates;                        // the coordinates of the marker
        private CCoor3DVar forefootMarkerCoordinates;                // the coordinates of the forefoot marker
        private CCoor3DVar markerFilteredCoordinates;               // the filtered coordinates of the marker
        private CCoor3DVar forefootMarkerFilteredCoordinates;       // the filtered coordinates of the forefoot marker
        private CCoor3DVar markerFilteredNormalized;                // the filtered coordinates of the marker normailzed to the starting point of the marker
        private CCoor3DVar forefootMarkerFilteredNormalized;        // the filtered coordinates of the foreforoot marker normailzed to the starting point of the marker
        private CDisplacementVar markerFootDisplacement;            // the displacement of the marker's forefoot relative to the marker
        private CCoor3DVar PlatformCornerMarkerCoordinates;          // the coordinates of the platform corner marker (if any)
        private CCoor3DVar PlatformCentralMarkerCoordinates;        // the coordinates of the platform central marker (if any)
        private CCoor3DVar markerFirstDerivative;                   // the 1st derivative of the marker's coordinates
        private CCoor3DVar forefootMarkerFirstDerivative;           // the 1st derivative of the marker's coordinates 
        private CForcePFVar markerGroundReaction;                   // the ground reaction vector on the forefoot marker

        //####################################################################################

        /// <summary>
        /// Store the gait type determined from the marker's information.
        /// </summary>
        private GaitType gaitType;

        /// <summary>
        /// Store the side determined from the marker's information.
        /// </summary>
        private Side side;

        //####################################################################################

        /// <summary>
        /// Default Polynomial Degree for polynomial fitting.
        /// </summary>
        public const int DefaultPolynomialDegree = 3;

        /// <summary>
        /// Default Polynomial Width for polynomial fitting.
        /// </summary>
        public const int DefaultPolynomialWidth = 5;

        /// <summary>
        /// A list of foot contact windows for this marker.
        /// </summary>
        private List<FootContactWindow> footContactsWindows;

        /// <summary>
        /// Index into filteredData.
        /// </summary>
        private int filteredDataIndex;

        private int[,] filteredData;

        /// <summary>
        /// Pairs of a distance and a frame index.
        /// </summary>
        private Tuple<double, int>[] rollOverPathAndPoints;

        /// <summary>
        /// Holds the last distance found by the roll-over searches; it is passed by ref between
        /// them.
        /// </summary>
        private double lastDistanceFound;

        private double firstDistanceFound;

        private double secondDistanceFound;

        private double thirdDistanceFound;

        /// <summary>
        /// A list of foot contact windows for this marker.
        /// </summary>
        private List<FootContactWindow> footContacts;

        #endregion fields & properties
        //####################################################################################
        #region Constructors

        /// <summary>
        /// Creates an instance of the <see cref="MarkerWorkingObjects"/> class.
        /// </summary>
        /// <param name="workingDoc"></param>
        /// <param name="marker"></param>
        /// <param name="platformIdx"></param>
        /// <param name="travelAxis"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarkerWorkingObjects(IDocument workingDoc, Marker marker, int platformIdx = -1, int travelAxis = 0)
        {
            // Polynomial Degree for polynomial fitting.
            int polynomialDegree = DefaultPolynomialDegree;

            // Polynomial Width for polynomial fitting.
            int polynomialWidth = DefaultPolynomialWidth;

            // prepare the object with the specified marker
            Prepare(workingDoc, marker, platformIdx, travelAxis, polynomialDegree);
        }

        //####################################################################################

        /// <summary>
        /// Creates an instance of the <see cref="MarkerWorkingObjects"/> class.
        /// </summary>
        /// <param name="workingDoc"></param>
        /// <param name="marker"></param>
        /// <param name="forefootMarker"></param>
        /// <param name="travelAxis"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarkerWorkingObjects(IDocument workingDoc, Marker marker, Marker forefootMarker, int travelAxis = 0)
        {
            // This constructor only stores the document and both markers. No coordinates, filtered
            // values, derivatives or ground reaction are built here, so those fields stay null
            // until CreateForefootObjects or CreateForcePlateObjects is called.
            this.docMarkerOwner = workingDoc;
            this.marker = marker;
            this.forefootMarker = forefootMarker;
        }

        /// <summary>
        /// Prepares the object for the specified marker.
        /// </summary>
        /// <param name="workingDoc"></param>
        /// <param name="marker"></param>
        /// <param name="platformIdx"></param>
        /// <param name="travelAxis"></param>
        /// <param name="polynomialDegree"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Prepare(IDocument workingDoc, Marker marker, int platformIdx, int travelAxis, int polynomialDegree = 0)
        {
            #region Class variables initialization

            // The owner document must be set before the creation calls below, because
            // CreateForefootObjects reads this.docMarkerOwner to collect the coordinates and
            // CreateForcePlateObjects reads its Walkway.
            this.docMarkerOwner = workingDoc;
            this.marker = marker;

            #endregion Class variables initialization

            // create the objects
            CreateForefootObjects(marker, polynomialDegree, DefaultPolynomialWidth, travelAxis: travelAxis);
            // Must run after CreateForefootObjects, since it reads this.markerCoordinates and
            // this.markerFirstDerivative, which that call produces.
            CreateForcePlateObjects(platformIdx, polynomialDegree, DefaultPolynomialWidth);
        }

        #endregion Constructors
        //####################################################################################
        #region Creation methods

        /// <summary>
        /// Creates the forefoot required object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateForefootObjects(Marker marker, int polynomialDegree = -1, int polynomialWidth = -1, int travelAxis = 0)
        {
            // copy the coordinates from the forefootMarker, note that this is a shallow copy so any modifications that are performed below
            // are also performed on them.
            var markerCoordinates = marker.CollectCoordinates(workingDoc: this.docMarkerOwner);

            // check if the coordinates where extrapolated
            if (markerCoordinates is CCoor3DVarOrg values3DvarOrg && polynomialDegree > -1 && polynomialWidth > -1)
            {
                // filter those coordinates with a Savitzky-Golay filter
                markerCoordinates = CVariablesUtils.ConvertToSavitskyGolayFilterValues(polynomialWidth, polynomialDegree, markerCoordinates);

                // Outlier replacement runs only when the marker's stored coordinates are of the
                // Org type. Otherwise the Savitzky-Golay result is kept as it is, with no outlier
                // pass.
                if (marker.Coordinates is CCoor3DVarOrg values3Dvar)
                {
                    // and then find outliers zones from that coordinates and update the forefootMarker coordinates so the values found as outliers are replaced
                    // with values from the filtered coordinates. Also outliers are temporarially smoothed which means that
                    // the replacement is a simple linear tweening.
                    int[] pIdxStartOutliers = null;
                    // Both index arrays start null and are filled through ref by
                    // FindOutliersZones, one start and one end index per outlier zone.
                    int[] pIdxEndOutliers = null;

                    // The filtered coordinates act as the reference, and the raw X, Y and Z series
                    // are compared against it. If a Collect call returns something other than
                    // CDoubleVarOrg, the 'as' casts pass null.
                    CVariablesUtils.FindOutliersZones(markerCoordinates as CCoor3DVarOrg,
                    marker.CollectXCoordinates(workingDoc: this.docMarkerOwner) as CDoubleVarOrg,
                    marker.CollectYCoordinates(workingDoc: this.docMarkerOwner) as CDoubleVarOrg,
                    marker.CollectZCoordinates(workingDoc: this.docMarkerOwner) as CDoubleVarOrg,
                    values3Dvar,
                    ref pIdxStartOutliers,
                    ref pIdxEndOutliers, 0.05d, 1.5f, true);
                }
            }

            // The 'as' cast leaves this field null when the collected value is not a CCoor3DVar.
            // Later steps that use the coordinates, such as the displacement and derivative step,
            // then receive null.
            this.markerCoordinates = markerCoordinates as CCoor3DVar;

            // set the filtered coordinates of the platform corner Marker x,y and z axis to default undefined value so the homogenization is not affected/affects its values
            this.PlatformCornerMarkerCoordinates = new CCoor3DVar();
            // NaN is used as the default so that unset corner samples read as undefined, not as a
            // real position at 0.
            this.PlatformCornerMarkerCoordinates.SetXAxisDefaultValue(double.NaN);
            this.PlatformCornerMarkerCoordinates.SetYAxisDefaultValue(double.NaN);
            this.PlatformCornerMarkerCoordinates.SetZAxisDefaultValue(double.NaN);


            // set the filtered coordinates of the platform central Marker x,y and z axis to default undefined value so the homogenization is not affected/affects its values
            this.PlatformCentralMarkerCoordinates = new CCoor3DVar();
            // Same NaN convention as the corner marker, applied to the central marker.
            this.PlatformCentralMarkerCoordinates.SetXAxisDefaultValue(double.NaN);
            this.PlatformCentralMarkerCoordinates.SetYAxisDefaultValue(double.NaN);
            this.PlatformCentralMarkerCoordinates.SetZAxisDefaultValue(double.NaN);

            // find displacement and 1st derivative from the forefootMarker
            CCoor3DVar.GetDisplacementAndDerivatives(this.docMarkerOwner, this.markerCoordinates, out this.markerFootDisplacement, out this.markerFirstDerivative);
        }

        //####################################################################################
        /// <summary>
        /// Creates the forceplate required object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateForcePlateObjects(int platformIdx, int polynomialDegree, int polynomialWidth)
        {
            #region Ground reaction

            // no platform associated with this marker
            if (platformIdx < 0)
                return;

            // get vertical of the forcePlate
            var elevation = this.docMarkerOwner.ForcePlates[platformIdx].Elevation;

            // Local copies let the type test below check the two values together before either is
            // cast.
            var coorOrg = this.markerCoordinates;
            var firstDerivativeOrg = this.markerFirstDerivative;
            // The plate elevation is wrapped as a variable so it can be passed as the top surface
            // height of the plate.
            var topSurfaceZ = new CDoubleVar(elevation);
            // Ground reaction is computed only when both the coordinates and the first derivative
            // are Org variables. In any other case markerGroundReaction is left unchanged.
            if (coorOrg is CCoor3DVarOrg && firstDerivativeOrg is CCoor3DVarOrg)
            {
                // find ground reaction objects
                FindGroundReaction(polynomialDegree, topSurfaceZ, coorOrg as CCoor3DVarOrg, firstDerivativeOrg as CCoor3DVarOrg, out this.markerGroundReaction);
            }
            #endregion
        }
        #endregion

        #region Getter methods

        /// <summary>
        /// Gets the foot contacts detected for this marker.
        /// </summary>
        /// <remarks>
        /// Must be used after invoking FindFootContacts(), otherwise always returns null.
        /// </remarks>
        public List<FootContactWindow> FootContactsWindows => this.footContactsWindows;

        /// <summary>
        /// Gets the foot contacts detected for this marker.
        /// </summary>
        /// <remarks>
        /// Must be used after invoking FindFootContacts(), otherwise always returns null.
        /// </remarks>
        public List<FootContactWindow> FootContacts => this.footContacts;

        /// <summary>
        /// Gets the <see cref="GaitType"/> determined from the associated <see cref="Marker"/> and its info
        /// </summary>
        public GaitType GaitType => this.gaitType;

        /// <summary>
        /// Gets or sets the <see cref="Side"/> determined from the associated <see cref="Marker"/>.
        /// </summary>
        public Side Side
        {
            // Unlike GaitType, Side can be overwritten from outside after it has been determined.
            get => this.side;
            set => this.side = value;
        }

        #endregion

        #region find methods

        /// <summary>
        /// The vertical ground reaction of the force plate the marker stands on: among the plates
        /// whose top surface is at topSurfaceZ, the one nearest to the marker (x, y) at its stance
        /// frame (the frame where it is the slowest, below the mid-height of its path).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindGroundReaction(int polynomialDegree, CDoubleVar topSurfaceZ, CCoor3DVarOrg coordinates, CCoor3DVarOrg firstDerivative, out CForcePFVar groundReaction)
        {
            groundReaction = null;
            var plates = this.docMarkerOwner.ForcePlates;
            if (plates == null || coordinates.Count == 0)
                return;

            double zMin = double.MaxValue, zMax = double.MinValue;
            for (int i = 0; i < coordinates.Count; i++)
            {
                zMin = Math.Min(zMin, coordinates[2, i]);
                zMax = Math.Max(zMax, coordinates[2, i]);
            }
            int stance = -1;
            double slowest = double.MaxValue;
            for (int i = 0; i < coordinates.Count; i++)
            {
                double speed = Math.Sqrt(firstDerivative[0, i] * firstDerivative[0, i] + firstDerivative[1, i] * firstDerivative[1, i] + firstDerivative[2, i] * firstDerivative[2, i]);
                if (coordinates[2, i] <= (zMin + zMax) / 2 && speed < slowest)
                {
                    slowest = speed;
                    stance = i;
                }
            }
            if (stance < 0)
                return;

            int nearest = -1;
            double nearestDistance = double.MaxValue;
            for (int k = 0; k < plates.Count; k++)
            {
                if (plates[k].Elevation != topSurfaceZ.DefaultValue)
                    continue;
                var origin = plates[k].GetOrigine();
                double dx = origin.X - coordinates[0, stance], dy = origin.Y - coordinates[1, stance];
                if (dx * dx + dy * dy < nearestDistance)
                {
                    nearestDistance = dx * dx + dy * dy;
                    nearest = k;
                }
            }
            if (nearest < 0)
                return;

            groundReaction = new CForcePFVar { Document = this.docMarkerOwner };
            groundReaction.SetNumberOfFP((short)(nearest + 1));
            groundReaction.SetAxis(2);
            groundReaction.SetInGlocalAxis(true);
            groundReaction.Name = CForcePFVar.MakeVarName(plates[nearest], 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private void MarkFrontFootContact(int[] a, int b = 0)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private void MarkMidFootContact(int[] a)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int FindMidFootContact(int[] filteredData)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int FindFirstFrontFootContact(int[] filteredData, int startIdxFrame, int footContactIncrement = 1)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int[,] RollOver4sByDistSqAndAngle(float step = 0f)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private bool RollOverMinMaxA0ByDistSqAndAngle(int begin, int exceeds, out int lblBit, ref double lastDistance, out int nDistances)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            lblBit = 0;
            nDistances = 0;
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private Tuple<double, int>[] RollOverDistances(float step = 0f)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private Tuple<double, int>[] RollOverPathAndPoints(float step = 0f)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private bool RollOverMinMaxByDist(int idx0, int idx1, out double distance, out int i, int lblBit, bool r = false)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distance = 0d;
            i = 0;
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private bool RollOverMinMax(int idx0, int idx1, out double distance, out int i, int label)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distance = 0d;
            i = 0;
            return false;
        }

        #endregion find methods

        #region Foot contact detection

        /// <summary>
        /// Find the foot contact windows of this marker.
        /// </summary>
        /// <param name="startAndEndTimeMargin">time margin to add to the beginning and end of the foot contact.</param>
        /// <remarks>
        /// Use FootContactsWindows to get the resulting windows.
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<FootContactWindow> FindFootContactsWindows(float startAndEndTimeMargin = 0.0f)
        {
            // the heel (marker) and forefoot trajectories; the heel alone when there is no forefoot marker
            var heel = (this.markerCoordinates ?? this.marker.CollectCoordinates(this.docMarkerOwner)) as CCoor3DVarOrg;
            var toe = (this.forefootMarkerCoordinates ?? this.forefootMarker?.CollectCoordinates(this.docMarkerOwner)) as CCoor3DVarOrg ?? heel;
            this.footContactsWindows = new List<FootContactWindow>();
            if (heel == null || heel.Count == 0 || heel.Rate <= 0)
                return this.footContactsWindows;

            // a marker is on the floor while its height is within a tenth of its vertical travel above its lowest point
            bool[] heelDown = OnFloor(heel), toeDown = OnFloor(toe);
            int n = Math.Min(heel.Count, toe.Count);
            int marginFrames = (int)Math.Round(startAndEndTimeMargin * heel.Rate);
            FootContactWindow previous = null;
            for (int i = 0; i < n; i++)
            {
                if (!heelDown[i] && !toeDown[i])
                    continue;
                int first = i;
                while (i + 1 < n && (heelDown[i + 1] || toeDown[i + 1]))
                    i++;
                int last = i;
                // a contact cut by the start or the end of the recording is no whole contact
                if (first == 0 || last == n - 1)
                    continue;

                // terminal stance: from the heel rise to the toe off
                int heelOff = last;
                while (heelOff > first && !heelDown[heelOff])
                    heelOff--;
                int startIdx = Math.Max(first - marginFrames, 0), endIdx = Math.Min(last + marginFrames, n - 1);
                var window = new FootContactWindow(startIdx, endIdx, startIdx / heel.Rate, endIdx / heel.Rate, this.footContactsWindows.Count, this.marker?.Name)
                {
                    Side = this.side,
                    heelStrikeType = heelDown[first] ? Event.GaitType.FirstContact : Event.GaitType.None,
                    toeOffType = toeDown[last] ? Event.GaitType.ToeOff : Event.GaitType.None,
                    terminalStanceStartIdx = heelOff,
                    terminalStanceStart = heelOff / heel.Rate,
                    StartPosition = Position(heel, first),
                    EndPosition = Position(toe, last),
                    ForeFootStartPosition = Position(toe, first),
                    ForeFootEndPosition = Position(toe, last),
                    PositionAtMidTime = Position(heel, (first + last) / 2),
                };
                if (previous != null)
                    previous.Next = window;
                previous = window;
                this.footContactsWindows.Add(window);
            }
            return this.footContactsWindows;
        }

        private static bool[] OnFloor(CCoor3DVarOrg coordinates)
        {
            double zMin = double.MaxValue, zMax = double.MinValue;
            for (int i = 0; i < coordinates.Count; i++)
            {
                if (double.IsNaN(coordinates[2, i]))
                    continue;
                zMin = Math.Min(zMin, coordinates[2, i]);
                zMax = Math.Max(zMax, coordinates[2, i]);
            }
            var down = new bool[coordinates.Count];
            for (int i = 0; i < coordinates.Count; i++)
                down[i] = coordinates[2, i] <= zMin + (zMax - zMin) / 10;
            return down;
        }

        private static SPoint3D Position(CCoor3DVarOrg coordinates, int idx) =>
            new SPoint3D((float)coordinates[0, idx], (float)coordinates[1, idx], (float)coordinates[2, idx]);

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private void FilterPlatformCornerVariablesWithMarker(float startAndEndTimeMargin = 0.0f)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private void FindFormatAndCreateFootContactWindow(GaitType gaitType, bool filteredWithPlatformCorner = true, bool filteredWithPlatformCentral = true)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private void FootContactWindowCirclePathBuilder()
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private void FootContactWindowSquarePathBuilder(float startAndEndTimeMargin = 0.0f)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private bool FootContactWindowSquarePathBuilderCode(float startAndEndTimeMargin = 0.0f)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private GaitType FormatGaitType(float startAndEndTimeMargin = 0.0f)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return GaitType.autre;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private bool CreateFootContactsWindowsFromSquarePath()
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private bool ValidateFootContactsWindows(float startAndEndTimeMargin = 0.0f)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private void FillCourseAreaOfFootContactWindows(List<Image3D> images, int idx, int count, out double distanceEFP, out double distanceMLP)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceEFP = 0d;
            distanceMLP = 0d;
        }

        #endregion Foot contact detection

        #region locate methods

        /// <summary>
        /// Create a foot contact window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<FootContactWindow> FindFootContacts(float startAndEndTimeMargin = 0.0f)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfFirstRepeatableFootContact(FootContactWindow fcw, out double distanceCopMlIc)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceCopMlIc = 0d;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcT(FootContactWindow fcw, out double distanceEFFP)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceEFFP = 0d;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcK(FootContactWindow fcw, out double distanceLMO)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceLMO = 0d;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcK(FootContactWindow fcw, int lastIdxToIcT, out double distanceQOPIC)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceQOPIC = 0d;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcF(FootContactWindow fcw, int lastIdxOfIcK, out double distanceQOPIC)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceQOPIC = 0d;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcI(FootContactWindow fcw, int lastIdxOfIcF, out double distanceEEFD)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceEEFD = 0d;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcH(FootContactWindow fcw, int lastIdxOfIcI, out double distancePEFI)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distancePEFI = 0d;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcG(FootContactWindow fcw, int lastIdxOfIcH, out double distanceOFCP)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceOFCP = 0d;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcJ(FootContactWindow fcw, int lastIdxOfIcG, out double distanceCocpOFCP)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceCocpOFCP = 0d;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcL(FootContactWindow fcw, int lastIdxOfIcJ, out double distanceL)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceL = 0d;
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcM(FootContactWindow fcw, int lastIdxOfIcL, out double distanceM)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceM = 0d;
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int IndexOfIcN(FootContactWindow fcw, int lastIdxOfIcM, out double distanceN)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            distanceN = 0d;
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private void FindFootContactsAndBarycentricCoordinates(FootContactWindow fcw)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        private int FindIcT(FootContactWindow fcw)
#pragma warning restore CS1591 // Sem documentação XML para o tipo ou membro visível publicamente
        {
            return 0;
        }

        #endregion locate methods
    }
}
