/*
 * Force-plate editor for a CForcePFVar that adds the force axis, X, Y or Z, while VFPEditor
 * handles the plate itself. InitFormWithVariable loads the axis after the base step, with Z for a
 * new variable. EndEdit writes the selected position back as the axis.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Linq;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VFPForceEditor : VFPEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox ForceTypeComboBox;
        private System.Windows.Forms.Label ForceTypeLabel;

        public VFPForceEditor()
        {
            InitializeComponent();
            // Z, at position 2, is selected before any variable is loaded.
            FillAxisComboBox(ForceTypeComboBox, 2);
        }

        /// <summary>
        /// A new variable gets the next free plate and the vertical force (Z).
        /// </summary>
        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            base.InitFormWithVariable(aVariable, varIsNew);
            if (varIsNew)
                FillAxisComboBox(ForceTypeComboBox, 2);
            else
                FillAxisComboBox(ForceTypeComboBox, (aVariable as CForcePFVar).GetAxis());
        }

        protected override void EndEdit()
        {
            // The plate is stored by the base; the position 0, 1 or 2 is then stored as the axis.
            base.EndEdit();

            (this.EditedVariable as CForcePFVar).SetAxis((short)ForceTypeComboBox.SelectedIndex);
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
