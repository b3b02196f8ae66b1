/*
 * Edits a variable for the orientation between two wireless sensors, chosen as a sensor, a pose
 * component and an orientation definition. DoInitComponentComboBox replaces the designer samples
 * with one Model3DProperties entry per non-null sensor of the active system, each naming a random
 * test model that CreateATestCube adds to the document. It fills both enum combos with every
 * WlPoseComponents value. Sensor and component changes rebuild VarName, and the radio buttons and
 * body plan check box set the name mode. EndEdit packs the choices into a
 * WlInterSensorOrVarComponent for the variable's Init and then notifies the document.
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
    /// user form for editing the orientation between two wireless sensors
    /// </summary> 
    public partial class WlInterSensorOrVarEditor : VariableEditor
    {
        private  System.ComponentModel.IContainer components;
        private Label SensorLabel;
        private ComboBox SensorComboBox;
        private Label DataItemLabel;
        private ComboBox Component_combo;
        private ComboBox OrientationDefinitionComboBox;
        private Label label2;
        protected RadioButton NameFieldRadioBut;
        private RadioButton SelectedNameRadioBut;   //--radio button 0,1,2
        private CheckBox OrganizationalBodyPlanCheckBox;
        private ComboBox BodyPlanNameComboBox;
        private Label bodyPlanLabel;
        /// <summary>
        /// The radio handler saves, sets and restores this flag around its control changes. The
        /// body plan setter below does the same inside SelectedOrganizationalBodyPlan.
        /// </summary>
        private ControlsSetter desiredAttributeSetter = new ControlsSetter();
        private ControlsSetter organizationalBodyPlanSetter = new ControlsSetter();
  
        //--for pocket pc form designer!
        public WlInterSensorOrVarEditor():base()
        {
            InitializeComponent();
            // Designer samples are itemWithAName objects, not Model3DProperties.
            // DoInitComponentComboBox clears them before the form is used.
            this.SensorComboBox.Items.Add(new itemWithAName(this.document,"BodyPart-1"));
            this.SensorComboBox.Items.Add(new itemWithAName(this.document,"BodyPart-2"));
            this.SensorComboBox.Items.Add(new itemWithAName(this.document,"BodyPart--3"));
            this.Component_combo.Items.Add("x-comp");
            this.Component_combo.Items.Add("y-comp");
            this.Component_combo.Items.Add("z-Comp");
            //---also displayable in names file
            this.OrientationDefinitionComboBox.Items.Add("x ... long axis");
            // These sample strings are replaced by WlPoseComponents values when the form is
            // filled.
            this.OrientationDefinitionComboBox.Items.Add("y ... long axis");
            this.OrientationDefinitionComboBox.Items.Add("z ... long axis");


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

            if (varIsNew){
                if (Platform.All == Platform.Windows)
                {
                    this.VarName = this.document.GetUniqueName("3D ME part data var");
                }

            }
            base.InitFormWithVariable(variable, varIsNew);
            //----do after ... init cause drom document is required
            CWlInterSensorOrVar rvar = GetVariableToEdit(variable); 
            this.SetVariable(rvar);

		    this.DoInitComponentComboBox(rvar);
            // Reopened, the variable keeps its name, which the selections above gave from the sensor and component.
            if (!varIsNew)
                this.VarName = rvar.VarName;

            if (Platform.All == Platform.Windows)
            {
                // From_Names_List selects the Names radio and any other mode selects Selected
                // name. The check box is unchecked only for Used_Entry_Area.
                this.NameFieldRadioBut.Checked = rvar.usedName.UsedName == NameSelector.Name_Type.From_Names_List;
                this.SelectedNameRadioBut.Checked = rvar.usedName.UsedName != NameSelector.Name_Type.From_Names_List;
                this.OrganizationalBodyPlanCheckBox.Checked = rvar.usedName.UsedName != NameSelector.Name_Type.Used_Entry_Area;

            }

        }
        //---------


        virtual protected CWlInterSensorOrVar GetVariableToEdit(CVariable variable)
        {
            return (CWlInterSensorOrVar)variable;
        }

        //------
        virtual protected void DoInitComponentComboBox(CWlInterSensorOrVar variable)
        {
            // Cleared and rebuilt from the active system on each call.
            SensorComboBox.Items.Clear();
            foreach (WlSensor sensor in this.document.activeWlSystem.WlSensors)
            {
                if (sensor == null) continue;
                // Null sensors are skipped. Each entry builds a new random model through
                // CreateATestCube, which needs the document attached.
                this.SensorComboBox.Items.Add(new Model3DProperties(sensor.GetDisplayStr(),CreateATestCube(50)));
            }
            // The list shows each entry's Name. The stored SensorName is then matched against the
            // entries.
            SensorComboBox.DisplayMember = "Name";
            UTUsefullFunctions.UpdateComboSelection(SensorComboBox, variable.SensorName, true);

            //---also stored as data in items
            Component_combo.Items.Clear();
            // Boxed enum items let EndEdit unbox SelectedItem directly to WlPoseComponents.
            foreach (WlPoseComponents item in Enum.GetValues(typeof(WlPoseComponents))){
                Component_combo.Items.Add(item);
			}

            Component_combo.SelectedItem = variable.WlPoseComponent;
            this.OrientationDefinitionComboBox.Items.Clear();
            foreach (WlPoseComponents item in Enum.GetValues(typeof(WlPoseComponents)))
            {
                this.OrientationDefinitionComboBox.Items.Add(item);
            }
            // The orientation definition is reselected from the variable's usedDataItem.
            this.OrientationDefinitionComboBox.SelectedItem = variable.usedDataItem.orientationDefinition;
        }


        private int GetLocIconIDFromLocDef(WlPoseComponents varName)
        {
            return 0;
        }

        private WlPoseComponents GetLocDefFromLocIconIndexInList(int index)
        {
            return default(WlPoseComponents);
        }
        protected override void EndEdit()
        {
            CWlInterSensorOrVar rvar = GetVariableToEdit(this.variable);

		    // The cast throws InvalidCastException if an item of another type is selected; null
		    // passes through.
		    Model3DProperties tempModel3DProps = (Model3DProperties) this.SensorComboBox.SelectedItem; 

		    // With no selection, the typed sensor text is used as the sensor name. The component
		    // and orientation combos must have selections, since their items are unboxed.
		    rvar.Init(VarName, new WlInterSensorOrVarComponent(tempModel3DProps != null ? tempModel3DProps.Name : this.SensorComboBox.Text,(WlPoseComponents)this.Component_combo.SelectedItem,
                                            this.BodyPlanNameComboBox.Text, this.OrganizationalBodyPlanCheckBox.Checked, 
                                            this.SelectedNameRadioBut.Checked,(WlPoseComponents)this.OrientationDefinitionComboBox.SelectedItem));
            base.EndEdit();

            //---inherited method must be called after modification to the variable

            //----notify the variable observers
            CDocument.InsertVariableAndNotifyAll(this.document, rvar);
        }
        
        /// <summary>
        /// Selected name enables the body plan check box. The combo additionally needs the check
        /// box checked.
        /// </summary>
        private void OnAttributeRadioButtonChanged(object sender, EventArgs e)
        {
            //---this method is only called when the name or muscle name is selected
            //---it causes a notify of observers 

            bool isSetting = this.desiredAttributeSetter.isSetting;
            this.desiredAttributeSetter.isSetting = true;
            this.desiredAttributeSetter.ClearSet();
            this.desiredAttributeSetter.SetStart();

            // SelectedOrganizationalBodyPlan then sets the combo's final enabled state from the
            // check box alone.
            OrganizationalBodyPlanCheckBox.Enabled = SelectedNameRadioBut.Checked;
            BodyPlanNameComboBox.Enabled = OrganizationalBodyPlanCheckBox.Enabled && OrganizationalBodyPlanCheckBox.Checked;
            this.SelectedOrganizationalBodyPlan(OrganizationalBodyPlanCheckBox.Checked);
            desiredAttributeSetter.isSetting = isSetting;
            this.NotifyFormChange();

        }

        /// <summary>
        /// The combo is updated first. The form change is reported only when the body plan setter's
        /// flag is off.
        /// </summary>
        private void OnUseOrganizationalBodyPlanCheckBox_CheckChanged(object sender, EventArgs e)
        {
            SelectedOrganizationalBodyPlan(OrganizationalBodyPlanCheckBox.Checked);
            if (this.organizationalBodyPlanSetter.isSetting)
                return;
            this.NotifyFormChange();
        }

        /// <summary>
        /// When selected, the combo is enabled and copies the sensor text; otherwise it is
        /// disabled. The outer flag value is restored at the end.
        /// </summary>
        private void SelectedOrganizationalBodyPlan(bool organizationalBodyPlanSelected)
        {
            bool isSetting = this.organizationalBodyPlanSetter.isSetting;
            this.organizationalBodyPlanSetter.isSetting = true;
            this.organizationalBodyPlanSetter.ClearSet();
            this.organizationalBodyPlanSetter.SetStart();
            if (organizationalBodyPlanSelected)
            {
                BodyPlanNameComboBox.Enabled = true;
                this.BodyPlanNameComboBox.Text = this.SensorComboBox.Text;
            }
            else
            {
                BodyPlanNameComboBox.Enabled = false;
            }
            this.organizationalBodyPlanSetter.SetStop();
            this.organizationalBodyPlanSetter.isSetting = isSetting;

        }

        /// <summary>
        /// For example, entry "Left" with component "Pan" gives "Left Pan". Typed text replaces the
        /// entry name when nothing is selected.
        /// </summary>
        void OnSensorComboBox_SelChanged(object sender, EventArgs e)
        {
            if (SensorComboBox.SelectedItem is Model3DProperties hp)
            {
                this.VarName = $"{hp.Name} {this.Component_combo.Text}";
            }
            else
            { 
                this.VarName = $"{this.SensorComboBox.Text} {this.Component_combo.Text}";
            }
            // While enabled, the body plan text follows the sensor text.
            if (this.BodyPlanNameComboBox.Enabled)
            {
                this.BodyPlanNameComboBox.Text = this.SensorComboBox.Text;
            }
            NotifyFormChange();
        }

        /// <summary>
        /// The current sensor text is reused, so only the component part of the name changes.
        /// </summary>
        void OnComponent_combo_SelChanged(object sender, EventArgs e)
        {

            this.VarName = $"{this.SensorComboBox.Text} {this.Component_combo.Text}";
            NotifyFormChange();
        }

        /// <summary>
        /// Builds a model from eight random corners, adds it to the document and returns its OBB
        /// name for the combo entry.
        /// </summary>
        private string CreateATestCube(int size)
        {
            PositionSensor hpA = new PositionSensor(document, size);
            // Corners are added until there are at least eight, so indices 0 to 7 exist below.
            while (hpA.CountCorners() < 8)
                hpA.AddModelCorner();
            // Coordinates come from fGenerator.Next(-size, size) for x, y and z.
            for(int i=0;i<8;i++)
			{
                VectorD vec = new VectorD((float)UTGeneral.fGenerator.Next(-1*size,size),
                                          (float)UTGeneral.fGenerator.Next(-1 * size, size),
                                          (float)UTGeneral.fGenerator.Next(-1 * size, size));
                hpA.SetModelCorner(i, vec);
			}

            // The B3DModelDefinition calls run in this fixed order on the new model.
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
            this.document.addB3dModelDefinition(buildModel);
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
            // Allocates 2n lists for n points per strip. n must be at least 2, since entries n-2
            // and n-1 are filled below.
            List<int>[] theConnMatrix = new List<int>[2 * pointsInStrip];  //----List of adajcent point indices for every point in mesh
            // Pairs (j, j+1) for even j link forward: j gets j+2, j+3 and j+1, and j+1 gets j, j+2
            // and j+3. The last pair is skipped here and filled below.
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
            // For n = 100, entry 198 gains 0 to 99 and entry 199 gains 0, 2, ... 98.
            for (int j = 0; j < pointsInStrip; j += 2)
			{
                theConnMatrix[(2 * pointsInStrip) - 2].Add(j);
                theConnMatrix[(2 * pointsInStrip) - 2].Add(j + 1);
                theConnMatrix[(2 * pointsInStrip) - 1].Add(j);

			}
            // Appends the second half's indices to entries n-2 and n-1, which already hold their
            // first-loop lists. For n = 100, entry 98 gains 100 to 199.
            for (int j = pointsInStrip; j < (2 * pointsInStrip); j += 2)
			{
                theConnMatrix[pointsInStrip - 2].Add(j);
                theConnMatrix[pointsInStrip - 2].Add(j + 1);
                theConnMatrix[pointsInStrip - 1].Add(j);

            }
            // Every entry from 0 to 2n-1 holds a list by this point.
            return theConnMatrix;
   }        
   }
}
