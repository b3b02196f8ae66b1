/*
 * Builds one averaged support from many FootSupport records. Each slot of the inherited parameter
 * array gets the mean across the supports. Its standard deviation, minimum, maximum and count of
 * non-null values are kept in parallel arrays indexed the same way. The constructors set Side,
 * when given, before running ComputeAverageSupport, which never sets Side itself. The nested-list
 * overload flattens the walks and runs the flat overload. It then replaces the means of the swing
 * and single-support durations and percentages with values computed per walk. Until a compute
 * method has run, the SD, minimum, maximum and count arrays are null, so the SD properties throw.
 */
using Ralralin.DocClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using static Ralralin.DocClasses.Event;
using static Ralralin.DocClasses.Mathematics;

namespace Ralralin.DocClasses.Gait
{
    public partial class AverageSupport : FootSupport
    {
        /// <summary>
        /// Per-parameter sample standard deviations, indexed by SupportParameters like the
        /// inherited parameters array. For the four swing and single-support slots, only
        /// first-contact supports are used.
        /// </summary>
        private double?[] parametersSD;
        /// <summary>
        /// Smallest value of each parameter across the averaged supports, taken from the same
        /// transposed columns as the means.
        /// </summary>
        private double?[] parametersMini;
        /// <summary>
        /// Largest value of each parameter, from the same columns.
        /// </summary>
        private double?[] parametersMaxi;
        /// <summary>
        /// Number of supports that had a value for each parameter; null slots are not counted.
        /// </summary>
        private int[] counts;

        /// <summary>
        /// Empty average for one side; its statistics arrays stay null until ComputeAverageSupport
        /// is called.
        /// </summary>
        public AverageSupport(Side side) : base()
        {
            Side = side;
        }

        public AverageSupport(List<FootSupport> supports) : base()
        {
            ComputeAverageSupport(supports);
        }

        /// <summary>
        /// Average over several walks. Side keeps its default value, as neither overload of
        /// ComputeAverageSupport sets it.
        /// </summary>
        public AverageSupport(List<List<FootSupport>> supportsList) : base()
        {
            ComputeAverageSupport(supportsList);
        }

        public AverageSupport(List<FootSupport> supports, Side side) : base()
        {
            Side = side;
            ComputeAverageSupport(supports);
        }

        public AverageSupport(List<List<FootSupport>> supportsList, Side side) : base()
        {
            Side = side;
            ComputeAverageSupport(supportsList);
        }

        /// <summary>
        /// The four arrays are handed out as they are, so a caller writing into them changes this
        /// average's statistics.
        /// </summary>
        public double?[] ParametersSD { get => parametersSD; }
        public double?[] ParametersMini { get => parametersMini; }
        public double?[] ParametersMaxi { get => parametersMaxi; }
        public int[] Counts { get => counts; }

