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
            this.doc_editor = new System.Windows.Forms.DataGridView();
            this.info_label1 = new System.Windows.Forms.Label();
            this.action_button1 = new System.Windows.Forms.Button();
            this.action_button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.doc_editor)).BeginInit();
            this.sync_group_box.SuspendLayout();
            this.lag_group_box.SuspendLayout();
            this.SuspendLayout();
            this.sync_group_box.Controls.Add(this.internal_channel_combox);
            this.sync_group_box.Controls.Add(this.line_sync_channel_combox);
            this.sync_group_box.Controls.Add(this.source_sync_channel_combox);
            this.sync_group_box.Controls.Add(this.inter_trix_box);
            this.sync_group_box.Location = new System.Drawing.Point(12, 250);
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
            this.lag_group_box.Location = new System.Drawing.Point(220, 250);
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
            // 
            // doc_editor: the document's channels, one row each
            // 
            this.doc_editor.Location = new System.Drawing.Point(12, 30);
            this.doc_editor.Size = new System.Drawing.Size(640, 210);
            this.doc_editor.Name = "doc_editor";
            this.doc_editor.AllowUserToAddRows = false;
            this.doc_editor.AllowUserToDeleteRows = false;
            this.doc_editor.RowHeadersVisible = false;
            this.doc_editor.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DocEditor_CellValueChanged);
            this.doc_editor.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DocEditor_DataError);
            this.info_label1.Location = new System.Drawing.Point(12, 8);
            this.info_label1.AutoSize = true;
            this.info_label1.Name = "info_label1";
            this.inter_trix_box.Text = "External trigger";
            this.inter_trix_box.Name = "inter_trix_box";
            this.line_sync_channel_combox.Name = "line_sync_channel_combox";
            this.source_sync_channel_combox.Name = "source_sync_channel_combox";
            this.lag_group_box.Text = "Lags";
            this.action_button1.Location = new System.Drawing.Point(496, 450);
            this.action_button1.Size = new System.Drawing.Size(75, 23);
            this.action_button1.Name = "action_button1";
            this.action_button1.Text = "OK";
            this.action_button1.Click += new System.EventHandler(this.ActionButton1_Click);
            this.action_button2.Location = new System.Drawing.Point(577, 450);
            this.action_button2.Size = new System.Drawing.Size(75, 23);
            this.action_button2.Name = "action_button2";
            this.action_button2.Text = "Cancel";
            this.action_button2.Click += new System.EventHandler(this.ActionButton2_Click);
            this.ClientSize = new System.Drawing.Size(664, 485);
            this.Text = "Analog channels";
            this.Controls.Add(this.doc_editor);
            this.Controls.Add(this.info_label1);
            this.Controls.Add(this.action_button1);
            this.Controls.Add(this.action_button2);
            this.Controls.Add(this.sync_group_box);
            // The lags are not shown: nothing keeps or reads a lag (not the document, its channels or the device).
            this.Name = "ADSetupForm";
            this.sync_group_box.ResumeLayout(false);
            this.sync_group_box.PerformLayout();
            this.lag_group_box.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doc_editor)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
