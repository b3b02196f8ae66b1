/*
 * Edits a CEulerParamVar: three markers and a parameter set. The constructor fills the marker
 * lists and the parameter sets. InitFormWithVariable calls the base, which takes the document,
 * refills the marker lists and selects markers, and then selects the three markers and the set.
 * EndEdit lets the base store its part and then writes the three markers and the set back.
 */
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VEulerParamEditor : VEulerEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox ParameterSetComboBox;
        private System.Windows.Forms.Label ParameterSetLabel;

        public VEulerParamEditor()
        {
            InitializeComponent();

            if (!this.DesignMode)
            {
                try
                {
                    FillMarkersComboBox(Marker1ComboBox);
                    FillMarkersComboBox(Marker2ComboBox);
                    FillMarkersComboBox(Marker3ComboBox);
                    // The sets come from CParameterSet.EulerParams and do not need the document.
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

            ////// Markers:
            SetMarkerComboBox(Marker1ComboBox, (aVariable as CEulerVar).Marker1);
            SetMarkerComboBox(Marker2ComboBox, (aVariable as CEulerVar).Marker2);
            SetMarkerComboBox(Marker3ComboBox, (aVariable as CEulerVar).Marker3);
            // The set is selected by the object itself; EndEdit reads it back with an as cast, so
            // when nothing is selected, null is stored.
            SetParameterSetComboBox(ParameterSetComboBox, (aVariable as CEulerParamVar).ParameterSet);
        }

        protected override void EndEdit()
        {
            // Each marker stored is the selected object, or null when none is selected.
            base.EndEdit();

            ////// Markers:
            (this.EditedVariable as CEulerVar).Marker1 = (Marker1ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerVar).Marker2 = (Marker2ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerVar).Marker3 = (Marker3ComboBox.SelectedItem as Marker);
            (this.EditedVariable as CEulerParamVar).ParameterSet = (ParameterSetComboBox.SelectedItem as CParameterSet);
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
