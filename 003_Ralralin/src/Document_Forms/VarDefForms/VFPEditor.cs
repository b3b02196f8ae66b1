/*
 * Base editor for force-plate variables: a list of plate numbers from 1 to the document's plate
 * count, and the plate the variable reads. A new variable gets the first plate that no variable
 * uses and hides the apply-original check box. An existing variable selects its own plate and has
 * the list entries painted according to whether each plate is in use. EndEdit stores the selected
 * position plus one as the plate number. FillAxisComboBox is used by the force and moment editors.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VFPEditor : VariableEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox ApplyOriginalCheckBox;
        protected System.Windows.Forms.ComboBox FPNumComboBox;
        private System.Windows.Forms.Label FPNumLabel;
        private System.Windows.Forms.ImageList forcePlateImageList;

        public VFPEditor()
        {
            InitializeComponent();
        }

        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            base.InitFormWithVariable(aVariable, varIsNew);

            if (varIsNew)
            {
                SetForcePlateNumCB(GetNextForcePlateToUse());
                ApplyOriginalCheckBox.Visible = false;
            }
            else
            {
                SetForcePlateNumCB((aVariable as CForcePlateVar).GetNumberOfFP());
                FPNumComboBox.SelectedIndex = (aVariable as CForcePlateVar).GetNumberOfFP() - 1;
                // The handler paints only when the combo's DrawMode is an owner-draw mode.
                FPNumComboBox.DrawItem += FPNumComboBox_DrawItem;
            }
        }

        protected override void EndEdit()
        {
            // With no selection the position is -1, so plate number 0 is stored.
            base.EndEdit();

            (this.EditedVariable as CForcePlateVar).SetNumberOfFP((short)(FPNumComboBox.SelectedIndex + 1));
        }

        /// <summary>
        /// Lists the document's plates by number (1 to the plate count) and selects the plate given.
        /// </summary>
        protected void SetForcePlateNumCB(int fpNum)
        {
            FPNumComboBox.Items.Clear();
            // Without a document the count is 0 and the list stays empty.
            int count = document == null ? 0 : document.ForcePlates.Count;
            for (int n = 1; n <= count; n++)
                FPNumComboBox.Items.Add(n.ToString());
            // Example: with 4 plates, plate 3 selects position 2, and plate 5 selects nothing.
            FPNumComboBox.SelectedIndex = fpNum >= 1 && fpNum <= count ? fpNum - 1 : -1;
        }

        /// <summary>
        /// The first plate that no variable uses yet; the first plate when all are used.
        /// </summary>
        protected int GetNextForcePlateToUse()
        {
            // Example: with plates 1 and 2 used and plate 3 free, 3 is returned; when every plate
            // is used, or there are no plates, 1 is returned.
            int count = document == null ? 0 : document.ForcePlates.Count;
            for (int n = 1; n <= count; n++)
                if (!IsForceplateInUse(n))
                    return n;
            return 1;
        }

        /// <summary>
        /// True when a variable of the document reads the plate of that number.
        /// </summary>
        bool IsForceplateInUse(int fpNum)
        {
            CForcePlate fp = document?.ForcePlates.Find(p => p.GetNumberOfFP() == fpNum);
            // When fp is not null the document was not null either, so the second access is
            // reached only when a document exists.
            return fp != null && document.Variables.CountFPVar(fp) > 0;
        }

        /// <summary>
        /// Fills an axis combo (X, Y, Z) and selects the axis given.
        /// </summary>
        protected static void FillAxisComboBox(ComboBox comboBox, int axis)
        {
            // The axes are added only once, so a second call only changes the selection; 0 is X, 1
            // is Y and 2 is Z.
            if (comboBox.Items.Count == 0)
                comboBox.Items.AddRange(new object[] { "X", "Y", "Z" });
            comboBox.SelectedIndex = axis;
        }

        private void FPNumComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            Brush brush;
            // e.Index + 1 is the plate number: a plate in use is drawn black on white, and a free
            // one white on red.
            if (IsForceplateInUse(e.Index + 1))
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                brush = Brushes.Black;
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                brush = Brushes.White;
            }
            e.Graphics.DrawString((e.Index + 1).ToString(), new Font("Microsoft Sans Serif", 8.25f), brush, e.Bounds.X, e.Bounds.Y);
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
