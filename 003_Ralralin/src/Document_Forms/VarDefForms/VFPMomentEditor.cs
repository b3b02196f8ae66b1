/*
 * Force-plate editor for a CMomentPFVar that adds the moment axis, X, Y or Z, while VFPEditor
 * handles the plate itself. InitFormWithVariable loads the axis after the base step, with Z for a
 * new variable. EndEdit writes the selected position back as the axis.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Linq;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VFPMomentEditor : VFPEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox MomentTypeComboBox;
        private System.Windows.Forms.Label MomentTypeLabel;

        public VFPMomentEditor()
        {
            InitializeComponent();
            // Z, at position 2, is selected before any variable is loaded.
            FillAxisComboBox(MomentTypeComboBox, 2);
        }

        /// <summary>
        /// A new variable gets the next free plate and the moment about the vertical (Z).
        /// </summary>
        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            base.InitFormWithVariable(aVariable, varIsNew);
            if (varIsNew)
                FillAxisComboBox(MomentTypeComboBox, 2);
            else
                FillAxisComboBox(MomentTypeComboBox, (aVariable as CMomentPFVar).GetAxis());
        }

        protected override void EndEdit()
        {
            // The plate is stored by the base; the position 0, 1 or 2 is then stored as the axis.
            base.EndEdit();

            (this.EditedVariable as CMomentPFVar).SetAxis((short)MomentTypeComboBox.SelectedIndex);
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
