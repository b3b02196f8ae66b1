/*
 * Edits a variable bound to one channel of the document's active wireless system.
 * InitFormWithVariable gives a new variable a unique name and fills the channel combo from every
 * channel of every sensor. It also hands the variable's hit definition to the muscle selector tool
 * strip and selects the stored element. Clicks on the strip then set the name, channel and
 * component text. Change handlers return early while a ControlsSetter's isSetting flag is on.
 * EndEdit writes channel, component, element ID and name into the variable and inserts it into the
 * document with observer notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Policy;

using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using IxlaLix;
using Ralralin.WirelessSensor;

namespace Ralralin.Document_Forms.VarDefForms
{
    /// <summary>
    /// Editor for a wireless channel variable
    /// </summary>
    public class VWlChannelEditor : VariableEditor
    {
        string cell_old_name;
        bool altRowSetter = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Channel_label;

        private System.Windows.Forms.ComboBox ChannelComboBox;
        private ComboBox Component_combo;
        private Label component_label;
        private RadioButton cell_selection_radio;
        protected ComboBox NameListComboBox;
        protected RadioButton SelectedNameRadioBut;
        protected RadioButton NameFieldRadioBut;
        private MuscleSelectorToolStrip ueToolStrip1;
        /// <summary>
        /// Brackets the control changes made after a tool strip hit. The strip and Component_combo
        /// handlers test its isSetting flag.
        /// </summary>
        private readonly ControlsSetter channelSetter = new ControlsSetter();
        /// <summary>
        /// Turned on while the radio handler changes the name list combo, so
        /// On_NameListComboBox_Changed does not notify for those changes.
        /// </summary>
        private readonly ControlsSetter MuscleNameSetter = new ControlsSetter();
        private readonly List<WlChannel> hitDefinition = new List<WlChannel>();
        /// <summary>Whether the combo boxes may be clicked.</summary>
        private bool Topographic_selector;
        /// <summary>Names list file the names combo comes from.</summary>
        protected string usedNamesListFileName = "";
        

        //---workaround constructor for pocket pc form designer
        public VWlChannelEditor() : base ()	{
            //---required for Windows.Forms Class Composition Designer support
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            this.ueToolStrip1 = new IxlaLix.MuscleSelectorToolStrip();
            this.Component_combo = new System.Windows.Forms.ComboBox();
            this.component_label = new System.Windows.Forms.Label();
            this.ChannelComboBox = new System.Windows.Forms.ComboBox();
            this.Channel_label = new System.Windows.Forms.Label();
            this.NameListComboBox = new System.Windows.Forms.ComboBox();
            this.cell_selection_radio = new System.Windows.Forms.RadioButton();
            this.NameFieldRadioBut = new System.Windows.Forms.RadioButton();
            this.SelectedNameRadioBut = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // ueToolStrip1
            // 
            this.ueToolStrip1.AllowMerge = false;
            this.ueToolStrip1.AutoSize = false;
            this.ueToolStrip1.Cursor = System.Windows.Forms.Cursors.Default;
            this.ueToolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.ueToolStrip1.Location = new System.Drawing.Point(0, 40);
            this.ueToolStrip1.Name = "ueToolStrip1";
            this.ueToolStrip1.Size = new System.Drawing.Size(658, 60);
            this.ueToolStrip1.TabIndex = 1;
            this.ueToolStrip1.Text = "toolStrip1";
            this.ueToolStrip1.SelectedElementChanged += new System.EventHandler(this.ueToolStrip1_SelectedElementChanged);
            this.ueToolStrip1.ElementHitted += new IxlaLix.ElementHittedEventHandler(this.ueToolStrip1_ElementHitted);
            // 
            // Component_combo
            // 
            this.Component_combo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.Component_combo.Location = new System.Drawing.Point(169, 140);
            this.Component_combo.MaxDropDownItems = 13;
            this.Component_combo.Name = "Component_combo";
            this.Component_combo.Size = new System.Drawing.Size(291, 21);
            this.Component_combo.TabIndex = 7;
            this.Component_combo.SelectedIndexChanged += new System.EventHandler(this.Component_combo_SelectedIndexChanged);
            // 
            // component_label
            // 
            this.component_label.AutoSize = true;
            this.component_label.Location = new System.Drawing.Point(169, 109);
            this.component_label.Name = "component_label";
            this.component_label.Size = new System.Drawing.Size(56, 13);
            this.component_label.TabIndex = 8;
            this.component_label.Text = "Component";
            // 
            // ChannelComboBox
            // 
            this.ChannelComboBox.AllowDrop = true;
            this.ChannelComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ChannelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChannelComboBox.Location = new System.Drawing.Point(3, 140);
            this.ChannelComboBox.Name = "ChannelComboBox";
            this.ChannelComboBox.Size = new System.Drawing.Size(155, 21);
            this.ChannelComboBox.Sorted = true;
            this.ChannelComboBox.TabIndex = 5;
            // 
            // Channel_label
            // 
            this.Channel_label.AutoSize = true;
            this.Channel_label.Location = new System.Drawing.Point(3, 109);
            this.Channel_label.Name = "Channel_label";
            this.Channel_label.Size = new System.Drawing.Size(44, 13);
            this.Channel_label.TabIndex = 6;
            this.Channel_label.Text = "Channel";
            // 
            // NameListComboBox
            // 
            this.NameListComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.NameListComboBox.Location = new System.Drawing.Point(169, 139);
            this.NameListComboBox.Name = "NameListComboBox";
            this.NameListComboBox.Size = new System.Drawing.Size(190, 21);
            this.NameListComboBox.TabIndex = 9;
            this.NameListComboBox.TextChanged += new System.EventHandler(this.On_NameListComboBox_Changed);
            // 
            // cell_selection_radio
            // 
            this.cell_selection_radio.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cell_selection_radio.Text = "Cell";
            this.cell_selection_radio.CheckedChanged += new System.EventHandler(this.OnSelectedAttributeRadioControlChanged);
            // 
            // NameFieldRadioBut
            // 
            this.NameFieldRadioBut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.NameFieldRadioBut.AutoSize = true;
            this.NameFieldRadioBut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.NameFieldRadioBut.Location = new System.Drawing.Point(5, 105);
            this.NameFieldRadioBut.Name = "NameFieldRadioBut";
            this.NameFieldRadioBut.Size = new System.Drawing.Size(56, 18);
            this.NameFieldRadioBut.TabIndex = 10;
            this.NameFieldRadioBut.Text = "Names";
            this.NameFieldRadioBut.CheckedChanged += new System.EventHandler(this.OnSelectedAttributeRadioControlChanged);
            // 
            // SelectedNameRadioBut
            // 
            this.SelectedNameRadioBut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SelectedNameRadioBut.AutoSize = true;
            this.SelectedNameRadioBut.Checked = true;
            this.SelectedNameRadioBut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.SelectedNameRadioBut.Location = new System.Drawing.Point(5, 140);
            this.SelectedNameRadioBut.Name = "SelectedNameRadioBut";
            this.SelectedNameRadioBut.Size = new System.Drawing.Size(94, 18);
            this.SelectedNameRadioBut.TabIndex = 11;
            this.SelectedNameRadioBut.TabStop = true;
            this.SelectedNameRadioBut.Text = "Selected name";
            this.SelectedNameRadioBut.SizeChanged += new System.EventHandler(this.name_combo_SizeChanged);
            // 
            // VWlChannelEditor
            // 
            this.Controls.Add(this.SelectedNameRadioBut);
            this.Controls.Add(this.NameFieldRadioBut);
            this.Controls.Add(this.NameListComboBox);
            this.Controls.Add(this.ChannelComboBox);
            this.Controls.Add(this.Channel_label);
            this.Controls.Add(this.Component_combo);
            this.Controls.Add(this.component_label);
            this.Controls.Add(this.ueToolStrip1);
            this.Name = "VWlChannelEditor";
            this.Size = new System.Drawing.Size(504, 176);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        //------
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
        //----------
        public override  void InitFormWithVariable(CVariable variable, bool varIsNew)
        {
            // A unique default name is taken only when a document is attached.
            if (varIsNew){
                if (document != null)
                    this.VarName = this.document.GetUniqueName("wl channel var");
            }
            base.InitFormWithVariable(variable, varIsNew);
            //----do after ... init cause document is required
	        CWlChannelVar tempvar = GetVariableToEdit(variable);
            this.SetVariable(tempvar);
            this.hitDefinition.Clear();

            this.channelSetter.ClearSet();
            DoInitChannelComboBox(tempvar);
            // The strip receives the variable's hit definition here, and the hit handler later
            // uses it to map element IDs to names and channels.
            this.ueToolStrip1.HitItemDefinition = tempvar.GetHitUEToolStripItemDefinition();
            if (!varIsNew)
            {
                // Only reopened variables change the component combo's state. It is disabled when
                // the name comes from a named field of another variable and enabled for every
                // other name type.
                if (tempvar.usedName.UsedName == NameSelector.Name_Type.Named_Field_Of_Other_Var)
                {
                    this.Component_combo.Enabled = false;
                }
                else
                    this.Component_combo.Enabled = true;

            }
            // The stored element is selected while FreezeEditing is true, and FreezeEditing is
            // released right after.
            this.ueToolStrip1.FreezeEditing = true;
            this.ueToolStrip1.SelectedElementID = tempvar.radio_button_index;
            this.ueToolStrip1.FreezeEditing = false;
            this.Topographic_selector = true; //----comboboxes are clickable ...
        }

        //------
        virtual protected CWlChannelVar GetVariableToEdit(CVariable variable)
        {
            // Virtual so a subclass can supply the variable to edit. The cast throws
            // InvalidCastException if the variable is not a CWlChannelVar.
            return (CWlChannelVar)variable;
        }

        //------
        virtual protected void DoInitChannelComboBox(CWlChannelVar variable)
        {
            // Each call rebuilds the list from the active system, so channels added since the last
            // call appear.
            this.ChannelComboBox.Items.Clear();
            this.ChannelComboBox.Enabled = true;
            //---all channels of the active wireless system
            WlChannel selectedItem = null;
            // Falls back to the first channel when none is the variable's channel; this needs at
            // least one channel in the active system.
            foreach(WlChannel channel in this.document.activeWlSystem.WlSensors.SelectMany(sensor => sensor))
            {
                this.ChannelComboBox.Items.Add(channel);
                if (channel == variable.Channel)
                        selectedItem = channel;
            }
            //---select the channel of the variable
            if (selectedItem == null)
                this.ChannelComboBox.SelectedIndex = 0;
            else
                this.ChannelComboBox.SelectedItem = selectedItem;
            this.ChannelComboBox.Sorted = true;
            // The name list combo is set to the variable's stored used name.
            UTUsefullFunctions.UpdateComboSelection(this.NameListComboBox, variable.usedName.Name, true);
            
        }

        //--------
        protected override void EndEdit()
        {
            CWlChannelVar var = GetVariableToEdit(this.variable);

            // Component_combo's SelectedItem is cast to WlChannel, so any selection it holds must
            // be a WlChannel.
            var.Init(VarName, (WlChannel) this.ChannelComboBox.SelectedItem,(WlChannel) this.Component_combo.SelectedItem, ueToolStrip1.SelectedElementID);
            // Whatever name mode was loaded, the saved name is marked as used only for this
            // variable and takes the variable's current Name.
            var.usedName.UsedName = NameSelector.Name_Type.Used_Only_For_This_Var;
            var.usedName.Name = variable.Name;
            base.EndEdit();

            //---inherited method must be called after modification to the variable

            //----notify the variable observers
            CDocument.InsertVariableAndNotifyAll(document, this.variable as CWlChannelVar);

        }

        /// <summary>
        /// Both the Names and the Cell radio are wired here. The Names radio enables the name list
        /// combo and unchecks Selected name; otherwise the name is rebuilt from the channel or the
        /// stored name.
        /// </summary>
        private void OnSelectedAttributeRadioControlChanged(object sender, EventArgs e)
        {
            bool usenames = NameFieldRadioBut.Checked;

            // The previous flag is saved and restored at the end, so a nested call leaves the
            // outer state as it was.
            bool wasSetting = MuscleNameSetter.isSetting;
            MuscleNameSetter.isSetting = true;
            NameListComboBox.Enabled = usenames;
            SelectedNameRadioBut.Checked = !usenames;
            this.MuscleNameSetter.ClearSet();
            this.MuscleNameSetter.SetStart();
            if (usenames)
            {
                //try find the muscle name in the names file
                int index = NameListComboBox.FindStringExact(variable.Name);
                // FindStringExact returns -1 when the variable's name is not in the list, and the
                // current selection then stays.
                if (index >=0 )
                    NameListComboBox.SelectedIndex = index;
            }

            else //--we don't want names. Remove the name of the variable, add the name of the muscle axis combo box 
            {

                // When the used name equals the variable name, VarName follows the selected
                // channel's display string; otherwise it takes the stored used name.
                CWlChannelVar ravar = this.variable as CWlChannelVar;
                if (ravar.usedName.Name_is_equal_variable_name)
                {
                    var muscleAxis = this.ChannelComboBox.SelectedItem as WlChannel;
                    this.VarName = muscleAxis.GetDisplayStr();
                }
                else
                    this.VarName = ravar.usedName.Name;
            }
            this.NotifyFormChange();
            MuscleNameSetter.isSetting = wasSetting;

        }


        private void On_NameListComboBox_Changed(object sender, EventArgs e)
        {
            // Changes made by the radio handler itself are not reported.
            if (MuscleNameSetter.isSetting) return;
            this.NotifyFormChange();
        }

        private void ueToolStrip1_ElementHitted(object sender, ElementHittedEventArgs e)
        {
            // Hits are ignored while the channel setter is active.
            if (this.channelSetter.isSetting)
                return;
            string str = "";

            if (this.ueToolStrip1.HitItemDefinition != null)
            {
                // With a section selector the element ID maps to a channel name, otherwise to a
                // muscle name.
                if (this.ueToolStrip1.HitItemDefinition.SectionSelectorExist)
                    str = this.ueToolStrip1.HitItemDefinition.getHitChannelName(e.ElementHitted.ID).ToString();
                else
                    str = this.ueToolStrip1.HitItemDefinition.getHitMuscleName(e.ElementHitted.ID);

                // The Cell radio keeps the current name; any other state replaces it with the hit
                // name.
                if (this.cell_selection_radio.Checked == false)
                    this.VarName = str;

            }

            //---reset the combo box according to the hitted cell
            this.channelSetter.SetStart();
            // The channel combo follows the hit element, whose channel comes from the hit
            // definition by element ID.
            WlChannel ch = (WlChannel)ueToolStrip1.HitItemDefinition.getWlChannelForElementID(e.ElementHitted.ID);
            ChannelComboBox.SelectedItem = ch;
            // With Selected name checked, the component box shows the same hit name.
            if (this.SelectedNameRadioBut.Checked == true)
            {
                this.Component_combo.Text = str;
            }

            NotifyFormChange();
            altRowSetter = false;
            this.channelSetter.SetStop();
        }

        /// <summary>
        /// Only selection changes outside the channel setter are reported.
        /// </summary>
        private void ueToolStrip1_SelectedElementChanged(object sender, EventArgs e)
        {
            if (this.channelSetter.isSetting)
                return;
            NotifyFormChange();
        }

        private void name_combo_SizeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// With Selected name checked, the component text becomes the name. Otherwise the channel
        /// display string is used, or the stored name followed by the names file in brackets, for
        /// example "Biceps (names.txt)".
        /// </summary>
        private void Component_combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.channelSetter.isSetting) return;
            
            if (this.SelectedNameRadioBut.Checked == true)                 //---body part name
                this.VarName = this.Component_combo.Text;
            else                                       
            {
                CWlChannelVar channelVar = (CWlChannelVar)this.variable;
                if (channelVar.usedName.Name_is_equal_variable_name)
                {
                    var muscleAxis = this.ChannelComboBox.SelectedItem as WlChannel;
                    this.VarName = muscleAxis.GetDisplayStr();
                }
                else
                    this.VarName = $"{channelVar.usedName.Name} ({this.usedNamesListFileName})";

            }    

            NotifyFormChange();

        }

    }
}
