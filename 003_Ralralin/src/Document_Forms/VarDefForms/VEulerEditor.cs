/*
 * Base for the Euler editors: it adds a third marker list to the two-marker form, plus shared
 * helpers for unit lists and parameter-set lists. InitFormWithVariable takes the document from the
 * variable when none is set and refills all three marker lists. It then lets the two-marker base
 * select markers 1 and 2 by name, and selects marker 3 last.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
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

        public VEulerEditor()
        {
            InitializeComponent();
            if (!this.DesignMode)
            {
                try
                {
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
            // The document is known only now: the marker lists are filled from it.
            if (document == null)
                document = aVariable?.Document as CDocument;
            // The lists are refilled before the base selects by name, so the names are looked up
            // in the document's current markers.
            FillMarkersComboBox(Marker1ComboBox);
            FillMarkersComboBox(Marker2ComboBox);
            FillMarkersComboBox(Marker3ComboBox);
            base.InitFormWithVariable(aVariable, varIsNew);
            SetMarkerComboBox(Marker3ComboBox, (aVariable as CEulerVar).Marker3);
        }

        protected void SetMarkerComboBox(ComboBox comboBox, Marker marker)
        {
            // A null marker passes a null name.
            SetMarkerComboBox(comboBox, marker?.Name);
        }

        /// <summary>
        /// Fills the combo with the texts of the units of a unit enum, from the unit first on.
        /// </summary>
        protected void FillUnitsComboBox<T>(ComboBox comboBox, T first) where T : struct, Enum
        {
            // Example: if first has the value 2 and the enum has five names, the items are
            // names[2] to names[4], so position 0 is the unit of value 2. The enum values are used
            // as indexes into the names.
            string[] names = VarUnits.UnitNames(typeof(T));
            comboBox.Items.Clear();
            for (int i = Convert.ToInt32(first); i < names.Length; i++)
                comboBox.Items.Add(names[i].ToVarUnitString());
        }

        protected void FillParameterSetsComboBox(ComboBox comboBox)
        {
            comboBox.Items.Clear();
            // The items are the CParameterSet objects themselves, so SelectedItem can be read back
            // as a parameter set.
            foreach (CParameterSet set in CParameterSet.EulerParams)
                comboBox.Items.Add(set);
        }

        protected void SetParameterSetComboBox(ComboBox comboBox, CParameterSet set)
        {
            comboBox.SelectedItem = set;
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
