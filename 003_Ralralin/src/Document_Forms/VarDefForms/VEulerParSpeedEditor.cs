/*
 * Edits a CEulerSpeedVar, the speed of Euler parameters from three markers, with a parameter set,
 * a speed unit and a choice between the Euler values and an offset. The constructor fills the unit
 * list from degree_per_second on, the marker lists and the parameter sets. InitFormWithVariable
 * calls the base, which refills and selects the markers, and then loads markers, set, mode and
 * unit. EndEdit lets the base store its part and writes every control back; on both sides the text
 * form of the unit depends on the offset mode.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VEulerParSpeedEditor : VEulerEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton UseEulerRadioButton;
        private System.Windows.Forms.RadioButton UseOffsetRadioButton;
        private System.Windows.Forms.Label ParameterSetLabel;
        private System.Windows.Forms.ComboBox ParameterSetComboBox;
        protected System.Windows.Forms.ComboBox UnitComboBox;
        protected System.Windows.Forms.Label UnitLabel;

        public VEulerParSpeedEditor()
        {
            InitializeComponent();

            // Units below degree_per_second are left out of the list.
            FillUnitsComboBox(UnitComboBox, AngVelocityUnitType.degree_per_second);
            if (!this.DesignMode)
            {
                try
                {
                    FillMarkersComboBox(Marker1ComboBox);
                    FillMarkersComboBox(Marker2ComboBox);
                    FillMarkersComboBox(Marker3ComboBox);
                    // The parameter sets come from the static list CParameterSet.EulerParams, not
                    // from the document.
                    FillParameterSetsComboBox(ParameterSetComboBox);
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

            SetMarkerComboBox(Marker1ComboBox, (aVariable as CEulerVar).Marker1);
            SetMarkerComboBox(Marker2ComboBox, (aVariable as CEulerVar).Marker2);
            SetMarkerComboBox(Marker3ComboBox, (aVariable as CEulerVar).Marker3);
            SetParameterSetComboBox(ParameterSetComboBox, (aVariable as CEulerSpeedVar).ParameterSet);
            // The two radio buttons are set as opposites from UseOffset.
            UseEulerRadioButton.Checked = !(aVariable as CEulerSpeedVar).UseOffset;
            UseOffsetRadioButton.Checked = (aVariable as CEulerSpeedVar).UseOffset;
            // The radio button was just set, so the offset mode picks the text form:
            // ToVarUnitStringDegreesExtraZero with the offset and ToVarUnitString without it.
            // EndEdit parses with the matching pair, so the two must change together.
            UnitComboBox.SelectedItem = UseOffsetRadioButton.Checked ? (aVariable as CEulerSpeedVar).Unit.ToVarUnitStringDegreesExtraZero() : (aVariable as CEulerSpeedVar).Unit.ToVarUnitString();
        }

        protected override void EndEdit()
        {
            base.EndEdit();

            (this.EditedVariable as CEulerVar).Marker1 = (Marker1ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerVar).Marker2 = (Marker2ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerVar).Marker3 = (Marker3ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerSpeedVar).ParameterSet = (ParameterSetComboBox.SelectedItem as CParameterSet);
            (this.EditedVariable as CEulerSpeedVar).UseOffset = UseOffsetRadioButton.Checked;
            (this.EditedVariable as CEulerSpeedVar).Unit = UseOffsetRadioButton.Checked ? ((string)UnitComboBox.SelectedItem).VarUnitToAngVelocityUnitDegreesExtraZero() : ((string)UnitComboBox.SelectedItem).VarUnitToAngVelocityUnit();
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
