/*
 * Builds a reference profile of walking measures (speed, normalised speed, cadence, FAPS) by
 * accumulating per-test results and storing their mean and population standard deviation. A caller
 * runs BeginUpdate to clear the running sums, then AddRecord once for each GlobalGaitParam, then
 * EndUpdate, which writes TestCount, DateModified and the eight mean and SD properties. The
 * accumulators are instance state shared by these three methods, so calls must follow that order
 * on one instance. Construction goes through the public constructor or Create; the protected
 * parameterless constructor and CreateGaitReferenceUnsafe leave Name and DateBuild unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralralin.DB
{
    public class GaitReference
    {

        #region Backing Fields
        /// <summary>
        /// Running count and sums used between BeginUpdate and EndUpdate; each measure keeps a
        /// plain sum and a sum of squares so the mean and SD can be computed in one pass.
        /// </summary>
        int _updateCount;
        double _speedSum;
        double _speedSqSum;
        double _speedNSum;
        double _speedNSqSum;
        double _cadenceSum;
        double _cadenceSqSum;
        double _fapsSum;
        double _fapsSqSum;

        int _GaitReferenceId;
        string _Name;
        System.DateTime _DateBuild;

        System.DateTimeOffset? _DateModified;
        string _Comment;

        int? _PatientCount;
        int? _TestCount;

        System.Double? _Speed;
        System.Double? _Speed_SD;
        System.Double? _SpeedN;
        System.Double? _SpeedN_SD;
        System.Double? _Cadence;
        System.Double? _Cadence_SD;
        System.Double? _FAPS;
        System.Double? _FAPS_SD;

        ICollection<SpatioTempParamRef> _SpatioTempParamRefs;
        ICollection<GaitRefTest> _GaitRefTests;

        #endregion

        #region Standard CRUD actions
        /// <summary>
        /// Partial updates require a call to this class method before the update
        /// </summary>
        public void BeginUpdate()
        {
            // Clearing here keeps totals from an earlier batch from mixing into the new one.
            _updateCount = 0;
            _speedSum = _speedSqSum = _speedNSum = _speedNSqSum = 0;
            _cadenceSum = _cadenceSqSum = _fapsSum = _fapsSqSum = 0;
        }
        /// <summary>
        /// Add a record with updated data to the GaitRefTest property of the object
        /// </summary>
        public void AddRecord(GlobalGaitParam ggp)
        {
            // The count rises even when a measure is null, and null adds 0, so missing values pull
            // the mean down: speeds 1.2 and null give a mean of 0.6.
            _updateCount++;
            _speedSum += ggp.Speed ?? 0;
            _speedSqSum += (ggp.Speed ?? 0) * (ggp.Speed ?? 0);
            _speedNSum += ggp.SpeedN ?? 0;
            _speedNSqSum += (ggp.SpeedN ?? 0) * (ggp.SpeedN ?? 0);
            _cadenceSum += ggp.Cadence ?? 0;
            _cadenceSqSum += (ggp.Cadence ?? 0) * (ggp.Cadence ?? 0);
            _fapsSum += ggp.FAPS ?? 0;
            _fapsSqSum += (ggp.FAPS ?? 0) * (ggp.FAPS ?? 0);
        }

        /// <summary>
        /// Partial updates require a call to this class method after the update
        /// </summary>
        public void EndUpdate()
        {
            // TestCount and DateModified are set even for an empty batch; with no records the
            // early return leaves the previous means and SDs in place.
            TestCount = _updateCount;
            DateModified = DateTimeOffset.Now;
            if (_updateCount == 0)
                return;
            // Mean is sum divided by count, for example speeds 1.0 and 1.4 give 2.4 / 2 = 1.2.
            Speed = _speedSum / _updateCount;
            Speed_SD = StandardDeviation(_speedSum, _speedSqSum, _updateCount);
            SpeedN = _speedNSum / _updateCount;
            SpeedN_SD = StandardDeviation(_speedNSum, _speedNSqSum, _updateCount);
            Cadence = _cadenceSum / _updateCount;
            Cadence_SD = StandardDeviation(_cadenceSum, _cadenceSqSum, _updateCount);
            FAPS = _fapsSum / _updateCount;
            FAPS_SD = StandardDeviation(_fapsSum, _fapsSqSum, _updateCount);
        }

        /// <summary>
        /// Population SD from sums, sqrt(sqSum/n - mean²): values 1 and 3 give sum 4, sqSum 10,
        /// mean 2, 5 - 4 = 1, result 1. Math.Max clamps small negative rounding results to 0, and n
        /// must be above 0, which EndUpdate ensures.
        /// </summary>
        static double StandardDeviation(double sum, double sqSum, int n)
        {
            double mean = sum / n;
            return Math.Sqrt(Math.Max(0, sqSum / n - mean * mean));
        }
        #endregion
        /// <summary>
        /// Both navigation collections start as empty HashSets, so code that builds an entity
        /// through any constructor can add to them without a null check.
        /// </summary>
        protected GaitReference() {
            SpatioTempParamRefs = new HashSet<SpatioTempParamRef>();
            GaitRefTests = new HashSet<GaitRefTest>();
        }
        public static GaitReference CreateGaitReferenceUnsafe()
        {
            return new GaitReference();
        }
        /// <summary>
        /// Public constructor
        /// </summary>
        public GaitReference(string name, DateTime datebuild) : this()
        {
            // The constructor chains to this(), so the collections exist before Name and DateBuild
            // are set.
            Name = name;
            DateBuild = datebuild;
        }
        #region Database Constructor Pattern
        public static GaitReference Create(string name, DateTime datebuild)
        {
            return new GaitReference(name, datebuild);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter is protected, so the id cannot be assigned from outside this class or a
        /// subclass.
        /// </summary>
        [Required, Key]
        public int GaitReferenceId
        {
            get;
            protected set;
        }

        [Required]
        public string Name
        {
            get;
            set;
        }

        [Required]
        public System.DateTime DateBuild
        {
            get;
            set;
        }

        public System.DateTimeOffset? DateModified
        {
            get;
            set;
        }

        public string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// PatientCount is not written by the update methods in this class, unlike TestCount.
        /// </summary>
        public int? PatientCount
        {
            get;
            set;
        }

        public int? TestCount
        {
            get;
            set;
        }

        public double? Speed
        {
            get;
            set;
        }

        public double? Speed_SD
        {
            get;
            set;
        }

        public double? SpeedN
        {
            get;
            set;
        }

        public double? SpeedN_SD
        {
            get;
            set;
        }

        public double? Cadence
        {
            get;
            set;
        }

        public double? Cadence_SD
        {
            get;
            set;
        }
        public double? FAPS
        {
            get;
            set;
        }

        public double? FAPS_SD
        {
            get;
            set;
        }
        #endregion

        

        #region Navigation Properties
        public virtual ICollection<SpatioTempParamRef> SpatioTempParamRefs
        {
            get;
            protected set;
        }

        public virtual ICollection<GaitRefTest> GaitRefTests
        {
            get;
            protected set;
        }
        #endregion

        #region Foreign Keys and Relationships
        #endregion
    }
}
