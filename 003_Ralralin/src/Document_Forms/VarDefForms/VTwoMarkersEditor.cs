/*
 * Base form for editors that pick two markers, and through VEulerEditor three. Outside the
 * designer the constructor fills both marker lists. InitFormWithVariable runs the base step and
 * then selects both markers by the names held in a CAngleVar, CEulerAngVar or CEulerParamVar.
 */
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Ralralin.Document_Forms.VarDefForms
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    public partial class VTwoMarkersEditor : VariableEditor
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.ComboBox Marker2ComboBox;
        protected System.Windows.Forms.Label Marker2Label;
        protected System.Windows.Forms.ComboBox Marker1ComboBox;
        protected System.Windows.Forms.Label Marker1Label;
        protected System.Windows.Forms.Label Segment1Label;

        public VTwoMarkersEditor()
        {
            InitializeComponent();

            // Outside the designer the lists are filled at once; an exception is only written to
            // the console.
            if (!this.DesignMode)
            {
                try
                {
                    FillMarkersComboBox(Marker1ComboBox);
                    FillMarkersComboBox(Marker2ComboBox);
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
            // Both markers are set from the two-marker variable (an angle, Euler angle or Euler
            // parameter); subclasses add more markers after this call.
            string[] markers = aVariable is CAngleVar angle ? new[] { angle.Marker1Name, angle.Marker2Name }
                : aVariable is CEulerAngVar euler ? new[] { euler.Marker1Name, euler.Marker2Name }
                : aVariable is CEulerParamVar param ? new[] { param.Marker1Name, param.Marker2Name } : new string[2];
            // Any other variable type gives two null names.
            SetMarkerComboBox(Marker1ComboBox, markers[0]);
            SetMarkerComboBox(Marker2ComboBox, markers[1]);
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
