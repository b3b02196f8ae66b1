/*
 * Edits a variable that reads one data item from a wireless inertial sensor.
 * DoInitComponentComboBox lists the active system's sensors with non-empty display strings after a
 * fixed first entry. It reselects the variable's sensor and offers data items by that sensor's
 * measurement mode. OnSensorComboBox_SelChanged rebuilds the item list the same way when the
 * sensor changes. EndEdit stores the name, the sensor text, a three-character item prefix and the
 * name mode, then inserts the variable into the document and notifies observers.
 */
using System;
using System.Collections.Generic;
using IxlaLix;
using System.Linq;
using System.Windows.Forms;


using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor;

namespace Ralralin.Document_Forms.VarDefForms
{
    /// <summary>
    /// User form for wireless inertial sensor data variables
    /// </summary>
    public partial class WlInertialVarEditor : VariableEditor
    {
        private System.ComponentModel.IContainer components;
        private Label HPLabel;
        private ComboBox sensorComboBox;
        private Label DataItemLabel;
        private ComboBox DataItemComboBox;
        protected RadioButton NameFieldRadioBut;
        private RadioButton SelectedNameRadioBut;   //--radio button 0,1,2
        /// <summary>
        /// Its isSetting flag is saved, turned on and restored around the item list rebuild in
        /// OnSensorComboBox_SelChanged.
        /// </summary>
        private readonly ControlsSetter comboBoxSetter = new ControlsSetter();

