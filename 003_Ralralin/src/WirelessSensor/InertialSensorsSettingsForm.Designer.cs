namespace Ralralin.WirelessSensor
{
    partial class InertialSensorsSettingsForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DoInertialFilterRadBtn = new System.Windows.Forms.RadioButton();
            this.GenInertialTrajectoryRadBtn = new System.Windows.Forms.RadioButton();
            this.displaySwappedLegsCb3rdLevel = new System.Windows.Forms.CheckBox();
            this.inertialCameraResultsDataGridView = new System.Windows.Forms.DataGridView();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.calibrateButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.inertialCameraResultsDataGridView)).BeginInit();
            this.SuspendLayout();
            //
            // DoInertialFilterRadBtn
            //
            this.DoInertialFilterRadBtn.AutoSize = true;
            this.DoInertialFilterRadBtn.Checked = true;
            this.DoInertialFilterRadBtn.Location = new System.Drawing.Point(12, 12);
            this.DoInertialFilterRadBtn.Name = "DoInertialFilterRadBtn";
            this.DoInertialFilterRadBtn.TabStop = true;
            this.DoInertialFilterRadBtn.Text = "Filter the inertial trajectories";
            this.DoInertialFilterRadBtn.CheckedChanged += new System.EventHandler(this.DoInertialFilterRadBtn_CheckedChanged);
            //
            // GenInertialTrajectoryRadBtn
            //
            this.GenInertialTrajectoryRadBtn.AutoSize = true;
            this.GenInertialTrajectoryRadBtn.Location = new System.Drawing.Point(12, 35);
            this.GenInertialTrajectoryRadBtn.Name = "GenInertialTrajectoryRadBtn";
            this.GenInertialTrajectoryRadBtn.Text = "Generate the inertial trajectories";
            //
            // displaySwappedLegsCb3rdLevel
            //
            this.displaySwappedLegsCb3rdLevel.AutoSize = true;
            this.displaySwappedLegsCb3rdLevel.Enabled = false;
            this.displaySwappedLegsCb3rdLevel.Location = new System.Drawing.Point(12, 58);
            this.displaySwappedLegsCb3rdLevel.Name = "displaySwappedLegsCb3rdLevel";
            this.displaySwappedLegsCb3rdLevel.Text = "Display swapped legs";
            //
            // inertialCameraResultsDataGridView
            //
            this.inertialCameraResultsDataGridView.AllowUserToAddRows = false;
            this.inertialCameraResultsDataGridView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.inertialCameraResultsDataGridView.Location = new System.Drawing.Point(12, 84);
            this.inertialCameraResultsDataGridView.Name = "inertialCameraResultsDataGridView";
            this.inertialCameraResultsDataGridView.Size = new System.Drawing.Size(560, 240);
            this.inertialCameraResultsDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.inertialCameraResultsDataGridView_CellMouseDown);
            //
            // linkLabel1
            //
            this.linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(12, 334);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Text = "How to use the system";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            //
            // calibrateButton
            //
            this.calibrateButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.calibrateButton.Location = new System.Drawing.Point(472, 329);
            this.calibrateButton.Name = "calibrateButton";
            this.calibrateButton.Size = new System.Drawing.Size(100, 23);
            this.calibrateButton.Text = "Calibrate";
            this.calibrateButton.Click += new System.EventHandler(this.calibrateButton_Click);
            //
            // InertialSensorsSettingsForm
            //
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.DoInertialFilterRadBtn);
            this.Controls.Add(this.GenInertialTrajectoryRadBtn);
            this.Controls.Add(this.displaySwappedLegsCb3rdLevel);
            this.Controls.Add(this.inertialCameraResultsDataGridView);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.calibrateButton);
            this.Name = "InertialSensorsSettingsForm";
            this.Text = "Inertial sensors settings";
            ((System.ComponentModel.ISupportInitialize)(this.inertialCameraResultsDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
