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
        private int tempInteger = 0;
        private System.EventHandler<BindingListChangeEventArgs> mainContainerChanged;
        private CVarArray tempVarArray = null;

        /// <summary>
        /// Editor for imported variables with one or more dimensions.
        /// </summary>
        public VImportedEditor()
        {
            InitializeComponent();

            DimensionsUpDown.BackColor = Color.FromArgb(217, 233, 248);
        }

        private void FillGridView()
        {
            DimensionsGridView.Rows.Clear();
            DimensionsGridView.Refresh();

            // The grid holds one row per extra dimension: 3 dimensions give 2 rows, 1 gives none.
            if (DimensionsUpDown.Value >= 1)
            {
                if (DimensionsUpDown.Value > 1)
                    DimensionsGridView.Rows.Add((int)DimensionsUpDown.Value - 1);
            }
            else
            {
                // Values below 1 are reset to 1; that change fires ValueChanged again and refills
                // the grid.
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
            // Filled once; later calls keep the existing items.
            if (SourceTypeComboBox.Items.Count == 0)
            {
                foreach (string s in Enum.GetNames(typeof(Ralralin.DocClasses.VStandardComponentTypes)))
                {
                    SourceTypeComboBox.Items.Add(s);
                }
            }
        }

        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            // Works on a clone, so dimension and name changes go to tempVarArray until EndEdit.
            tempVarArray = (CVarArray)aVariable.Clone();
            // Reset to 1 before the base init so a value from an earlier variable does not carry
            // over.
            DimensionsUpDown.Value = 1;
            base.InitFormWithVariable(aVariable, varIsNew);
            FillImportSourceComboBox();
            if (!varIsNew)
            {
                // An empty expression gives an empty string, leaving the source and channel unset.
                string s = (aVariable as CImportedVariable).ReferencedMATDBExpression.Length == 0 ? "" : (aVariable as CImportedVariable).ReferencedMATDBExpression.ToString();
                ReferenceTextBox.Text = s;

                nameTextBox.Text = aVariable.GetVarName();
                // The stored count is one less than the control shows, so 2 stored dimensions
                // display as 3.
                DimensionsUpDown.Value = ((CImportedVariable)aVariable).GetNumberOfDimensions()+1;
                // References containing "Mas" select the last source type; others show the text
                // after the first '.' as the channel.
                if (s.Length>0)
                    if (s.Contains("Mas"))
                    {
                        SourceTypeComboBox.SelectedIndex = Enum.GetNames(typeof(Ralralin.DocClasses.VStandardComponentTypes)).Length-1;
                    }
                    else
                    {
                        // IndexOf returns -1 without a '.', so the whole string is taken as the
                        // channel.
                        ChannelTextBox.Text = s.Substring(s.IndexOf('.') + 1);
                        SourceTypeComboBox.SelectedItem = ((CImportedVariable)aVariable).STDType.ToString();
                    }
                IsActiveCheckBox.Checked = ((CImportedVariable)aVariable).IsActive;
            }
        }

        protected override void EndEdit()
        {
            // Clamps to at least 1 before saving.
            if(!(DimensionsUpDown.Value >= 1))
            {
                DimensionsUpDown.Value = 1;
            }

            base.EndEdit();

            this.tempVarArray.VarName = nameTextBox.Text;
            this.tempVarArray.SetNumberOfDimensions((int)DimensionsUpDown.Value);
            (this.EditedVariable as CImportedVariable).IsActive = IsActiveCheckBox.Checked;
            ((CImportedVariable)this.EditedVariable).InputData.Columns[0].ColumnName = ((CImportedVariable)this.EditedVariable).VarName;

            // Integer variables are limited to one dimension; the value is reset but not re-saved,
            // since the dimension count was already written above.
            if (cuaTableEntryDetails1.Type == VariableType.CINTEGER && DimensionsUpDown.Value > 1)
            {
                MessageBox.Show("Integer-Variables can only have one dimension!", "Note", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DimensionsUpDown.Value = 1;
            }
            else if (DimensionsUpDown.Value == 1)
            {
                // Rename and child renaming happen only in the one-dimension case.
                this.tempVarArray.SetNumberOfDimensions((int)DimensionsUpDown.Value);
                (this.EditedVariable as CImportedVariable).VarName = nameTextBox.Text;
                (this.EditedVariable as CImportedVariable).UpdateChildrenVarNames(nameTextBox.Text);

                if(tempVarArray.GetVarName()=="New Variable0")
                {
                    MessageBox.Show("Failed,","Message");
                }
            }

            // A missing or unparseable source type falls back to TOFR_UNSET instead of throwing.
            try
            {
                (this.EditedVariable as CImportedVariable).STDType = SourceTypeComboBox.SelectedItem == null ? VStandardComponentTypes.TOFR_UNSET : (VStandardComponentTypes)Enum.Parse(typeof(VStandardComponentTypes), (string)SourceTypeComboBox.SelectedItem);
            }
            catch
            {
                (this.EditedVariable as CImportedVariable).STDType = VStandardComponentTypes.TOFR_UNSET;
            }
        }

        private void ChannelComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            DimensionsGridView.Rows.Clear();
            DimensionsGridView.Refresh();
        }

        private void VarNameLabel_TextChanged(object sender, EventArgs e)
        {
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
