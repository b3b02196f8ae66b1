namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VFPPositionEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.XRadioButton = new System.Windows.Forms.RadioButton();
            this.YRadioButton = new System.Windows.Forms.RadioButton();
            this.AxisLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // XRadioButton
            //
            this.XRadioButton.Location = new System.Drawing.Point(3, 57);
            this.XRadioButton.Name = "XRadioButton";
            this.XRadioButton.Size = new System.Drawing.Size(262, 21);
            this.XRadioButton.TabIndex = 0;
            this.XRadioButton.Text = "X";
            //
            // YRadioButton
            //
            this.YRadioButton.Location = new System.Drawing.Point(3, 84);
            this.YRadioButton.Name = "YRadioButton";
            this.YRadioButton.Size = new System.Drawing.Size(262, 21);
            this.YRadioButton.TabIndex = 1;
            this.YRadioButton.Text = "Y";
            //
            // AxisLabel
            //
            this.AxisLabel.Location = new System.Drawing.Point(3, 111);
            this.AxisLabel.Name = "AxisLabel";
            this.AxisLabel.Size = new System.Drawing.Size(100, 21);
            this.AxisLabel.TabIndex = 2;
            this.AxisLabel.Text = "Axis";
            this.AxisLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // VFPPositionEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AxisLabel);
            this.Controls.Add(this.YRadioButton);
            this.Controls.Add(this.XRadioButton);
            this.Name = "VFPPositionEditor";
            this.Size = new System.Drawing.Size(290, 141);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
