namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VOneMarkerEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.MarkerComboBox = new System.Windows.Forms.ComboBox();
            this.MarkerLabel = new System.Windows.Forms.Label();
            this.AxisComboBox = new System.Windows.Forms.ComboBox();
            this.CameraComboBox = new System.Windows.Forms.ComboBox();
            this.AxisLabel = new System.Windows.Forms.Label();
            this.CameraLabel = new System.Windows.Forms.Label();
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
            // AxisComboBox: X, Y (, Z) of the coordinates; CameraComboBox: the camera of 2D coordinates
            //
            this.AxisLabel.Location = new System.Drawing.Point(3, 30);
            this.AxisLabel.Size = new System.Drawing.Size(100, 21);
            this.AxisLabel.Text = "Axis";
            this.CameraLabel.Location = new System.Drawing.Point(3, 57);
            this.CameraLabel.Size = new System.Drawing.Size(100, 21);
            this.CameraLabel.Text = "Camera";
            this.AxisComboBox.Location = new System.Drawing.Point(110, 30);
            this.AxisComboBox.Name = "axisComboBox";
            this.AxisComboBox.Size = new System.Drawing.Size(155, 21);
            this.AxisComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CameraComboBox.Location = new System.Drawing.Point(110, 57);
            this.CameraComboBox.Name = "cameraComboBox";
            this.CameraComboBox.Size = new System.Drawing.Size(155, 21);
            this.CameraComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VOneMarkerEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MarkerLabel);
            this.Controls.Add(this.MarkerComboBox);
            this.Controls.Add(this.AxisComboBox);
            this.Controls.Add(this.CameraComboBox);
            this.Controls.Add(this.AxisLabel);
            this.Controls.Add(this.CameraLabel);
            this.Name = "VOneMarkerEditor";
            this.Size = new System.Drawing.Size(290, 87);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
