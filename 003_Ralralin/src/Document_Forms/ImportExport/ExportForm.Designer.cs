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
