namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VFPMomentEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.MomentTypeComboBox = new System.Windows.Forms.ComboBox();
            this.MomentTypeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // MomentTypeLabel
            //
            this.MomentTypeLabel.Location = new System.Drawing.Point(3, 57);
            this.MomentTypeLabel.Name = "MomentTypeLabel";
            this.MomentTypeLabel.Size = new System.Drawing.Size(100, 21);
            this.MomentTypeLabel.TabIndex = 0;
            this.MomentTypeLabel.Text = "MomentType";
            this.MomentTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // MomentTypeComboBox
            //
            this.MomentTypeComboBox.Location = new System.Drawing.Point(110, 57);
            this.MomentTypeComboBox.Name = "MomentTypeComboBox";
            this.MomentTypeComboBox.Size = new System.Drawing.Size(155, 21);
            this.MomentTypeComboBox.TabIndex = 1;
            this.MomentTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VFPMomentEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MomentTypeLabel);
            this.Controls.Add(this.MomentTypeComboBox);
            this.Name = "VFPMomentEditor";
            this.Size = new System.Drawing.Size(290, 87);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
