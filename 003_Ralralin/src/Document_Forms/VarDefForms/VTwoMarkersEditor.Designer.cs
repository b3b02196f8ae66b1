namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VTwoMarkersEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.Marker2ComboBox = new System.Windows.Forms.ComboBox();
            this.Marker2Label = new System.Windows.Forms.Label();
            this.Marker1ComboBox = new System.Windows.Forms.ComboBox();
            this.Marker1Label = new System.Windows.Forms.Label();
            this.Segment1Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // Marker2Label
            //
            this.Marker2Label.Location = new System.Drawing.Point(3, 3);
            this.Marker2Label.Name = "Marker2Label";
            this.Marker2Label.Size = new System.Drawing.Size(100, 21);
            this.Marker2Label.TabIndex = 0;
            this.Marker2Label.Text = "Marker2";
            this.Marker2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Marker2ComboBox
            //
            this.Marker2ComboBox.Location = new System.Drawing.Point(110, 3);
            this.Marker2ComboBox.Name = "Marker2ComboBox";
            this.Marker2ComboBox.Size = new System.Drawing.Size(155, 21);
            this.Marker2ComboBox.TabIndex = 1;
            this.Marker2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // Marker1Label
            //
            this.Marker1Label.Location = new System.Drawing.Point(3, 30);
            this.Marker1Label.Name = "Marker1Label";
            this.Marker1Label.Size = new System.Drawing.Size(100, 21);
            this.Marker1Label.TabIndex = 2;
            this.Marker1Label.Text = "Marker1";
            this.Marker1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Marker1ComboBox
            //
            this.Marker1ComboBox.Location = new System.Drawing.Point(110, 30);
            this.Marker1ComboBox.Name = "Marker1ComboBox";
            this.Marker1ComboBox.Size = new System.Drawing.Size(155, 21);
            this.Marker1ComboBox.TabIndex = 3;
            this.Marker1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // Segment1Label
            //
            this.Segment1Label.Location = new System.Drawing.Point(3, 57);
            this.Segment1Label.Name = "Segment1Label";
            this.Segment1Label.Size = new System.Drawing.Size(100, 21);
            this.Segment1Label.TabIndex = 4;
            this.Segment1Label.Text = "Segment1";
            this.Segment1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // VTwoMarkersEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Segment1Label);
            this.Controls.Add(this.Marker1Label);
            this.Controls.Add(this.Marker1ComboBox);
            this.Controls.Add(this.Marker2Label);
            this.Controls.Add(this.Marker2ComboBox);
            this.Name = "VTwoMarkersEditor";
            this.Size = new System.Drawing.Size(290, 87);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
