using System.Linq;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class GaitFsrAnalysisTests
    {
        /// <summary>A heel FSR at 100 Hz over 3.5 s, loaded (1000) for 0.6 s every second from first s on.</summary>
        class HeelSignal : CVariable
        {
            readonly double first;
            public HeelSignal(string name, double first) { VarName = name; this.first = first; }
            public override double GetRate() => 100;
            public override bool Calvar(int index, out double value)
            {
                double t = index / 100.0, inCycle = (t - first) % 1.0;
                value = t >= first && inCycle < 0.6 ? 1000 : 20;
                return index < 350;
            }
        }

        [Fact]
        public void HeelSignalsOfARecordingGiveTheContactsAndStepTimes()
        {
            var doc = new CDocument("walk");
            DataNode recording = doc.dataRoot.NewChild("Measurements/walk1");
            DataNode series = recording.NewChild(GaitFSRMethodsDataContext.FsrSeries);
            series.Add(new HeelSignal("L Heel", 0.2));
            series.Add(new HeelSignal("R Heel", 0.7));
            int sideIdx = 1;
            foreach (var name in new[] { "L Heel", "R Heel" })
                new GaitSupportParamFSR { Enabled = true, OneCellOnly = true, InitialContactSignalName = name, InitialContactSignalLevel = 0.5, EndContactSignalLevel = 0.5 }
                    .PutXmlProcessingValues(doc.dataRoot, sideIdx++);
            var context = new GaitFSRMethodsDataContext(false);

            GaitFSRMethodsDataContext.PreparePseudos(recording);
            context.getRelPulseTrain(recording);
            GaitSpatioTemporalEventArgs gait = context.DoGaitAnalysis(doc.dataRoot, true);

            Assert.Equal(new[] { Side.Left, Side.Right, Side.Left, Side.Right, Side.Left, Side.Right }, gait.FootSupports.Select(s => s.Side).ToArray());
            Assert.InRange(gait.FootSupports[0].Stance.Value, 0.57, 0.62);
            Assert.InRange(gait.FootSupports[0].Step.Value, 0.47, 0.53);
        }
    }
}
