using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VEulerEditor : VTwoMarkersEditor
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.ComboBox Marker3ComboBox;
        private System.Windows.Forms.Label Marker3Label;

        /// <summary>
        /// Base for the three-marker Euler editors: adds the third marker to the two-marker editor.
        /// </summary>
        public VEulerEditor()
        {
            InitializeComponent();
            if (!this.DesignMode)
            {
                try
                {
                    // Derived editors fill all three marker lists again after this runs, so the
                    // third list is filled twice.
                    FillMarkersComboBox(Marker3ComboBox);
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
            // Marker1 and Marker2 are set by the base two-marker editor; this adds only Marker3.
            SetMarkerComboBox(Marker3ComboBox, (aVariable as CEulerVar).Marker3);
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
