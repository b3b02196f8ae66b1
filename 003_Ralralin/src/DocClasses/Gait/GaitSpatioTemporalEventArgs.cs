using Ralralin.DocClasses.Gait;
using System;
using System.Collections.Generic;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// Event contains step duration, length, width, speed and cadence
    /// </summary>
    public class GaitSpatioTemporalEventArgs : EventArgs
    {

        /// <summary>
        /// Gets or sets the foot supports.
        /// </summary>
        /// <value>
        /// The foot supports.
        /// </value>
        public List<FootSupport>? FootSupports { get; set; }

        /// <summary>
        /// Gets or sets the left average support.
        /// </summary>
        /// <value>
        /// The left average support.
        /// </value>
        public AverageSupport? LeftAverageSupport { get; set; }

        /// <summary>
        /// Gets or sets the right average support.
        /// </summary>
        /// <value>
        /// The right average support.
        /// </value>
        public AverageSupport? RightAverageSupport { get; set; }

        /// <summary>
        /// Gets or sets the left global gait parameter.
        /// </summary>
        /// <value>
        /// The left global gait parameter.
        /// </value>
        public GlobalGaitParam? LeftGlobalGaitParam { get; set; }

        /// <summary>
        /// Gets or sets the right global gait parameter.
        /// </summary>
        /// <value>
        /// The right global gait parameter.
        /// </value>
        public GlobalGaitParam? RightGlobalGaitParam { get; set; }

        /// <summary>
        /// Gets or sets the gait analysis technic.
        /// </summary>
        /// <value>
        /// The gait analysis technic.
        /// </value>
        public GaitAnalysisTechnics GaitAnalysisTechnic { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GaitSpatioTemporalEventArgs"/> class.
        /// </summary>
        /// <param name="footSupports">The foot supports.</param>
        /// <param name="leftAverageSupport">The left average support.</param>
        /// <param name="rightAverageSupport">The right average support.</param>
        /// <param name="leftGlobalGaitParam">The left global gait parameter.</param>
        /// <param name="rightGlobalGaitParam">The right global gait parameter.</param>
        public GaitSpatioTemporalEventArgs(List<FootSupport> footSupports, AverageSupport leftAverageSupport,
            AverageSupport rightAverageSupport, GlobalGaitParam leftGlobalGaitParam,
            GlobalGaitParam rightGlobalGaitParam,
            GaitAnalysisTechnics gaitAnalysisTechnic = GaitAnalysisTechnics.IMU)

        {
            // The lists and parameter objects are stored as the same references the caller passed,
            // so later changes by the caller show through to listeners.
            this.FootSupports = footSupports;
            this.LeftGlobalGaitParam = leftGlobalGaitParam;
            this.RightGlobalGaitParam = rightGlobalGaitParam;
            this.LeftAverageSupport = leftAverageSupport;
            this.RightAverageSupport = rightAverageSupport;
            // Callers that omit the technic get IMU, so sensor-based analysis is assumed unless
            // the caller states otherwise.
            this.GaitAnalysisTechnic = gaitAnalysisTechnic;
        }
    }
}
