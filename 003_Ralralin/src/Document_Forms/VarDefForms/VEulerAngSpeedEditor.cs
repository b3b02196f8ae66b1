/*
 * Edits the angular speed of one Euler angle for a CEulerAngSpeedVar, on top of the three-marker
 * form: a speed-unit list, the choice of angle and a flag to scale to the treadmill. The
 * constructor fills the unit list from degree_per_frame on and fills the marker lists.
 * InitFormWithVariable calls the base, which takes the document and refills and selects the
 * markers, and then loads the unit, flag, markers and angle into the controls. EndEdit first lets
 * the base store its part and then copies every control back.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using System;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VEulerAngSpeedEditor : VEulerEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox ScaleToTreadmillCheckBox;
        private System.Windows.Forms.ComboBox optionComboBox;
        private System.Windows.Forms.Label optionLabel;
        protected System.Windows.Forms.ComboBox UnitComboBox;
        protected System.Windows.Forms.Label UnitLabel;

        /// <summary>
        /// Euler angular-speed editor: three markers, the angle, a speed unit and a treadmill-scaling
        /// flag.
        /// </summary>
        public VEulerAngSpeedEditor()
        {
            InitializeComponent();

            // The unit list starts at degree_per_frame; enum values below it are not offered.
            FillUnitsComboBox(UnitComboBox, AngVelocityUnitType.degree_per_frame);
            // Outside the designer the marker lists are filled at once; an exception is only
            // written to the console.
            if (!this.DesignMode)
            {
                try
                {
                    FillMarkersComboBox(Marker1ComboBox);
                    FillMarkersComboBox(Marker2ComboBox);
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

            // The unit is matched by its display text, which is the same text EndEdit parses back
            // with VarUnitToAngVelocityUnit.
            UnitComboBox.SelectedItem = (aVariable as CEulerAngSpeedVar).Unit.ToVarUnitString();
            ScaleToTreadmillCheckBox.Checked = (aVariable as CEulerAngSpeedVar).ScaleToTreadmill;
            SetMarkerComboBox(Marker1ComboBox, (aVariable as CEulerVar).Marker1);
            SetMarkerComboBox(Marker2ComboBox, (aVariable as CEulerVar).Marker2);
            SetMarkerComboBox(Marker3ComboBox, (aVariable as CEulerVar).Marker3);
            // The speed of the Euler angle 0, 1, 2 (kEulerAngle): phi, teta, psi.
            optionComboBox.SelectedIndex = (aVariable as CEulerAngSpeedVar).Axis;
        }

        protected override void EndEdit()
        {
            // The angle index comes from the option position, so a form left unchanged writes back
            // the Axis it was loaded with.
            base.EndEdit();
            (this.EditedVariable as CEulerAngSpeedVar).Unit = ((string)UnitComboBox.SelectedItem).VarUnitToAngVelocityUnit();
            (this.EditedVariable as CEulerAngSpeedVar).ScaleToTreadmill = ScaleToTreadmillCheckBox.Checked;
            (this.EditedVariable as CEulerVar).Marker1 = (Marker1ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerVar).Marker2 = (Marker2ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerVar).Marker3 = (Marker3ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerAngSpeedVar).Axis = (short)optionComboBox.SelectedIndex;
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
