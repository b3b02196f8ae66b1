using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;

using System.Data.Common;
using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore;

using System.Windows;



namespace Ralralin.DB
{
    /// <summary>
    /// Stored walking results of one test for one side. Two rows, left and right, are expected per
    /// test.
    /// </summary>
    public partial class GlobalGaitParam
    {
        #region Standard CRUD actions

        #endregion

        #region Backing Fields
        /// <summary>
        /// These backing fields mirror the properties one to one. Id is the only member with a
        /// protected setter.
        /// </summary>
        int _Id;
        Side _Side;
        int _StepsCount;
        System.Double? _Traveling;
        System.Double? _TravelDuration;
        System.Double? _Speed;
        System.Double? _Speed_SD;
        System.Double? _SpeedN;
        System.Double? _SpeedN_SD;
        System.Double? _Cadence;
        System.Double? _Cadence_SD;
        System.Double? _FAPS;
        System.Double? _FAPS_SD;
        #endregion

        #region Constructor & factory methods
        /// <summary>
        /// Protected parameterless constructor used when Entity Framework Core materialises rows.
        /// </summary>
        protected GlobalGaitParam() {
        }
        public static GlobalGaitParam CreateGlobalGaitParamUnsafe()
        {
            return new GlobalGaitParam();
        }
        public GlobalGaitParam(Side side, int stepscount, Test _test0) 
        {
            Side = side;
            StepsCount = stepscount;
            _test0?.GlobalGaitParams?.Add(this);
        }
        #region Database Constructor Pattern
        public static GlobalGaitParam Create(Side side, int stepscount, Test _test0)
        {
            return new GlobalGaitParam(side, stepscount, _test0);
        }
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// The key is set by the database and Entity Framework Core. The protected setter stops
        /// callers from reassigning it.
        /// </summary>
        [Required, Key]
        public int Id
        {
            get;
            protected set;
        }

        /// <summary>The test these rows belong to (the key of Test.GlobalGaitParams).</summary>
        public int? TestId { get; set; }

        /// <summary>
        /// Side and StepsCount are required and non-nullable, so every row states which side it
        /// describes and how many steps it counted.
        /// </summary>
        [Required]
        public Side Side
        {
            get;
            set;
        }

        [Required]
        public int StepsCount
        {
            get;
            set;
        }

        /// <summary>
        /// Total travelling distance [m]
        /// </summary>
        public System.Double? Traveling
        {
            get;
            set;
        }

        /// <summary>
        /// Total duration [sec]
        /// </summary>
        public System.Double? TravelDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Mean value on the gait [m/s]
        /// </summary>
        public System.Double? Speed
        {
            get;
            set;
        }
        /// <summary>
        /// Standard deviation value on the gait [m/s]
        /// </summary>
        public System.Double? Speed_SD
        {
            get;
            set;
        }
        /// <summary>
        /// SpeedN and SpeedN_SD carry no unit, unlike Speed. They are stored next to Speed and are
        /// not derived from it here.
        /// </summary>
        public System.Double? SpeedN
        {
            get;
            set;
        }
        public System.Double? SpeedN_SD
        {
            get;
            set;
        }
        /// <summary>
        /// Mean value on the gait [1/s]
        /// </summary>
        public System.Double? Cadence
        {
            get;
            set;
        }
        /// <summary>
        /// Standard deviation value on the gait [1/s]
        /// </summary>
        public System.Double? Cadence_SD
        {
            get;
            set;
        }
        /// <summary>
        /// Mean value on the gait [-]
        /// </summary>
        public System.Double? FAPS
        {
            get;
            set;
        }
        /// <summary>
        /// Standard deviation value on the gait [-]
        /// </summary>
        public System.Double? FAPS_SD
        {
            get;
            set;
        }
        #endregion

    }
}
