namespace Ralralin.UserControls
{
    partial class TimeEventsUserControl
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label wrongName;
        private System.Windows.Forms.ComboBox eVT_Selector;
        private System.Windows.Forms.ComboBox categoryCB;
        private System.Windows.Forms.Label tec_Shortcut_Label;
        private System.Windows.Forms.NumericUpDown colCountNUD;
        private System.Windows.Forms.TextBox upTime;
        private System.Windows.Forms.TextBox den1TextBox;
        private System.Windows.Forms.TextBox den2TextBox;
        private System.Windows.Forms.ComboBox SendToComboBox;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Panel imagePL;
        private System.Windows.Forms.Panel dataRep;
        private System.Windows.Forms.ToolStripButton insTB;
        private System.Windows.Forms.ToolStripButton delTB;
        private System.Windows.Forms.ToolStripButton refreshTB;
        private System.Windows.Forms.ToolStripButton reloadB;
        private System.Windows.Forms.ToolStripButton undoUpB;
        private System.Windows.Forms.ToolStripButton recB1;
        private System.Windows.Forms.ToolStripButton recB2;
        private System.Windows.Forms.ToolStripButton autocomplSend;
        private System.Windows.Forms.DataGridViewTextBoxColumn eventColumn;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.insTB = new System.Windows.Forms.ToolStripButton();
            this.delTB = new System.Windows.Forms.ToolStripButton();
            this.refreshTB = new System.Windows.Forms.ToolStripButton();
            this.reloadB = new System.Windows.Forms.ToolStripButton();
            this.undoUpB = new System.Windows.Forms.ToolStripButton();
            this.recB1 = new System.Windows.Forms.ToolStripButton();
            this.recB2 = new System.Windows.Forms.ToolStripButton();
            this.autocomplSend = new System.Windows.Forms.ToolStripButton();
            this.addButTS = new System.Windows.Forms.ToolStripDropDownButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.wrongName = new System.Windows.Forms.Label();
            this.eVT_Selector = new System.Windows.Forms.ComboBox();
            this.categoryCB = new System.Windows.Forms.ComboBox();
            this.tec_Shortcut_Label = new System.Windows.Forms.Label();
            this.colCountNUD = new System.Windows.Forms.NumericUpDown();
            this.upTime = new System.Windows.Forms.TextBox();
            this.den1TextBox = new System.Windows.Forms.TextBox();
            this.den2TextBox = new System.Windows.Forms.TextBox();
            this.SendToComboBox = new System.Windows.Forms.ComboBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.imagePL = new System.Windows.Forms.Panel();
            this.dataRep = new System.Windows.Forms.Panel();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.eventColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imgSizeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_small = new System.Windows.Forms.ToolStripMenuItem("Small");
            this.mi_medium = new System.Windows.Forms.ToolStripMenuItem("Medium");
            this.mi_big = new System.Windows.Forms.ToolStripMenuItem("Big");
            ((System.ComponentModel.ISupportInitialize)(this.colCountNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insTB, this.delTB, this.refreshTB, this.reloadB, this.undoUpB, this.recB1, this.recB2, this.autocomplSend, this.addButTS});
            this.toolStrip.Name = "toolStrip";
            this.insTB.Name = "insTB";
            this.insTB.Click += new System.EventHandler(this.insTB_Click);
            this.delTB.Name = "delTB";
            this.delTB.Click += new System.EventHandler(this.delTB_Click);
            this.refreshTB.Name = "refreshTB";
            this.refreshTB.Click += new System.EventHandler(this.refreshTB_Click);
            this.reloadB.Name = "reloadB";
            this.reloadB.Click += new System.EventHandler(this.reloadB_Click);
            this.undoUpB.Name = "undoUpB";
            this.undoUpB.Enabled = false;
            this.undoUpB.Click += new System.EventHandler(this.undoUpB_Click);
            this.recB1.Name = "recB1";
            this.recB1.Click += new System.EventHandler(this.recB1_Click);
            this.recB2.Name = "recB2";
            this.recB2.Click += new System.EventHandler(this.recB2_Click);
            this.autocomplSend.Name = "autocomplSend";
            this.autocomplSend.Click += new System.EventHandler(this.autocomplSend_Click);
            this.autocomplSend.MouseEnter += new System.EventHandler(this.autocomplSend_MouseEnter);
            this.autocomplSend.MouseLeave += new System.EventHandler(this.autocomplSend_MouseLeave);
            this.addButTS.Name = "addButTS";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.Controls.Add(this.eVT_Selector, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.categoryCB, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tec_Shortcut_Label, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.SendToComboBox, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.wrongName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.upTime, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.colCountNUD, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.den1TextBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.den2TextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.eVT_Selector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.eVT_Selector.Name = "eVT_Selector";
            this.categoryCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryCB.DisplayMember = "Text";
            this.categoryCB.Name = "categoryCB";
            this.tec_Shortcut_Label.Name = "tec_Shortcut_Label";
            this.tec_Shortcut_Label.Visible = false;
            this.SendToComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SendToComboBox.Name = "SendToComboBox";
            this.SendToComboBox.SelectedIndexChanged += new System.EventHandler(this.SendToComboBox_SelectedIndexChanged);
            this.wrongName.ForeColor = System.Drawing.Color.Red;
            this.wrongName.Name = "wrongName";
            this.upTime.Name = "upTime";
            this.upTime.TextChanged += new System.EventHandler(this.upTime_TextChanged);
            this.colCountNUD.Minimum = 1;
            this.colCountNUD.Maximum = 8;
            this.colCountNUD.Value = 2;
            this.colCountNUD.Name = "colCountNUD";
            this.colCountNUD.ValueChanged += new System.EventHandler(this.colCountNUD_ValueChanged);
            this.den1TextBox.Name = "den1TextBox";
            this.den2TextBox.Name = "den2TextBox";
            this.progressBar.Name = "progressBar";
            this.progressBar.Visible = false;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.Columns.Add(this.eventColumn);
            this.eventColumn.Name = "eventColumn";
            this.eventColumn.HeaderText = "";
            this.eventColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            this.dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.CurrentCellChanged += new System.EventHandler(this.dataGridView_CurrentCellChanged);
            // 
            // imagePL, dataRep
            // 
            this.imagePL.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.imagePL.Height = 0;
            this.imagePL.Name = "imagePL";
            this.imagePL.SizeChanged += new System.EventHandler(this.imagePL_SizeChanged);
            this.dataRep.Controls.Add(this.dataGridView);
            this.dataRep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataRep.Name = "dataRep";
            // 
            // imgSizeMenu
            // 
            this.imgSizeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mi_small, this.mi_medium, this.mi_big });
            this.mi_small.Click += new System.EventHandler(this.mi_imgSize_Click);
            this.mi_medium.Click += new System.EventHandler(this.mi_imgSize_Click);
            this.mi_big.Click += new System.EventHandler(this.mi_imgSize_Click);
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.dataRep);
            this.toolStripContainer.ContentPanel.Controls.Add(this.imagePL);
            this.toolStripContainer.ContentPanel.Controls.Add(this.tableLayoutPanel1);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStrip);
            // 
            // TimeEventsUserControl
            // 
            this.Controls.Add(this.toolStripContainer);
            this.Name = "TimeEventsUserControl";
            this.Size = new System.Drawing.Size(480, 360);
            this.Load += new System.EventHandler(this.TimeEventsUserControl_Load);
            this.SizeChanged += new System.EventHandler(this.TimeEventsUserControl_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.colCountNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
