using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.WirelessSensor;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.UserControls
{
    public partial class GaitContactIMUUserControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private ComboBox cbxImuSensor;
        private Label label1;
        private CheckBox but_left_right;

        public GaitContactIMUUserControl()
        {
            InitializeComponent();
        }

        private void but_left_right_CheckedChanged(object sender, EventArgs e)
        {
            SideEnabled = but_left_right.Checked;
        }

        private void GaitContactIMUUserControl_Load(object sender, EventArgs e)
        {
            // The checkbox may already be set before load without CheckedChanged firing, so the
            // combo state is synced here once.
            SideEnabled = but_left_right.Checked;
        }

        public Side BodySide { get; set; }

        /// <summary>The document's sensors, whose names the Sensor: box lists (an unnamed one can't be chosen by name).</summary>
        public WlSensorList Sensors
        {
            get { return sensors; }
            set
            {
                sensors = value;
                cbxImuSensor.Items.Clear();
                foreach (WlSensor sensor in value)
                    if (sensor.Name != null)
                        cbxImuSensor.Items.Add(sensor.Name);
            }
        }
        private WlSensorList sensors;

        /// <summary>Raised when the Sensor: box shows another sensor.</summary>
        public event EventHandler SensorChanged
        {
            add { cbxImuSensor.SelectedIndexChanged += value; }
            remove { cbxImuSensor.SelectedIndexChanged -= value; }
        }

        public string SensorName 
        {
            // Reads as null when no item is selected or the selected item is not a string.
            get { return cbxImuSensor.SelectedItem as string; }
            set { cbxImuSensor.SelectedItem = value; }
        }

        public bool SideEnabled
        {
            get { return cbxImuSensor.Enabled; }
            set
            {
                // Skipping an unchanged value avoids raising the combo's EnabledChanged again.
                if (value == cbxImuSensor.Enabled)
                    return;
                cbxImuSensor.Enabled = value;
            }
        }

        /// <summary>The side's settings; setting them shows them on the panel.</summary>
        public GaitSupportParamIMU gaitSupportParam
        {
            get { return supportParam; }
            set { supportParam = value; Init(value); }
        }
        private GaitSupportParamIMU supportParam;

        /// <summary>Index of the spine marker whose angle the panel shows (the tilt of its sensor), -1 for none.</summary>
        public int PrePaintAngle
        {
            get { return prePaintAngle; }
            set
            {
                prePaintAngle = value;
                if (value >= 0)
                    StanceShow3DModel(GaitSpatioTemporalIMUUserControl.TravelSensorAxis);
                else
                {
                    angleShown = null;
                    ShowContacts(contacts);
                }
            }
        }
        private int prePaintAngle = -1;

        /// <summary>What the side shows beside its contacts: the tilt of its sensor, the distance it travelled.</summary>
        private string angleShown, distanceShown;
        private int contacts;

        /// <summary>The side shows only its contacts, until the tilt or the distance is computed again.</summary>
        public void ClearShown()
        {
            angleShown = distanceShown = null;
            ShowContacts(contacts);
        }

        WlSensor Sensor => SensorName == null ? null : Sensors?.Find(s => s.Name == SensorName);

        /// <summary>
        /// Shows the tilt of the sensor when the foot is flat: the angle of gravity, in the plane of the travel axis
        /// (0 X, 1 Y) and the vertical Z, averaged over the accelerometer samples.
        /// </summary>
        public void StanceShow3DModel(int travelAxis)
        {
            var acc = Sensor?.AccelerometerData;
            if (acc == null || acc.NRecs == 0)
                return;
            double sum = 0;
            for (int i = 0; i < acc.NRecs; i++)
            {
                double[] a = acc.Record(i);
                sum += Math.Atan2(a[travelAxis], a[2]) * 180.0 / Math.PI;
            }
            angleShown = string.Format(" {0:0.0}°", sum / acc.NRecs);
            ShowContacts(contacts);
        }

        /// <summary>Shows how far the sensor travelled along the travel axis (0 X, 1 Y), m, once its positions are computed.</summary>
        public void RenderModel3D(int travelAxis)
        {
            var positions = Sensor?.Positions;
            if (positions == null || positions.NRecs == 0)
                return;
            distanceShown = string.Format(" {0:0.00} m", positions.Record(positions.NRecs - 1)[travelAxis] - positions.Record(0)[travelAxis]);
            ShowContacts(contacts);
        }

        /// <summary>Shows how many contacts were found on the side, beside the tilt and distance computed.</summary>
        public void ShowContacts(int count)
        {
            contacts = count;
            groupBox1.Text = string.Format("Contact ({0}){1}{2}", count, angleShown, distanceShown);
        }

        public GaitSupportParamIMU CollectSettings(GaitSupportParamIMU gaitContactParamIMU)
        {
            if (gaitContactParamIMU == null)
                gaitContactParamIMU = new GaitSupportParamIMU();

            gaitContactParamIMU.BodySide = BodySide;
            // Enabled follows the checkbox, which SideEnabled mirrors onto the combo.
            gaitContactParamIMU.Enabled = but_left_right.Checked;
            gaitContactParamIMU.SensorName = SensorName;
            return gaitContactParamIMU;
        }

        public void Init(GaitSupportParamIMU gaitContactParamIMU)
        {
            if (gaitContactParamIMU == null)
                return;

            BodySide = gaitContactParamIMU.BodySide;
            but_left_right.Checked = gaitContactParamIMU.Enabled;
            // A null name keeps the current combo selection; a name missing from the list selects
            // nothing.
            if (gaitContactParamIMU.SensorName != null)
                SensorName = gaitContactParamIMU.SensorName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class GaitSupportParamIMU
    {
        public Side BodySide = Side.Left;
        public bool Enabled = true;
        public string SensorName = null;
        public int ScaleFactorAngleToAcc;
        public int StanceThresholdTimeMs;
        public int MaxTimeBetweenFootContacts;

        /// <summary>Where the settings of a side (1 left, 2 right) are kept in the document's data tree.</summary>
        static string XmlProcessingPath(int sideIdx) => "Measurements/Process_IMU/" + XmlElm_GaitContactIMU + sideIdx;

        /// <summary>The settings of a side (1 left, 2 right) kept in the data tree, null when there are none.</summary>
        public static GaitSupportParamIMU GetXmlProcessingValues(DataNode dataRoot, int sideIdx) =>
            dataRoot.GetXmlChild(XmlProcessingPath(sideIdx), GetFrom);

        public void PutXmlProcessingValues(DataNode dataRoot, int sideIdx)
        {
            dataRoot.SetXmlChild("Measurements/Process_IMU", XmlElm_GaitContactIMU + sideIdx, writer =>
            {
                writer.WriteStartElement(XmlElm_GaitContactIMU);
                PutTo(writer);
                writer.WriteEndElement();
            });
        }

        public static string XmlElm_GaitContactIMU => "GaitContactIMU";

        public static GaitSupportParamIMU GetFrom(XmlReader reader)
        {
            GaitSupportParamIMU gaitContactParamIMU = null;
            // With no attributes the result is null, and Init then leaves the control unchanged.
            if (reader.HasAttributes)
            {
                gaitContactParamIMU = new GaitSupportParamIMU();
                while (reader.MoveToNextAttribute())
                {
                    switch (reader.Name)
                    {
                        case "BodySide":
                            // A failed parse writes default(Side) into BodySide through the out
                            // argument, so an unreadable value does not keep Side.Left.
                            Enum.TryParse(reader.Value, out gaitContactParamIMU.BodySide);
                            continue;
                        case "Enabled":
                            // A failed parse sets Enabled to false, not the field's default of
                            // true.
                            bool.TryParse(reader.Value, out gaitContactParamIMU.Enabled);
                            continue;
                        case "SensorName":
                            gaitContactParamIMU.SensorName = reader.Value;
                            continue;
                        case "StanceThresholdTimeMs":
                            int.TryParse(reader.Value, out gaitContactParamIMU.StanceThresholdTimeMs);
                            continue;
                        case "MaxTimeBetweenFootContacts":
                            int.TryParse(reader.Value, out gaitContactParamIMU.MaxTimeBetweenFootContacts);
                            continue;
                    }
                }
            }
            return gaitContactParamIMU;
        }

        public void PutTo(XmlWriter writer)
        {
            writer.WriteAttributeString(nameof(BodySide), BodySide.ToString());

            writer.WriteAttributeString(nameof(Enabled), Enabled.ToString());

            // When SensorName is null, XmlWriter writes the attribute with an empty value, so
            // reading it back gives an empty string rather than null.
            writer.WriteAttributeString(nameof(SensorName), SensorName);

            writer.WriteAttributeString(nameof(StanceThresholdTimeMs), StanceThresholdTimeMs.ToString());
            writer.WriteAttributeString(nameof(MaxTimeBetweenFootContacts), MaxTimeBetweenFootContacts.ToString());
        }

        public GaitSupportParamIMU()
        {

        }
    }
}
