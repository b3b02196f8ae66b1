using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Linq;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VFPPositionEditor : VFPEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton XRadioButton;
        private System.Windows.Forms.RadioButton YRadioButton;
        private System.Windows.Forms.Label AxisLabel;

        public VFPPositionEditor()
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

            if (varIsNew)
            {
                // The plate is set before the marker lookup, which reads the selected plate index.
                SetForcePlateNumCB(GetNextForcePlateToUse());
                SetMarkerComboBox(MarkerComboBox, cuaTableEntryDetails1.VarArray.GetMarkerInfo().Where(m => Utility.cMiscUtilityFunctions.Get_Row_Index_from_forceplate_markerset((FPNumComboBox.SelectedIndex + 1), cuaTableEntryDetails1.VarArray.GetMarkerInfo()) == Utility.cMiscUtilityFunctions.Get_Row_Index_from_forceplate_markerset((FPNumComboBox.SelectedIndex + 1), m)).FirstOrDefault());
            }
            else
            {
                // The two radio buttons are set as opposites; X true means the X axis, otherwise
                // Y.
                XRadioButton.Checked = (aVariable as CFPPositionVar).X;
                YRadioButton.Checked = !(aVariable as CFPPositionVar).X;
                SetMarkerComboBox(MarkerComboBox, (aVariable as CFPPositionVar).Marker);
            }
        }

        protected override void EndEdit()
        {
            base.EndEdit();

            (this.EditedVariable as CFPPositionVar).FPNum = FPNumComboBox.SelectedIndex + 1;
            (this.EditedVariable as CFPPositionVar).X = XRadioButton.Checked;
            (this.EditedVariable as CFPPositionVar).Marker = (MarkerComboBox.SelectedItem as CVarMarker);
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
