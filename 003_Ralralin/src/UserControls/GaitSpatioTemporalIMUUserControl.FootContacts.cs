using System.Collections.Generic;
using System.Linq;
using Ralralin.B3D;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.WirelessSensor;

namespace Ralralin.UserControls
{
    public partial class GaitSpatioTemporalIMUUserControl
    {
        /// <summary>How the contacts are shown: as they were found.</summary>
        enum ComputationMode { None }

        static int SideIdx(Side side) => side == Side.Left ? 1 : 2;

        /// <summary>
        /// Gives each foot's node of the data tree its sensor: the one named in the side's settings, else the one
        /// placed on that foot.
        /// </summary>
        private void PreprocessAllContacts()
        {
            foreach (var (side, param, part) in new[] { (Side.Left, gaitSupportParamLeft, Model3DParts.LeftFoot), (Side.Right, gaitSupportParamRight, Model3DParts.RightFoot) })
            {
                DataNode node = doc.dataRoot.NewChild(GaitMethodsDataContext.SideNodePath(SideIdx(side)));
                WlSensor sensor = string.IsNullOrEmpty(param?.SensorName) ? null : doc.WirelessSensors.Find(s => s.Name == param.SensorName);
                node.SetChild("Sensor", sensor ?? doc.WirelessSensors.Find(s => s.Model3D.Model3DPart == part));
                node.NewChild("WorldfootSensor");
            }
        }

        /// <summary>The node of the side's sensor of that type in the data tree.</summary>
        private DataNode getSensor(Side side, WlSensor.WlSensorType type)
        {
            return doc.dataRoot.NewChild(GaitMethodsDataContext.SideNodePath(SideIdx(side)) + "/" + type + "Sensor");
        }

        /// <summary>Takes the settings of both panels and keeps them in the data tree, where the analysis reads them.</summary>
        private void ChangeGaitSupportParameter()
        {
            gaitSupportParamLeft = gaitContactLeftUserControl.CollectSettings(gaitSupportParamLeft);
            gaitSupportParamRight = gaitContactRightUserControl.CollectSettings(gaitSupportParamRight);
            gaitSupportParamLeft.PutXmlProcessingValues(doc.dataRoot, 1);
            gaitSupportParamRight.PutXmlProcessingValues(doc.dataRoot, 2);
        }

        /// <summary>
        /// Each panel shows the sensor its foot has in the data tree and how many contacts it has there; the panel's
        /// handler is detached while the sensor is shown, so showing it is no choice of the user.
        /// </summary>
        private void displayFootContacts(ComputationMode mode)
        {
            foreach (var (sideIdx, panel) in new[] { (1, gaitContactLeftUserControl), (2, gaitContactRightUserControl) })
            {
                panel.SensorChanged -= SensorChosen;
                panel.SensorName = (doc.dataRoot.GetChild(GaitMethodsDataContext.SideNodePath(sideIdx) + "/Sensor") as WlSensor)?.Name;
                panel.SensorChanged += SensorChosen;
                panel.ShowContacts((doc.dataRoot.GetChild(GaitMethodsDataContext.SideNodePath(sideIdx) + "/WorldfootSensor/FootContacts") as List<FootContactWindow>)?.Count ?? 0);
            }
        }

        /// <summary>A sensor chosen on a panel: each foot takes the sensor its panel names, and the analysis runs again.</summary>
        private void SensorChosen(object sender, System.EventArgs e)
        {
            ChangeGaitSupportParameter();
            PreprocessAllContacts();
            DoGaitAnalysis();
        }

        /// <summary>A setting of the panel changed: it is shown for the subject chosen (Foot, Spine).</summary>
        private void ParameterChanged(object sender, System.EventArgs e)
        {
            ParameterShow(gaitSupportParamLeft, diagramSubjectComboBox.SelectedIndex == 1 ? Model3DParts.Spinn : Model3DParts.Foot);
        }

        private void SpinnOrientationChanged(object sender, System.EventArgs e)
        {
            HandleSpinnOrientationIsCorrect();
            ParameterChanged(sender, e);
        }

        /// <summary>Hands the supports over, with their averages and global parameters per side.</summary>
        private void displayLines(List<FootSupport> supports)
        {
            supports = supports ?? new List<FootSupport>();
            var left = supports.Where(s => s.Side == Side.Left).ToList();
            var right = supports.Where(s => s.Side == Side.Right).ToList();
            GaitSpatioTemporalAnalysisEnded?.Invoke(this, new GaitSpatioTemporalEventArgs(supports,
                left.Count > 0 ? new AverageSupport(left, Side.Left) : null, right.Count > 0 ? new AverageSupport(right, Side.Right) : null,
                left.Count > 0 ? new GlobalGaitParam(left, 0f) : null, right.Count > 0 ? new GlobalGaitParam(right, 0f) : null));
        }
    }
}
