/*
 * Edits a CImportedVar, whose values come from an outside source: the variable name, the source
 * mode, the program path, the list of variable names it reads and whether it is active. A
 * dimensions counter rebuilds a grid with one row fewer than the count and refuses counts below 1.
 * InitFormWithVariable resets the counter, runs the base step and, for an existing variable, loads
 * the fields. EndEdit clamps the counter, sets the name, runs the base step and writes the fields
 * back, parsing the mode from its enum name.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VImportedEditor : VariableEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox ImportGroupBox;
        private System.Windows.Forms.Label DimensionsLabel;
        private System.Windows.Forms.NumericUpDown DimensionsUpDown;
        private System.Windows.Forms.Label DimensionsGridLabel;
        private System.Windows.Forms.DataGridView DimensionsGridView;
        private System.Windows.Forms.TextBox ReferenceTextBox;
        private System.Windows.Forms.Label VarNameLabel;
        private System.Windows.Forms.Button ConvertButton;
        private System.Windows.Forms.ComboBox SourceTypeComboBox;
        private System.Windows.Forms.CheckBox IsActiveCheckBox;
        private System.Windows.Forms.Label SourceTypeLabel;
        private System.Windows.Forms.Label IsActiveLabel;
        private System.Windows.Forms.Label ReferenceLabel;
        private System.Windows.Forms.Label ChannelLabel;
        private System.Windows.Forms.TextBox ChannelTextBox;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.TextBox nameTextBox;

        public VImportedEditor()
        {
            InitializeComponent();

            DimensionsUpDown.BackColor = Color.FromArgb(217, 233, 248);
        }

        private void FillGridView()
        {
            DimensionsGridView.Rows.Clear();
            DimensionsGridView.Refresh();

            // Example: 3 gives 2 rows and 1 gives none. Below 1 a message is shown and the value
            // is put back to 1, which fires ValueChanged again and rebuilds the grid with no rows.
            if (DimensionsUpDown.Value >= 1)
            {
                if (DimensionsUpDown.Value > 1)
                    DimensionsGridView.Rows.Add((int)DimensionsUpDown.Value - 1);
            }
            else
            {
                MessageBox.Show("You must take one or more dimension... for the destination-varible", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DimensionsUpDown.Value = 1;
            }
        }

        private void DimensionsUpDown_ValueChanged(object sender, EventArgs e)
        {
            FillGridView();
        }

        private void FillImportSourceComboBox()
        {
            // The list is filled once with the enum names, so EndEdit can turn the selected text
            // back into a mode with Enum.Parse.
            if (SourceTypeComboBox.Items.Count == 0)
            {
                foreach (string s in Enum.GetNames(typeof(CImportedVar.DependencyModes)))
                {
                    SourceTypeComboBox.Items.Add(s);
                }
            }
        }

        /// <summary>
        /// Shows how the imported values are produced: the mode, the external program (reference),
        /// the variables it reads (channel) and whether it runs (active).
        /// </summary>
        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            // The counter is reset before loading, so the grid is rebuilt empty when the counter
            // held more than 1.
            DimensionsUpDown.Value = 1;
            base.InitFormWithVariable(aVariable, varIsNew);
            FillImportSourceComboBox();
            nameTextBox.Text = aVariable.VarName;
            // A new variable keeps whatever the other fields already hold.
            if (!varIsNew)
            {
                CImportedVar imported = (CImportedVar)aVariable;
                ReferenceTextBox.Text = imported.ExecProgramPath;
                // The names are joined with single spaces; EndEdit splits on spaces and drops
                // empty entries, so extra spaces typed between names are lost.
                ChannelTextBox.Text = string.Join(" ", imported.DependencyVarList);
                SourceTypeComboBox.SelectedItem = imported.DependencyMode.ToString();
                IsActiveCheckBox.Checked = imported.ExternDependency;
            }
        }

        protected override void EndEdit()
        {
            // A counter below 1 is put back to 1 before anything is stored.
            if(!(DimensionsUpDown.Value >= 1))
            {
                DimensionsUpDown.Value = 1;
            }

            VarName = nameTextBox.Text;
            base.EndEdit();

            CImportedVar imported = (CImportedVar)this.EditedVariable;
            imported.ExternDependency = IsActiveCheckBox.Checked;
            imported.ExecProgramPath = ReferenceTextBox.Text;
            imported.DependencyVarList = ChannelTextBox.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // A missing or unparseable mode falls back to the first one instead of throwing.
            try
            {
                imported.DependencyMode = SourceTypeComboBox.SelectedItem == null ? CImportedVar.DependencyModes.OtherVariable : (CImportedVar.DependencyModes)Enum.Parse(typeof(CImportedVar.DependencyModes), (string)SourceTypeComboBox.SelectedItem);
            }
            catch
            {
                imported.DependencyMode = CImportedVar.DependencyModes.OtherVariable;
            }
        }

        private void ChannelComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // The grid rows are cleared each time this handler runs.
            DimensionsGridView.Rows.Clear();
            DimensionsGridView.Refresh();
        }

        private void VarNameLabel_TextChanged(object sender, EventArgs e)
        {
            // The name box follows the label's text.
            nameTextBox.Text = VarNameLabel.Text;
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
