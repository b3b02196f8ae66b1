using System;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using Ralralin;
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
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
        /// Index of the force plate currently being edited; the displayed and read parameters refer
        /// to this plate.
        /// </summary>
        private int cur_force_plate_ix;
        /// <summary>
        /// False locks the currently selected force plate, and true lets the user choose another
        /// one.
        /// </summary>
        private bool forcePlateSelectabilityFlag; //0: cannot change selected Force Plate, 1 can
        /// <summary>
        /// Static, so the last selected tab is shared by every instance of this form and reused
        /// when a new form opens.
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

        #endregion

        #region Constructor et form behaviour

        /// <summary>
        /// Form constructor
        /// </summary>

        public FPSetupForm()
        {
            // The form connects to no document here; that only happens through RegisterDoc.
            this.InitializeComponent();
        }
        /// <summary>
        /// Override of the parent class method to connect the Original document with this Form instance
        /// </summary>
        /// <param name="aDoc">The reference to the original document</param>
        public override void RegisterDoc(CDocument aDoc)
        {
        }
        /// <summary>
        /// Binding and unbinding must come in pairs so that handlers are not left attached to a
        /// previous document.
        /// </summary>
        private void BindParamsToScreen()
        {
        }
        private void UnBindParamsFromScreen()
        {
        }
        private void RefreshScreen()
        {            
        }
        private void SetEditable(bool editable)
        {
        }
        private void CopyGUIToDoc()
        {
        }
        private void CopyDocToGUI()
        {

        }
        /// <summary>
        /// Display copies the plate values into the controls, and the matching Read method copies
        /// them back; each pair has to cover the same fields.
        /// </summary>
        private void DisplayParametersValues(CForcePlate forcePlate)
        {
        }
        /// <summary>
        /// This writes the values from the controls back into the given plate and should mirror
        /// DisplayParametersValues.
        /// </summary>
        private void ReadParametersValues(CForcePlate forcePlate)
        {
        }
        /// <summary>
        /// Selecting a plate changes cur_force_plate_ix, so the current values should be read back
        /// before the index moves.
        /// </summary>
        private void SelectForcePlate(Int32 index)
        {
        }
        /// <summary>
        /// The geometry counterpart of DisplayParametersValues; it has to stay symmetric with
        /// ReadGeometry.
        /// </summary>
        private void DisplayGeometry(CForcePlate forcePlate)
        {
        }
        /// <summary>
        /// This writes the geometry controls back into the plate and should mirror DisplayGeometry.
        /// </summary>
        private void ReadGeometry(CForcePlate forcePlate)
        {
        }

        /// <summary>
        /// Changes here should be ignored while forcePlateSelectabilityFlag is false.
        /// </summary>
        private void ForcePlatesNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void PlateTypeCombox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void ActionButton1_Click(object sender, EventArgs e)
        {
        }

        private void ActionButton2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The new index can be stored in selected_tab_ix so it is restored the next time the form
        /// opens.
        /// </summary>
        private void ParametersTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void DisplayPicture(CForcePlate forcePlate)
        {
        }

        private void PlateButton1_Click(Object sender, EventArgs e)
        {
        }

        private void PlateButton2_Click(Object sender, EventArgs e)
        {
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
                // A null category name means no settings category is registered for this form.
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
        /// <summary>
        /// Resources are released through ReleaseComponents; components holds the designer-created
        /// ImageList and dialogs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        private void ReleaseComponents()
        {
        }
        #endregion
    }
}
