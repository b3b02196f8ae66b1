using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Linq;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VFPMomentEditor : VFPEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox MomentTypeComboBox;
        private System.Windows.Forms.Label MomentTypeLabel;

        public VFPMomentEditor()
        {
            InitializeComponent();
            FillMomentsComboBox(MomentTypeComboBox);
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

            // Unlike the force editor, the base init runs first for new variables too, then the
            // plate is overwritten with the next free one.
            if (varIsNew)
            {
                SetForcePlateNumCB(GetNextForcePlateToUse());
                SetMomentTypeComboBox(MomentTypeComboBox, FType.Net);
                // The default marker is chosen after the plate so it matches the new plate number.
                SetMarkerComboBox(MarkerComboBox, cuaTableEntryDetails1.VarArray.GetMarkerInfo().Where(m => Utility.cMiscUtilityFunctions.Get_Row_Index_from_forceplate_markerset((FPNumComboBox.SelectedIndex + 1), cuaTableEntryDetails1.VarArray.GetMarkerInfo()) == Utility.cMiscUtilityFunctions.Get_Row_Index_from_forceplate_markerset((FPNumComboBox.SelectedIndex + 1), m)).FirstOrDefault());
            }
            else
            {
                MomentTypeComboBox.SelectedItem = (aVariable as CFPMomentVar).Moment.ToString();
                SetMarkerComboBox(MarkerComboBox, (aVariable as CFPMomentVar).Marker);
                ApplyAltRefPointCheckbox.Checked = (aVariable as CFPMomentVar).ApplyAltRefPoint;
            }
        }

        protected override void EndEdit()
        {
            base.EndEdit();

            (this.EditedVariable as CFPMomentVar).FPNum = FPNumComboBox.SelectedIndex + 1;
            (this.EditedVariable as CFPMomentVar).Moment = (FType)Enum.Parse(typeof(FType), (string)MomentTypeComboBox.SelectedItem);
            (this.EditedVariable as CFPMomentVar).Marker = (MarkerComboBox.SelectedItem as CVarMarker);
            (this.EditedVariable as CFPMomentVar).ApplyAltRefPoint = ApplyAltRefPointCheckbox.Checked;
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
