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
            this.channel_offset_updown = new System.Windows.Forms.NumericUpDown();
            this.unit_combox = new System.Windows.Forms.ComboBox();
            this.general_label1 = new System.Windows.Forms.Label();
            this.general_label2 = new System.Windows.Forms.Label();
            this.general_label3 = new System.Windows.Forms.Label();
            this.general_label4 = new System.Windows.Forms.Label();
            this.geometry_int_box1 = new IxlaLix.IntegerTextBox();
            this.geometry_int_box2 = new IxlaLix.IntegerTextBox();
            this.geometry_int_box3 = new IxlaLix.IntegerTextBox();
            this.geometry_float_box1 = new IxlaLix.FloatTextBox();
            this.geometry_float_box2 = new IxlaLix.FloatTextBox();
            this.geometry_float_box3 = new IxlaLix.FloatTextBox();
            this.geometry_float_box4 = new IxlaLix.FloatTextBox();
            this.geometry_float_box5 = new IxlaLix.FloatTextBox();
            this.geometry_float_box6 = new IxlaLix.FloatTextBox();
            this.geometry_label1 = new System.Windows.Forms.Label();
            this.geometry_label2 = new System.Windows.Forms.Label();
            this.geometry_label3 = new System.Windows.Forms.Label();
            this.geometry_label4 = new System.Windows.Forms.Label();
            this.geometry_label5 = new System.Windows.Forms.Label();
            this.geometry_label6 = new System.Windows.Forms.Label();
            this.geometry_label7 = new System.Windows.Forms.Label();
            this.geometry_label8 = new System.Windows.Forms.Label();
            this.geometry_label9 = new System.Windows.Forms.Label();
            this.parameters_tab_control.SuspendLayout();
            this.SuspendLayout();
            this.ForcePlatesNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ForcePlatesNameComboBox.Location = new System.Drawing.Point(12, 12);
            this.ForcePlatesNameComboBox.Size = new System.Drawing.Size(200, 21);
            this.ForcePlatesNameComboBox.Name = "ForcePlatesNameComboBox";
            this.ForcePlatesNameComboBox.SelectedIndexChanged += new System.EventHandler(this.ForcePlatesNameComboBox_SelectedIndexChanged);
            this.plate_button1.Location = new System.Drawing.Point(220, 10);
            this.plate_button1.Size = new System.Drawing.Size(75, 23);
            this.plate_button1.Name = "plate_button1";
            this.plate_button1.Text = "Add";
            this.plate_button1.Click += new System.EventHandler(this.PlateButton1_Click);
            this.plate_button2.Location = new System.Drawing.Point(300, 10);
            this.plate_button2.Size = new System.Drawing.Size(75, 23);
            this.plate_button2.Name = "plate_button2";
            this.plate_button2.Text = "Remove";
            this.plate_button2.Click += new System.EventHandler(this.PlateButton2_Click);
            this.parameters_tab_control.Controls.Add(this.general_tab_page);
            this.parameters_tab_control.Controls.Add(this.geometry_tab_page);
            this.parameters_tab_control.Location = new System.Drawing.Point(12, 40);
            this.parameters_tab_control.Size = new System.Drawing.Size(420, 260);
            this.parameters_tab_control.Name = "parameters_tab_control";
            this.parameters_tab_control.SelectedIndexChanged += new System.EventHandler(this.ParametersTabControl_SelectedIndexChanged);
            // 
            // general_tab_page: type, first channel, unit and count of the plate's channels
            // 
            this.general_tab_page.Text = "General";
            this.general_tab_page.Name = "general_tab_page";
            this.general_tab_page.Controls.AddRange(new System.Windows.Forms.Control[] { this.general_label1, this.plate_type_combox, this.general_label2, this.channel_offset_updown,
                this.general_label3, this.unit_combox, this.general_label4, this.misc_updown });
            this.general_label1.Text = "Type";
            this.general_label1.Location = new System.Drawing.Point(10, 13);
            this.general_label1.AutoSize = true;
            this.plate_type_combox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.plate_type_combox.Location = new System.Drawing.Point(150, 10);
            this.plate_type_combox.Name = "plate_type_combox";
            this.plate_type_combox.SelectedIndexChanged += new System.EventHandler(this.PlateTypeCombox_SelectedIndexChanged);
            this.general_label2.Text = "First channel";
            this.general_label2.Location = new System.Drawing.Point(10, 43);
            this.general_label2.AutoSize = true;
            this.channel_offset_updown.Location = new System.Drawing.Point(150, 40);
            this.channel_offset_updown.Maximum = 255;
            this.channel_offset_updown.Name = "channel_offset_updown";
            this.general_label3.Text = "Unit of the forces";
            this.general_label3.Location = new System.Drawing.Point(10, 73);
            this.general_label3.AutoSize = true;
            this.unit_combox.Location = new System.Drawing.Point(150, 70);
            this.unit_combox.Name = "unit_combox";
            this.unit_combox.Items.AddRange(new object[] { "N", "daN", "kgf", "V" });
            this.general_label4.Text = "Channels";
            this.general_label4.Location = new System.Drawing.Point(10, 103);
            this.general_label4.AutoSize = true;
            this.misc_updown.Location = new System.Drawing.Point(150, 100);
            this.misc_updown.Minimum = 1;
            this.misc_updown.Maximum = 16;
            this.misc_updown.Name = "misc_updown";
            this.misc_updown.ValueChanged += new System.EventHandler(this.MiscUpdown_ValueChanged);
            // 
            // geometry_tab_page: size, place in the laboratory and offsets of the plate (mm)
            // 
            this.geometry_tab_page.Text = "Geometry";
            this.geometry_tab_page.Name = "geometry_tab_page";
            System.Windows.Forms.Label[] geometryLabels = { this.geometry_label1, this.geometry_label2, this.geometry_label3, this.geometry_label4, this.geometry_label5,
                this.geometry_label6, this.geometry_label7, this.geometry_label8, this.geometry_label9 };
            System.Windows.Forms.TextBox[] geometryBoxes = { this.geometry_int_box1, this.geometry_int_box2, this.geometry_int_box3, this.geometry_float_box1, this.geometry_float_box2,
                this.geometry_float_box3, this.geometry_float_box4, this.geometry_float_box5, this.geometry_float_box6 };
            string[] geometryTexts = { "Length", "Width", "Height", "Origin X", "Origin Y", "Origin Z", "Surface over sensors", "Sensors offset X", "Sensors offset Y" };
            string[] geometryNames = { "geometry_int_box1", "geometry_int_box2", "geometry_int_box3", "geometry_float_box1", "geometry_float_box2", "geometry_float_box3",
                "geometry_float_box4", "geometry_float_box5", "geometry_float_box6" };
            for (int i = 0; i < geometryBoxes.Length; i++)
            {
                geometryLabels[i].Text = geometryTexts[i];
                geometryLabels[i].AutoSize = true;
                geometryLabels[i].Location = new System.Drawing.Point(10 + 200 * (i / 5), 13 + 30 * (i % 5));
                geometryBoxes[i].Name = geometryNames[i];
                geometryBoxes[i].Location = new System.Drawing.Point(120 + 200 * (i / 5), 10 + 30 * (i % 5));
                geometryBoxes[i].Size = new System.Drawing.Size(70, 20);
                this.geometry_tab_page.Controls.Add(geometryLabels[i]);
                this.geometry_tab_page.Controls.Add(geometryBoxes[i]);
            }
            this.action_button1.Location = new System.Drawing.Point(276, 306);
            this.action_button1.Size = new System.Drawing.Size(75, 23);
            this.action_button1.Name = "action_button1";
            this.action_button1.Text = "OK";
            this.action_button1.Click += new System.EventHandler(this.ActionButton1_Click);
            this.action_button2.Location = new System.Drawing.Point(357, 306);
            this.action_button2.Size = new System.Drawing.Size(75, 23);
            this.action_button2.Name = "action_button2";
            this.action_button2.Text = "Cancel";
            this.action_button2.Click += new System.EventHandler(this.ActionButton2_Click);
            this.ClientSize = new System.Drawing.Size(444, 341);
            this.Controls.Add(this.ForcePlatesNameComboBox);
            this.Controls.Add(this.plate_button1);
            this.Controls.Add(this.plate_button2);
            this.Controls.Add(this.parameters_tab_control);
            this.Controls.Add(this.action_button1);
            this.Controls.Add(this.action_button2);
            this.Name = "FPSetupForm";
            this.Text = "Force plates";
            this.parameters_tab_control.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
