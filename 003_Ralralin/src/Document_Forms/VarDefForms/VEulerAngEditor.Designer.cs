namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VEulerAngEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.UnitComboBox = new System.Windows.Forms.ComboBox();
            this.UnitLabel = new System.Windows.Forms.Label();
            this.optionComboBox = new System.Windows.Forms.ComboBox();
            this.optionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // UnitLabel
            //
            this.UnitLabel.Location = new System.Drawing.Point(3, 111);
            this.UnitLabel.Name = "UnitLabel";
            this.UnitLabel.Size = new System.Drawing.Size(100, 21);
            this.UnitLabel.TabIndex = 0;
            this.UnitLabel.Text = "Unit";
            this.UnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // UnitComboBox
            //
            this.UnitComboBox.Location = new System.Drawing.Point(110, 111);
            this.UnitComboBox.Name = "UnitComboBox";
            this.UnitComboBox.Size = new System.Drawing.Size(155, 21);
            this.UnitComboBox.TabIndex = 1;
            this.UnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // optionLabel
            //
            this.optionLabel.Location = new System.Drawing.Point(3, 138);
            this.optionLabel.Name = "optionLabel";
            this.optionLabel.Size = new System.Drawing.Size(100, 21);
            this.optionLabel.TabIndex = 2;
            this.optionLabel.Text = "option";
            this.optionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // optionComboBox
            //
            this.optionComboBox.Location = new System.Drawing.Point(110, 138);
            this.optionComboBox.Name = "optionComboBox";
            this.optionComboBox.Size = new System.Drawing.Size(155, 21);
            this.optionComboBox.TabIndex = 3;
            this.optionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionComboBox.Items.AddRange(new object[] { "phi", "teta", "psi" });
            //
            // VEulerAngEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.optionLabel);
            this.Controls.Add(this.optionComboBox);
            this.Controls.Add(this.UnitLabel);
            this.Controls.Add(this.UnitComboBox);
            this.Name = "VEulerAngEditor";
            this.Size = new System.Drawing.Size(290, 168);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
