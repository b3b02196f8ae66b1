using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Ralralin.Document_Forms.VarDefForms
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    public partial class VTwoMarkersEditor : VariableEditor
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.ComboBox Marker2ComboBox;
        protected System.Windows.Forms.Label Marker2Label;
        protected System.Windows.Forms.ComboBox Marker1ComboBox;
        protected System.Windows.Forms.Label Marker1Label;
        protected System.Windows.Forms.Label Segment1Label;

        /// <summary>
        /// Base for two-marker editors; both lists are filled at run time, and a failure leaves
        /// them empty, logged only to the console.
        /// </summary>
        public VTwoMarkersEditor()
        {
            InitializeComponent();

            if (!this.DesignMode)
            {
                try
                {
                    FillMarkersComboBox(Marker1ComboBox);
                    FillMarkersComboBox(Marker2ComboBox);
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
            // Both markers are set from the CTwoMkrVar; subclasses add more markers after this
            // call.
            SetMarkerComboBox(Marker1ComboBox, (aVariable as CTwoMkrVar).Marker1);
            SetMarkerComboBox(Marker2ComboBox, (aVariable as CTwoMkrVar).Marker2);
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
