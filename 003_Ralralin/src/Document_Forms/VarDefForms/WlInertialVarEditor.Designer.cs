namespace Ralralin.Document_Forms.VarDefForms
{
    partial class WlInertialVarEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.HPLabel = new System.Windows.Forms.Label();
            this.sensorComboBox = new System.Windows.Forms.ComboBox();
            this.DataItemLabel = new System.Windows.Forms.Label();
            this.DataItemComboBox = new System.Windows.Forms.ComboBox();
            this.NameFieldRadioBut = new System.Windows.Forms.RadioButton();
            this.SelectedNameRadioBut = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            //
            // HPLabel
            //
            this.HPLabel.Location = new System.Drawing.Point(3, 3);
            this.HPLabel.Name = "HPLabel";
            this.HPLabel.Size = new System.Drawing.Size(100, 21);
            this.HPLabel.TabIndex = 0;
            this.HPLabel.Text = "HP";
            this.HPLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // sensorComboBox
            //
            this.sensorComboBox.Location = new System.Drawing.Point(3, 30);
            this.sensorComboBox.Name = "sensorComboBox";
            this.sensorComboBox.Size = new System.Drawing.Size(262, 21);
            this.sensorComboBox.TabIndex = 1;
            this.sensorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // DataItemLabel
            //
            this.DataItemLabel.Location = new System.Drawing.Point(3, 57);
            this.DataItemLabel.Name = "DataItemLabel";
            this.DataItemLabel.Size = new System.Drawing.Size(100, 21);
            this.DataItemLabel.TabIndex = 2;
            this.DataItemLabel.Text = "DataItem";
            this.DataItemLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // DataItemComboBox
            //
            this.DataItemComboBox.Location = new System.Drawing.Point(110, 57);
            this.DataItemComboBox.Name = "DataItemComboBox";
            this.DataItemComboBox.Size = new System.Drawing.Size(155, 21);
            this.DataItemComboBox.TabIndex = 3;
            this.DataItemComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // NameFieldRadioBut
            //
            this.NameFieldRadioBut.Location = new System.Drawing.Point(3, 84);
            this.NameFieldRadioBut.Name = "NameFieldRadioBut";
            this.NameFieldRadioBut.Size = new System.Drawing.Size(262, 21);
            this.NameFieldRadioBut.TabIndex = 4;
            this.NameFieldRadioBut.Text = "NameField";
            //
            // SelectedNameRadioBut
            //
            this.SelectedNameRadioBut.Location = new System.Drawing.Point(3, 111);
            this.SelectedNameRadioBut.Name = "SelectedNameRadioBut";
            this.SelectedNameRadioBut.Size = new System.Drawing.Size(262, 21);
            this.SelectedNameRadioBut.TabIndex = 5;
            this.SelectedNameRadioBut.Text = "SelectedName";
            this.sensorComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSensorComboBox_SelChanged);
            this.DataItemComboBox.SelectedIndexChanged += new System.EventHandler(this.OData_Item_ComboBox_SelectedIndexChanged);
            //
            // WlInertialVarEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SelectedNameRadioBut);
            this.Controls.Add(this.NameFieldRadioBut);
            this.Controls.Add(this.DataItemComboBox);
            this.Controls.Add(this.DataItemLabel);
            this.Controls.Add(this.sensorComboBox);
            this.Controls.Add(this.HPLabel);
            this.Name = "WlInertialVarEditor";
            this.Size = new System.Drawing.Size(290, 141);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
