namespace Ralralin.UserControls
{
    partial class PersonDefUserControl
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripMenuItem1, this.toolStripMenuItem2, this.toolStripSeparator1, this.toolStripMenuItem3, this.toolStripMenuItem4 });
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.toolStripMenuItem1.Text = "Make changes";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.MenuMakeChangesClick);
            this.toolStripMenuItem2.Text = "Discard changes";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.MenuDiscardChangesClick);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.mrnTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.portraitPictureBox = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.birthDatePicker = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.maleRadioButton = new System.Windows.Forms.RadioButton();
            this.femaleRadioButton = new System.Windows.Forms.RadioButton();
            this.cellPhoneTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.heightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.upperArmNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.professionComboBox = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.middleNameTextBox = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.firstNameTextBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.lastNameTextBox = new System.Windows.Forms.TextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.saveCancelPanel = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.diagnosisGroupComboBox = new System.Windows.Forms.ComboBox();
            this.handednessComboBox = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.educationComboBox = new System.Windows.Forms.ComboBox();
            this.subjectIdCheckBox = new System.Windows.Forms.CheckBox();
            this.handWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.lowerArmNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.handDominanceComboBox = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 21);
            this.label2.TabIndex = 1;
            this.label2.Text = "label2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // mrnTextBox
            //
            this.mrnTextBox.Location = new System.Drawing.Point(3, 57);
            this.mrnTextBox.Name = "mrnTextBox";
            this.mrnTextBox.Size = new System.Drawing.Size(262, 21);
            this.mrnTextBox.TabIndex = 2;
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(3, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 21);
            this.label3.TabIndex = 3;
            this.label3.Text = "label3";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label4
            //
            this.label4.Location = new System.Drawing.Point(3, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 21);
            this.label4.TabIndex = 4;
            this.label4.Text = "label4";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label5
            //
            this.label5.Location = new System.Drawing.Point(3, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 21);
            this.label5.TabIndex = 5;
            this.label5.Text = "label5";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // emailTextBox
            //
            this.emailTextBox.Location = new System.Drawing.Point(3, 165);
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new System.Drawing.Size(262, 21);
            this.emailTextBox.TabIndex = 6;
            //
            // portraitPictureBox
            //
            this.portraitPictureBox.Location = new System.Drawing.Point(3, 192);
            this.portraitPictureBox.Name = "portraitPictureBox";
            this.portraitPictureBox.Size = new System.Drawing.Size(262, 100);
            this.portraitPictureBox.TabIndex = 7;
            //
            // label6
            //
            this.label6.Location = new System.Drawing.Point(3, 298);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 21);
            this.label6.TabIndex = 8;
            this.label6.Text = "label6";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // birthDatePicker
            //
            this.birthDatePicker.Location = new System.Drawing.Point(3, 325);
            this.birthDatePicker.Name = "birthDatePicker";
            this.birthDatePicker.Size = new System.Drawing.Size(262, 21);
            this.birthDatePicker.TabIndex = 9;
            //
            // label7
            //
            this.label7.Location = new System.Drawing.Point(3, 352);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 21);
            this.label7.TabIndex = 10;
            this.label7.Text = "label7";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // maleRadioButton
            //
            this.maleRadioButton.Location = new System.Drawing.Point(3, 379);
            this.maleRadioButton.Name = "maleRadioButton";
            this.maleRadioButton.Size = new System.Drawing.Size(262, 21);
            this.maleRadioButton.TabIndex = 11;
            this.maleRadioButton.Text = "male";
            //
            // femaleRadioButton
            //
            this.femaleRadioButton.Location = new System.Drawing.Point(3, 406);
            this.femaleRadioButton.Name = "femaleRadioButton";
            this.femaleRadioButton.Size = new System.Drawing.Size(262, 21);
            this.femaleRadioButton.TabIndex = 12;
            this.femaleRadioButton.Text = "female";
            //
            // cellPhoneTextBox
            //
            this.cellPhoneTextBox.Location = new System.Drawing.Point(3, 433);
            this.cellPhoneTextBox.Name = "cellPhoneTextBox";
            this.cellPhoneTextBox.Size = new System.Drawing.Size(262, 21);
            this.cellPhoneTextBox.TabIndex = 13;
            //
            // label8
            //
            this.label8.Location = new System.Drawing.Point(3, 460);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 21);
            this.label8.TabIndex = 14;
            this.label8.Text = "label8";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // heightNumericUpDown
            //
            this.heightNumericUpDown.Location = new System.Drawing.Point(3, 487);
            this.heightNumericUpDown.Name = "heightNumericUpDown";
            this.heightNumericUpDown.Size = new System.Drawing.Size(262, 21);
            this.heightNumericUpDown.TabIndex = 15;
            //
            // label9
            //
            this.label9.Location = new System.Drawing.Point(3, 514);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 21);
            this.label9.TabIndex = 16;
            this.label9.Text = "label9";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // upperArmNumericUpDown
            //
            this.upperArmNumericUpDown.Location = new System.Drawing.Point(3, 541);
            this.upperArmNumericUpDown.Name = "upperArmNumericUpDown";
            this.upperArmNumericUpDown.Size = new System.Drawing.Size(262, 21);
            this.upperArmNumericUpDown.TabIndex = 17;
            //
            // label10
            //
            this.label10.Location = new System.Drawing.Point(3, 568);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 21);
            this.label10.TabIndex = 18;
            this.label10.Text = "label10";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // professionComboBox
            //
            this.professionComboBox.Location = new System.Drawing.Point(3, 595);
            this.professionComboBox.Name = "professionComboBox";
            this.professionComboBox.Size = new System.Drawing.Size(262, 21);
            this.professionComboBox.TabIndex = 19;
            this.professionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.professionComboBox.Leave += new System.EventHandler(this.ProfessionLostFocus);
            //
            // label11
            //
            this.label11.Location = new System.Drawing.Point(3, 622);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 21);
            this.label11.TabIndex = 20;
            this.label11.Text = "label11";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // middleNameTextBox
            //
            this.middleNameTextBox.Location = new System.Drawing.Point(3, 649);
            this.middleNameTextBox.Name = "middleNameTextBox";
            this.middleNameTextBox.Size = new System.Drawing.Size(262, 21);
            this.middleNameTextBox.TabIndex = 21;
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(3, 676);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(262, 21);
            this.textBox1.TabIndex = 22;
            //
            // label12
            //
            this.label12.Location = new System.Drawing.Point(3, 703);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 21);
            this.label12.TabIndex = 23;
            this.label12.Text = "label12";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label13
            //
            this.label13.Location = new System.Drawing.Point(3, 730);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 21);
            this.label13.TabIndex = 24;
            this.label13.Text = "label13";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // textBox2
            //
            this.textBox2.Location = new System.Drawing.Point(3, 757);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(262, 21);
            this.textBox2.TabIndex = 25;
            //
            // label14
            //
            this.label14.Location = new System.Drawing.Point(3, 784);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(100, 21);
            this.label14.TabIndex = 26;
            this.label14.Text = "label14";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // firstNameTextBox
            //
            this.firstNameTextBox.Location = new System.Drawing.Point(3, 811);
            this.firstNameTextBox.Name = "firstNameTextBox";
            this.firstNameTextBox.Size = new System.Drawing.Size(262, 21);
            this.firstNameTextBox.TabIndex = 27;
            //
            // label15
            //
            this.label15.Location = new System.Drawing.Point(3, 838);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 21);
            this.label15.TabIndex = 28;
            this.label15.Text = "label15";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lastNameTextBox
            //
            this.lastNameTextBox.Location = new System.Drawing.Point(3, 865);
            this.lastNameTextBox.Name = "lastNameTextBox";
            this.lastNameTextBox.Size = new System.Drawing.Size(262, 21);
            this.lastNameTextBox.TabIndex = 29;
            //
            // tabControl
            //
            this.tabControl.Location = new System.Drawing.Point(3, 892);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(262, 21);
            this.tabControl.TabIndex = 30;
            //
            // tabPage1
            //
            this.tabPage1.Location = new System.Drawing.Point(3, 919);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(262, 21);
            this.tabPage1.TabIndex = 31;
            //
            // tabPage2
            //
            this.tabPage2.Location = new System.Drawing.Point(3, 946);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(262, 21);
            this.tabPage2.TabIndex = 32;
            //
            // tabPage3
            //
            this.tabPage3.Location = new System.Drawing.Point(3, 973);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(262, 21);
            this.tabPage3.TabIndex = 33;
            //
            // saveButton
            //
            this.saveButton.Location = new System.Drawing.Point(3, 1000);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(262, 21);
            this.saveButton.TabIndex = 34;
            this.saveButton.Text = "save";
            this.saveButton.Click += new System.EventHandler(this.SaveChangesClick);
            //
            // cancelButton
            //
            this.cancelButton.Location = new System.Drawing.Point(3, 1027);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(262, 21);
            this.cancelButton.TabIndex = 35;
            this.cancelButton.Text = "cancel";
            this.cancelButton.Click += new System.EventHandler(this.MenuDiscardChangesClick);
            //
            // saveCancelPanel
            //
            this.saveCancelPanel.Location = new System.Drawing.Point(3, 1054);
            this.saveCancelPanel.Name = "saveCancelPanel";
            this.saveCancelPanel.Size = new System.Drawing.Size(262, 100);
            this.saveCancelPanel.TabIndex = 36;
            //
            // label16
            //
            this.label16.Location = new System.Drawing.Point(3, 1160);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(100, 21);
            this.label16.TabIndex = 37;
            this.label16.Text = "label16";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // diagnosisGroupComboBox
            //
            this.diagnosisGroupComboBox.Location = new System.Drawing.Point(3, 1187);
            this.diagnosisGroupComboBox.Name = "diagnosisGroupComboBox";
            this.diagnosisGroupComboBox.Size = new System.Drawing.Size(262, 21);
            this.diagnosisGroupComboBox.TabIndex = 38;
            this.diagnosisGroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.diagnosisGroupComboBox.Items.AddRange(new object[] { "None" });
            //
            // handednessComboBox
            //
            this.handednessComboBox.Location = new System.Drawing.Point(3, 1241);
            this.handednessComboBox.Name = "handednessComboBox";
            this.handednessComboBox.Size = new System.Drawing.Size(262, 21);
            this.handednessComboBox.TabIndex = 40;
            this.handednessComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.handednessComboBox.Items.AddRange(new object[] { "Right", "Left", "Ambidextrous" });
            //
            // label17
            //
            this.label17.Location = new System.Drawing.Point(3, 1268);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(100, 21);
            this.label17.TabIndex = 41;
            this.label17.Text = "label17";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // educationComboBox
            //
            this.educationComboBox.Location = new System.Drawing.Point(3, 1295);
            this.educationComboBox.Name = "educationComboBox";
            this.educationComboBox.Size = new System.Drawing.Size(262, 21);
            this.educationComboBox.TabIndex = 42;
            this.educationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.educationComboBox.Items.AddRange(new object[] { "None", "Primary", "Secondary", "Higher" });
            //
            // subjectIdCheckBox
            //
            this.subjectIdCheckBox.Location = new System.Drawing.Point(3, 1322);
            this.subjectIdCheckBox.Name = "subjectIdCheckBox";
            this.subjectIdCheckBox.Size = new System.Drawing.Size(262, 21);
            this.subjectIdCheckBox.TabIndex = 43;
            this.subjectIdCheckBox.Text = "subjectId";
            //
            // handWidthNumericUpDown
            //
            this.handWidthNumericUpDown.Location = new System.Drawing.Point(3, 1349);
            this.handWidthNumericUpDown.Name = "handWidthNumericUpDown";
            this.handWidthNumericUpDown.Size = new System.Drawing.Size(262, 21);
            this.handWidthNumericUpDown.TabIndex = 44;
            //
            // lowerArmNumericUpDown
            //
            this.lowerArmNumericUpDown.Location = new System.Drawing.Point(3, 1376);
            this.lowerArmNumericUpDown.Name = "lowerArmNumericUpDown";
            this.lowerArmNumericUpDown.Size = new System.Drawing.Size(262, 21);
            this.lowerArmNumericUpDown.TabIndex = 45;
            //
            // label18
            //
            this.label18.Location = new System.Drawing.Point(3, 1403);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(100, 21);
            this.label18.TabIndex = 46;
            this.label18.Text = "label18";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label19
            //
            this.label19.Location = new System.Drawing.Point(3, 1430);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(100, 21);
            this.label19.TabIndex = 47;
            this.label19.Text = "label19";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // splitContainer
            //
            this.splitContainer.Location = new System.Drawing.Point(3, 1457);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Size = new System.Drawing.Size(262, 21);
            this.splitContainer.TabIndex = 48;
            //
            // comboBox1
            //
            this.comboBox1.Location = new System.Drawing.Point(3, 1484);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(262, 21);
            this.comboBox1.TabIndex = 49;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // handDominanceComboBox
            //
            this.handDominanceComboBox.Location = new System.Drawing.Point(3, 1511);
            this.handDominanceComboBox.Name = "handDominanceComboBox";
            this.handDominanceComboBox.Size = new System.Drawing.Size(262, 21);
            this.handDominanceComboBox.TabIndex = 50;
            this.handDominanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.handDominanceComboBox.TextChanged += new System.EventHandler(this.HandDominanceTextChanged);
            //
            // label20
            //
            this.label20.Location = new System.Drawing.Point(3, 1538);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(100, 21);
            this.label20.TabIndex = 51;
            this.label20.Text = "label20";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label21
            //
            this.label21.Location = new System.Drawing.Point(3, 1565);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(100, 21);
            this.label21.TabIndex = 52;
            this.label21.Text = "label21";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // textBox3
            //
            this.textBox3.Location = new System.Drawing.Point(3, 1592);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(262, 21);
            this.textBox3.TabIndex = 53;
            //
            // textBox4
            //
            this.textBox4.Location = new System.Drawing.Point(3, 1619);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(262, 21);
            this.textBox4.TabIndex = 54;
            //
            // label22
            //
            this.label22.Location = new System.Drawing.Point(3, 1646);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(100, 21);
            this.label22.TabIndex = 55;
            this.label22.Text = "label22";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // PersonDefUserControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label22);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.handDominanceComboBox);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.lowerArmNumericUpDown);
            this.Controls.Add(this.handWidthNumericUpDown);
            this.Controls.Add(this.subjectIdCheckBox);
            this.Controls.Add(this.educationComboBox);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.handednessComboBox);
            this.Controls.Add(this.diagnosisGroupComboBox);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.saveCancelPanel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveButton);
            this.tabControl.TabPages.AddRange(new System.Windows.Forms.TabPage[] { this.tabPage1, this.tabPage2, this.tabPage3 });
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.lastNameTextBox);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.firstNameTextBox);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.middleNameTextBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.professionComboBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.upperArmNumericUpDown);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.heightNumericUpDown);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cellPhoneTextBox);
            this.Controls.Add(this.femaleRadioButton);
            this.Controls.Add(this.maleRadioButton);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.birthDatePicker);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.portraitPictureBox);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.mrnTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.portraitPictureBox.ContextMenuStrip = this.contextMenuStrip;
            this.portraitPictureBox.AllowDrop = true;
            this.portraitPictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.PortraitDragDrop);
            this.portraitPictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.PortraitDragEnter);
            this.portraitPictureBox.DragOver += new System.Windows.Forms.DragEventHandler(this.PortraitDragOver);
            this.portraitPictureBox.DragLeave += new System.EventHandler(this.PortraitDragLeave);
            this.firstNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.FieldValidating);
            this.lastNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.FieldValidating);
            this.AutoScroll = true;
            this.Name = "PersonDefUserControl";
            this.Size = new System.Drawing.Size(600, 1676);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