        /// <summary>
        /// Each SD property reads or writes one slot of ParametersSD by its SupportParameters
        /// index, so it fails while the array is still null.
        /// </summary>
        public double? StanceSD
        {
            get => ParametersSD[(int)SupportParameters.Stance];
            set => ParametersSD[(int)SupportParameters.Stance] = value;
        }
        public double? SwingSD
        {
            get => ParametersSD[(int)SupportParameters.Swing];
            set => ParametersSD[(int)SupportParameters.Swing] = value;
        }
        public double? SingleSupportSD
        {
            get => ParametersSD[(int)SupportParameters.SingleSupport];
            set => ParametersSD[(int)SupportParameters.SingleSupport] = value;
        }
        public double? DoubleSupportSD
        {
            get => ParametersSD[(int)SupportParameters.DoubleSupport];
            set => ParametersSD[(int)SupportParameters.DoubleSupport] = value;
        }
        public double? StancePcSD
        {
            get => ParametersSD[(int)SupportParameters.StancePc];
            set => ParametersSD[(int)SupportParameters.StancePc] = value;
        }
        public double? SwingPcSD
        {
            get => ParametersSD[(int)SupportParameters.SwingPc];
            set => ParametersSD[(int)SupportParameters.SwingPc] = value;
        }
        public double? SingleSupportPcSD
        {
            get => ParametersSD[(int)SupportParameters.SingleSupportPc];
            set => ParametersSD[(int)SupportParameters.SingleSupportPc] = value;
        }
        public double? TerminalStanceSD
        {
            get => ParametersSD[(int)SupportParameters.TerminalStance];
            set => ParametersSD[(int)SupportParameters.TerminalStance] = value;
        }
        public double? TerminalStancePcSD
        {
            get => ParametersSD[(int)SupportParameters.TerminalStancePc];
            set => ParametersSD[(int)SupportParameters.TerminalStancePc] = value;
        }
        public double? DoubleSupportPcSD
        {
            get => ParametersSD[(int)SupportParameters.DoubleSupportPc];
            set => ParametersSD[(int)SupportParameters.DoubleSupportPc] = value;
        }
        public double? StepLengthSD
        {
            get => ParametersSD[(int)SupportParameters.StepLength];
            set => ParametersSD[(int)SupportParameters.StepLength] = value;
        }
        public double? StepLengthNSD
        {
            get => ParametersSD[(int)SupportParameters.StepLengthN];
            set => ParametersSD[(int)SupportParameters.StepLengthN] = value;
        }
        public double? StrideLengthSD
        {
            get => ParametersSD[(int)SupportParameters.StrideLength];
            set => ParametersSD[(int)SupportParameters.StrideLength] = value;
        }
        public double? StrideLengthNSD
        {
            get => ParametersSD[(int)SupportParameters.StrideLengthN];
            set => ParametersSD[(int)SupportParameters.StrideLengthN] = value;
        }
        public double? StepSD
        {
            get => ParametersSD[(int)SupportParameters.Step];
            set => ParametersSD[(int)SupportParameters.Step] = value;
        }
        public double? StepFreqSD
        {
            get => ParametersSD[(int)SupportParameters.StepFreq];
            set => ParametersSD[(int)SupportParameters.StepFreq] = value;
        }
        public double? StepSpeedSD
        {
            get => ParametersSD[(int)SupportParameters.StepSpeed];
            set => ParametersSD[(int)SupportParameters.StepSpeed] = value;
        }
        public double? StepSpeedNSD
        {
            get => ParametersSD[(int)SupportParameters.StepSpeedN];
            set => ParametersSD[(int)SupportParameters.StepSpeedN] = value;
        }
        public double? StrideSD
        {
            get => ParametersSD[(int)SupportParameters.Stride];
            set => ParametersSD[(int)SupportParameters.Stride] = value;
        }
        public double? StrideFreqSD
        {
            get => ParametersSD[(int)SupportParameters.StrideFreq];
            set => ParametersSD[(int)SupportParameters.StrideFreq] = value;
        }
        public double? StrideSpeedSD
        {
            get => ParametersSD[(int)SupportParameters.StrideSpeed];
            set => ParametersSD[(int)SupportParameters.StrideSpeed] = value;
        }
        public double? StrideSpeedNSD
        {
            get => ParametersSD[(int)SupportParameters.StrideSpeedN];
            set => ParametersSD[(int)SupportParameters.StrideSpeedN] = value;
        }
        public double? OpenFootAngleSD
        {
            get => ParametersSD[(int)SupportParameters.OpenFootAngle];
            set => ParametersSD[(int)SupportParameters.OpenFootAngle] = value;
        }

        /// <summary>
        /// Averages the given supports slot by slot. The list must hold at least one support, since
        /// the name is read from its first element.
        /// </summary>
        public void ComputeAverageSupport(List<FootSupport> supports)
        {
            Name = supports.FirstOrDefault().Name;
            // Supports whose contact opens on a first contact; they are used below only for the SD
            // of the swing and single-support slots.
            List<FootSupport> supports1stChange = supports.Where(s => s.FootContact.heelStrikeType == Event.GaitType.FirstContact).ToList();

            // Turns the per-support arrays into one column per parameter, so each statistic below
            // is taken over one parameter across all supports.
            var ps = supports.Select(s => s.Parameters).Transpose();
            // Replaces the inherited array outright with the one built here, instead of the one
            // the lazy Parameters getter would allocate.
            parameters = ps.Select(x => x.GetMeanAndStdDeviation().Item1).ToArray();
            parametersSD = ps.Select(x => x.GetMeanAndStdDeviation().Item2).ToArray();
            parametersMini = ps.Select(x => x.GetMiniMaxi().Item1).ToArray();
            parametersMaxi = ps.Select(x => x.GetMiniMaxi().Item2).ToArray();
            // `y is double` is true only for a non-null double?, so a column of [0.5, null, 0.7]
            // counts 2.
            counts = ps.Select(x => x.Where(y => y is double).Count()).ToArray();

            // Only the SD of these four slots is narrowed to first-contact supports; their mean,
            // minimum, maximum and count still come from every support.
            parametersSD[(int)SupportParameters.Swing] = supports1stChange.Select(x => x.Parameters[(int)SupportParameters.Swing]).ToList().GetMeanAndStdDeviation().Item2;
            parametersSD[(int)SupportParameters.SingleSupport] = supports1stChange.Select(x => x.Parameters[(int)SupportParameters.SingleSupport]).ToList().GetMeanAndStdDeviation().Item2;
            parametersSD[(int)SupportParameters.SwingPc] = supports1stChange.Select(x => x.Parameters[(int)SupportParameters.SwingPc]).ToList().GetMeanAndStdDeviation().Item2;
            parametersSD[(int)SupportParameters.SingleSupportPc] = supports1stChange.Select(x => x.Parameters[(int)SupportParameters.SingleSupportPc]).ToList().GetMeanAndStdDeviation().Item2;
        }

