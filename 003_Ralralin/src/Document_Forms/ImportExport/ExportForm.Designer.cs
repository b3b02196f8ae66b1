#pragma warning disable 1591

namespace Ralralin.Document_Forms.ImportExport
{
	partial class ExportForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpProp = new System.Windows.Forms.TabPage();
			this.tpVars = new System.Windows.Forms.TabPage();
			this.tpHash = new System.Windows.Forms.TabPage();
			this.tpExport = new System.Windows.Forms.TabPage();
			this.tpImports = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.pColumsProp = new System.Windows.Forms.GroupBox();
			this.btmXLS = new System.Windows.Forms.Button();
			this.btnSaveAs = new System.Windows.Forms.Button();
			this.btmTakeVar = new System.Windows.Forms.Button();
			this.txtfilename = new System.Windows.Forms.TextBox();
			this.dgFiles = new System.Windows.Forms.DataGridView();
			this.ckSmoothEmg = new System.Windows.Forms.CheckBox();
			this.cbSmooth = new System.Windows.Forms.CheckBox();
			this.cbPolrity = new System.Windows.Forms.CheckBox();
			this.ckDefaultParam = new System.Windows.Forms.CheckBox();
			this.cbAnnot = new System.Windows.Forms.CheckBox();
			this.ckLimitSmoothPoints = new System.Windows.Forms.CheckBox();
			this.ckLimitChartViewWidthToPrintedAxisWidthPX = new System.Windows.Forms.CheckBox();
			this.ckNeutralEvent = new System.Windows.Forms.CheckBox();
			this.ckShowEvLatency = new System.Windows.Forms.CheckBox();
			this.ckShowExtraIntervals = new System.Windows.Forms.CheckBox();
			this.ckShowCountAndMax = new System.Windows.Forms.CheckBox();
			this.ckShowFromTo = new System.Windows.Forms.CheckBox();
			this.ckShowAllVars = new System.Windows.Forms.CheckBox();
			this.ckAutoName = new System.Windows.Forms.CheckBox();
			this.upSmoothWidth = new System.Windows.Forms.NumericUpDown();
			this.lbSmoothWidth = new System.Windows.Forms.Label();
			this.upSmoothDegre = new System.Windows.Forms.NumericUpDown();
			this.lbSmoothDegre = new System.Windows.Forms.Label();
			this.udEmgSmoothDegre = new System.Windows.Forms.NumericUpDown();
			this.lbEmgSmoothDegre = new System.Windows.Forms.Label();
			this.udEmgSmoothWidth = new System.Windows.Forms.NumericUpDown();
			this.lbEmgSmoothWidth = new System.Windows.Forms.Label();
			this.udLimitSmoothPoints = new System.Windows.Forms.NumericUpDown();
			this.lbLimitSmoothPoints = new System.Windows.Forms.Label();
			this.udLimitChartViewWidthToPrintedAxisWidthPX = new System.Windows.Forms.NumericUpDown();
			this.lbLimitChartViewWidthToPrintedAxisWidthPX = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Location = new System.Drawing.Point(284, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new System.Drawing.Size(392, 256);
			this.tabControl1.Controls.Add(this.tpExport);
			this.tabControl1.Controls.Add(this.tpVars);
			this.tabControl1.Controls.Add(this.tpProp);
			this.tabControl1.Controls.Add(this.tpHash);
			this.tabControl1.Controls.Add(this.tpImports);
			// 
			// tpExport
			// 
			this.tpExport.Location = new System.Drawing.Point(4, 22);
			this.tpExport.Name = "tpExport";
			this.tpExport.Size = new System.Drawing.Size(384, 230);
			this.tpExport.Text = "Export";
			this.tpExport.Controls.Add(this.groupBox6);
			this.tpExport.Controls.Add(this.groupBox2);
			this.tpExport.Controls.Add(this.cbPolrity);
			this.tpExport.Controls.Add(this.cbAnnot);
			this.tpExport.Controls.Add(this.ckDefaultParam);
			// 
			// tpVars
			// 
			this.tpVars.Location = new System.Drawing.Point(4, 22);
			this.tpVars.Name = "tpVars";
			this.tpVars.Size = new System.Drawing.Size(384, 230);
			this.tpVars.Text = "Variables";
			this.tpVars.Controls.Add(this.ckShowAllVars);
			this.tpVars.Controls.Add(this.btmTakeVar);
			this.tpVars.Controls.Add(this.pColumsProp);
			this.tpVars.Enter += new System.EventHandler(this.OnVarsPageEnter);
			// 
			// tpProp
			// 
			this.tpProp.Location = new System.Drawing.Point(4, 22);
			this.tpProp.Name = "tpProp";
			this.tpProp.Size = new System.Drawing.Size(384, 230);
			this.tpProp.Text = "Properties";
			this.tpProp.Controls.Add(this.ckShowFromTo);
			this.tpProp.Controls.Add(this.ckShowCountAndMax);
			this.tpProp.Controls.Add(this.ckShowEvLatency);
			this.tpProp.Controls.Add(this.ckShowExtraIntervals);
			this.tpProp.Controls.Add(this.ckNeutralEvent);
			this.tpProp.Controls.Add(this.ckLimitChartViewWidthToPrintedAxisWidthPX);
			this.tpProp.Controls.Add(this.udLimitChartViewWidthToPrintedAxisWidthPX);
			this.tpProp.Controls.Add(this.lbLimitChartViewWidthToPrintedAxisWidthPX);
			// 
			// tpHash
			// 
			this.tpHash.Location = new System.Drawing.Point(4, 22);
			this.tpHash.Name = "tpHash";
			this.tpHash.Size = new System.Drawing.Size(384, 230);
			this.tpHash.Text = "Hash";
			this.tpHash.Enter += new System.EventHandler(this.OnHashPageEnter);
			// 
			// tpImports
			// 
			this.tpImports.Location = new System.Drawing.Point(4, 22);
			this.tpImports.Name = "tpImports";
			this.tpImports.Size = new System.Drawing.Size(384, 230);
			this.tpImports.Text = "Imports";
			this.tpImports.Controls.Add(this.dgFiles);
			this.tpImports.Enter += new System.EventHandler(this.OnImportsPageEnter);
			// 
			// groupBox6
			// 
			this.groupBox6.Location = new System.Drawing.Point(6, 6);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(180, 150);
			this.groupBox6.Text = "Variables";
			this.groupBox6.Controls.Add(this.cbSmooth);
			this.groupBox6.Controls.Add(this.lbSmoothDegre);
			this.groupBox6.Controls.Add(this.upSmoothDegre);
			this.groupBox6.Controls.Add(this.lbSmoothWidth);
			this.groupBox6.Controls.Add(this.upSmoothWidth);
			this.groupBox6.Controls.Add(this.ckLimitSmoothPoints);
			this.groupBox6.Controls.Add(this.lbLimitSmoothPoints);
			this.groupBox6.Controls.Add(this.udLimitSmoothPoints);
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(192, 6);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(180, 150);
			this.groupBox2.Text = "EMG";
			this.groupBox2.Controls.Add(this.ckSmoothEmg);
			this.groupBox2.Controls.Add(this.lbEmgSmoothDegre);
			this.groupBox2.Controls.Add(this.udEmgSmoothDegre);
			this.groupBox2.Controls.Add(this.lbEmgSmoothWidth);
			this.groupBox2.Controls.Add(this.udEmgSmoothWidth);
			// 
			// ckSmoothEmg
			// 
			this.ckSmoothEmg.Location = new System.Drawing.Point(6, 18);
			this.ckSmoothEmg.Name = "ckSmoothEmg";
			this.ckSmoothEmg.Size = new System.Drawing.Size(160, 20);
			this.ckSmoothEmg.Text = "Smooth EMG";
			this.ckSmoothEmg.CheckedChanged += new System.EventHandler(this.OnSmoothEmgChanged);
			// 
			// cbSmooth
			// 
			this.cbSmooth.Location = new System.Drawing.Point(6, 18);
			this.cbSmooth.Name = "cbSmooth";
			this.cbSmooth.Size = new System.Drawing.Size(160, 20);
			this.cbSmooth.Text = "Smooth variables";
			this.cbSmooth.CheckedChanged += new System.EventHandler(this.OnSmoothChanged);
			// 
			// cbPolrity
			// 
			this.cbPolrity.Location = new System.Drawing.Point(6, 162);
			this.cbPolrity.Name = "cbPolrity";
			this.cbPolrity.Size = new System.Drawing.Size(200, 20);
			this.cbPolrity.Text = "Change polarity";
			this.cbPolrity.CheckedChanged += new System.EventHandler(this.OnPolarityChanged);
			// 
			// ckDefaultParam
			// 
			this.ckDefaultParam.Location = new System.Drawing.Point(192, 162);
			this.ckDefaultParam.Name = "ckDefaultParam";
			this.ckDefaultParam.Size = new System.Drawing.Size(180, 20);
			this.ckDefaultParam.Text = "Default parameters";
			this.ckDefaultParam.CheckedChanged += new System.EventHandler(this.OnDefaultParamChanged);
			// 
			// cbAnnot
			// 
			this.cbAnnot.Location = new System.Drawing.Point(6, 186);
			this.cbAnnot.Name = "cbAnnot";
			this.cbAnnot.Size = new System.Drawing.Size(200, 20);
			this.cbAnnot.Text = "Export annotations";
			this.cbAnnot.CheckedChanged += new System.EventHandler(this.OnAnnotChanged);
			// 
			// ckLimitSmoothPoints
			// 
			this.ckLimitSmoothPoints.Location = new System.Drawing.Point(6, 96);
			this.ckLimitSmoothPoints.Name = "ckLimitSmoothPoints";
			this.ckLimitSmoothPoints.Size = new System.Drawing.Size(200, 20);
			this.ckLimitSmoothPoints.Text = "Limit smoothing points";
			this.ckLimitSmoothPoints.CheckedChanged += new System.EventHandler(this.OnLimitSmoothPointsChanged);
			// 
			// ckLimitChartViewWidthToPrintedAxisWidthPX
			// 
			this.ckLimitChartViewWidthToPrintedAxisWidthPX.Location = new System.Drawing.Point(6, 126);
			this.ckLimitChartViewWidthToPrintedAxisWidthPX.Name = "ckLimitChartViewWidthToPrintedAxisWidthPX";
			this.ckLimitChartViewWidthToPrintedAxisWidthPX.Size = new System.Drawing.Size(200, 20);
			this.ckLimitChartViewWidthToPrintedAxisWidthPX.Text = "Limit chart view width (px)";
			this.ckLimitChartViewWidthToPrintedAxisWidthPX.CheckedChanged += new System.EventHandler(this.OnLimitChartViewWidthChanged);
			// 
			// ckNeutralEvent
			// 
			this.ckNeutralEvent.Location = new System.Drawing.Point(6, 102);
			this.ckNeutralEvent.Name = "ckNeutralEvent";
			this.ckNeutralEvent.Size = new System.Drawing.Size(200, 20);
			this.ckNeutralEvent.Text = "Neutral event color";
			this.ckNeutralEvent.CheckedChanged += new System.EventHandler(this.OnNeutralEventChanged);
			// 
			// ckShowEvLatency
			// 
			this.ckShowEvLatency.Location = new System.Drawing.Point(6, 54);
			this.ckShowEvLatency.Name = "ckShowEvLatency";
			this.ckShowEvLatency.Size = new System.Drawing.Size(200, 20);
			this.ckShowEvLatency.Text = "Show event latency";
			this.ckShowEvLatency.CheckedChanged += new System.EventHandler(this.OnShowEvLatencyChanged);
			// 
			// ckShowExtraIntervals
			// 
			this.ckShowExtraIntervals.Location = new System.Drawing.Point(6, 78);
			this.ckShowExtraIntervals.Name = "ckShowExtraIntervals";
			this.ckShowExtraIntervals.Size = new System.Drawing.Size(200, 20);
			this.ckShowExtraIntervals.Text = "Show extra intervals";
			this.ckShowExtraIntervals.CheckedChanged += new System.EventHandler(this.OnShowExtraIntervalsChanged);
			// 
			// ckShowCountAndMax
			// 
			this.ckShowCountAndMax.Location = new System.Drawing.Point(6, 30);
			this.ckShowCountAndMax.Name = "ckShowCountAndMax";
			this.ckShowCountAndMax.Size = new System.Drawing.Size(200, 20);
			this.ckShowCountAndMax.Text = "Show count and max";
			this.ckShowCountAndMax.CheckedChanged += new System.EventHandler(this.OnShowCountAndMaxChanged);
			// 
			// ckShowFromTo
			// 
			this.ckShowFromTo.Location = new System.Drawing.Point(6, 6);
			this.ckShowFromTo.Name = "ckShowFromTo";
			this.ckShowFromTo.Size = new System.Drawing.Size(200, 20);
			this.ckShowFromTo.Text = "Show from/to columns";
			// 
			// ckShowAllVars
			// 
			this.ckShowAllVars.Location = new System.Drawing.Point(6, 6);
			this.ckShowAllVars.Name = "ckShowAllVars";
			this.ckShowAllVars.Size = new System.Drawing.Size(200, 20);
			this.ckShowAllVars.Text = "All variables";
			// 
			// ckAutoName
			// 
			this.ckAutoName.Location = new System.Drawing.Point(6, 44);
			this.ckAutoName.Name = "ckAutoName";
			this.ckAutoName.Size = new System.Drawing.Size(200, 20);
			this.ckAutoName.Text = "Automatic name";
			this.ckAutoName.CheckedChanged += new System.EventHandler(this.OnAutoNameChanged);
			// 
			// lbSmoothWidth
			// 
			this.lbSmoothWidth.Location = new System.Drawing.Point(6, 68);
			this.lbSmoothWidth.Name = "lbSmoothWidth";
			this.lbSmoothWidth.Size = new System.Drawing.Size(88, 18);
			this.lbSmoothWidth.Text = "Width";
			// 
			// upSmoothWidth
			// 
			this.upSmoothWidth.Location = new System.Drawing.Point(96, 66);
			this.upSmoothWidth.Name = "upSmoothWidth";
			this.upSmoothWidth.Size = new System.Drawing.Size(70, 20);
			this.upSmoothWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.upSmoothWidth.ValueChanged += new System.EventHandler(this.OnSmoothWidthChanged);
			// 
			// lbSmoothDegre
			// 
			this.lbSmoothDegre.Location = new System.Drawing.Point(6, 44);
			this.lbSmoothDegre.Name = "lbSmoothDegre";
			this.lbSmoothDegre.Size = new System.Drawing.Size(88, 18);
			this.lbSmoothDegre.Text = "Degree";
			// 
			// upSmoothDegre
			// 
			this.upSmoothDegre.Location = new System.Drawing.Point(96, 42);
			this.upSmoothDegre.Name = "upSmoothDegre";
			this.upSmoothDegre.Size = new System.Drawing.Size(70, 20);
			this.upSmoothDegre.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.upSmoothDegre.ValueChanged += new System.EventHandler(this.OnSmoothDegreeChanged);
			// 
			// lbEmgSmoothDegre
			// 
			this.lbEmgSmoothDegre.Location = new System.Drawing.Point(6, 44);
			this.lbEmgSmoothDegre.Name = "lbEmgSmoothDegre";
			this.lbEmgSmoothDegre.Size = new System.Drawing.Size(88, 18);
			this.lbEmgSmoothDegre.Text = "EMG degree";
			// 
			// udEmgSmoothDegre
			// 
			this.udEmgSmoothDegre.Location = new System.Drawing.Point(96, 42);
			this.udEmgSmoothDegre.Name = "udEmgSmoothDegre";
			this.udEmgSmoothDegre.Size = new System.Drawing.Size(70, 20);
			this.udEmgSmoothDegre.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.udEmgSmoothDegre.ValueChanged += new System.EventHandler(this.OnEmgSmoothDegreeChanged);
			// 
			// lbEmgSmoothWidth
			// 
			this.lbEmgSmoothWidth.Location = new System.Drawing.Point(6, 68);
			this.lbEmgSmoothWidth.Name = "lbEmgSmoothWidth";
			this.lbEmgSmoothWidth.Size = new System.Drawing.Size(88, 18);
			this.lbEmgSmoothWidth.Text = "EMG width";
			// 
			// udEmgSmoothWidth
			// 
			this.udEmgSmoothWidth.Location = new System.Drawing.Point(96, 66);
			this.udEmgSmoothWidth.Name = "udEmgSmoothWidth";
			this.udEmgSmoothWidth.Size = new System.Drawing.Size(70, 20);
			this.udEmgSmoothWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.udEmgSmoothWidth.ValueChanged += new System.EventHandler(this.OnEmgSmoothWidthChanged);
			// 
			// lbLimitSmoothPoints
			// 
			this.lbLimitSmoothPoints.Location = new System.Drawing.Point(6, 122);
			this.lbLimitSmoothPoints.Name = "lbLimitSmoothPoints";
			this.lbLimitSmoothPoints.Size = new System.Drawing.Size(88, 18);
			this.lbLimitSmoothPoints.Text = "Points";
			// 
			// udLimitSmoothPoints
			// 
			this.udLimitSmoothPoints.Location = new System.Drawing.Point(96, 120);
			this.udLimitSmoothPoints.Name = "udLimitSmoothPoints";
			this.udLimitSmoothPoints.Size = new System.Drawing.Size(70, 20);
			this.udLimitSmoothPoints.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.udLimitSmoothPoints.ValueChanged += new System.EventHandler(this.OnLimitSmoothPointsValueChanged);
			// 
			// lbLimitChartViewWidthToPrintedAxisWidthPX
			// 
			this.lbLimitChartViewWidthToPrintedAxisWidthPX.Location = new System.Drawing.Point(6, 152);
			this.lbLimitChartViewWidthToPrintedAxisWidthPX.Name = "lbLimitChartViewWidthToPrintedAxisWidthPX";
			this.lbLimitChartViewWidthToPrintedAxisWidthPX.Size = new System.Drawing.Size(88, 18);
			this.lbLimitChartViewWidthToPrintedAxisWidthPX.Text = "Width (px)";
			// 
			// udLimitChartViewWidthToPrintedAxisWidthPX
			// 
			this.udLimitChartViewWidthToPrintedAxisWidthPX.Location = new System.Drawing.Point(96, 150);
			this.udLimitChartViewWidthToPrintedAxisWidthPX.Name = "udLimitChartViewWidthToPrintedAxisWidthPX";
			this.udLimitChartViewWidthToPrintedAxisWidthPX.Size = new System.Drawing.Size(70, 20);
			this.udLimitChartViewWidthToPrintedAxisWidthPX.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.udLimitChartViewWidthToPrintedAxisWidthPX.ValueChanged += new System.EventHandler(this.OnLimitChartViewWidthValueChanged);
			// 
			// btmTakeVar
			// 
			this.btmTakeVar.Location = new System.Drawing.Point(210, 4);
			this.btmTakeVar.Name = "btmTakeVar";
			this.btmTakeVar.Size = new System.Drawing.Size(160, 24);
			this.btmTakeVar.Text = "Take selected variables";
			this.btmTakeVar.Click += new System.EventHandler(this.OnTakeVarClick);
			// 
			// pColumsProp
			// 
			this.pColumsProp.Location = new System.Drawing.Point(6, 32);
			this.pColumsProp.Name = "pColumsProp";
			this.pColumsProp.Size = new System.Drawing.Size(370, 192);
			this.pColumsProp.Text = "Columns";
			this.pColumsProp.AutoSize = false;
			// 
			// dgFiles
			// 
			this.dgFiles.Location = new System.Drawing.Point(6, 6);
			this.dgFiles.Name = "dgFiles";
			this.dgFiles.Size = new System.Drawing.Size(370, 218);
			this.dgFiles.AllowUserToAddRows = false;
			// 
			// groupBox5
			// 
			this.groupBox5.Location = new System.Drawing.Point(12, 274);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(664, 70);
			this.groupBox5.Text = "File";
			this.groupBox5.Controls.Add(this.txtfilename);
			this.groupBox5.Controls.Add(this.btnSaveAs);
			this.groupBox5.Controls.Add(this.ckAutoName);
			// 
			// txtfilename
			// 
			this.txtfilename.Location = new System.Drawing.Point(6, 18);
			this.txtfilename.Name = "txtfilename";
			this.txtfilename.Size = new System.Drawing.Size(560, 20);
			this.txtfilename.TextChanged += new System.EventHandler(this.OnFileNameChanged);
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Location = new System.Drawing.Point(572, 16);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Size = new System.Drawing.Size(84, 24);
			this.btnSaveAs.Text = "Save as...";
			this.btnSaveAs.Click += new System.EventHandler(this.OnSaveAsClick);
			// 
			// btmXLS
			// 
			this.btmXLS.Location = new System.Drawing.Point(12, 244);
			this.btmXLS.Name = "btmXLS";
			this.btmXLS.Size = new System.Drawing.Size(100, 24);
			this.btmXLS.Text = "Export";
			this.btmXLS.Click += new System.EventHandler(this.OnExportExcelClick);
			// 
			// ExportForm
			// 
			this.ClientSize = new System.Drawing.Size(688, 352);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.btmXLS);
			this.Name = "ExportForm";
			this.Text = "Export variables";
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpProp;
		private System.Windows.Forms.TabPage tpVars;
		private System.Windows.Forms.TabPage tpHash;
		private System.Windows.Forms.Button btmXLS;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.TextBox txtfilename;
		private System.Windows.Forms.Button btnSaveAs;
		private System.Windows.Forms.CheckBox ckAutoName;
		private System.Windows.Forms.TabPage tpExport;
		private System.Windows.Forms.CheckBox cbAnnot;
		private System.Windows.Forms.NumericUpDown upSmoothWidth;
		private System.Windows.Forms.Label lbSmoothWidth;
		private System.Windows.Forms.NumericUpDown upSmoothDegre;
		private System.Windows.Forms.Label lbSmoothDegre;
		private System.Windows.Forms.CheckBox cbPolrity;
		private System.Windows.Forms.CheckBox cbSmooth;
		private System.Windows.Forms.CheckBox ckDefaultParam;
		private System.Windows.Forms.NumericUpDown udLimitSmoothPoints;
		private System.Windows.Forms.Label lbLimitSmoothPoints;
		private System.Windows.Forms.NumericUpDown udLimitChartViewWidthToPrintedAxisWidthPX;
		private System.Windows.Forms.Label lbLimitChartViewWidthToPrintedAxisWidthPX;
		private System.Windows.Forms.CheckBox ckLimitSmoothPoints;
		private System.Windows.Forms.CheckBox ckLimitChartViewWidthToPrintedAxisWidthPX;
		private System.Windows.Forms.CheckBox ckSmoothEmg;
		private System.Windows.Forms.NumericUpDown udEmgSmoothDegre;
		private System.Windows.Forms.Label lbEmgSmoothDegre;
		private System.Windows.Forms.NumericUpDown udEmgSmoothWidth;
		private System.Windows.Forms.Label lbEmgSmoothWidth;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox pColumsProp;
		private System.Windows.Forms.Button btmTakeVar;
		private System.Windows.Forms.CheckBox ckNeutralEvent;
		private System.Windows.Forms.CheckBox ckShowEvLatency;
		private System.Windows.Forms.CheckBox ckShowExtraIntervals;
		private System.Windows.Forms.CheckBox ckShowCountAndMax;
		private System.Windows.Forms.CheckBox ckShowFromTo;
		private System.Windows.Forms.CheckBox ckShowAllVars;
		private System.Windows.Forms.TabPage tpImports;
		private System.Windows.Forms.DataGridView dgFiles;
	}
}

#pragma warning restore 1591
