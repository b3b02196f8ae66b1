using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using System;
using System.Data;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VEventVarEditor : VariableEditor
    {
        private System.ComponentModel.IContainer components = null;
        private IxlaLix.FloatTextBox LowerThresholdTextBox;
        private IxlaLix.FloatTextBox UpperThresholdTextBox;
        private System.Windows.Forms.Label thresholdsLabel;
        private System.Windows.Forms.Label lowerThresholdLabel;
        private System.Windows.Forms.Label upperThresholdLabel;
        private System.Windows.Forms.TextBox NameOnLowerThresholdTextBox;
        private System.Windows.Forms.TextBox NameOnUpperThresholdTextBox;
        private System.Windows.Forms.Label namesLabel;
        private System.Windows.Forms.Label nameOnLowerThresholdLabel;
        private System.Windows.Forms.Label nameOnUpperThresholdLabel;

        /// <summary>
        /// Threshold event editor: lower and upper thresholds, a name for each crossing and the
        /// source device channel.
        /// </summary>
        public VEventVarEditor()
        {
            InitializeComponent();
            if (!this.DesignMode)
            {
                try
                {
                    FillDevicesComboBox(DeviceComboBox);
                }
                catch (Exception e)
                {
                    Console.Write(e.Message);
                }
            }
        }

        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            base.InitFormWithVariable(aVariable, varIsNew);

            LowerThresholdTextBox.Value = (aVariable as CEventVar).LowerThreshold;
            UpperThresholdTextBox.Value = (aVariable as CEventVar).UpperThreshold;
            NameOnLowerThresholdTextBox.Text = (aVariable as CEventVar).NameOnLowerThreshold;
            NameOnUpperThresholdTextBox.Text = (aVariable as CEventVar).NameOnUpperThreshold;
            // A new variable takes its device and channel from the suitable table row's
            // "Reference" string; with no row both combos get null.
            if (varIsNew)
            {
                DataRowView row = GetRowFromSuitableTableRow(null);
                SetDeviceComboBox(DeviceComboBox, row == null ? null : GetDevice(row["Reference"].ToString()));
                // The channel is built from the same reference string as the device, so both point
                // at the same source.
                SetChannelComboBox((CBioDevice)DeviceComboBox.SelectedItem, ChannelComboBox, row == null ? null : new CSystemAndSensorDevChan(DbCon.CreateChannelSetFromMATDBString(row["Reference"].ToString(), DataChannelKind.Unknown), DbCon).GetDev());
            }
            else
            {
                // An existing variable finds its device from its stored MATDB expression and
                // selects its saved channel.
                SetDeviceComboBox(DeviceComboBox, GetDevice((aVariable as CEventVar).ReferencedMATDBExpression));
                SetChannelComboBox((CBioDevice)DeviceComboBox.SelectedItem, ChannelComboBox,
                    (aVariable as CEventVar).Device);
            }
        }

        protected override void EndEdit()
        {
            base.EndEdit();
            (this.EditedVariable as CEventVar).LowerThreshold = (float)LowerThresholdTextBox.Value;
            (this.EditedVariable as CEventVar).UpperThreshold = (float)UpperThresholdTextBox.Value;
            (this.EditedVariable as CEventVar).NameOnLowerThreshold = NameOnLowerThresholdTextBox.Text;
            (this.EditedVariable as CEventVar).NameOnUpperThreshold = NameOnUpperThresholdTextBox.Text;
            // Null when no channel is chosen; the variable then stores a null device.
            CSystemAndDevice device = ((ChannelComboBox.SelectedItem as BindingSourceItem<CSystemAndSensorDevChan>)?.Item as CSystemAndSensorDevChan)?.GetDev();
            // For Mot600 and Mot2500 devices the queried edge is always forced to Rising, whatever
            // was set before.
            if (device != null && (device.Kind == BiodaqsDevice.Mot600 || device.Kind == BiodaqsDevice.Mot2500))
                device.EdgeToQuery = RisingOrFalling.Rising;
            (this.EditedVariable as CEventVar).Device = device;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
