namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VEulerAngSpeedEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ScaleToTreadmillCheckBox = new System.Windows.Forms.CheckBox();
            this.optionComboBox = new System.Windows.Forms.ComboBox();
            this.optionLabel = new System.Windows.Forms.Label();
            this.UnitComboBox = new System.Windows.Forms.ComboBox();
            this.UnitLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // ScaleToTreadmillCheckBox
            //
            this.ScaleToTreadmillCheckBox.Location = new System.Drawing.Point(3, 111);
            this.ScaleToTreadmillCheckBox.Name = "ScaleToTreadmillCheckBox";
            this.ScaleToTreadmillCheckBox.Size = new System.Drawing.Size(262, 21);
            this.ScaleToTreadmillCheckBox.TabIndex = 0;
            this.ScaleToTreadmillCheckBox.Text = "ScaleToTreadmill";
            //
            // optionLabel
            //
            this.optionLabel.Location = new System.Drawing.Point(3, 138);
            this.optionLabel.Name = "optionLabel";
            this.optionLabel.Size = new System.Drawing.Size(100, 21);
            this.optionLabel.TabIndex = 1;
            this.optionLabel.Text = "option";
            this.optionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // optionComboBox
            //
            this.optionComboBox.Location = new System.Drawing.Point(110, 138);
            this.optionComboBox.Name = "optionComboBox";
            this.optionComboBox.Size = new System.Drawing.Size(155, 21);
            this.optionComboBox.TabIndex = 2;
            this.optionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionComboBox.Items.AddRange(new object[] { "phi", "teta", "psi" });
            //
            // UnitLabel
            //
            this.UnitLabel.Location = new System.Drawing.Point(3, 165);
            this.UnitLabel.Name = "UnitLabel";
            this.UnitLabel.Size = new System.Drawing.Size(100, 21);
            this.UnitLabel.TabIndex = 3;
            this.UnitLabel.Text = "Unit";
            this.UnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // UnitComboBox
            //
            this.UnitComboBox.Location = new System.Drawing.Point(110, 165);
            this.UnitComboBox.Name = "UnitComboBox";
            this.UnitComboBox.Size = new System.Drawing.Size(155, 21);
            this.UnitComboBox.TabIndex = 4;
            this.UnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VEulerAngSpeedEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UnitLabel);
            this.Controls.Add(this.UnitComboBox);
            this.Controls.Add(this.optionLabel);
            this.Controls.Add(this.optionComboBox);
            this.Controls.Add(this.ScaleToTreadmillCheckBox);
            this.Name = "VEulerAngSpeedEditor";
            this.Size = new System.Drawing.Size(290, 195);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
