using System.Collections.Generic;
using System.Linq;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// A gait analysis as the database stores it: the supports, the averages (one row a side) and the global
    /// parameters (one a side).
    /// </summary>
    public class GaitSpatioTemporal
    {
        public ICollection<DB.FootSupport> FootSupports { get; set; }
        public ICollection<DB.GlobalGaitParam> GlobalGaitParams { get; set; }
        public ICollection<DB.SpatioTempParam> SpatioTempParams { get; set; }
    }

    /// <summary>
    /// A gait analysis read from the database, given both as stored and as computed results.
    /// </summary>
    public class GaitSpatioTemporalAnalysisLoadedArgs : GaitSpatioTemporalEventArgs
    {
        public GaitSpatioTemporalAnalysisLoadedArgs(ICollection<DB.FootSupport> footSupports, ICollection<DB.SpatioTempParam> spatioTempParams,
            ICollection<DB.GlobalGaitParam> globalGaitParams = null)
            : this(new GaitSpatioTemporal { FootSupports = footSupports, SpatioTempParams = spatioTempParams, GlobalGaitParams = globalGaitParams })
        {
        }

        private GaitSpatioTemporalAnalysisLoadedArgs(GaitSpatioTemporal stored) : base(stored)
        {
            GaitSpatioTemporal = stored;
        }

        public GaitSpatioTemporal GaitSpatioTemporal { get; }
    }

    public partial class GaitSpatioTemporalEventArgs
    {
        /// <summary>
        /// The results of a stored analysis: its supports, and the averages and global parameters of each side.
        /// </summary>
        public GaitSpatioTemporalEventArgs(GaitSpatioTemporal stored)
        {
            FootSupports = stored.FootSupports?.Select(s => s.GetFootSupport()).ToList();
            foreach (DB.SpatioTempParam row in stored.SpatioTempParams ?? new List<DB.SpatioTempParam>())
            {
                AverageSupport average = row.GetAverageSupport();
                if (average.Side == Side.Left)
                    LeftAverageSupport = average;
                else
                    RightAverageSupport = average;
            }
            foreach (DB.GlobalGaitParam row in stored.GlobalGaitParams ?? new List<DB.GlobalGaitParam>())
            {
                GlobalGaitParam global = row.GetGlobalGaitParameters();
                if (global.Side == Side.Left)
                    LeftGlobalGaitParam = global;
                else
                    RightGlobalGaitParam = global;
            }
        }
    }
}
