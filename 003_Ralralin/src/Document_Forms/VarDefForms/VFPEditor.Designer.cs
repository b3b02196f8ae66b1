namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VFPEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.forcePlateImageList = new System.Windows.Forms.ImageList(this.components);
            this.ApplyOriginalCheckBox = new System.Windows.Forms.CheckBox();
            this.FPNumComboBox = new System.Windows.Forms.ComboBox();
            this.FPNumLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // ApplyOriginalCheckBox
            //
            this.ApplyOriginalCheckBox.Location = new System.Drawing.Point(3, 3);
            this.ApplyOriginalCheckBox.Name = "ApplyOriginalCheckBox";
            this.ApplyOriginalCheckBox.Size = new System.Drawing.Size(262, 21);
            this.ApplyOriginalCheckBox.TabIndex = 0;
            this.ApplyOriginalCheckBox.Text = "ApplyOriginal";
            //
            // FPNumLabel
            //
            this.FPNumLabel.Location = new System.Drawing.Point(3, 30);
            this.FPNumLabel.Name = "FPNumLabel";
            this.FPNumLabel.Size = new System.Drawing.Size(100, 21);
            this.FPNumLabel.TabIndex = 1;
            this.FPNumLabel.Text = "FPNum";
            this.FPNumLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // FPNumComboBox
            //
            this.FPNumComboBox.Location = new System.Drawing.Point(110, 30);
            this.FPNumComboBox.Name = "FPNumComboBox";
            this.FPNumComboBox.Size = new System.Drawing.Size(155, 21);
            this.FPNumComboBox.TabIndex = 2;
            this.FPNumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VFPEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FPNumLabel);
            this.Controls.Add(this.FPNumComboBox);
            this.Controls.Add(this.ApplyOriginalCheckBox);
            this.Name = "VFPEditor";
            this.Size = new System.Drawing.Size(290, 60);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
