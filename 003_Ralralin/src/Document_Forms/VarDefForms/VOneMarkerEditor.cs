/*
 * Edits the one-marker variables (3D coordinates, 2D coordinates and displacement): the marker,
 * the coordinate axis and, for 2D, the camera. InitFormWithVariable takes the document from the
 * variable when none is set, refills the marker list, runs the base step and loads the controls
 * according to the variable's type. EndEdit runs the base step, stores axis and camera by type,
 * and sets the marker name on whichever of the three types the variable is.
 */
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
        private System.Windows.Forms.ComboBox AxisComboBox;
        private System.Windows.Forms.ComboBox CameraComboBox;
        private System.Windows.Forms.Label AxisLabel;
        private System.Windows.Forms.Label CameraLabel;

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
            // The list is refilled before the base step, so the selection below finds the
            // document's markers.
            FillMarkersComboBox(MarkerComboBox);
            base.InitFormWithVariable(aVariable, varIsNew);

            // The one-marker variables: the coordinates (3D, 2D) and the displacement of a marker.
            SetMarkerComboBox(MarkerComboBox, aVariable is CCoor3DVar c3 ? c3.MarkerName
                : aVariable is CCoor2DVar c2 ? c2.MarkerName : (aVariable as CDisplacementVar)?.MarkerName);
            // The axis of the coordinates, and the camera (from 1) of the image coordinates.
            AxisComboBox.Items.Clear();
            // 2D coordinates get X and Y, the other types X, Y and Z; a displacement selects X.
            AxisComboBox.Items.AddRange(aVariable is CCoor2DVar ? new object[] { "X", "Y" } : new object[] { "X", "Y", "Z" });
            AxisComboBox.SelectedIndex = aVariable is CCoor3DVar c3d ? c3d.Axis : aVariable is CCoor2DVar c2d ? c2d.AbsOrOrd : 0;
            CameraComboBox.Items.Clear();
            for (int n = 1; document != null && n <= document.Voies.Count; n++)
                CameraComboBox.Items.Add(n.ToString());
            // The list shows cameras from 1 while nucam counts from 0: with 3 cameras, nucam 2
            // selects "3", and nucam 3 selects nothing.
            CameraComboBox.SelectedIndex = aVariable is CCoor2DVar cam && cam.nucam < CameraComboBox.Items.Count ? cam.nucam : -1;
            CameraComboBox.Visible = CameraLabel.Visible = aVariable is CCoor2DVar;
        }

        protected override void EndEdit()
        {
            base.EndEdit();
            // A displacement stores no axis.
            if (variable is CCoor3DVar c3)
                c3.Axis = (short)AxisComboBox.SelectedIndex;
            if (variable is CCoor2DVar c2)
            {
                c2.AbsOrOrd = (short)AxisComboBox.SelectedIndex;
                // When no camera is selected, camera 0 is stored.
                c2.nucam = (short)Math.Max(0, CameraComboBox.SelectedIndex);
            }
            string name = (MarkerComboBox.SelectedItem as Marker)?.Name;
            // When no marker is selected, the marker name is left unchanged.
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
