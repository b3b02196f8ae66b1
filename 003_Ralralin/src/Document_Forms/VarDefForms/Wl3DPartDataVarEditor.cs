/*
 * Edits a variable that reads one pose component from a sensor's 3D part. The sensor combo holds
 * Model3DProperties entries, each pairing a display name with the name of a model that
 * CreateATestCube builds from eight random corners. InitFormWithVariable fills the sensor and
 * component combos and reselects the stored sensor, component and body plan name. It then sets the
 * radio buttons and body plan check box from the variable's name mode. Changing sensor or
 * component rebuilds VarName as "sensor component". EndEdit passes the choices to the variable's
 * Init and then notifies the document.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using IxlaLix;



using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using Ralralin.B3D;
using Ralralin.WirelessSensor;
using VELDENOR;

namespace Ralralin.Document_Forms.VarDefForms
{
    /// <summary>
    /// user form for editing a vector components of a 3D part data variable
    /// </summary> 
    public partial class Wl3DPartDataVarEditor : VariableEditor
    {
        private  System.ComponentModel.IContainer components;
        private Label SensorLabel;
        private ComboBox SensorComboBox;
        private Label DataItemLabel;
        private ComboBox Component_combo;
        protected RadioButton NameFieldRadioBut;
        private RadioButton SelectedNameRadioBut;   //--radio button 0,1,2
        private CheckBox OrganizationalBodyPlanCheckBox;
        private ComboBox BodyPlanNameComboBox;
        private Label bodyPlanLabel;
        /// <summary>
        /// Its isSetting flag is saved, turned on and restored around the radio handler's control
        /// changes.
        /// </summary>
        private readonly ControlsSetter desiredAttributeSetter = new ControlsSetter();
        /// <summary>
        /// Turned on while SelectedOrganizationalBodyPlan changes the body plan combo. The check
        /// box handler tests this flag before notifying.
        /// </summary>
        private readonly ControlsSetter organizationalBodyPlanSetter = new ControlsSetter();
  
        //--for pocket pc form designer!
        public Wl3DPartDataVarEditor():base()
        {
            // Designer sample entries. DoInitComponentComboBox clears both lists and refills them
            // from the document.
            InitializeComponent();
            this.SensorComboBox.Items.Add(new Model3DProperties("body sens-1",CreateATestCube(50)));
            this.SensorComboBox.Items.Add(new Model3DProperties("body snes-2",CreateATestCube(50)));
            this.SensorComboBox.Items.Add(new Model3DProperties("body sens-3",CreateATestCube(50)));
            this.Component_combo.Items.Add("x-comp");
            this.Component_combo.Items.Add("y-comp");
            this.Component_combo.Items.Add("z-Comp");
        }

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

            if (varIsNew)
            {
                if (Platform.All == Platform.Windows)
                {
                    this.VarName = this.document.GetUniqueName("3D part data var");
                }

            }
            base.InitFormWithVariable(variable, varIsNew);
            //----do after ... init cause drom document is required
            CWl3DPartDataVar rvar = GetVariableToEdit(variable); 
            this.SetVariable(rvar);

		    this.DoInitComponentComboBox(rvar);
            // Reopened, the variable keeps its name, which the selections above gave from the sensor and component.
            if (!varIsNew)
                this.VarName = rvar.VarName;
            // The body plan combo is set to the stored body plan name.
            UTUsefullFunctions.UpdateComboSelection(this.BodyPlanNameComboBox, rvar.bodyPlanName, true);

            if (Platform.All == Platform.Windows)
            {
                // From_Names_List checks the Names radio and every other mode checks Selected
                // name. The check box is checked for every mode except Used_Entry_Area.
                this.NameFieldRadioBut.Checked = rvar.usedName.UsedName == NameSelector.Name_Type.From_Names_List;
                this.SelectedNameRadioBut.Checked = rvar.usedName.UsedName != NameSelector.Name_Type.From_Names_List;
                this.OrganizationalBodyPlanCheckBox.Checked = rvar.usedName.UsedName != NameSelector.Name_Type.Used_Entry_Area;
            }


        }
        //---------
        virtual protected CWl3DPartDataVar GetVariableToEdit(CVariable variable)
        {
            // Virtual so a subclass can supply the variable. The cast throws InvalidCastException
            // for any other variable type.
            return (CWl3DPartDataVar)variable;
        }

        //------
        virtual protected void DoInitComponentComboBox(CWl3DPartDataVar variable)
        {
            // Four fixed entries come first, then one entry per sensor of the active system. Each
            // entry calls CreateATestCube, so every fill builds new random models.
            SensorComboBox.Items.Clear();
            SensorComboBox.Items.Add(new Model3DProperties("S_H_WAIST_right", CreateATestCube(50)));
            SensorComboBox.Items.Add(new Model3DProperties("S_H_WAIST_left", CreateATestCube(50)));
            SensorComboBox.Items.Add(new Model3DProperties("Right_foot", CreateATestCube(50)));
            SensorComboBox.Items.Add(new Model3DProperties("MTw Legs", CreateATestCube(50)));
            foreach (WlSensor sensor in this.document.activeWlSystem.WlSensors)
                SensorComboBox.Items.Add(new Model3DProperties(sensor.GetDisplayStr(), CreateATestCube(50)));

            // DisplayMember makes the list show each entry's Name, and the stored SensorName is
            // matched against the combo entries.
            SensorComboBox.DisplayMember = "Name";
            UTUsefullFunctions.UpdateComboSelection(SensorComboBox, variable.SensorName, true);
            //---the components the variable reads
            Component_combo.Items.Clear();
            // Four fixed components are offered. The stored component is matched by its enum
            // ToString text.
            Component_combo.Items.AddRange(new object[] { WlPoseComponents.Quaternion, WlPoseComponents.Pan, WlPoseComponents.Tilt, WlPoseComponents.Twist });
            UTUsefullFunctions.UpdateComboSelection(Component_combo, variable.WlPoseComponent.ToString(), true);
        }

        /// <summary>
        /// The selected sensor's Name goes into the variable, or the combo's text when nothing is selected.
        /// </summary>
        protected override void EndEdit()
        {
		    // The component is passed as the combo's text, and the name mode as the Selected name
		    // radio state.
		    Model3DProperties tempModel3DProps = (Model3DProperties) this.SensorComboBox.SelectedItem; 
            CWl3DPartDataVar rvar =GetVariableToEdit(this.variable);
            rvar.Init(VarName, (string)this.Component_combo.Text,tempModel3DProps?.Name ?? this.SensorComboBox.Text,
                        this.BodyPlanNameComboBox.Text, this.OrganizationalBodyPlanCheckBox.Checked,this.SelectedNameRadioBut.Checked);
            base.EndEdit();
            // The document is notified only after base.EndEdit has finished with the variable.
            CDocument.InsertVariableAndNotifyAll(this.document, rvar);
        }
        
        /// <summary>
        /// The body plan check box is usable only with the Selected name radio. The combo is
        /// enabled only when the check box is both enabled and checked.
        /// </summary>
        private void OnAttributeRadioButtonChanged(object sender, EventArgs e)
        {
            //---this method is only called when the name or muscle name is selected
            //---it causes a notify of observers 

            bool isSetting = this.desiredAttributeSetter.isSetting;
            this.desiredAttributeSetter.isSetting = true;
            this.desiredAttributeSetter.ClearSet();
            this.desiredAttributeSetter.SetStart();

            OrganizationalBodyPlanCheckBox.Enabled = SelectedNameRadioBut.Checked;
            BodyPlanNameComboBox.Enabled = OrganizationalBodyPlanCheckBox.Enabled && OrganizationalBodyPlanCheckBox.Checked;
            // The body plan combo finally takes the enabled state that
            // SelectedOrganizationalBodyPlan sets from the check box alone.
            this.SelectedOrganizationalBodyPlan(OrganizationalBodyPlanCheckBox.Checked);
            desiredAttributeSetter.isSetting = isSetting;
            this.NotifyFormChange();

        }

        /// <summary>
        /// The body plan combo is always updated. The form change is reported only when the body
        /// plan setter's flag is off.
        /// </summary>
        private void OnUseOrganizationalBodyPlanCheckBox_CheckChanged(object sender, EventArgs e)
        {
            SelectedOrganizationalBodyPlan(OrganizationalBodyPlanCheckBox.Checked);
            if (this.organizationalBodyPlanSetter.isSetting)
                return;
            this.NotifyFormChange();
        }

        /// <summary>
        /// The previous flag is restored at the end, so a call from inside another setting stretch
        /// keeps that stretch marked.
        /// </summary>
        private void SelectedOrganizationalBodyPlan(bool organizationalBodyPlanSelected)
        {
            bool isSetting = this.organizationalBodyPlanSetter.isSetting;
            this.organizationalBodyPlanSetter.isSetting = true;
            this.organizationalBodyPlanSetter.ClearSet();
            this.organizationalBodyPlanSetter.SetStart();
            // When selected, the combo is enabled and sorted, and its text is copied from the
            // sensor combo's text.
            if (organizationalBodyPlanSelected)
            {
                BodyPlanNameComboBox.Enabled = true;
                BodyPlanNameComboBox.Sorted = true;
                this.BodyPlanNameComboBox.Text = this.SensorComboBox.Text;
            }
            else
            {
                BodyPlanNameComboBox.Enabled = false;
            }
            this.organizationalBodyPlanSetter.SetStop();
            this.organizationalBodyPlanSetter.isSetting = isSetting;

        }

#pragma warning disable IDE1006 // Benennungsstile
        /// <summary>
        /// For a selected entry the name is "Name component", for example "Right_foot Pan". Typed
        /// sensor text is used the same way.
        /// </summary>
        void OnSensorComboBox_SelChanged(object sender, EventArgs e)
#pragma warning restore IDE1006 // Benennungsstile
        {
            if (SensorComboBox.SelectedItem is Model3DProperties hp)
            {
                this.VarName = $"{hp.Name} {this.Component_combo.Text}";
            }
            else
            { 
                this.VarName = $"{this.SensorComboBox.Text} {this.Component_combo.Text}";
            }

            // While the body plan combo is enabled, its text follows the sensor text.
            if (this.BodyPlanNameComboBox.Enabled)
            {
                this.BodyPlanNameComboBox.Text = this.SensorComboBox.Text;
            }

            NotifyFormChange();
        }
#pragma warning disable IDE1006 // Benennungsstile
        /// <summary>
        /// Uses the sensor combo text, so a component change keeps the current sensor in the name.
        /// </summary>
        void OnComponent_combo_SelChanged(object sender, EventArgs e)
#pragma warning restore IDE1006 // Benennungsstile
        {

            this.VarName = $"{this.SensorComboBox.Text} {this.Component_combo.Text}";

            NotifyFormChange();
        }

        /// <summary>
        /// Builds a model from eight corners with random coordinates from fGenerator.Next(-size,
        /// size), runs the B3DModelDefinition steps, and returns the name of its OBB.
        /// </summary>
        private string CreateATestCube(int size)
        {
            PositionSensor hpA = new PositionSensor(document, size);
            // AddModelCorner is called until at least eight corners exist, so SetModelCorner can
            // address indices 0 to 7.
            while (hpA.CountCorners() < 8)
                hpA.AddModelCorner();
            for(int i=0;i<8;i++)
			{
                VectorD vec = new VectorD((float)UTGeneral.fGenerator.Next(-1*size,size),
                                          (float)UTGeneral.fGenerator.Next(-1 * size, size),
                                          (float)UTGeneral.fGenerator.Next(-1 * size, size));
                hpA.SetModelCorner(i, vec);
			}

            // The model is built from the sensor's corners and then goes through the
            // B3DModelDefinition calls below in this fixed order.
            B3DModelDefinition buildModel = new B3DModelDefinition(hpA);
            buildModel.CalcOBB();
            buildModel.makeupperAndLowerVertices();
            // The connectivity is built for 100 points per strip.
            List<int>[] tempConnMatrix = this.getConnectivityMatrix(100);
            buildModel.retrieveFaces(tempConnMatrix);
            buildModel.BuildVectorList_Upper_Lower();
            buildModel.FindConvexArea_Upper_Driver();
            buildModel.FindConvexArea_Lower_Driver();
            buildModel.ConvertModelFacesInformationToCString();
            // The constructor's sample entries are built before the form has a document.
            this.document?.addB3dModelDefinition(buildModel);
            return buildModel.OBB.Name;
        }


        /// <summary>
        /// builds connectivity matrix for convex projection
        /// connectivity of pairs before scan is done, just an list of point IDS of adjacent points to 
        /// the respective point
        /// </summary>
        /// <returns>connectivity matrix as an array of Lists of type int</returns>
        private List<int>[] getConnectivityMatrix(int pointsInStrip)
        {
            // The result has two entries per strip point, for example 200 lists for 100 points.
            // pointsInStrip must be at least 2, or index pointsInStrip-2 below is negative.
            List<int>[] theConnMatrix = new List<int>[2 * pointsInStrip];  //----List of adajcent point indices for every point in mesh
            // Even point j links to j+2, j+3 and j+1, and odd point j+1 links to j, j+2 and j+3.
            // For example, entry 0 is [2,3,1] and entry 1 is [0,2,3]. The loop stops before the
            // last pair, which gets fresh lists below.
            for (int j = 0; j < ((2 * pointsInStrip) - 2); j += 2)
            {
                List<int> tempList = new List<int>();
                //----fill up temp lists
                tempList.Add(j + 2);
                tempList.Add(j + 3);
                tempList.Add(j + 1);
                //---store the pair
                theConnMatrix[j] = tempList;
                tempList = new List<int>();
                tempList.Add(j + 0);
                tempList.Add(j + 2);
                tempList.Add(j + 3);
                theConnMatrix[j + 1] = tempList;
            }
            //----link back bottom to top and vice-versa
            theConnMatrix[(2 * pointsInStrip) - 2] = new List<int>();
            theConnMatrix[(2 * pointsInStrip) - 1] = new List<int>();
            // For j = 0, 2, ... below pointsInStrip, the second-to-last entry gets j and j+1 and
            // the last entry gets j. With 100 points, entry 198 ends as [0,1,2,3,...,98,99].
            for (int j = 0; j < pointsInStrip; j += 2)
			{
                theConnMatrix[(2 * pointsInStrip) - 2].Add(j);
                theConnMatrix[(2 * pointsInStrip) - 2].Add(j + 1);
                theConnMatrix[(2 * pointsInStrip) - 1].Add(j);

			}
            // For j from pointsInStrip up to the end, entries pointsInStrip-2 and pointsInStrip-1
            // gain j and j+1 or j. These entries already hold lists from the first loop, so the
            // new values are appended.
            for (int j = pointsInStrip; j < (2 * pointsInStrip); j += 2)
			{
                theConnMatrix[pointsInStrip - 2].Add(j);
                theConnMatrix[pointsInStrip - 2].Add(j + 1);
                theConnMatrix[pointsInStrip - 1].Add(j);

            }
            return theConnMatrix;
   }        
   }
}
