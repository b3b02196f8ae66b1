namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VFPForceEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ForceTypeComboBox = new System.Windows.Forms.ComboBox();
            this.ForceTypeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // ForceTypeLabel
            //
            this.ForceTypeLabel.Location = new System.Drawing.Point(3, 57);
            this.ForceTypeLabel.Name = "ForceTypeLabel";
            this.ForceTypeLabel.Size = new System.Drawing.Size(100, 21);
            this.ForceTypeLabel.TabIndex = 0;
            this.ForceTypeLabel.Text = "ForceType";
            this.ForceTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ForceTypeComboBox
            //
            this.ForceTypeComboBox.Location = new System.Drawing.Point(110, 57);
            this.ForceTypeComboBox.Name = "ForceTypeComboBox";
            this.ForceTypeComboBox.Size = new System.Drawing.Size(155, 21);
            this.ForceTypeComboBox.TabIndex = 1;
            this.ForceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VFPForceEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ForceTypeLabel);
            this.Controls.Add(this.ForceTypeComboBox);
            this.Name = "VFPForceEditor";
            this.Size = new System.Drawing.Size(290, 87);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
