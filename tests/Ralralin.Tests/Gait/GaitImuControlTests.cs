using System.Linq;
using Ralralin.B3D;
using Test = Ralralin.DB.Test;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class GaitImuControlTests
    {
        [Fact]
        public void FootSensorsOfTheDocumentGiveTheContactsAndStepTimes()
        {
            var doc = new CDocument("walk");
            var left = ImuContactsTests.WalkingFoot();
            left.Model3D.Model3DPart = Model3DParts.LeftFoot;
            var right = ImuContactsTests.WalkingFoot(0.5);
            right.Model3D.Model3DPart = Model3DParts.RightFoot;
            doc.WirelessSensors.Add(left);
            doc.WirelessSensors.Add(right);
            GaitSpatioTemporalEventArgs gait = null;
            using (var control = new GaitSpatioTemporalIMUUserControl(new Test(1) { Document = doc }))
            {
                control.GaitSpatioTemporalAnalysisEnded += (s, e) => gait = e;
                control.DoGaitAnalysis();
            }

            Assert.Equal(new[] { Side.Left, Side.Right, Side.Left, Side.Right, Side.Left, Side.Right }, gait.FootSupports.Select(s => s.Side).ToArray());
            Assert.InRange(gait.FootSupports[0].Step.Value, 0.47, 0.53);
            Assert.InRange(gait.LeftGlobalGaitParam.Cadence, 115, 125);
        }

        [Fact]
        public void DataTreePresetIsStoredOnceThenReturned()
        {
            DataNode root = new CDocument().dataRoot;

            Assert.Equal(1, root.GetChildPreset("TravelSensorAxis", 1));
            Assert.Equal(1, root.GetChildPreset("travelSensorAxis", 0));
            DataNode node = root.NewChild("Measurements/Process_IMU");
            Assert.Same(node, root.GetChild("measurements/Process_IMU"));
        }
    }
}
