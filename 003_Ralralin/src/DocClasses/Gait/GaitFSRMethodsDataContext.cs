using System;
using System.Collections.Generic;
using System.Linq;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.UserControls;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// FSR gait analysis of a document's data tree: each recording is a node under Measurements whose node
    /// "Delsys DTS FSR Series S3" holds the FSR signals; the settings of the sides are those GaitSupportParamFSR keeps
    /// in the tree.
    /// </summary>
    public class GaitFSRMethodsDataContext
    {
        public const string FsrSeries = "Delsys DTS FSR Series S3";

        /// <summary>The recordings come from the older Delsys export.</summary>
        public bool OldDelsysFormat { get; }

        public GaitFSRMethodsDataContext(bool oldDelsysFormat)
        {
            OldDelsysFormat = oldDelsysFormat;
        }

        /// <summary>
        /// Keeps in the recording, under Pseudos, each FSR signal relative to its largest value (0..1), and the
        /// sampling rate (Rate).
        /// </summary>
        public static void PreparePseudos(DataNode recording)
        {
            if (!(recording.GetChild(FsrSeries) is DataNode series))
                return;
            DataNode pseudos = recording.NewChild("Pseudos");
            foreach (CVariable signal in series)
            {
                var values = new List<double>();
                for (int i = 0; signal.Calvar(i, out double v); i++)
                    values.Add(v);
                double max = values.Count > 0 ? Math.Max(1e-12, values.Max()) : 1;
                pseudos.SetChild(signal.Name, values.ConvertAll(v => v / max).ToArray());
                pseudos.SetChild("Rate", signal.GetRate());
            }
        }

        /// <summary>
        /// Keeps in the recording, as PulseTrain1 (left) and PulseTrain2 (right), whether the foot is on the ground
        /// at each sample: from the sample where the side's initial contact signal rises to its level until the end
        /// contact signal (the same one with OneCellOnly) falls under its level; levels are relative (0..1).
        /// </summary>
        public void getRelPulseTrain(DataNode recording)
        {
            for (int sideIdx = 1; sideIdx <= 2; sideIdx++)
            {
                var param = GaitSupportParamFSR.GetXmlProcessingValues(recording.Document.dataRoot, sideIdx);
                if (param == null || !param.Enabled)
                    continue;
                var initial = recording.GetChild("Pseudos/" + param.InitialContactSignalName) as double[];
                var end = param.OneCellOnly ? initial : recording.GetChild("Pseudos/" + param.EndContactSignalName) as double[];
                if (initial == null || end == null)
                    continue;
                var train = new bool[Math.Min(initial.Length, end.Length)];
                bool on = false;
                for (int i = 0; i < train.Length; i++)
                {
                    if (!on && initial[i] >= param.InitialContactSignalLevel)
                        on = true;
                    else if (on && end[i] < param.EndContactSignalLevel)
                        on = false;
                    train[i] = on;
                }
                recording.SetChild("PulseTrain" + sideIdx, train);
            }
        }

        /// <summary>
        /// The gait of the first recording holding pulse trains: a contact for each run of samples on the ground
        /// (runs cut by the recording's start or end are left out); without statistics, no averages or global
        /// parameters.
        /// </summary>
        public GaitSpatioTemporalEventArgs DoGaitAnalysis(DataNode dataRoot, bool runStatistics)
        {
            var sides = new[] { new List<FootContactWindow>(), new List<FootContactWindow>() };
            var measurements = dataRoot.GetChild("Measurements") as DataNode;
            DataNode recording = measurements?.ChildNodes.Find(r => r.GetChild("PulseTrain1") != null || r.GetChild("PulseTrain2") != null);
            if (recording != null)
            {
                double rate = recording.GetChild("Pseudos/Rate") is double r && r > 0 ? r : 1;
                for (int sideIdx = 1; sideIdx <= 2; sideIdx++)
                {
                    if (!(recording.GetChild("PulseTrain" + sideIdx) is bool[] train))
                        continue;
                    for (int i = 0; i < train.Length;)
                    {
                        if (!train[i])
                        {
                            i++;
                            continue;
                        }
                        int start = i;
                        while (i < train.Length && train[i])
                            i++;
                        if (start > 0 && i < train.Length)
                            sides[sideIdx - 1].Add(new FootContactWindow(start, i - 1, start / rate, (i - 1) / rate, sides[sideIdx - 1].Count));
                    }
                }
            }
            var result = GaitSpatioTemporalEventArgs.Create(sides[0], sides[1], 0);
            result.GaitAnalysisTechnic = GaitAnalysisTechnics.FSR;
            if (!runStatistics)
            {
                result.LeftAverageSupport = result.RightAverageSupport = null;
                result.LeftGlobalGaitParam = result.RightGlobalGaitParam = null;
            }
            return result;
        }
    }
}
