namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VOneMarkerEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.MarkerComboBox = new System.Windows.Forms.ComboBox();
            this.MarkerLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // MarkerLabel
            //
            this.MarkerLabel.Location = new System.Drawing.Point(3, 3);
            this.MarkerLabel.Name = "MarkerLabel";
            this.MarkerLabel.Size = new System.Drawing.Size(100, 21);
            this.MarkerLabel.TabIndex = 0;
            this.MarkerLabel.Text = "Marker";
            this.MarkerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // MarkerComboBox
            //
            this.MarkerComboBox.Location = new System.Drawing.Point(110, 3);
            this.MarkerComboBox.Name = "MarkerComboBox";
            this.MarkerComboBox.Size = new System.Drawing.Size(155, 21);
            this.MarkerComboBox.TabIndex = 1;
            this.MarkerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VOneMarkerEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MarkerLabel);
            this.Controls.Add(this.MarkerComboBox);
            this.Name = "VOneMarkerEditor";
            this.Size = new System.Drawing.Size(290, 33);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
