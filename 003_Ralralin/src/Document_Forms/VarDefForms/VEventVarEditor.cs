/*
 * Edits a CEventVar: two thresholds, each with the name of the event it sets off. After the base
 * step, InitFormWithVariable loads the low and high levels into the float text boxes and the two
 * names into the text boxes. EndEdit runs the base step first and then copies all four values back
 * as they stand in the controls.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using System;
using System.Data;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VEventVarEditor : VariableEditor
    {
        private System.ComponentModel.IContainer components = null;
        private IxlaLix.FloatTextBox LowerThresholdTextBox;
        private IxlaLix.FloatTextBox UpperThresholdTextBox;
        private System.Windows.Forms.Label thresholdsLabel;
        private System.Windows.Forms.Label lowerThresholdLabel;
        private System.Windows.Forms.Label upperThresholdLabel;
        private System.Windows.Forms.TextBox NameOnLowerThresholdTextBox;
        private System.Windows.Forms.TextBox NameOnUpperThresholdTextBox;
        private System.Windows.Forms.Label namesLabel;
        private System.Windows.Forms.Label nameOnLowerThresholdLabel;
        private System.Windows.Forms.Label nameOnUpperThresholdLabel;

        /// <summary>
        /// Event editor: the low and high levels and the name of the time event that brings each.
        /// </summary>
        public VEventVarEditor()
        {
            // This only builds the controls; all values come in through InitFormWithVariable.
            InitializeComponent();
        }

        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            base.InitFormWithVariable(aVariable, varIsNew);

            LowerThresholdTextBox.Value = (aVariable as CEventVar).LowLevelValue;
            UpperThresholdTextBox.Value = (aVariable as CEventVar).HighLevelValue;
            // The names are shown as stored; EndEdit takes the text boxes' text back, so a box
            // that was emptied stores an empty name.
            NameOnLowerThresholdTextBox.Text = (aVariable as CEventVar).LowLevelBaseEventName;
            NameOnUpperThresholdTextBox.Text = (aVariable as CEventVar).HighLevelBaseEventName;
        }

        protected override void EndEdit()
        {
            // The base part is stored first; the levels are then taken from the float boxes' Value
            // and the names from the text boxes.
            base.EndEdit();
            (this.EditedVariable as CEventVar).LowLevelValue = LowerThresholdTextBox.Value;
            (this.EditedVariable as CEventVar).HighLevelValue = UpperThresholdTextBox.Value;
            (this.EditedVariable as CEventVar).LowLevelBaseEventName = NameOnLowerThresholdTextBox.Text;
            (this.EditedVariable as CEventVar).HighLevelBaseEventName = NameOnUpperThresholdTextBox.Text;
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
