using System.Collections.Generic;
using System.Linq;
using Ralralin.UserControls;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// IMU gait analysis of a document's data tree: under Measurements/Process_IMU, the node of each foot (CKL2
    /// left, CKR2 right) holds its sensor (Sensor) and gets the contacts found (WorldfootSensor/FootContacts); the
    /// settings of the sides are those GaitSupportParamIMU keeps there, the detector settings are the tree's presets.
    /// </summary>
    public class GaitMethodsDataContext
    {
        public const string ProcessPath = "Measurements/Process_IMU/";

        public string Name { get; }

        public GaitMethodsDataContext(string name)
        {
            Name = name;
        }

        /// <summary>The node of a side (1 left, 2 right) in the data tree.</summary>
        public static string SideNodePath(int sideIdx) => ProcessPath + (sideIdx == 1 ? "CKL2" : "CKR2");

        /// <summary>
        /// The contacts of each enabled foot found on the gyroscope axis across the travel axis (travel along X,
        /// the foot pitches about Y), starting at the impact with useMaxAccAsDetector, and the gait they give. A side's
        /// stance threshold (ms) drops its shorter contacts; its walk ends at a cycle longer than its time between cycles (ms).
        /// </summary>
        public GaitSpatioTemporalEventArgs DoGaitAnalysis(DataNode dataRoot)
        {
            int axis = dataRoot.GetChildPreset("TravelSensorAxis", GaitSpatioTemporalAnalysis.IMU_MARKER_IDX_X) == GaitSpatioTemporalAnalysis.IMU_MARKER_IDX_X
                ? GaitSpatioTemporalAnalysis.IMU_MARKER_IDX_Y : GaitSpatioTemporalAnalysis.IMU_MARKER_IDX_X;
            var contactType = dataRoot.GetChildPreset("useMaxAccAsDetector", true) ? GaitContactType.MaxAccTBBC : GaitContactType.GyrZeroVelocityContactTBBC;
            var sides = new List<FootContactWindow>[2];
            for (int sideIdx = 1; sideIdx <= 2; sideIdx++)
            {
                var contacts = new List<FootContactWindow>();
                var param = GaitSupportParamIMU.GetXmlProcessingValues(dataRoot, sideIdx);
                var node = dataRoot.NewChild(SideNodePath(sideIdx));
                if (node.GetChild("Sensor") is WlSensor sensor && (param == null || param.Enabled) && sensor.GyroscopeData.NRecs > 1)
                {
                    var gyro = sensor.GyroscopeData;
                    double samplingTime_s = (gyro.XValue(gyro.NRecs - 1) - gyro.XValue(0)) / (gyro.NRecs - 1);
                    contacts = GaitSpatioTemporalAnalysis.getFootContactWindowList(sensor, axis, contactType, samplingTime_s, false)[0];
                    if (param?.StanceThresholdTimeMs > 0)
                        contacts.RemoveAll(c => (c.end - c.start) * 1000 < param.StanceThresholdTimeMs);
                    if (param?.MaxTimeBetweenFootContacts > 0)
                        contacts = contacts.TakeWhile((c, i) => i == 0 || (c.start - contacts[i - 1].start) * 1000 <= param.MaxTimeBetweenFootContacts).ToList();
                }
                node.NewChild("WorldfootSensor").SetChild("FootContacts", contacts);
                sides[sideIdx - 1] = contacts;
            }
            return GaitSpatioTemporalEventArgs.Create(sides[0], sides[1], 0);
        }
    }
}
