namespace Ralralin.UserControls
{
	partial class TestsMngrUserControl
	{
		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.cboPatients = new IxlaLix.AutoCompleteTextBox();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnViewTest = new System.Windows.Forms.Button();
			this.btnEditTest = new System.Windows.Forms.Button();
			this.btnDeleteTest = new System.Windows.Forms.Button();
			this.btnCompareTests = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.dgvTests = new System.Windows.Forms.DataGridView();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvTests)).BeginInit();
			this.SuspendLayout();
			//
			// splitContainer
			//
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer.Panel1.Controls.Add(this.dgvTests);
			this.splitContainer.Panel1.Controls.Add(this.btnPrint);
			this.splitContainer.Panel1.Controls.Add(this.btnExport);
			this.splitContainer.Panel1.Controls.Add(this.btnImport);
			this.splitContainer.Panel1.Controls.Add(this.btnCompareTests);
			this.splitContainer.Panel1.Controls.Add(this.btnDeleteTest);
			this.splitContainer.Panel1.Controls.Add(this.btnEditTest);
			this.splitContainer.Panel1.Controls.Add(this.btnViewTest);
			this.splitContainer.Panel1.Controls.Add(this.btnRefresh);
			this.splitContainer.Panel1.Controls.Add(this.cboPatients);
			this.splitContainer.Panel2Collapsed = true;
			this.splitContainer.Size = new System.Drawing.Size(640, 400);
			this.splitContainer.SplitterDistance = 300;
			this.splitContainer.TabIndex = 0;
			//
			// cboPatients
			//
			this.cboPatients.Location = new System.Drawing.Point(3, 5);
			this.cboPatients.Name = "cboPatients";
			this.cboPatients.Size = new System.Drawing.Size(200, 20);
			this.cboPatients.TabIndex = 0;
			this.cboPatients.TextChanged += new System.EventHandler(this.cboPatients_SelectedValueChanged);
			//
			// buttons
			//
			this.btnRefresh.Location = new System.Drawing.Point(209, 3);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(60, 23);
			this.btnRefresh.TabIndex = 1;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			this.btnViewTest.Location = new System.Drawing.Point(275, 3);
			this.btnViewTest.Name = "btnViewTest";
			this.btnViewTest.Size = new System.Drawing.Size(60, 23);
			this.btnViewTest.TabIndex = 2;
			this.btnViewTest.Text = "View";
			this.btnViewTest.Click += new System.EventHandler(this.btnViewTest_Click);
			this.btnEditTest.Location = new System.Drawing.Point(341, 3);
			this.btnEditTest.Name = "btnEditTest";
			this.btnEditTest.Size = new System.Drawing.Size(60, 23);
			this.btnEditTest.TabIndex = 3;
			this.btnEditTest.Text = "Edit";
			this.btnEditTest.Click += new System.EventHandler(this.btnEditTest_Click);
			this.btnDeleteTest.Location = new System.Drawing.Point(407, 3);
			this.btnDeleteTest.Name = "btnDeleteTest";
			this.btnDeleteTest.Size = new System.Drawing.Size(60, 23);
			this.btnDeleteTest.TabIndex = 4;
			this.btnDeleteTest.Text = "Delete";
			this.btnDeleteTest.Click += new System.EventHandler(this.btnDeleteTest_Click);
			this.btnCompareTests.Location = new System.Drawing.Point(473, 3);
			this.btnCompareTests.Name = "btnCompareTests";
			this.btnCompareTests.Size = new System.Drawing.Size(60, 23);
			this.btnCompareTests.TabIndex = 5;
			this.btnCompareTests.Text = "Compare";
			this.btnCompareTests.Visible = false;
			this.btnCompareTests.Click += new System.EventHandler(this.btnCompareTests_Click);
			this.btnImport.Location = new System.Drawing.Point(539, 3);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(60, 23);
			this.btnImport.TabIndex = 6;
			this.btnImport.Text = "Import";
			this.btnImport.Click += new System.EventHandler(this.BtnImport_Click);
			this.btnExport.Location = new System.Drawing.Point(605, 3);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(60, 23);
			this.btnExport.TabIndex = 7;
			this.btnExport.Text = "Export";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.btnPrint.Location = new System.Drawing.Point(671, 3);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(60, 23);
			this.btnPrint.TabIndex = 8;
			this.btnPrint.Text = "Print";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			//
			// dgvTests
			//
			this.dgvTests.AllowUserToAddRows = false;
			this.dgvTests.AllowUserToDeleteRows = false;
			this.dgvTests.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dgvTests.Location = new System.Drawing.Point(3, 32);
			this.dgvTests.Name = "dgvTests";
			this.dgvTests.ReadOnly = true;
			this.dgvTests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvTests.Size = new System.Drawing.Size(634, 265);
			this.dgvTests.TabIndex = 9;
			this.dgvTests.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTests_CellDoubleClick);
			this.dgvTests.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvTests_DataBindingComplete);
			this.dgvTests.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvTests_KeyDown);
			//
			// TestsMngrUserControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer);
			this.Name = "TestsMngrUserControl";
			this.Size = new System.Drawing.Size(640, 400);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvTests)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
