namespace Ralralin.UserControls
{
    public partial class GaitSpatioTemporalFSRUserControl
    {
        #region Component Designer generated code

        /// <summary>
        /// The left and right contact detectors, the subject and the course shown, the statistics choice and the
        /// pictures of the contacts.
        /// </summary>
        private void InitializeComponent()
        {
            this.gaitContactLeftUserControl = new Ralralin.UserControls.GaitContactUserControl();
            this.gaitContactRightUserControl = new Ralralin.UserControls.GaitContactUserControl();
            this.diagramSubjectComboBox = new System.Windows.Forms.ComboBox();
            this.diagramSelCBox = new System.Windows.Forms.ComboBox();
            this.runStatisticsCheckbox = new System.Windows.Forms.CheckBox();
            this.commonHorizontalLinesPictureBox = new System.Windows.Forms.PictureBox();
            this.drawFootContactLeftPictureBox = new System.Windows.Forms.PictureBox();
            this.drawAreasPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.commonHorizontalLinesPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawFootContactLeftPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawAreasPictureBox)).BeginInit();
            this.SuspendLayout();
            //
            // gaitContactLeftUserControl
            //
            this.gaitContactLeftUserControl.BodySide = Ralralin.DocClasses.Gait.Side.Left;
            this.gaitContactLeftUserControl.Location = new System.Drawing.Point(3, 3);
            this.gaitContactLeftUserControl.Name = "gaitContactLeftUserControl";
            this.gaitContactLeftUserControl.Size = new System.Drawing.Size(300, 150);
            this.gaitContactLeftUserControl.TabIndex = 0;
            this.gaitContactLeftUserControl.PSTsContactVarDetectorChanged += new System.EventHandler<Ralralin.UserControls.PSTsContactVarDetectorChangedEventArg>(this.gaitContactUserControl_ExecuteIntervalTreeAnalysis);
            //
            // gaitContactRightUserControl
            //
            this.gaitContactRightUserControl.BodySide = Ralralin.DocClasses.Gait.Side.Right;
            this.gaitContactRightUserControl.Location = new System.Drawing.Point(309, 3);
            this.gaitContactRightUserControl.Name = "gaitContactRightUserControl";
            this.gaitContactRightUserControl.Size = new System.Drawing.Size(300, 150);
            this.gaitContactRightUserControl.TabIndex = 1;
            this.gaitContactRightUserControl.PSTsContactVarDetectorChanged += new System.EventHandler<Ralralin.UserControls.PSTsContactVarDetectorChangedEventArg>(this.gaitContactUserControl_ExecuteSDetector);
            //
            // diagramSubjectComboBox
            //
            this.diagramSubjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.diagramSubjectComboBox.Items.AddRange(new object[] { "Left foot", "Right foot" });
            this.diagramSubjectComboBox.Location = new System.Drawing.Point(3, 159);
            this.diagramSubjectComboBox.Name = "diagramSubjectComboBox";
            this.diagramSubjectComboBox.Size = new System.Drawing.Size(150, 21);
            this.diagramSubjectComboBox.TabIndex = 2;
            //
            // diagramSelCBox
            //
            this.diagramSelCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.diagramSelCBox.Location = new System.Drawing.Point(159, 159);
            this.diagramSelCBox.Name = "diagramSelCBox";
            this.diagramSelCBox.Size = new System.Drawing.Size(150, 21);
            this.diagramSelCBox.TabIndex = 3;
            //
            // runStatisticsCheckbox
            //
            this.runStatisticsCheckbox.AutoSize = true;
            this.runStatisticsCheckbox.Checked = true;
            this.runStatisticsCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.runStatisticsCheckbox.Location = new System.Drawing.Point(315, 161);
            this.runStatisticsCheckbox.Name = "runStatisticsCheckbox";
            this.runStatisticsCheckbox.TabIndex = 4;
            this.runStatisticsCheckbox.Text = "Statistics";
            //
            // commonHorizontalLinesPictureBox
            //
            this.commonHorizontalLinesPictureBox.Location = new System.Drawing.Point(3, 186);
            this.commonHorizontalLinesPictureBox.Name = "commonHorizontalLinesPictureBox";
            this.commonHorizontalLinesPictureBox.Size = new System.Drawing.Size(606, 40);
            this.commonHorizontalLinesPictureBox.TabIndex = 5;
            this.commonHorizontalLinesPictureBox.TabStop = false;
            //
            // drawFootContactLeftPictureBox
            //
            this.drawFootContactLeftPictureBox.Location = new System.Drawing.Point(3, 232);
            this.drawFootContactLeftPictureBox.Name = "drawFootContactLeftPictureBox";
            this.drawFootContactLeftPictureBox.Size = new System.Drawing.Size(300, 160);
            this.drawFootContactLeftPictureBox.TabIndex = 6;
            this.drawFootContactLeftPictureBox.TabStop = false;
            //
            // drawAreasPictureBox
            //
            this.drawAreasPictureBox.Location = new System.Drawing.Point(309, 232);
            this.drawAreasPictureBox.Name = "drawAreasPictureBox";
            this.drawAreasPictureBox.Size = new System.Drawing.Size(300, 160);
            this.drawAreasPictureBox.TabIndex = 7;
            this.drawAreasPictureBox.TabStop = false;
            //
            // GaitSpatioTemporalFSRUserControl
            //
            this.Controls.Add(this.gaitContactLeftUserControl);
            this.Controls.Add(this.gaitContactRightUserControl);
            this.Controls.Add(this.diagramSubjectComboBox);
            this.Controls.Add(this.diagramSelCBox);
            this.Controls.Add(this.runStatisticsCheckbox);
            this.Controls.Add(this.commonHorizontalLinesPictureBox);
            this.Controls.Add(this.drawFootContactLeftPictureBox);
            this.Controls.Add(this.drawAreasPictureBox);
            this.Name = "GaitSpatioTemporalFSRUserControl";
            this.Size = new System.Drawing.Size(615, 398);
            ((System.ComponentModel.ISupportInitialize)(this.commonHorizontalLinesPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawFootContactLeftPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawAreasPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Ralralin.UserControls.GaitContactUserControl gaitContactLeftUserControl;
        private Ralralin.UserControls.GaitContactUserControl gaitContactRightUserControl;
        private System.Windows.Forms.ComboBox diagramSubjectComboBox;
        private System.Windows.Forms.ComboBox diagramSelCBox;
        private System.Windows.Forms.CheckBox runStatisticsCheckbox;
        private System.Windows.Forms.PictureBox commonHorizontalLinesPictureBox;
        private System.Windows.Forms.PictureBox drawFootContactLeftPictureBox;
        private System.Windows.Forms.PictureBox drawAreasPictureBox;
    }
}