        /// <summary>
        /// Averages several walks, each a list of supports that may hold null entries.
        /// </summary>
        public void ComputeAverageSupport(List<List<FootSupport>> supportsList)
        {
            // Walks whose length is the FirstContact value plus one. When any exist, their
            // per-walk sums replace the means below.
            var supports1Cycle = supportsList.Where(s => s.Count == (int)Event.GaitType.FirstContact + 1).ToList();
            // Nulls are dropped before the flat pass, which reads each support's contact and
            // parameters.
            var flatList = supportsList.SelectMany(x => x).Where(x => x != null).ToList();
            ComputeAverageSupport(flatList);
            // Overrides the name the flat pass took from the first non-null support. The first
            // walk must be non-empty and its first entry non-null.
            Name = supportsList[0][0].Name;

            double? means;
            if (supports1Cycle.Count > 0)
            {
                // Each one-cycle walk's values are summed, with a null support or value counting
                // as 0, and the mean of those sums becomes the slot's mean. Walks [0.3, 0.1] and
                // [0.2, null] give sums 0.4 and 0.2, so 0.3. The SD from the flat pass is left as
                // it was.
                means = supports1Cycle.Select(s => s.Select(ss => ss == null ? 0 : (ss.Parameters[(int)SupportParameters.Swing] ?? 0)).Sum()).Select(c => (double?)c).ToArray().GetMeanAndStdDeviation().Item1;
                parameters[(int)SupportParameters.Swing] = means;

                means = supports1Cycle.Select(s => s.Select(ss => ss == null ? 0 : (ss.Parameters[(int)SupportParameters.SingleSupport] ?? 0)).Sum()).Select(c => (double?)c).ToArray().GetMeanAndStdDeviation().Item1;
                parameters[(int)SupportParameters.SingleSupport] = means;

                means = supports1Cycle.Select(s => s.Select(ss => ss == null ? 0 : (ss.Parameters[(int)SupportParameters.SwingPc] ?? 0)).Sum()).Select(c => (double?)c).ToArray().GetMeanAndStdDeviation().Item1;
                parameters[(int)SupportParameters.SwingPc] = means;

                means = supports1Cycle.Select(s => s.Select(ss => ss == null ? 0 : (ss.Parameters[(int)SupportParameters.SingleSupportPc] ?? 0)).Sum()).Select(c => (double?)c).ToArray().GetMeanAndStdDeviation().Item1;
                parameters[(int)SupportParameters.SingleSupportPc] = means;
            }
            else
            {
                // Otherwise each walk's non-null values are averaged first and the walk means
                // averaged again, so every walk weighs the same. Walks [0.4, 0.2] and [0.6] give
                // 0.3 and 0.6, hence 0.45, where pooling all three values would give 0.4.
                means = supportsList.Select(s => s.Where(ss => ss != null && ss.Parameters[(int)SupportParameters.Swing] != null).Select(ss => ss.Parameters[(int)SupportParameters.Swing]).ToList().GetMeanAndStdDeviation().Item1).ToArray().GetMeanAndStdDeviation().Item1;
                parameters[(int)SupportParameters.Swing] = means;

                means = supportsList.Select(s => s.Where(ss => ss != null && ss.Parameters[(int)SupportParameters.SingleSupport] != null).Select(ss => ss.Parameters[(int)SupportParameters.SingleSupport]).ToList().GetMeanAndStdDeviation().Item1).ToArray().GetMeanAndStdDeviation().Item1;
                parameters[(int)SupportParameters.SingleSupport] = means;

                means = supportsList.Select(s => s.Where(ss => ss != null && ss.Parameters[(int)SupportParameters.SwingPc] != null).Select(ss => ss.Parameters[(int)SupportParameters.SwingPc]).ToList().GetMeanAndStdDeviation().Item1).ToArray().GetMeanAndStdDeviation().Item1;
                parameters[(int)SupportParameters.SwingPc] = means;

                means = supportsList.Select(s => s.Where(ss => ss != null && ss.Parameters[(int)SupportParameters.SingleSupportPc] != null).Select(ss => ss.Parameters[(int)SupportParameters.SingleSupportPc]).ToList().GetMeanAndStdDeviation().Item1).ToArray().GetMeanAndStdDeviation().Item1;
                parameters[(int)SupportParameters.SingleSupportPc] = means;
            }
        }
    }
}
