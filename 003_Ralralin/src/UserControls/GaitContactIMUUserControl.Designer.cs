namespace Ralralin.UserControls
{
    partial class GaitContactIMUUserControl
    {
        #region Component Designer generated code

        /// <summary>
        /// A group with the side's check box and the choice of its inertial sensor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.but_left_right = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxImuSensor = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.but_left_right);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbxImuSensor);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(220, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Contact";
            //
            // but_left_right
            //
            this.but_left_right.AutoSize = true;
            this.but_left_right.Checked = true;
            this.but_left_right.CheckState = System.Windows.Forms.CheckState.Checked;
            this.but_left_right.Location = new System.Drawing.Point(8, 20);
            this.but_left_right.Name = "but_left_right";
            this.but_left_right.Size = new System.Drawing.Size(65, 17);
            this.but_left_right.TabIndex = 0;
            this.but_left_right.Text = "Enabled";
            this.but_left_right.CheckedChanged += new System.EventHandler(this.but_left_right_CheckedChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Sensor:";
            //
            // cbxImuSensor
            //
            this.cbxImuSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxImuSensor.Location = new System.Drawing.Point(60, 44);
            this.cbxImuSensor.Name = "cbxImuSensor";
            this.cbxImuSensor.Size = new System.Drawing.Size(150, 21);
            this.cbxImuSensor.TabIndex = 2;
            //
            // GaitContactIMUUserControl
            //
            this.Controls.Add(this.groupBox1);
            this.Name = "GaitContactIMUUserControl";
            this.Size = new System.Drawing.Size(220, 80);
            this.Load += new System.EventHandler(this.GaitContactIMUUserControl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
