namespace Ralralin.Document_Forms.VarDefForms
{
    partial class WlInterSensorOrVarEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SensorLabel = new System.Windows.Forms.Label();
            this.SensorComboBox = new System.Windows.Forms.ComboBox();
            this.DataItemLabel = new System.Windows.Forms.Label();
            this.Component_combo = new System.Windows.Forms.ComboBox();
            this.OrientationDefinitionComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.NameFieldRadioBut = new System.Windows.Forms.RadioButton();
            this.SelectedNameRadioBut = new System.Windows.Forms.RadioButton();
            this.OrganizationalBodyPlanCheckBox = new System.Windows.Forms.CheckBox();
            this.BodyPlanNameComboBox = new System.Windows.Forms.ComboBox();
            this.bodyPlanLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // SensorLabel
            //
            this.SensorLabel.Location = new System.Drawing.Point(3, 3);
            this.SensorLabel.Name = "SensorLabel";
            this.SensorLabel.Size = new System.Drawing.Size(100, 21);
            this.SensorLabel.TabIndex = 0;
            this.SensorLabel.Text = "Sensor";
            this.SensorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // SensorComboBox
            //
            this.SensorComboBox.Location = new System.Drawing.Point(110, 3);
            this.SensorComboBox.Name = "SensorComboBox";
            this.SensorComboBox.Size = new System.Drawing.Size(155, 21);
            this.SensorComboBox.TabIndex = 1;
            this.SensorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // DataItemLabel
            //
            this.DataItemLabel.Location = new System.Drawing.Point(3, 30);
            this.DataItemLabel.Name = "DataItemLabel";
            this.DataItemLabel.Size = new System.Drawing.Size(100, 21);
            this.DataItemLabel.TabIndex = 2;
            this.DataItemLabel.Text = "DataItem";
            this.DataItemLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Component_combo
            //
            this.Component_combo.Location = new System.Drawing.Point(3, 57);
            this.Component_combo.Name = "Component_combo";
            this.Component_combo.Size = new System.Drawing.Size(262, 21);
            this.Component_combo.TabIndex = 3;
            this.Component_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // OrientationDefinitionComboBox
            //
            this.OrientationDefinitionComboBox.Location = new System.Drawing.Point(3, 84);
            this.OrientationDefinitionComboBox.Name = "OrientationDefinitionComboBox";
            this.OrientationDefinitionComboBox.Size = new System.Drawing.Size(262, 21);
            this.OrientationDefinitionComboBox.TabIndex = 4;
            this.OrientationDefinitionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(3, 111);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 21);
            this.label2.TabIndex = 5;
            this.label2.Text = "label2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // NameFieldRadioBut
            //
            this.NameFieldRadioBut.Location = new System.Drawing.Point(3, 138);
            this.NameFieldRadioBut.Name = "NameFieldRadioBut";
            this.NameFieldRadioBut.Size = new System.Drawing.Size(262, 21);
            this.NameFieldRadioBut.TabIndex = 6;
            this.NameFieldRadioBut.Text = "NameField";
            //
            // SelectedNameRadioBut
            //
            this.SelectedNameRadioBut.Location = new System.Drawing.Point(3, 165);
            this.SelectedNameRadioBut.Name = "SelectedNameRadioBut";
            this.SelectedNameRadioBut.Size = new System.Drawing.Size(262, 21);
            this.SelectedNameRadioBut.TabIndex = 7;
            this.SelectedNameRadioBut.Text = "SelectedName";
            //
            // OrganizationalBodyPlanCheckBox
            //
            this.OrganizationalBodyPlanCheckBox.Location = new System.Drawing.Point(3, 192);
            this.OrganizationalBodyPlanCheckBox.Name = "OrganizationalBodyPlanCheckBox";
            this.OrganizationalBodyPlanCheckBox.Size = new System.Drawing.Size(262, 21);
            this.OrganizationalBodyPlanCheckBox.TabIndex = 8;
            this.OrganizationalBodyPlanCheckBox.Text = "OrganizationalBodyPlan";
            //
            // BodyPlanNameComboBox
            //
            this.BodyPlanNameComboBox.Location = new System.Drawing.Point(3, 219);
            this.BodyPlanNameComboBox.Name = "BodyPlanNameComboBox";
            this.BodyPlanNameComboBox.Size = new System.Drawing.Size(262, 21);
            this.BodyPlanNameComboBox.TabIndex = 9;
            this.BodyPlanNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // bodyPlanLabel
            //
            this.bodyPlanLabel.Location = new System.Drawing.Point(3, 246);
            this.bodyPlanLabel.Name = "bodyPlanLabel";
            this.bodyPlanLabel.Size = new System.Drawing.Size(100, 21);
            this.bodyPlanLabel.TabIndex = 10;
            this.bodyPlanLabel.Text = "bodyPlan";
            this.bodyPlanLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OrganizationalBodyPlanCheckBox.CheckedChanged += new System.EventHandler(this.OnUseOrganizationalBodyPlanCheckBox_CheckChanged);
            this.SensorComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSensorComboBox_SelChanged);
            this.SelectedNameRadioBut.CheckedChanged += new System.EventHandler(this.OnAttributeRadioButtonChanged);
            this.Component_combo.SelectedIndexChanged += new System.EventHandler(this.OnComponent_combo_SelChanged);
            //
            // WlInterSensorOrVarEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bodyPlanLabel);
            this.Controls.Add(this.BodyPlanNameComboBox);
            this.Controls.Add(this.OrganizationalBodyPlanCheckBox);
            this.Controls.Add(this.SelectedNameRadioBut);
            this.Controls.Add(this.NameFieldRadioBut);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.OrientationDefinitionComboBox);
            this.Controls.Add(this.Component_combo);
            this.Controls.Add(this.DataItemLabel);
            this.Controls.Add(this.SensorComboBox);
            this.Controls.Add(this.SensorLabel);
            this.Name = "WlInterSensorOrVarEditor";
            this.Size = new System.Drawing.Size(290, 276);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
