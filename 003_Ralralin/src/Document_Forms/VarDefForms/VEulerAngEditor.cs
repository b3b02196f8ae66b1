/*
 * Edits one Euler angle of a CEulerAngVar on top of the three-marker form, adding a list of angle
 * units and a choice of which of the three angles is meant. The constructor fills the unit list
 * from degree on and fills the marker lists. InitFormWithVariable first lets the base take the
 * document, refill the marker lists and select markers, and then copies the unit, markers and
 * angle index into the controls. EndEdit lets the base store its part first and then writes the
 * same values back.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using System;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VEulerAngEditor : VEulerEditor
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.ComboBox UnitComboBox;
        protected System.Windows.Forms.Label UnitLabel;
        private System.Windows.Forms.ComboBox optionComboBox;
        private System.Windows.Forms.Label optionLabel;

        /// <summary>
        /// Euler-angle editor: three markers, the angle and its unit, written into a CEulerAngVar on
        /// EndEdit.
        /// </summary>
        public VEulerAngEditor()
        {
            InitializeComponent();

            // FillUnitsComboBox skips the enum values below degree, so the list starts at degree.
            FillUnitsComboBox(UnitComboBox, AngleUnitType.degree);
            // Outside the designer the marker lists are filled at once; an exception is only
            // written to the console and the form is still built.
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

            UnitComboBox.SelectedItem = (aVariable as CEulerAngVar).Unit.ToVarUnitString();
            SetMarkerComboBox(Marker1ComboBox, (aVariable as CEulerVar).Marker1);
            SetMarkerComboBox(Marker2ComboBox, (aVariable as CEulerVar).Marker2);
            SetMarkerComboBox(Marker3ComboBox, (aVariable as CEulerVar).Marker3);
            // The Euler angle 0, 1, 2 (kEulerAngle): phi, teta, psi.
            optionComboBox.SelectedIndex = (aVariable as CEulerAngVar).EulerAngle;
        }

        protected override void InitByDefault(CVariable aVariable)
        {
            base.InitByDefault(aVariable);
            // This runs after the base defaults; position 0 is the first unit listed, degree.
            UnitComboBox.SelectedIndex = 0;
        }

        protected override void EndEdit()
        {
            // The unit text is turned back into an angle unit, and the angle index is the option
            // position, 0 to 2, stored as a short.
            base.EndEdit();
            (this.EditedVariable as CEulerAngVar).Unit = ((string)UnitComboBox.SelectedItem).VarUnitToAngleUnit();
            (this.EditedVariable as CEulerVar).Marker1 = (Marker1ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerVar).Marker2 = (Marker2ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerVar).Marker3 = (Marker3ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerAngVar).EulerAngle = (short)optionComboBox.SelectedIndex;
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
