using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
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
            // The document is known only now: the marker list is filled from it.
            if (document == null)
                document = aVariable?.Document as CDocument;
            FillMarkersComboBox(MarkerComboBox);
            base.InitFormWithVariable(aVariable, varIsNew);

            // The one-marker variables: the coordinates (3D, 2D) and the displacement of a marker.
            SetMarkerComboBox(MarkerComboBox, aVariable is CCoor3DVar c3 ? c3.MarkerName
                : aVariable is CCoor2DVar c2 ? c2.MarkerName : (aVariable as CDisplacementVar)?.MarkerName);
        }

        protected override void EndEdit()
        {
            base.EndEdit();
            string name = (MarkerComboBox.SelectedItem as Marker)?.Name;
            if (name == null)
                return;
            (variable as CCoor3DVar)?.SetMarkerName(name);
            (variable as CCoor2DVar)?.SetMarkerName(name);
            (variable as CDisplacementVar)?.SetMarkerName(name);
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
