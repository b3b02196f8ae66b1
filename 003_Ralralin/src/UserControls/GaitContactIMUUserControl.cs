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

        public WlSensorList Sensors { get; set; }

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
        }

        public GaitSupportParamIMU()
        {

        }
    }
}
