using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralralin.DB
{
    /// <summary>
    /// One gait reference row: means and standard deviations of speed, normalised speed, cadence
    /// and FAPS pooled over the patients and tests listed in PatientCount and TestCount.
    /// </summary>
    public class GaitReference
    {

        #region Backing Fields
        /// <summary>
        /// The count and the sum and squared-sum pairs below are internal totals for the update
        /// sequence. They have no matching properties, so they are not mapped as columns.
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
        }
        /// <summary>
        /// Add a record with updated data to the GaitRefTest property of the object
        /// </summary>
        public void AddRecord(GlobalGaitParam ggp)
        {
        }

        /// <summary>
        /// Partial updates require a call to this class method after the update
        /// </summary>
        public void EndUpdate()
        {
        }
        #endregion
        /// <summary>
        /// Parameterless and protected, so Entity Framework Core can materialise rows while
        /// application code has to supply a name and build date.
        /// </summary>
        protected GaitReference() {
        }
        public static GaitReference CreateGaitReferenceUnsafe()
        {
            return null;
        }
        /// <summary>
        /// Public constructor
        /// </summary>
        public GaitReference(string name, DateTime datebuild) 
        {
        }
        #region Database Constructor Pattern
        public static GaitReference Create(string name, DateTime datebuild)
        {
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter is protected so callers cannot change the row's identity. The key value is
        /// left to the database and Entity Framework Core.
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

        /// <summary>
        /// DateTimeOffset keeps the offset, unlike DateBuild, so modification times from different
        /// time zones compare correctly.
        /// </summary>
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

        /// <summary>
        /// Every statistic is nullable. Null means "no value" rather than 0, so a reference with no
        /// tests added is not read as zero speed or cadence.
        /// </summary>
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
        /// <summary>
        /// Virtual so lazy-loading proxies can override it when they are enabled. The setter is
        /// protected so the collection instance is not swapped from outside.
        /// </summary>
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
