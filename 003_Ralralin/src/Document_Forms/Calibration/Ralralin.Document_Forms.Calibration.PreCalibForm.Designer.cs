namespace Ralralin.Document_Forms.Calibration
{
    partial class PreCalibForm
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.startButton = new System.Windows.Forms.Button();
            this.cameraLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.camIndexTextBox = new System.Windows.Forms.TextBox();
            this.stopButton = new System.Windows.Forms.Button();
            this.markersGrid = new System.Windows.Forms.DataGridView();
            this.countLabel = new System.Windows.Forms.Label();
            this.thresholdLabel = new System.Windows.Forms.Label();
            this.modeLabel = new System.Windows.Forms.Label();
            this.thresholdUpDown = new System.Windows.Forms.NumericUpDown();
            this.modeComboBox = new System.Windows.Forms.ComboBox();
            this.showGridCheckBox = new System.Windows.Forms.CheckBox();
            this.idColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.positionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.markersGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdUpDown)).BeginInit();
            this.SuspendLayout();
            //
            // idColumn, positionColumn
            //
            this.idColumn.HeaderText = "Id";
            this.idColumn.Name = "idColumn";
            this.idColumn.ReadOnly = true;
            this.positionColumn.HeaderText = "Position";
            this.positionColumn.Name = "positionColumn";
            this.positionColumn.ReadOnly = true;
            this.markersGrid.AllowUserToAddRows = false;
            this.markersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.idColumn, this.positionColumn });
            this.thresholdUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            //
            // startButton
            //
            this.startButton.Location = new System.Drawing.Point(3, 3);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(262, 21);
            this.startButton.TabIndex = 0;
            this.startButton.Text = "start";
            this.startButton.Click += new System.EventHandler(this.OnStartClick);
            //
            // cameraLabel
            //
            this.cameraLabel.Location = new System.Drawing.Point(3, 30);
            this.cameraLabel.Name = "cameraLabel";
            this.cameraLabel.Size = new System.Drawing.Size(100, 21);
            this.cameraLabel.TabIndex = 1;
            this.cameraLabel.Text = "camera";
            this.cameraLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nameLabel
            //
            this.nameLabel.Location = new System.Drawing.Point(3, 57);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(100, 21);
            this.nameLabel.TabIndex = 2;
            this.nameLabel.Text = "name";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nameTextBox
            //
            this.nameTextBox.Location = new System.Drawing.Point(110, 57);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(155, 21);
            this.nameTextBox.TabIndex = 3;
            //
            // camIndexTextBox
            //
            this.camIndexTextBox.Location = new System.Drawing.Point(3, 84);
            this.camIndexTextBox.Name = "camIndexTextBox";
            this.camIndexTextBox.Size = new System.Drawing.Size(262, 21);
            this.camIndexTextBox.TabIndex = 4;
            //
            // stopButton
            //
            this.stopButton.Location = new System.Drawing.Point(3, 111);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(262, 21);
            this.stopButton.TabIndex = 5;
            this.stopButton.Text = "stop";
            this.stopButton.Click += new System.EventHandler(this.OnStopClick);
            //
            // markersGrid
            //
            this.markersGrid.Location = new System.Drawing.Point(3, 138);
            this.markersGrid.Name = "markersGrid";
            this.markersGrid.Size = new System.Drawing.Size(262, 100);
            this.markersGrid.TabIndex = 6;
            //
            // countLabel
            //
            this.countLabel.Location = new System.Drawing.Point(3, 244);
            this.countLabel.Name = "countLabel";
            this.countLabel.Size = new System.Drawing.Size(100, 21);
            this.countLabel.TabIndex = 7;
            this.countLabel.Text = "count";
            this.countLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // thresholdLabel
            //
            this.thresholdLabel.Location = new System.Drawing.Point(3, 271);
            this.thresholdLabel.Name = "thresholdLabel";
            this.thresholdLabel.Size = new System.Drawing.Size(100, 21);
            this.thresholdLabel.TabIndex = 8;
            this.thresholdLabel.Text = "threshold";
            this.thresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // thresholdUpDown
            //
            this.thresholdUpDown.Location = new System.Drawing.Point(110, 271);
            this.thresholdUpDown.Name = "thresholdUpDown";
            this.thresholdUpDown.Size = new System.Drawing.Size(155, 21);
            this.thresholdUpDown.TabIndex = 9;
            //
            // modeLabel
            //
            this.modeLabel.Location = new System.Drawing.Point(3, 298);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Size = new System.Drawing.Size(100, 21);
            this.modeLabel.TabIndex = 10;
            this.modeLabel.Text = "mode";
            this.modeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // modeComboBox
            //
            this.modeComboBox.Location = new System.Drawing.Point(110, 298);
            this.modeComboBox.Name = "modeComboBox";
            this.modeComboBox.Size = new System.Drawing.Size(155, 21);
            this.modeComboBox.TabIndex = 11;
            this.modeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // showGridCheckBox
            //
            this.showGridCheckBox.Location = new System.Drawing.Point(3, 325);
            this.showGridCheckBox.Name = "showGridCheckBox";
            this.showGridCheckBox.Size = new System.Drawing.Size(262, 21);
            this.showGridCheckBox.TabIndex = 12;
            this.showGridCheckBox.Text = "showGrid";
            //
            // PreCalibForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.showGridCheckBox);
            this.Controls.Add(this.modeComboBox);
            this.Controls.Add(this.thresholdUpDown);
            this.Controls.Add(this.modeLabel);
            this.Controls.Add(this.thresholdLabel);
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.markersGrid);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.camIndexTextBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.cameraLabel);
            this.Controls.Add(this.startButton);
            this.Name = "PreCalibForm";
            this.Size = new System.Drawing.Size(300, 355);
            ((System.ComponentModel.ISupportInitialize)(this.markersGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
