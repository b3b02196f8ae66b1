namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VImportedEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ImportGroupBox = new System.Windows.Forms.GroupBox();
            this.DimensionsLabel = new System.Windows.Forms.Label();
            this.DimensionsUpDown = new System.Windows.Forms.NumericUpDown();
            this.DimensionsGridLabel = new System.Windows.Forms.Label();
            this.DimensionsGridView = new System.Windows.Forms.DataGridView();
            this.ReferenceTextBox = new System.Windows.Forms.TextBox();
            this.VarNameLabel = new System.Windows.Forms.Label();
            this.ConvertButton = new System.Windows.Forms.Button();
            this.SourceTypeComboBox = new System.Windows.Forms.ComboBox();
            this.IsActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.SourceTypeLabel = new System.Windows.Forms.Label();
            this.IsActiveLabel = new System.Windows.Forms.Label();
            this.ReferenceLabel = new System.Windows.Forms.Label();
            this.ChannelLabel = new System.Windows.Forms.Label();
            this.ChannelTextBox = new System.Windows.Forms.TextBox();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // ImportGroupBox
            //
            this.ImportGroupBox.Location = new System.Drawing.Point(3, 3);
            this.ImportGroupBox.Name = "ImportGroupBox";
            this.ImportGroupBox.Size = new System.Drawing.Size(262, 100);
            this.ImportGroupBox.TabIndex = 0;
            //
            // DimensionsLabel
            //
            this.DimensionsLabel.Location = new System.Drawing.Point(3, 109);
            this.DimensionsLabel.Name = "DimensionsLabel";
            this.DimensionsLabel.Size = new System.Drawing.Size(100, 21);
            this.DimensionsLabel.TabIndex = 1;
            this.DimensionsLabel.Text = "Dimensions";
            this.DimensionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // DimensionsUpDown
            //
            this.DimensionsUpDown.Location = new System.Drawing.Point(110, 109);
            this.DimensionsUpDown.Name = "DimensionsUpDown";
            this.DimensionsUpDown.Size = new System.Drawing.Size(155, 21);
            this.DimensionsUpDown.TabIndex = 2;
            //
            // DimensionsGridLabel
            //
            this.DimensionsGridLabel.Location = new System.Drawing.Point(3, 136);
            this.DimensionsGridLabel.Name = "DimensionsGridLabel";
            this.DimensionsGridLabel.Size = new System.Drawing.Size(100, 21);
            this.DimensionsGridLabel.TabIndex = 3;
            this.DimensionsGridLabel.Text = "DimensionsGrid";
            this.DimensionsGridLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // DimensionsGridView
            //
            this.DimensionsGridView.Location = new System.Drawing.Point(3, 163);
            this.DimensionsGridView.Name = "DimensionsGridView";
            this.DimensionsGridView.Size = new System.Drawing.Size(262, 100);
            this.DimensionsGridView.TabIndex = 4;
            //
            // ReferenceLabel
            //
            this.ReferenceLabel.Location = new System.Drawing.Point(3, 269);
            this.ReferenceLabel.Name = "ReferenceLabel";
            this.ReferenceLabel.Size = new System.Drawing.Size(100, 21);
            this.ReferenceLabel.TabIndex = 5;
            this.ReferenceLabel.Text = "Reference";
            this.ReferenceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ReferenceTextBox
            //
            this.ReferenceTextBox.Location = new System.Drawing.Point(110, 269);
            this.ReferenceTextBox.Name = "ReferenceTextBox";
            this.ReferenceTextBox.Size = new System.Drawing.Size(155, 21);
            this.ReferenceTextBox.TabIndex = 6;
            //
            // VarNameLabel
            //
            this.VarNameLabel.Location = new System.Drawing.Point(3, 296);
            this.VarNameLabel.Name = "VarNameLabel";
            this.VarNameLabel.Size = new System.Drawing.Size(100, 21);
            this.VarNameLabel.TabIndex = 7;
            this.VarNameLabel.Text = "VarName";
            this.VarNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nameTextBox
            //
            this.nameTextBox.Location = new System.Drawing.Point(110, 296);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(155, 20);
            this.nameTextBox.TabIndex = 16;
            //
            // ConvertButton
            //
            this.ConvertButton.Location = new System.Drawing.Point(3, 323);
            this.ConvertButton.Name = "ConvertButton";
            this.ConvertButton.Size = new System.Drawing.Size(262, 21);
            this.ConvertButton.TabIndex = 8;
            this.ConvertButton.Text = "Convert";
            //
            // SourceTypeLabel
            //
            this.SourceTypeLabel.Location = new System.Drawing.Point(3, 350);
            this.SourceTypeLabel.Name = "SourceTypeLabel";
            this.SourceTypeLabel.Size = new System.Drawing.Size(100, 21);
            this.SourceTypeLabel.TabIndex = 9;
            this.SourceTypeLabel.Text = "SourceType";
            this.SourceTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // SourceTypeComboBox
            //
            this.SourceTypeComboBox.Location = new System.Drawing.Point(110, 350);
            this.SourceTypeComboBox.Name = "SourceTypeComboBox";
            this.SourceTypeComboBox.Size = new System.Drawing.Size(155, 21);
            this.SourceTypeComboBox.TabIndex = 10;
            this.SourceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // IsActiveLabel
            //
            this.IsActiveLabel.Location = new System.Drawing.Point(3, 377);
            this.IsActiveLabel.Name = "IsActiveLabel";
            this.IsActiveLabel.Size = new System.Drawing.Size(100, 21);
            this.IsActiveLabel.TabIndex = 11;
            this.IsActiveLabel.Text = "IsActive";
            this.IsActiveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // IsActiveCheckBox
            //
            this.IsActiveCheckBox.Location = new System.Drawing.Point(110, 377);
            this.IsActiveCheckBox.Name = "IsActiveCheckBox";
            this.IsActiveCheckBox.Size = new System.Drawing.Size(155, 21);
            this.IsActiveCheckBox.TabIndex = 12;
            this.IsActiveCheckBox.Text = "IsActive";
            //
            // ChannelLabel
            //
            this.ChannelLabel.Location = new System.Drawing.Point(3, 404);
            this.ChannelLabel.Name = "ChannelLabel";
            this.ChannelLabel.Size = new System.Drawing.Size(100, 21);
            this.ChannelLabel.TabIndex = 13;
            this.ChannelLabel.Text = "Channel";
            this.ChannelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ChannelTextBox
            //
            this.ChannelTextBox.Location = new System.Drawing.Point(110, 404);
            this.ChannelTextBox.Name = "ChannelTextBox";
            this.ChannelTextBox.Size = new System.Drawing.Size(155, 21);
            this.ChannelTextBox.TabIndex = 14;
            //
            // InfoLabel
            //
            this.InfoLabel.Location = new System.Drawing.Point(3, 431);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(100, 21);
            this.InfoLabel.TabIndex = 15;
            this.InfoLabel.Text = "Info";
            this.InfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DimensionsUpDown.ValueChanged += new System.EventHandler(this.DimensionsUpDown_ValueChanged);
            this.VarNameLabel.TextChanged += new System.EventHandler(this.VarNameLabel_TextChanged);
            //
            // VImportedEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.InfoLabel);
            this.Controls.Add(this.ChannelTextBox);
            this.Controls.Add(this.ChannelLabel);
            this.Controls.Add(this.ReferenceLabel);
            this.Controls.Add(this.IsActiveLabel);
            this.Controls.Add(this.SourceTypeLabel);
            this.Controls.Add(this.IsActiveCheckBox);
            this.Controls.Add(this.SourceTypeComboBox);
            this.Controls.Add(this.ConvertButton);
            this.Controls.Add(this.VarNameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.ReferenceTextBox);
            this.Controls.Add(this.DimensionsGridView);
            this.Controls.Add(this.DimensionsGridLabel);
            this.Controls.Add(this.DimensionsUpDown);
            this.Controls.Add(this.DimensionsLabel);
            this.Controls.Add(this.ImportGroupBox);
            this.Name = "VImportedEditor";
            this.Size = new System.Drawing.Size(290, 461);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
