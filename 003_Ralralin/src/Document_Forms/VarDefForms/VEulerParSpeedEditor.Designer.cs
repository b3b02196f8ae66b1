namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VEulerParSpeedEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.UseEulerRadioButton = new System.Windows.Forms.RadioButton();
            this.UseOffsetRadioButton = new System.Windows.Forms.RadioButton();
            this.ParameterSetLabel = new System.Windows.Forms.Label();
            this.ParameterSetComboBox = new System.Windows.Forms.ComboBox();
            this.UnitComboBox = new System.Windows.Forms.ComboBox();
            this.UnitLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // UseEulerRadioButton
            //
            this.UseEulerRadioButton.Location = new System.Drawing.Point(3, 111);
            this.UseEulerRadioButton.Name = "UseEulerRadioButton";
            this.UseEulerRadioButton.Size = new System.Drawing.Size(262, 21);
            this.UseEulerRadioButton.TabIndex = 0;
            this.UseEulerRadioButton.Text = "UseEuler";
            //
            // UseOffsetRadioButton
            //
            this.UseOffsetRadioButton.Location = new System.Drawing.Point(3, 138);
            this.UseOffsetRadioButton.Name = "UseOffsetRadioButton";
            this.UseOffsetRadioButton.Size = new System.Drawing.Size(262, 21);
            this.UseOffsetRadioButton.TabIndex = 1;
            this.UseOffsetRadioButton.Text = "UseOffset";
            //
            // ParameterSetLabel
            //
            this.ParameterSetLabel.Location = new System.Drawing.Point(3, 165);
            this.ParameterSetLabel.Name = "ParameterSetLabel";
            this.ParameterSetLabel.Size = new System.Drawing.Size(100, 21);
            this.ParameterSetLabel.TabIndex = 2;
            this.ParameterSetLabel.Text = "ParameterSet";
            this.ParameterSetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ParameterSetComboBox
            //
            this.ParameterSetComboBox.Location = new System.Drawing.Point(110, 165);
            this.ParameterSetComboBox.Name = "ParameterSetComboBox";
            this.ParameterSetComboBox.Size = new System.Drawing.Size(155, 21);
            this.ParameterSetComboBox.TabIndex = 3;
            this.ParameterSetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // UnitLabel
            //
            this.UnitLabel.Location = new System.Drawing.Point(3, 192);
            this.UnitLabel.Name = "UnitLabel";
            this.UnitLabel.Size = new System.Drawing.Size(100, 21);
            this.UnitLabel.TabIndex = 4;
            this.UnitLabel.Text = "Unit";
            this.UnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // UnitComboBox
            //
            this.UnitComboBox.Location = new System.Drawing.Point(110, 192);
            this.UnitComboBox.Name = "UnitComboBox";
            this.UnitComboBox.Size = new System.Drawing.Size(155, 21);
            this.UnitComboBox.TabIndex = 5;
            this.UnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VEulerParSpeedEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UnitLabel);
            this.Controls.Add(this.UnitComboBox);
            this.Controls.Add(this.ParameterSetComboBox);
            this.Controls.Add(this.ParameterSetLabel);
            this.Controls.Add(this.UseOffsetRadioButton);
            this.Controls.Add(this.UseEulerRadioButton);
            this.Name = "VEulerParSpeedEditor";
            this.Size = new System.Drawing.Size(290, 222);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
