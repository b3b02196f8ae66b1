namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VEulerParamEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ParameterSetComboBox = new System.Windows.Forms.ComboBox();
            this.ParameterSetLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // ParameterSetLabel
            //
            this.ParameterSetLabel.Location = new System.Drawing.Point(3, 111);
            this.ParameterSetLabel.Name = "ParameterSetLabel";
            this.ParameterSetLabel.Size = new System.Drawing.Size(100, 21);
            this.ParameterSetLabel.TabIndex = 0;
            this.ParameterSetLabel.Text = "ParameterSet";
            this.ParameterSetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ParameterSetComboBox
            //
            this.ParameterSetComboBox.Location = new System.Drawing.Point(110, 111);
            this.ParameterSetComboBox.Name = "ParameterSetComboBox";
            this.ParameterSetComboBox.Size = new System.Drawing.Size(155, 21);
            this.ParameterSetComboBox.TabIndex = 1;
            this.ParameterSetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VEulerParamEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ParameterSetLabel);
            this.Controls.Add(this.ParameterSetComboBox);
            this.Name = "VEulerParamEditor";
            this.Size = new System.Drawing.Size(290, 141);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
