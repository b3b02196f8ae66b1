using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Linq;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VFPForceEditor : VFPEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox ForceTypeComboBox;
        private System.Windows.Forms.Label ForceTypeLabel;

        public VFPForceEditor()
        {
            InitializeComponent();
            FillForcesComboBox(ForceTypeComboBox);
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

        /// <summary>
        /// For a new variable the base init is skipped completely; only plate, labels, force type
        /// and marker are set here.
        /// </summary>
        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            if (varIsNew)
            {
                SetForcePlateNumCB(GetNextForcePlateToUse());
                // All four captions show the chosen plate, e.g. index 1 gives "FP#2".
                Label_Name.Text = "FP#" + (FPNumComboBox.SelectedIndex + 1);
                label1.Text = "FP#" + (FPNumComboBox.SelectedIndex + 1);
                label3.Text = "FP#" + (FPNumComboBox.SelectedIndex + 1);
                label6.Text = "FP#" + (FPNumComboBox.SelectedIndex + 1);

                SetForceTypeComboBox(ForceTypeComboBox, FType.Net);
                // Picks the first marker whose force-plate row index equals that of the whole
                // marker set for this plate, or null if none match.
                SetMarkerComboBox(MarkerComboBox, cuaTableEntryDetails1.VarArray.GetMarkerInfo().Where(m => Utility.cMiscUtilityFunctions.Get_Row_Index_from_forceplate_markerset((FPNumComboBox.SelectedIndex + 1), cuaTableEntryDetails1.VarArray.GetMarkerInfo()) == Utility.cMiscUtilityFunctions.Get_Row_Index_from_forceplate_markerset((FPNumComboBox.SelectedIndex + 1), m)).FirstOrDefault());
            }
            else
            {
                base.InitFormWithVariable(aVariable, varIsNew);

                ForceTypeComboBox.SelectedItem = (aVariable as CFPForceVar).Force.ToString();
                SetMarkerComboBox(MarkerComboBox, (aVariable as CFPForceVar).Marker);
                applyGrfOffsetCheckBox.Checked = aVariable.ApplyGRFOffsetToDevice;

                // The !varIsNew test is always true in this branch; the block runs only when the
                // base init selected a different plate.
                if (FPNumComboBox.SelectedIndex != (aVariable as CFPForceVar).FPNum - 1 && !varIsNew)
                {
                    SetForcePlateNumCB((aVariable as CFPForceVar).FPNum);
                    // IsNowChecking is held true around the index change so handlers bound to that
                    // flag can react differently.
                    IsNowChecking = true;

                    FPNumComboBox.SelectedIndex = (aVariable as CFPForceVar).FPNum - 1;
                    IsNowChecking = false;

                    Label_Name.Text = "FP#" + (aVariable as CFPForceVar).FPNum;
                    label1.Text = "FP#" + (aVariable as CFPForceVar).FPNum;
                    label3.Text = "FP#" + (aVariable as CFPForceVar).FPNum;
                    label6.Text = "FP#" + (aVariable as CFPForceVar).FPNum;

                    // The marker is set again after the plate change, which may have reset the
                    // marker list.
                    SetMarkerComboBox(MarkerComboBox, (aVariable as CFPForceVar).Marker);
                }
            }
        }

        protected override void EndEdit()
        {
            base.EndEdit();

            (this.EditedVariable as CFPForceVar).FPNum = FPNumComboBox.SelectedIndex + 1;
            (this.EditedVariable as CFPForceVar).Force = (FType)Enum.Parse(typeof(FType), (string)ForceTypeComboBox.SelectedItem);
            (this.EditedVariable as CFPForceVar).Marker = (MarkerComboBox.SelectedItem as CVarMarker);
            (this.EditedVariable as CFPForceVar).ApplyGRFOffsetToDevice = applyGrfOffsetCheckBox.Checked;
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
