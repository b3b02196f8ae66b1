/*
 * Force-plate editor for a CPositionPFVar, with two radio buttons for the X or Y axis. After the
 * base step, InitFormWithVariable checks X for a new variable or for axis 0, and Y otherwise.
 * EndEdit stores 0 for X and 1 for Y.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Linq;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VFPPositionEditor : VFPEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton XRadioButton;
        private System.Windows.Forms.RadioButton YRadioButton;
        private System.Windows.Forms.Label AxisLabel;

        public VFPPositionEditor()
        {
            InitializeComponent();
        }

        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            base.InitFormWithVariable(aVariable, varIsNew);

            // The two radio buttons are set as opposites: X, otherwise Y; a new variable is on X.
            XRadioButton.Checked = varIsNew || (aVariable as CPositionPFVar).GetAxis() == 0;
            // Y is always set to the opposite of X, so exactly one of them is checked.
            YRadioButton.Checked = !XRadioButton.Checked;
        }

        protected override void EndEdit()
        {
            // Any axis other than 0 loads as Y and is written back as 1.
            base.EndEdit();

            (this.EditedVariable as CPositionPFVar).SetAxis((short)(XRadioButton.Checked ? 0 : 1));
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
