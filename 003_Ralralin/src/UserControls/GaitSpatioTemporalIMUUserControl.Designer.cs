namespace Ralralin.UserControls
{
    public partial class GaitSpatioTemporalIMUUserControl : System.Windows.Forms.UserControl
    {
        #region Component Designer generated code

        /// <summary>
        /// The left and right contact panels side by side, the subject choice, the detection
        /// settings (stance threshold, time between contacts, angle scale) and the spine markers.
        /// </summary>
        private void InitializeComponent()
        {
            this.gaitContactLeftUserControl = new Ralralin.UserControls.GaitContactIMUUserControl();
            this.gaitContactRightUserControl = new Ralralin.UserControls.GaitContactIMUUserControl();
            this.diagramSubjectComboBox = new System.Windows.Forms.ComboBox();
            this.PresearchShowSensorStanceAngleCheckBox = new System.Windows.Forms.CheckBox();
            this.ScaleFactorAngleToAccNumeric = new System.Windows.Forms.NumericUpDown();
            this.render3DModelCheckBox = new System.Windows.Forms.CheckBox();
            this.stanceThresholdTMsNumeric = new System.Windows.Forms.NumericUpDown();
            this.maxTimeBetweenCycles = new System.Windows.Forms.NumericUpDown();
            this.PresearchSpinnMarkerOrientationCheckBox = new System.Windows.Forms.CheckBox();
            this.spinnMarkerListView = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this.ScaleFactorAngleToAccNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stanceThresholdTMsNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxTimeBetweenCycles)).BeginInit();
            this.SuspendLayout();
            //
            // gaitContactLeftUserControl
            //
            this.gaitContactLeftUserControl.BodySide = Ralralin.DocClasses.Gait.Side.Left;
            this.gaitContactLeftUserControl.Location = new System.Drawing.Point(3, 3);
            this.gaitContactLeftUserControl.Name = "gaitContactLeftUserControl";
            this.gaitContactLeftUserControl.Size = new System.Drawing.Size(220, 80);
            this.gaitContactLeftUserControl.TabIndex = 0;
            //
            // gaitContactRightUserControl
            //
            this.gaitContactRightUserControl.BodySide = Ralralin.DocClasses.Gait.Side.Right;
            this.gaitContactRightUserControl.Location = new System.Drawing.Point(229, 3);
            this.gaitContactRightUserControl.Name = "gaitContactRightUserControl";
            this.gaitContactRightUserControl.Size = new System.Drawing.Size(220, 80);
            this.gaitContactRightUserControl.TabIndex = 1;
            //
            // diagramSubjectComboBox
            //
            this.diagramSubjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.diagramSubjectComboBox.Items.AddRange(new object[] { "Foot", "Spine" });
            this.diagramSubjectComboBox.Location = new System.Drawing.Point(3, 92);
            this.diagramSubjectComboBox.Name = "diagramSubjectComboBox";
            this.diagramSubjectComboBox.Size = new System.Drawing.Size(150, 21);
            this.diagramSubjectComboBox.TabIndex = 2;
            this.diagramSubjectComboBox.SelectedIndexChanged += new System.EventHandler(this.ParameterChanged);
            //
            // stanceThresholdTMsNumeric
            //
            this.stanceThresholdTMsNumeric.Location = new System.Drawing.Point(3, 122);
            this.stanceThresholdTMsNumeric.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.stanceThresholdTMsNumeric.Name = "stanceThresholdTMsNumeric";
            this.stanceThresholdTMsNumeric.Size = new System.Drawing.Size(80, 20);
            this.stanceThresholdTMsNumeric.TabIndex = 3;
            this.stanceThresholdTMsNumeric.ValueChanged += new System.EventHandler(this.ParameterChanged);
            //
            // maxTimeBetweenCycles
            //
            this.maxTimeBetweenCycles.Location = new System.Drawing.Point(89, 122);
            this.maxTimeBetweenCycles.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.maxTimeBetweenCycles.Name = "maxTimeBetweenCycles";
            this.maxTimeBetweenCycles.Size = new System.Drawing.Size(80, 20);
            this.maxTimeBetweenCycles.TabIndex = 4;
            this.maxTimeBetweenCycles.ValueChanged += new System.EventHandler(this.ParameterChanged);
            //
            // ScaleFactorAngleToAccNumeric
            //
            this.ScaleFactorAngleToAccNumeric.Location = new System.Drawing.Point(175, 122);
            this.ScaleFactorAngleToAccNumeric.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.ScaleFactorAngleToAccNumeric.Name = "ScaleFactorAngleToAccNumeric";
            this.ScaleFactorAngleToAccNumeric.Size = new System.Drawing.Size(80, 20);
            this.ScaleFactorAngleToAccNumeric.TabIndex = 5;
            this.ScaleFactorAngleToAccNumeric.ValueChanged += new System.EventHandler(this.ParameterChanged);
            //
            // PresearchShowSensorStanceAngleCheckBox
            //
            this.PresearchShowSensorStanceAngleCheckBox.AutoSize = true;
            this.PresearchShowSensorStanceAngleCheckBox.Location = new System.Drawing.Point(3, 150);
            this.PresearchShowSensorStanceAngleCheckBox.Name = "PresearchShowSensorStanceAngleCheckBox";
            this.PresearchShowSensorStanceAngleCheckBox.TabIndex = 6;
            this.PresearchShowSensorStanceAngleCheckBox.Text = "Stance angle";
            this.PresearchShowSensorStanceAngleCheckBox.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            //
            // render3DModelCheckBox
            //
            this.render3DModelCheckBox.AutoSize = true;
            this.render3DModelCheckBox.Location = new System.Drawing.Point(150, 150);
            this.render3DModelCheckBox.Name = "render3DModelCheckBox";
            this.render3DModelCheckBox.TabIndex = 7;
            this.render3DModelCheckBox.Text = "3D model";
            this.render3DModelCheckBox.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            //
            // PresearchSpinnMarkerOrientationCheckBox
            //
            this.PresearchSpinnMarkerOrientationCheckBox.AutoSize = true;
            this.PresearchSpinnMarkerOrientationCheckBox.Location = new System.Drawing.Point(3, 176);
            this.PresearchSpinnMarkerOrientationCheckBox.Name = "PresearchSpinnMarkerOrientationCheckBox";
            this.PresearchSpinnMarkerOrientationCheckBox.TabIndex = 8;
            this.PresearchSpinnMarkerOrientationCheckBox.Text = "Spine markers orientation is correct";
            this.PresearchSpinnMarkerOrientationCheckBox.CheckedChanged += new System.EventHandler(this.SpinnOrientationChanged);
            //
            // spinnMarkerListView
            //
            this.spinnMarkerListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem("Left Pelvic"),
            new System.Windows.Forms.ListViewItem("Right Pelvic")});
            this.spinnMarkerListView.Location = new System.Drawing.Point(3, 202);
            this.spinnMarkerListView.Name = "spinnMarkerListView";
            this.spinnMarkerListView.Size = new System.Drawing.Size(200, 60);
            this.spinnMarkerListView.TabIndex = 9;
            this.spinnMarkerListView.View = System.Windows.Forms.View.List;
            this.spinnMarkerListView.SelectedIndexChanged += new System.EventHandler(this.ParameterChanged);
            //
            // GaitSpatioTemporalIMUUserControl
            //
            this.Controls.Add(this.gaitContactLeftUserControl);
            this.Controls.Add(this.gaitContactRightUserControl);
            this.Controls.Add(this.diagramSubjectComboBox);
            this.Controls.Add(this.stanceThresholdTMsNumeric);
            this.Controls.Add(this.maxTimeBetweenCycles);
            this.Controls.Add(this.ScaleFactorAngleToAccNumeric);
            this.Controls.Add(this.PresearchShowSensorStanceAngleCheckBox);
            this.Controls.Add(this.render3DModelCheckBox);
            this.Controls.Add(this.PresearchSpinnMarkerOrientationCheckBox);
            this.Controls.Add(this.spinnMarkerListView);
            this.Name = "GaitSpatioTemporalIMUUserControl";
            this.Size = new System.Drawing.Size(455, 270);
            ((System.ComponentModel.ISupportInitialize)(this.ScaleFactorAngleToAccNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stanceThresholdTMsNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxTimeBetweenCycles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Ralralin.UserControls.GaitContactIMUUserControl gaitContactLeftUserControl;
        private Ralralin.UserControls.GaitContactIMUUserControl gaitContactRightUserControl;
        private System.Windows.Forms.ComboBox diagramSubjectComboBox;
        private System.Windows.Forms.NumericUpDown stanceThresholdTMsNumeric;
        private System.Windows.Forms.NumericUpDown maxTimeBetweenCycles;
        private System.Windows.Forms.NumericUpDown ScaleFactorAngleToAccNumeric;
        private System.Windows.Forms.CheckBox PresearchShowSensorStanceAngleCheckBox;
        private System.Windows.Forms.CheckBox render3DModelCheckBox;
        private System.Windows.Forms.CheckBox PresearchSpinnMarkerOrientationCheckBox;
        private System.Windows.Forms.ListView spinnMarkerListView;
    }
}
