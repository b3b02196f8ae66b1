/*
 * Edits the document's force plates on copies: each plate is listed by name, and its type, first
 * channel, channel count, force unit and geometry are shown in the tabs. Editing always goes
 * through one current plate. Its values are read back from the controls whenever another plate is
 * chosen, one is retyped, or OK is pressed, so the controls are the only place the latest edits
 * live until then. Adding, removing and retyping plates change only the form's list. OK hands that
 * list to the document, writes the units onto the plates' channels, notifies listeners and
 * rebuilds fresh copies; Cancel just closes. Programmatic changes to the combo boxes are kept away
 * from their handlers by a flag that is cleared around each refill.
 */
using System;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Ralralin;
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms.AD_Forms;
using Ralralin.Utility_classes;
using IxlaLix;

#pragma warning disable CS0108, CS0114

namespace Ralralin.Document_Forms.AD_Forms
{
    /// <summary>
    /// This form describes the setup of a Force Plate like
    /// </summary>
    /// 
    public partial class FPSetupForm : DocDependantForm
    {
        #region Private Fields

        /// <summary>
        /// Index in plates of the plate shown in the controls, -1 when none; a non-negative value
        /// means the controls hold that plate's edits and must be read back before switching.
        /// </summary>
        private int cur_force_plate_ix;
        /// <summary>
        /// Cleared while the form fills the combo boxes itself, so their SelectedIndexChanged
        /// handlers ignore those changes and neither reselect nor retype a plate.
        /// </summary>
        private bool forcePlateSelectabilityFlag; //0: cannot change selected Force Plate, 1 can
        /// <summary>
        /// Static, so the tab last chosen is shared by every instance and a newly registered form
        /// opens on it.
        /// </summary>
        private static int selected_tab_ix;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox force_plate_picture;
        private System.Windows.Forms.Button plate_button1;
        private System.Windows.Forms.Button plate_button2;
        private System.Windows.Forms.Label header_label1;
        private System.Windows.Forms.Label header_label2;
        private System.Windows.Forms.Label header_label3;
        private System.Windows.Forms.TabControl parameters_tab_control;
        private System.Windows.Forms.TabPage general_tab_page;
        private System.Windows.Forms.ComboBox ForcePlatesNameComboBox;
        private System.Windows.Forms.ComboBox plate_type_combox;
        private System.Windows.Forms.NumericUpDown channel_offset_updown;
        private System.Windows.Forms.ComboBox unit_combox;
        private System.Windows.Forms.Label general_label1;
        private System.Windows.Forms.Label general_label2;
        private System.Windows.Forms.Label general_label3;
        private System.Windows.Forms.Label general_label4;
        private System.Windows.Forms.TabPage geometry_tab_page;
        private IxlaLix.IntegerTextBox geometry_int_box1;
        private IxlaLix.FloatTextBox geometry_float_box1;
        private IxlaLix.FloatTextBox geometry_float_box2;
        private IxlaLix.FloatTextBox geometry_float_box3;
        private System.Windows.Forms.Label geometry_label1;
        private System.Windows.Forms.Label geometry_label2;
        private System.Windows.Forms.Label geometry_label3;
        private System.Windows.Forms.Label geometry_label4;
        private IxlaLix.FloatTextBox geometry_float_box4;
        private IxlaLix.FloatTextBox geometry_float_box5;
        private IxlaLix.FloatTextBox geometry_float_box6;
        private System.Windows.Forms.Label geometry_label5;
        private System.Windows.Forms.Label geometry_label6;
        private System.Windows.Forms.Label geometry_label7;
        private System.Windows.Forms.Label geometry_label8;
        private IxlaLix.IntegerTextBox geometry_int_box2;
        private IxlaLix.IntegerTextBox geometry_int_box3;
        private System.Windows.Forms.Label geometry_label9;
        private System.Windows.Forms.Label geometry_label10;
        private System.Windows.Forms.Label geometry_label11;
        private System.Windows.Forms.Label geometry_label12;
        private System.Windows.Forms.Label geometry_label13;
        private System.Windows.Forms.Button action_button1;
        private System.Windows.Forms.Button action_button2;
        private System.Windows.Forms.Label misc_label1;
        private System.Windows.Forms.Label misc_label2;
        private System.Windows.Forms.Label misc_label3;
        private System.Windows.Forms.NumericUpDown misc_updown;
        private System.Windows.Forms.ImageList force_plate_images;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;

