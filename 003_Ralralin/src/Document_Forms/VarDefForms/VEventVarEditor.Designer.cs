namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VEventVarEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.LowerThresholdTextBox = new IxlaLix.FloatTextBox();
            this.UpperThresholdTextBox = new IxlaLix.FloatTextBox();
            this.thresholdsLabel = new System.Windows.Forms.Label();
            this.lowerThresholdLabel = new System.Windows.Forms.Label();
            this.upperThresholdLabel = new System.Windows.Forms.Label();
            this.NameOnLowerThresholdTextBox = new System.Windows.Forms.TextBox();
            this.NameOnUpperThresholdTextBox = new System.Windows.Forms.TextBox();
            this.namesLabel = new System.Windows.Forms.Label();
            this.nameOnLowerThresholdLabel = new System.Windows.Forms.Label();
            this.nameOnUpperThresholdLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lowerThresholdLabel
            //
            this.lowerThresholdLabel.Location = new System.Drawing.Point(3, 3);
            this.lowerThresholdLabel.Name = "lowerThresholdLabel";
            this.lowerThresholdLabel.Size = new System.Drawing.Size(100, 21);
            this.lowerThresholdLabel.TabIndex = 0;
            this.lowerThresholdLabel.Text = "lowerThreshold";
            this.lowerThresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // LowerThresholdTextBox
            //
            this.LowerThresholdTextBox.Location = new System.Drawing.Point(110, 3);
            this.LowerThresholdTextBox.Name = "LowerThresholdTextBox";
            this.LowerThresholdTextBox.Size = new System.Drawing.Size(155, 21);
            this.LowerThresholdTextBox.TabIndex = 1;
            //
            // upperThresholdLabel
            //
            this.upperThresholdLabel.Location = new System.Drawing.Point(3, 30);
            this.upperThresholdLabel.Name = "upperThresholdLabel";
            this.upperThresholdLabel.Size = new System.Drawing.Size(100, 21);
            this.upperThresholdLabel.TabIndex = 2;
            this.upperThresholdLabel.Text = "upperThreshold";
            this.upperThresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // UpperThresholdTextBox
            //
            this.UpperThresholdTextBox.Location = new System.Drawing.Point(110, 30);
            this.UpperThresholdTextBox.Name = "UpperThresholdTextBox";
            this.UpperThresholdTextBox.Size = new System.Drawing.Size(155, 21);
            this.UpperThresholdTextBox.TabIndex = 3;
            //
            // thresholdsLabel
            //
            this.thresholdsLabel.Location = new System.Drawing.Point(3, 57);
            this.thresholdsLabel.Name = "thresholdsLabel";
            this.thresholdsLabel.Size = new System.Drawing.Size(100, 21);
            this.thresholdsLabel.TabIndex = 4;
            this.thresholdsLabel.Text = "thresholds";
            this.thresholdsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nameOnLowerThresholdLabel
            //
            this.nameOnLowerThresholdLabel.Location = new System.Drawing.Point(3, 84);
            this.nameOnLowerThresholdLabel.Name = "nameOnLowerThresholdLabel";
            this.nameOnLowerThresholdLabel.Size = new System.Drawing.Size(100, 21);
            this.nameOnLowerThresholdLabel.TabIndex = 5;
            this.nameOnLowerThresholdLabel.Text = "nameOnLowerThreshold";
            this.nameOnLowerThresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // NameOnLowerThresholdTextBox
            //
            this.NameOnLowerThresholdTextBox.Location = new System.Drawing.Point(110, 84);
            this.NameOnLowerThresholdTextBox.Name = "NameOnLowerThresholdTextBox";
            this.NameOnLowerThresholdTextBox.Size = new System.Drawing.Size(155, 21);
            this.NameOnLowerThresholdTextBox.TabIndex = 6;
            //
            // nameOnUpperThresholdLabel
            //
            this.nameOnUpperThresholdLabel.Location = new System.Drawing.Point(3, 111);
            this.nameOnUpperThresholdLabel.Name = "nameOnUpperThresholdLabel";
            this.nameOnUpperThresholdLabel.Size = new System.Drawing.Size(100, 21);
            this.nameOnUpperThresholdLabel.TabIndex = 7;
            this.nameOnUpperThresholdLabel.Text = "nameOnUpperThreshold";
            this.nameOnUpperThresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // NameOnUpperThresholdTextBox
            //
            this.NameOnUpperThresholdTextBox.Location = new System.Drawing.Point(110, 111);
            this.NameOnUpperThresholdTextBox.Name = "NameOnUpperThresholdTextBox";
            this.NameOnUpperThresholdTextBox.Size = new System.Drawing.Size(155, 21);
            this.NameOnUpperThresholdTextBox.TabIndex = 8;
            //
            // namesLabel
            //
            this.namesLabel.Location = new System.Drawing.Point(3, 138);
            this.namesLabel.Name = "namesLabel";
            this.namesLabel.Size = new System.Drawing.Size(100, 21);
            this.namesLabel.TabIndex = 9;
            this.namesLabel.Text = "names";
            this.namesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // VEventVarEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nameOnUpperThresholdLabel);
            this.Controls.Add(this.nameOnLowerThresholdLabel);
            this.Controls.Add(this.namesLabel);
            this.Controls.Add(this.NameOnUpperThresholdTextBox);
            this.Controls.Add(this.NameOnLowerThresholdTextBox);
            this.Controls.Add(this.upperThresholdLabel);
            this.Controls.Add(this.lowerThresholdLabel);
            this.Controls.Add(this.thresholdsLabel);
            this.Controls.Add(this.UpperThresholdTextBox);
            this.Controls.Add(this.LowerThresholdTextBox);
            this.Name = "VEventVarEditor";
            this.Size = new System.Drawing.Size(290, 168);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