        //--for pocket pc form designer!
        public WlInertialVarEditor() : base()	{ InitializeComponent(); }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing ){

                if(components != null){
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        public override  void InitFormWithVariable(CVariable variable, bool varIsNew)
        {

            if (varIsNew){
                if (Platform.All == Platform.Windows)
                {
                    this.VarName = this.document.GetUniqueName("ibody accel and angvel  var");
       
                }


            }
            base.InitFormWithVariable(variable, varIsNew);
            //----do after ... init cause drom document is required
            CWlInertialVar rvar = GetVariableToEdit(variable); 
            this.SetVariable(rvar);

		    this.DoInitComponentComboBox(rvar);
            // Reopened, the variable keeps its name, which the selections above gave from the sensor and item.
            if (!varIsNew)
                this.VarName = rvar.VarName;

            if (Platform.All == Platform.Windows)
            {
                this.NameFieldRadioBut.Checked = rvar.usedName.UsedName == NameSelector.Name_Type.From_Names_List;
                this.SelectedNameRadioBut.Checked = rvar.usedName.UsedName != NameSelector.Name_Type.From_Names_List;

            }

        }

        //---------
        virtual protected CWlInertialVar GetVariableToEdit(CVariable variable)
        {
            return (CWlInertialVar)variable;
        }

        //------
        virtual protected void DoInitComponentComboBox(CWlInertialVar variable)
        {
            // Cleared first, so an unmatched sensor leaves the data item list empty.
            this.DataItemComboBox.Items.Clear();

            List<WlSensor> theList = this.document.activeWlSystem.WlSensors.GetList();
            // The sensor list is cleared and given its fixed first entry only when the system has
            // sensors. With none, whatever the combo held stays.
            if (theList.Count > 0)
            {
                sensorComboBox.Items.Clear();
                sensorComboBox.Items.Add("Select first line of next letter");  //--default initial entry
            }
            WlSensor lastOne = null;
            foreach (WlSensor sensor in theList)
            {
                // Null sensors and sensors with an empty display string are skipped. Matching
                // compares the display string with the stored sensorName, and a later match
                // replaces an earlier one.
                if (sensor != null)
                {
                    if (sensor.GetDisplayStr() != ""){
                        sensorComboBox.Items.Add(sensor);
                        if (sensor.GetDisplayStr() == variable.sensorName)
                            lastOne = sensor;
                    }

                }
            }
            // Without a match the fixed first entry is selected, or nothing if the combo is empty,
            // and the data items stay empty.
            if (lastOne== null)
            { 
                sensorComboBox.SelectedIndex = sensorComboBox.Items.Count > 0 ? 0 : -1;
                return;
            }

            // The item list is rebuilt here because selecting the sensor can already have run the
            // change handler.
            sensorComboBox.SelectedItem = lastOne;
            DataItemComboBox.Items.Clear();
            // Angular velocity is always offered. Acceleration is added for the two listed modes,
            // and free acceleration and magnetic field only for HIGH_ACCURACY_QUARTERNION, which
            // gives four items.
            DataItemComboBox.Items.Add("ang vel (01)");
            if (lastOne.wlMeasurementMode == WlSensor.MeasurementMode.HIGH_ACCURACY_QUARTERNION || 
                lastOne.wlMeasurementMode == WlSensor.MeasurementMode.PACKETNR_ESTIMATEDANGLE_FREEACC_ANGVEL_MAG)
                DataItemComboBox.Items.Add("acc (01)");
            if (lastOne.wlMeasurementMode == WlSensor.MeasurementMode.HIGH_ACCURACY_QUARTERNION)
            {
                DataItemComboBox.Items.Add("free acc (01)");
                DataItemComboBox.Items.Add("mag (01)");
            }
            // The variable keeps the first three letters of its item.
            UTUsefullFunctions.UpdateComboSelection(DataItemComboBox, DataItemComboBox.Items.Cast<string>().FirstOrDefault(item => item.StartsWith(variable.dataItem)), true);

        }

        protected override void EndEdit()
        {
            // Only the first three characters of the data item are stored, for example "ang vel
            // (01)" becomes "ang". With no sensor, and so no data item, chosen, an empty item is stored.
            CWlInertialVar rvar =GetVariableToEdit(this.variable);
            rvar.Init(VarName, (string)this.sensorComboBox.Text,this.DataItemComboBox.Text.Substring(0, Math.Min(3, this.DataItemComboBox.Text.Length)),this.SelectedNameRadioBut.Checked);
            base.EndEdit();
            //---inherited method must be called after modification to the variable

            //----notify the variable observers
            CDocument.InsertVariableAndNotifyAll(this.document, rvar);
        }

        void OnSensorComboBox_SelChanged(object sender, EventArgs e)
        {
            // A name the user gave stays as given.
            if (NameFieldRadioBut.Checked)
                this.VarName = $"{this.sensorComboBox.Text} {this.DataItemComboBox.Text}";

            // The previous flag is restored on both exits, so nested calls keep the outer state.
            bool orgState = this.comboBoxSetter.isSetting;
            this.comboBoxSetter.isSetting = true;
            this.comboBoxSetter.ClearSet();
            this.comboBoxSetter.SetStart();

            //---called from creation or combo box change 
            DataItemComboBox.Items.Clear();
            // Angular velocity is listed even when the sensor text matches no sensor.
            DataItemComboBox.Items.Add("ang vel (01)");
            WlSensor lastOne = null;
            // The first non-null sensor whose display string equals the combo text is used.
            foreach(WlSensor sensor in document.activeWlSystem.WlSensors.GetList())
            {
                if (sensor == null) continue;
                if (GetWlSensorForItem(sensor) == this.sensorComboBox.Text)
                {
                    lastOne = sensor; break;
                }
            }
            // For the fixed first entry or any unmatched text, only angular velocity stays listed,
            // nothing is selected and no change is reported.
            if (lastOne == null)
            {
                comboBoxSetter.isSetting = orgState;
                return;
            }
            if (lastOne.wlMeasurementMode == WlSensor.MeasurementMode.HIGH_ACCURACY_QUARTERNION ||
                lastOne.wlMeasurementMode == WlSensor.MeasurementMode.PACKETNR_ESTIMATEDANGLE_FREEACC_ANGVEL_MAG)
                DataItemComboBox.Items.Add("acc (01)");
            if (lastOne.wlMeasurementMode == WlSensor.MeasurementMode.HIGH_ACCURACY_QUARTERNION)
            {
                DataItemComboBox.Items.Add("free acc (01)");
                DataItemComboBox.Items.Add("mag (01)");
            }


            // The first item, angular velocity, is selected after each sensor change.
            DataItemComboBox.SelectedIndex = 0;
            this.comboBoxSetter.SetStop();
            this.comboBoxSetter.isSetting = orgState;

            
            NotifyFormChange();

        }

        /// <summary>
        /// Returns the display string that sensor entries are matched by.
        /// </summary>
        string GetWlSensorForItem(WlSensor sensor)
        {
            return sensor.GetDisplayStr();
        }
        /// <summary>
        /// The form change is reported for every item change, whatever the radio state.
        /// </summary>
        private void OData_Item_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            // A name the user gave stays as given.
            if (NameFieldRadioBut.Checked)
                this.VarName = $"{this.sensorComboBox.Text} {this.DataItemComboBox.Text}";

            NotifyFormChange();
        }
    }
}