        /// <summary>
        /// The plates being edited (copies of the document's, which get them on OK), and the unit of each one's forces.
        /// </summary>
        private readonly CForcePlateArray plates = new CForcePlateArray();
        /// <summary>
        /// Keyed by the plate instances in plates; an entry is added or moved each time a plate is
        /// created, retyped or removed, so every plate in the list has one.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<CForcePlate, string> units = new System.Collections.Generic.Dictionary<CForcePlate, string>();

        #endregion

        #region Constructor et form behaviour

        /// <summary>
        /// Form constructor
        /// </summary>

        public FPSetupForm()
        {
            // Builds the designer controls; nothing can be shown until RegisterDoc supplies a
            // document.
            this.InitializeComponent();
        }
        /// <summary>
        /// Override of the parent class method to connect the Original document with this Form instance
        /// </summary>
        /// <param name="aDoc">The reference to the original document</param>
        public override void RegisterDoc(CDocument aDoc)
        {
            // The base call sets thisDoc, which CopyDocToGUI reads below.
            base.RegisterDoc(aDoc);
            plate_type_combox.Items.Clear();
            // Item i of the type combo box is the name of type kGENERIC_FP + i; the handlers use
            // SelectedIndex directly as a plate type, which assumes the types run on from there
            // without gaps.
            for (int type = kFPType.kGENERIC_FP; type <= kFPType.kStandardFP; type++)
                plate_type_combox.Items.Add(CForcePlate.GetTypeName(type));
            // Restores the tab shared through the static field.
            parameters_tab_control.SelectedIndex = selected_tab_ix;
            CopyDocToGUI();
        }
        private void BindParamsToScreen()
        {
        }
        private void UnBindParamsFromScreen()
        {
        }
        /// <summary>
        /// Lists the plates by name, the current one selected.
        /// </summary>
        private void RefreshScreen()
        {
            // Refilling the list resets its selection and raises SelectedIndexChanged, which would
            // otherwise select a plate in the middle of this refresh.
            forcePlateSelectabilityFlag = false;
            ForcePlatesNameComboBox.Items.Clear();
            foreach (CForcePlate forcePlate in plates)
                ForcePlatesNameComboBox.Items.Add(forcePlate.Name);
            // With -1, no name is selected.
            ForcePlatesNameComboBox.SelectedIndex = cur_force_plate_ix;
            forcePlateSelectabilityFlag = true;
            // With no current plate, the tabs and the remove button are disabled, so nothing can
            // be read from or written to a missing plate.
            SetEditable(cur_force_plate_ix >= 0);
        }
        private void SetEditable(bool editable)
        {
            parameters_tab_control.Enabled = editable;
            plate_button2.Enabled = editable;
        }
        /// <summary>
        /// The document gets the plates edited, with the unit of their forces on their channels; its force plate
        /// variables are joined to them, so their forces and centres of pressure follow.
        /// </summary>
        private void CopyGUIToDoc()
        {
            // The current plate's edits are still only in the controls; they are taken now so the
            // document gets them.
            if (cur_force_plate_ix >= 0)
            {
                ReadParametersValues(plates[cur_force_plate_ix]);
                ReadGeometry(plates[cur_force_plate_ix]);
            }
            // The document's plates are replaced by the form's own instances, not by copies of
            // them.
            thisDoc.ForcePlates.Clear();
            foreach (CForcePlate forcePlate in plates)
            {
                thisDoc.ForcePlates.Add(forcePlate);
                // At most three channels get the unit, starting at firstChanel and stopping at the
                // end of the channel table: with firstChanel 6 and 8 channels, only channels 6 and
                // 7 are set; an empty unit leaves the channels' units as they were.
                for (int k = 0; k < 3 && forcePlate.firstChanel + k < thisDoc.ChanelTab.Count; k++)
                    if (!string.IsNullOrEmpty(units[forcePlate]))
                        thisDoc.ChanelTab[forcePlate.firstChanel + k].Unit = units[forcePlate];
            }
            // Only variables already linked to a plate are touched, each one given back the number
            // it has.
            foreach (CForcePlateVar variable in thisDoc.Variables.OfType<CForcePlateVar>())
                if (variable.GetFP() != null)
                    variable.SetNumberOfFP(variable.GetNumberOfFP());
            // Listeners are told after the plates and channel units are in place, so they see the
            // final state.
            thisDoc.BroadcastDocChanged(kDocChgReasons.FPChanged, thisDoc.ForcePlates);
            // Rebuilds the form's list from new copies, so later edits in this form no longer
            // reach the plates the document now holds.
            CopyDocToGUI();
        }
        /// <summary>
        /// Copies of the document's plates are edited, the first one shown.
        /// </summary>
        private void CopyDocToGUI()
        {
            // Both collections are rebuilt together, keeping one unit entry for each copy.
            plates.Clear();
            units.Clear();
            foreach (CForcePlate forcePlate in thisDoc.ForcePlates)
            {
                // The copy is created with the original's type before its values are copied, so
                // its concrete class matches the original.
                CForcePlate copy = CForcePlate.Create(forcePlate.PlateType);
                copy.Copy(forcePlate);
                plates.Add(copy);
                // The unit shown is that of the plate's first channel, or empty when firstChanel
                // is past the end of the channel table.
                units[copy] = forcePlate.firstChanel < thisDoc.ChanelTab.Count ? thisDoc.ChanelTab[forcePlate.firstChanel].Unit : "";
            }
            // Cleared first, so SelectForcePlate does not read the controls into a plate of the
            // list just replaced.
            cur_force_plate_ix = -1;
            SelectForcePlate(plates.Count > 0 ? 0 : -1);
        }
        private void DisplayParametersValues(CForcePlate forcePlate)
        {
            // Setting the type combo box below raises its handler, which must not retype the plate
            // being displayed.
            forcePlateSelectabilityFlag = false;
            plate_type_combox.SelectedIndex = forcePlate.PlateType;
            channel_offset_updown.Value = forcePlate.firstChanel;
            unit_combox.Text = units[forcePlate];
            // The channel count is clamped into the control's range, because NumericUpDown.Value
            // throws outside Minimum..Maximum: with a maximum of 12, a count of 16 shows as 12.
            misc_updown.Value = Math.Max(misc_updown.Minimum, Math.Min(misc_updown.Maximum, forcePlate.nbChanels));
            forcePlateSelectabilityFlag = true;
        }
        private void ReadParametersValues(CForcePlate forcePlate)
        {
            // The decimals of the controls are cast to the short fields of the plate.
            forcePlate.firstChanel = (short)channel_offset_updown.Value;
            forcePlate.nbChanels = (short)misc_updown.Value;
            units[forcePlate] = unit_combox.Text;
        }
        private void SelectForcePlate(Int32 index)
        {
            // Saves the controls into the plate being left; the range check skips a stale index
            // when the list has shrunk.
            if (cur_force_plate_ix >= 0 && cur_force_plate_ix < plates.Count)
            {
                ReadParametersValues(plates[cur_force_plate_ix]);
                ReadGeometry(plates[cur_force_plate_ix]);
            }
            cur_force_plate_ix = index;
            RefreshScreen();
            // With no plate, the controls keep their last values but RefreshScreen has disabled
            // them.
            if (index < 0)
                return;
            DisplayParametersValues(plates[index]);
            DisplayGeometry(plates[index]);
            DisplayPicture(plates[index]);
        }
        private void DisplayGeometry(CForcePlate forcePlate)
        {
            geometry_int_box1.Value = forcePlate.itsLength;
            geometry_int_box2.Value = forcePlate.itsWidth;
            geometry_int_box3.Value = forcePlate.itsHeight;
            VELDENOR.PointD origin = forcePlate.GetOrigine();
            geometry_float_box1.Value = origin.X;
            geometry_float_box2.Value = origin.Y;
            geometry_float_box3.Value = origin.Z;
            float[] c3dOrigin = new float[3];
            forcePlate.GetC3D_Origin(c3dOrigin);
            // The C3D origin's Z is shown negated and only its Z is edited: a stored Z of -40
            // shows as 40.
            geometry_float_box4.Value = -c3dOrigin[2];
            geometry_float_box5.Value = forcePlate.b_SensorTo_x;
            geometry_float_box6.Value = forcePlate.a_SensorTo_y;
        }
        private void ReadGeometry(CForcePlate forcePlate)
        {
            // Each dimension is cast to short when stored in the plate.
            forcePlate.itsLength = (short)geometry_int_box1.GetValueSpecifiedOrElseZero();
            forcePlate.itsWidth = (short)geometry_int_box2.GetValueSpecifiedOrElseZero();
            forcePlate.itsHeight = (short)geometry_int_box3.GetValueSpecifiedOrElseZero();
            // The location is stored as floats, although the boxes hold wider values.
            forcePlate.SetLocation((float)geometry_float_box1.Value, (float)geometry_float_box2.Value, (float)geometry_float_box3.Value);
            // Writes the shown value back negated, so 40 becomes a Z of -40; X and Y of the C3D
            // origin are set to 0.
            forcePlate.SetC3D_Origin(new float[] { 0, 0, -(float)geometry_float_box4.Value });
            forcePlate.b_SensorTo_x = geometry_float_box5.Value;
            forcePlate.a_SensorTo_y = geometry_float_box6.Value;
        }

