namespace Ralralin.UserControls
{
    partial class TestDefUserControl
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pbPhoto = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpTestDate = new Ralralin.UserControls.DateTimePickerPictButUserControl();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.toggleButton1 = new IxlaLix.ToggleButton();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tabPageAddedDocs = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.cmbFilters = new System.Windows.Forms.ComboBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.cmbDailyActivity = new System.Windows.Forms.ComboBox();
            this.cmbVerticalPosition = new System.Windows.Forms.ComboBox();
            this.cmbQuantityTest = new System.Windows.Forms.ComboBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageAddedDocs.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.pbPhoto);
            this.splitContainer1.Panel2.Controls.Add(this.toggleButton1);
            this.splitContainer1.Panel2.Controls.Add(this.btnEdit);
            this.splitContainer1.Panel2.Controls.Add(this.txtDescription);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.dtpTestDate);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Size = new System.Drawing.Size(600, 170);
            this.splitContainer1.SplitterDistance = 180;
            this.splitContainer1.TabIndex = 0;
            //
            // pbPhoto
            //
            this.pbPhoto.AllowDrop = true;
            this.pbPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPhoto.ContextMenuStrip = this.contextMenuStrip1;
            this.pbPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbPhoto.Name = "pbPhoto";
            this.pbPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPhoto.TabIndex = 0;
            this.pbPhoto.TabStop = false;
            this.pbPhoto.Click += new System.EventHandler(this.Photo_Click);
            this.pbPhoto.DragEnter += new System.Windows.Forms.DragEventHandler(this.Photo_DragEnter);
            this.pbPhoto.DragOver += new System.Windows.Forms.DragEventHandler(this.Photo_DragOver);
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripMenuItem1, this.toolStripMenuItem2, this.toolStripSeparator1, this.toolStripMenuItem3, this.toolStripMenuItem4 });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "Load photo...";
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "Paste photo";
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "Delete photo";
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Text = "Show photo";
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 18);
            this.label1.Text = "Date";
            //
            // dtpTestDate
            //
            this.dtpTestDate.Location = new System.Drawing.Point(90, 8);
            this.dtpTestDate.Name = "dtpTestDate";
            this.dtpTestDate.Size = new System.Drawing.Size(200, 24);
            this.dtpTestDate.DateTimeChanged += new System.EventHandler<Ralralin.UserControls.DateTimeEventArgs>(this.TestDate_Changed);
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 18);
            this.label2.Text = "Description";
            //
            // txtDescription
            //
            this.txtDescription.Location = new System.Drawing.Point(90, 40);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(300, 60);
            this.txtDescription.Multiline = true;
            //
            // btnEdit
            //
            this.btnEdit.Location = new System.Drawing.Point(90, 110);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 25);
            this.btnEdit.Text = "Edit";
            this.btnEdit.Tag = "Edit the test";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            //
            // toggleButton1
            //
            this.toggleButton1.Location = new System.Drawing.Point(175, 110);
            this.toggleButton1.Name = "toggleButton1";
            this.toggleButton1.Size = new System.Drawing.Size(25, 25);
            //
            // tabControl
            //
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageAddedDocs);
            this.tabControl.Controls.Add(this.tabPage3);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.TabIndex = 1;
            //
            // tabPageGeneral
            //
            this.tabPageGeneral.Controls.Add(this.label8);
            this.tabPageGeneral.Controls.Add(this.cmbFilters);
            this.tabPageGeneral.Controls.Add(this.label9);
            this.tabPageGeneral.Controls.Add(this.comboBox1);
            this.tabPageGeneral.Controls.Add(this.label10);
            this.tabPageGeneral.Controls.Add(this.comboBox2);
            this.tabPageGeneral.Controls.Add(this.label16);
            this.tabPageGeneral.Controls.Add(this.cmbDailyActivity);
            this.tabPageGeneral.Controls.Add(this.label17);
            this.tabPageGeneral.Controls.Add(this.cmbVerticalPosition);
            this.tabPageGeneral.Controls.Add(this.label18);
            this.tabPageGeneral.Controls.Add(this.cmbQuantityTest);
            this.tabPageGeneral.Controls.Add(this.label4);
            this.tabPageGeneral.Controls.Add(this.richTextBox1);
            this.tabPageGeneral.Controls.Add(this.label3);
            this.tabPageGeneral.Controls.Add(this.label5);
            this.tabPageGeneral.Controls.Add(this.label6);
            this.tabPageGeneral.Controls.Add(this.label7);
            this.tabPageGeneral.Controls.Add(this.label11);
            this.tabPageGeneral.Controls.Add(this.label12);
            this.tabPageGeneral.Controls.Add(this.label13);
            this.tabPageGeneral.Controls.Add(this.label14);
            this.tabPageGeneral.Controls.Add(this.label15);
            this.tabPageGeneral.Controls.Add(this.label19);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            //
            // label8
            //
            this.label8.Location = new System.Drawing.Point(8, 11);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 18);
            this.label8.Text = "Filter";
            //
            // cmbFilters
            //
            this.cmbFilters.Location = new System.Drawing.Point(120, 8);
            this.cmbFilters.Name = "cmbFilters";
            this.cmbFilters.Size = new System.Drawing.Size(250, 21);
            //
            // label9
            //
            this.label9.Location = new System.Drawing.Point(8, 39);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(110, 18);
            this.label9.Text = "Category";
            //
            // comboBox1
            //
            this.comboBox1.Location = new System.Drawing.Point(120, 36);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(250, 21);
            //
            // label10
            //
            this.label10.Location = new System.Drawing.Point(8, 67);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(110, 18);
            this.label10.Text = "Protocol";
            //
            // comboBox2
            //
            this.comboBox2.Location = new System.Drawing.Point(120, 64);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(250, 21);
            //
            // label16
            //
            this.label16.Location = new System.Drawing.Point(8, 95);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(110, 18);
            this.label16.Text = "Daily activity";
            //
            // cmbDailyActivity
            //
            this.cmbDailyActivity.Location = new System.Drawing.Point(120, 92);
            this.cmbDailyActivity.Name = "cmbDailyActivity";
            this.cmbDailyActivity.Size = new System.Drawing.Size(250, 21);
            //
            // label17
            //
            this.label17.Location = new System.Drawing.Point(8, 123);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(110, 18);
            this.label17.Text = "Vertical position";
            //
            // cmbVerticalPosition
            //
            this.cmbVerticalPosition.Location = new System.Drawing.Point(120, 120);
            this.cmbVerticalPosition.Name = "cmbVerticalPosition";
            this.cmbVerticalPosition.Size = new System.Drawing.Size(250, 21);
            //
            // label18
            //
            this.label18.Location = new System.Drawing.Point(8, 151);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(110, 18);
            this.label18.Text = "Test order";
            //
            // cmbQuantityTest
            //
            this.cmbQuantityTest.Location = new System.Drawing.Point(120, 148);
            this.cmbQuantityTest.Name = "cmbQuantityTest";
            this.cmbQuantityTest.Size = new System.Drawing.Size(250, 21);
            //
            // label4
            //
            this.label4.Location = new System.Drawing.Point(8, 179);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 18);
            this.label4.Text = "Comment";
            //
            // richTextBox1
            //
            this.richTextBox1.Location = new System.Drawing.Point(120, 176);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(250, 60);
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(390, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(190, 18);
            this.label3.Text = "Test";
            //
            // label5
            //
            this.label5.Location = new System.Drawing.Point(390, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(190, 18);
            this.label5.Text = "Reference";
            //
            // label6
            //
            this.label6.Location = new System.Drawing.Point(390, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(190, 18);
            this.label6.Text = "Patient";
            //
            // label7
            //
            this.label7.Location = new System.Drawing.Point(390, 74);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(190, 18);
            this.label7.Text = "Referent";
            //
            // label11
            //
            this.label11.Location = new System.Drawing.Point(390, 96);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(190, 18);
            this.label11.Text = "Duration";
            //
            // label12
            //
            this.label12.Location = new System.Drawing.Point(390, 118);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(190, 18);
            this.label12.Text = "Frequency";
            //
            // label13
            //
            this.label13.Location = new System.Drawing.Point(390, 140);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(190, 18);
            this.label13.Text = "Videos";
            //
            // label14
            //
            this.label14.Location = new System.Drawing.Point(390, 162);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(190, 18);
            this.label14.Text = "Markers";
            //
            // label15
            //
            this.label15.Location = new System.Drawing.Point(390, 184);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(190, 18);
            this.label15.Text = "Force plates";
            //
            // label19
            //
            this.label19.Location = new System.Drawing.Point(390, 206);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(190, 18);
            this.label19.Text = "Notes";
            //
            // tabPageAddedDocs
            //
            this.tabPageAddedDocs.Controls.Add(this.dataGridView1);
            this.tabPageAddedDocs.Controls.Add(this.button3);
            this.tabPageAddedDocs.Controls.Add(this.button4);
            this.tabPageAddedDocs.Controls.Add(this.button5);
            this.tabPageAddedDocs.Name = "tabPageAddedDocs";
            this.tabPageAddedDocs.Text = "Added documents";
            this.tabPageAddedDocs.UseVisualStyleBackColor = true;
            //
            // dataGridView1
            //
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.Location = new System.Drawing.Point(3, 3);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(585, 200);
            this.dataGridView1.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dataGridView1_CellToolTipTextNeeded);
            //
            // button3
            //
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button3.Location = new System.Drawing.Point(3, 208);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 25);
            this.button3.Tag = "Add a document";
            this.button3.Text = "Add";
            //
            // button4
            //
            this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button4.Location = new System.Drawing.Point(84, 208);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 25);
            this.button4.Tag = "Open the document";
            this.button4.Text = "Open";
            //
            // button5
            //
            this.button5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button5.Location = new System.Drawing.Point(165, 208);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(75, 25);
            this.button5.Tag = "Remove the document";
            this.button5.Text = "Remove";
            //
            // tabPage3
            //
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Videos";
            this.tabPage3.UseVisualStyleBackColor = true;
            //
            // panel1
            //
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 32);
            //
            // button1
            //
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(440, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.Tag = "Save the test";
            this.button1.Text = "Save";
            this.button1.Click += new System.EventHandler(this.btnSave_Click);
            //
            // button2
            //
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(521, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 25);
            this.button2.Tag = "Discard the changes";
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // TestDefUserControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitContainer1);
            this.Name = "TestDefUserControl";
            this.Size = new System.Drawing.Size(600, 480);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageAddedDocs.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
