namespace Ralralin.Document_Forms.AD_Forms
{
    partial class ADSetupForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sync_group_box = new System.Windows.Forms.GroupBox();
            this.internal_channel_combox = new System.Windows.Forms.ComboBox();
            this.line_sync_channel_combox = new System.Windows.Forms.ComboBox();
            this.source_sync_channel_combox = new System.Windows.Forms.ComboBox();
            this.inter_trix_box = new System.Windows.Forms.CheckBox();
            this.lag_group_box = new System.Windows.Forms.GroupBox();
            this.axis1_lag = new System.Windows.Forms.NumericUpDown();
            this.axis2_lag = new System.Windows.Forms.NumericUpDown();
            this.axis3_lag = new System.Windows.Forms.NumericUpDown();
            this.axis4_lag = new System.Windows.Forms.NumericUpDown();
            this.axis5_lag = new System.Windows.Forms.NumericUpDown();
            this.axis6_lag = new System.Windows.Forms.NumericUpDown();
            this.axis7_lag = new System.Windows.Forms.NumericUpDown();
            this.sync_group_box.SuspendLayout();
            this.lag_group_box.SuspendLayout();
            this.SuspendLayout();
            this.sync_group_box.Controls.Add(this.internal_channel_combox);
            this.sync_group_box.Controls.Add(this.line_sync_channel_combox);
            this.sync_group_box.Controls.Add(this.source_sync_channel_combox);
            this.sync_group_box.Controls.Add(this.inter_trix_box);
            this.sync_group_box.Location = new System.Drawing.Point(12, 40);
            this.sync_group_box.Size = new System.Drawing.Size(200, 140);
            this.sync_group_box.Text = "Sync";
            this.internal_channel_combox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.internal_channel_combox.Location = new System.Drawing.Point(8, 20);
            this.line_sync_channel_combox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.line_sync_channel_combox.Location = new System.Drawing.Point(8, 50);
            this.source_sync_channel_combox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.source_sync_channel_combox.Location = new System.Drawing.Point(8, 80);
            this.inter_trix_box.Location = new System.Drawing.Point(8, 110);
            this.inter_trix_box.AutoSize = true;
            this.lag_group_box.Controls.Add(this.axis1_lag);
            this.lag_group_box.Controls.Add(this.axis2_lag);
            this.lag_group_box.Controls.Add(this.axis3_lag);
            this.lag_group_box.Controls.Add(this.axis4_lag);
            this.lag_group_box.Controls.Add(this.axis5_lag);
            this.lag_group_box.Controls.Add(this.axis6_lag);
            this.lag_group_box.Controls.Add(this.axis7_lag);
            this.lag_group_box.Location = new System.Drawing.Point(220, 40);
            this.lag_group_box.Size = new System.Drawing.Size(140, 230);
            this.axis1_lag.Location = new System.Drawing.Point(8, 20);
            this.axis1_lag.Validating += new System.ComponentModel.CancelEventHandler(this.AxisLag1_Validating);
            this.axis1_lag.ValueChanged += new System.EventHandler(this.AxisLag1_ValueChanged);
            this.axis2_lag.Location = new System.Drawing.Point(8, 50);
            this.axis2_lag.Validating += new System.ComponentModel.CancelEventHandler(this.AxisLag2_Validating);
            this.axis2_lag.ValueChanged += new System.EventHandler(this.AxisLag2_ValueChanged);
            this.axis3_lag.Location = new System.Drawing.Point(8, 80);
            this.axis3_lag.Validating += new System.ComponentModel.CancelEventHandler(this.AxisLag3_Validating);
            this.axis3_lag.ValueChanged += new System.EventHandler(this.AxisLag3_ValueChanged);
            this.axis4_lag.Location = new System.Drawing.Point(8, 110);
            this.axis4_lag.Validating += new System.ComponentModel.CancelEventHandler(this.AxisLag4_Validating);
            this.axis4_lag.ValueChanged += new System.EventHandler(this.AxisLag4_ValueChanged);
            this.axis5_lag.Location = new System.Drawing.Point(8, 140);
            this.axis5_lag.Validating += new System.ComponentModel.CancelEventHandler(this.AxisLag5_Validating);
            this.axis5_lag.ValueChanged += new System.EventHandler(this.AxisLag5_ValueChanged);
            this.axis6_lag.Location = new System.Drawing.Point(8, 170);
            this.axis7_lag.Location = new System.Drawing.Point(8, 200);
            this.ClientSize = new System.Drawing.Size(380, 290);
            this.Controls.Add(this.sync_group_box);
            this.Controls.Add(this.lag_group_box);
            this.Name = "ADSetupForm";
            this.sync_group_box.ResumeLayout(false);
            this.sync_group_box.PerformLayout();
            this.lag_group_box.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
