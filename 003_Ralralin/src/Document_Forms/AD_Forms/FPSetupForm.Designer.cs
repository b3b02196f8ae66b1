namespace Ralralin.Document_Forms.AD_Forms
{
    partial class FPSetupForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ForcePlatesNameComboBox = new System.Windows.Forms.ComboBox();
            this.plate_type_combox = new System.Windows.Forms.ComboBox();
            this.parameters_tab_control = new System.Windows.Forms.TabControl();
            this.general_tab_page = new System.Windows.Forms.TabPage();
            this.geometry_tab_page = new System.Windows.Forms.TabPage();
            this.plate_button1 = new System.Windows.Forms.Button();
            this.plate_button2 = new System.Windows.Forms.Button();
            this.action_button1 = new System.Windows.Forms.Button();
            this.action_button2 = new System.Windows.Forms.Button();
            this.misc_updown = new System.Windows.Forms.NumericUpDown();
            this.parameters_tab_control.SuspendLayout();
            this.SuspendLayout();
            this.ForcePlatesNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ForcePlatesNameComboBox.Location = new System.Drawing.Point(12, 12);
            this.ForcePlatesNameComboBox.Size = new System.Drawing.Size(200, 21);
            this.ForcePlatesNameComboBox.SelectedIndexChanged += new System.EventHandler(this.ForcePlatesNameComboBox_SelectedIndexChanged);
            this.plate_button1.Location = new System.Drawing.Point(220, 10);
            this.plate_button1.Size = new System.Drawing.Size(75, 23);
            this.plate_button1.Click += new System.EventHandler(this.PlateButton1_Click);
            this.plate_button2.Location = new System.Drawing.Point(300, 10);
            this.plate_button2.Size = new System.Drawing.Size(75, 23);
            this.plate_button2.Click += new System.EventHandler(this.PlateButton2_Click);
            this.parameters_tab_control.Controls.Add(this.general_tab_page);
            this.parameters_tab_control.Controls.Add(this.geometry_tab_page);
            this.parameters_tab_control.Location = new System.Drawing.Point(12, 40);
            this.parameters_tab_control.Size = new System.Drawing.Size(420, 260);
            this.parameters_tab_control.SelectedIndexChanged += new System.EventHandler(this.ParametersTabControl_SelectedIndexChanged);
            this.general_tab_page.Controls.Add(this.plate_type_combox);
            this.general_tab_page.Controls.Add(this.misc_updown);
            this.plate_type_combox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.plate_type_combox.Location = new System.Drawing.Point(10, 10);
            this.plate_type_combox.SelectedIndexChanged += new System.EventHandler(this.PlateTypeCombox_SelectedIndexChanged);
            this.misc_updown.Location = new System.Drawing.Point(10, 40);
            this.misc_updown.ValueChanged += new System.EventHandler(this.MiscUpdown_ValueChanged);
            this.action_button1.Location = new System.Drawing.Point(276, 306);
            this.action_button1.Size = new System.Drawing.Size(75, 23);
            this.action_button1.Click += new System.EventHandler(this.ActionButton1_Click);
            this.action_button2.Location = new System.Drawing.Point(357, 306);
            this.action_button2.Size = new System.Drawing.Size(75, 23);
            this.action_button2.Click += new System.EventHandler(this.ActionButton2_Click);
            this.ClientSize = new System.Drawing.Size(444, 341);
            this.Controls.Add(this.ForcePlatesNameComboBox);
            this.Controls.Add(this.plate_button1);
            this.Controls.Add(this.plate_button2);
            this.Controls.Add(this.parameters_tab_control);
            this.Controls.Add(this.action_button1);
            this.Controls.Add(this.action_button2);
            this.Name = "FPSetupForm";
            this.parameters_tab_control.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
