using Ralralin.DocClasses.Variable_Classes;
using System;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VOneMarkerEditor : VariableEditor
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.ComboBox MarkerComboBox;
        private System.Windows.Forms.Label MarkerLabel;

        /// <summary>
        /// Base for single-marker editors; the marker list is filled only at run time.
        /// </summary>
        public VOneMarkerEditor()
        {
            InitializeComponent();

            if (!this.DesignMode)
            {
                try
                {
                    FillMarkersComboBox(MarkerComboBox);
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

            // Assumes the variable is a COneMkrVar; any other type gives null and a
            // NullReferenceException.
            SetMarkerComboBox(MarkerComboBox, (aVariable as COneMkrVar).Marker);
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