        private void ForcePlatesNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reselecting the plate already shown does nothing, so its controls are not read and
            // redisplayed.
            if (forcePlateSelectabilityFlag && ForcePlatesNameComboBox.SelectedIndex != cur_force_plate_ix)
                SelectForcePlate(ForcePlatesNameComboBox.SelectedIndex);
        }

        /// <summary>
        /// The current plate becomes a plate of the type chosen, keeping its name, number, channels and geometry.
        /// </summary>
        private void PlateTypeCombox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns on programmatic changes, with no current plate, or when the type chosen is
            // the plate's own type.
            if (!forcePlateSelectabilityFlag || cur_force_plate_ix < 0 || plate_type_combox.SelectedIndex == plates[cur_force_plate_ix].PlateType)
                return;
            CForcePlate old = plates[cur_force_plate_ix];
            // The latest edits are read into the old plate first, so the new one is built from
            // them.
            ReadParametersValues(old);
            ReadGeometry(old);
            // A new instance is needed because each type is created by CForcePlate.Create, which
            // the copy then follows.
            CForcePlate retyped = CForcePlate.Create(plate_type_combox.SelectedIndex);
            retyped.Document = thisDoc;
            retyped.SetNumberOfFP(old.GetNumberOfFP());
            retyped.Name = old.Name;
            retyped.firstChanel = old.firstChanel;
            retyped.itsLength = old.itsLength;
            retyped.itsWidth = old.itsWidth;
            retyped.itsHeight = old.itsHeight;
            retyped.SetOrigine(old.GetOrigine());
            retyped.b_SensorTo_x = old.b_SensorTo_x;
            retyped.a_SensorTo_y = old.a_SensorTo_y;
            // The unit moves to the new key, and the old plate's entry is dropped with it.
            units[retyped] = units[old];
            units.Remove(old);
            plates[cur_force_plate_ix] = retyped;
            // Cleared so SelectForcePlate does not read the controls again into the plate just
            // built.
            cur_force_plate_ix = -1;
            SelectForcePlate(plates.IndexOf(retyped));
        }

        /// <summary>
        /// OK: the document gets the plates.
        /// </summary>
        private void ActionButton1_Click(object sender, EventArgs e)
        {
            // Takes the current plate's edits, so no separate read is needed here.
            CopyGUIToDoc();
            Close();
        }

        /// <summary>
        /// Cancel: the edits are dropped.
        /// </summary>
        private void ActionButton2_Click(object sender, EventArgs e)
        {
            // The document still holds its own plates, untouched by the copies edited here.
            Close();
        }

        private void ParametersTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Kept in the static field for the next form opened.
            selected_tab_ix = parameters_tab_control.SelectedIndex;
        }

        private void DisplayPicture(CForcePlate forcePlate)
        {
            // The image list is indexed by plate type; a type with no image leaves the last
            // picture shown.
            if (force_plate_picture != null && force_plate_images != null && forcePlate.PlateType < force_plate_images.Images.Count)
                force_plate_picture.Image = force_plate_images.Images[forcePlate.PlateType];
        }

        /// <summary>
        /// Adds a plate of the type chosen (generic when none), numbered after the others, on the channels after theirs.
        /// </summary>
        private void PlateButton1_Click(Object sender, EventArgs e)
        {
            // With no type chosen, SelectedIndex is -1 and Math.Max replaces it with kGENERIC_FP.
            CForcePlate forcePlate = CForcePlate.Create(Math.Max(kFPType.kGENERIC_FP, plate_type_combox.SelectedIndex));
            forcePlate.Document = thisDoc;
            // Numbered after the plates already in the list: with two plates, the new one is 3 and
            // is named "Fp3".
            forcePlate.SetNumberOfFP(plates.Count + 1);
            forcePlate.Name = "Fp" + (plates.Count + 1);
            // Starts on the channel after the last plate's channels: a last plate starting at 6
            // with 6 channels gives 12; the first plate starts at 0.
            forcePlate.firstChanel = (short)(plates.Count == 0 ? 0 : plates[plates.Count - 1].firstChanel + plates[plates.Count - 1].nbChanels);
            // Every new plate starts with forces in N.
            units[forcePlate] = "N";
            plates.Add(forcePlate);
            // Selecting the new plate first saves the edits of the plate shown before it.
            SelectForcePlate(plates.Count - 1);
        }

        /// <summary>
        /// Removes the current plate; the next ones take its number.
        /// </summary>
        private void PlateButton2_Click(Object sender, EventArgs e)
        {
            // The remove button is disabled with no current plate, but this check guards a direct
            // call too.
            if (cur_force_plate_ix < 0)
                return;
            units.Remove(plates[cur_force_plate_ix]);
            plates.RemoveAt(cur_force_plate_ix);
            // Plates are renumbered 1..n in list order: removing the second of three makes the
            // third number 2.
            for (int i = 0; i < plates.Count; i++)
                plates[i].SetNumberOfFP(i + 1);
            // The removed plate's edits are dropped; without this, SelectForcePlate would read the
            // controls into the plate now at that index.
            cur_force_plate_ix = -1;
            SelectForcePlate(plates.Count > 0 ? 0 : -1);
        }

        private void MiscUpdown_ValueChanged(Object sender, EventArgs e)
        {
        }

        #endregion

        #region Document Handling
        /// <summary>
        /// Console which allow to close the corresponding document and stop all activities on it
        /// </summary>
        public override void DoOnClosing()
        {
        }
        #endregion

        // //////////////////////////////////Form specific methods///////////////////
        #region Config
        /// <summary>
        /// Name of the setting category of the form
        /// </summary>
        public static string CategoryName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Method called to Load the settings from the setup file
        /// </summary>
        /// <param name="reader">An opened XML file reader already positioned on the Doc tag of the 
        /// form settings file</param>
        public static void LoadSettings(System.Xml.XmlReader reader)
        {
        }

        /// <summary>
        /// Method called to save the settings of the form to the setup file
        /// </summary>
        /// <param name="writer">An opened XML file writer</param>
        public static void SaveSettings(System.Xml.XmlWriter writer)
        {
        }

        #endregion

        #region Ctor/Dtor
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when called from Dispose(), not from a finaliser.
            if (disposing)
                ReleaseComponents();
            base.Dispose(disposing);
        }

        private void ReleaseComponents()
        {
            components?.Dispose();
        }
        #endregion
    }
}
