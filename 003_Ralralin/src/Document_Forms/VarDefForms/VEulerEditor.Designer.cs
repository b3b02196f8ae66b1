namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VEulerEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.Marker3ComboBox = new System.Windows.Forms.ComboBox();
            this.Marker3Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // Marker3Label
            //
            this.Marker3Label.Location = new System.Drawing.Point(3, 84);
            this.Marker3Label.Name = "Marker3Label";
            this.Marker3Label.Size = new System.Drawing.Size(100, 21);
            this.Marker3Label.TabIndex = 0;
            this.Marker3Label.Text = "Marker3";
            this.Marker3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Marker3ComboBox
            //
            this.Marker3ComboBox.Location = new System.Drawing.Point(110, 84);
            this.Marker3ComboBox.Name = "Marker3ComboBox";
            this.Marker3ComboBox.Size = new System.Drawing.Size(155, 21);
            this.Marker3ComboBox.TabIndex = 1;
            this.Marker3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VEulerEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Marker3Label);
            this.Controls.Add(this.Marker3ComboBox);
            this.Name = "VEulerEditor";
            this.Size = new System.Drawing.Size(290, 114);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
