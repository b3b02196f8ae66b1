using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Ralralin.DocClasses.Gait;
using System.Data.SqlClient;
using static draletix.DraleTix;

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
    public class GlobalGaitParam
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
        /// Records results for both sides
        /// </summary>
        public static void RecordGlobalGaitParameters(Test test, Ralralin.DocClasses.Gait.GlobalGaitParam lggp, Ralralin.DocClasses.Gait.GlobalGaitParam rggp)
        {
        }
        /// <summary>
        /// The parameter is the document-side GlobalGaitParam of the same name. The full namespace
        /// is written out because both classes share the simple name.
        /// </summary>
        void Copy(Ralralin.DocClasses.Gait.GlobalGaitParam a)
        {
        }
        /// <summary>
        /// Returns the test results, single one per side - all null if not present
        /// </summary>
        public Ralralin.DocClasses.Gait.GlobalGaitParam GetGlobalGaitParameters()
        {
            return null;
        }

        /// <summary>
        /// Protected parameterless constructor used when Entity Framework Core materialises rows.
        /// </summary>
        protected GlobalGaitParam() {
        }
        public static GlobalGaitParam CreateGlobalGaitParamUnsafe()
        {
            return null;
        }
        public GlobalGaitParam(Side side, int stepscount, Test _test0) 
        {
        }
        #region Database Constructor Pattern
        public static GlobalGaitParam Create(Side side, int stepscount, Test _test0)
        {
            return null;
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
