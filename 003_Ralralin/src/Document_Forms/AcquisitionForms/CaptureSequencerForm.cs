/*
 * Settings window for the shared CaptureSequencer. Each step check box toggles that step's Enabled
 * flag, a further box toggles the save step's SaveAsCSV option, and the setup button opens the
 * export step's setup for the front document. On load the boxes are filled from the steps, so the
 * window reflects settings read by LoadSettings. LoadSettings and SaveSettings pass the settings
 * XML to and from the shared sequencer and do nothing when none exists.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DB;

#endregion

namespace Ralralin.Document_Forms.AcquisitionForms
{
	public class CaptureSequencerForm : Form{
		private System.ComponentModel.IContainer components;

		#region  ABSTRAKTION
		private IApplicationForm AppFormRef;
		/// <summary>
		/// Uses the shared sequencer, or creates one that then becomes the shared instance, so the
		/// steps edited here are the ones later run and saved.
		/// </summary>
		private CaptureSequencer captureSequencerRef = CaptureSequencer.Sequencer ?? new CaptureSequencer();
		#endregion

		private System.Windows.Forms.CheckBox chkDoGaitAnalysis;
		private System.Windows.Forms.CheckBox chkSaveTest;
		private System.Windows.Forms.CheckBox chkExportVar;
		private System.Windows.Forms.CheckBox chkIncrementTestNum;
		private System.Windows.Forms.Button btSetup;
		private System.Windows.Forms.Button btShow;
		private System.Windows.Forms.CheckBox chkSaveAsCSV;
		private System.Windows.Forms.CheckBox chkComputeSensorPositions;
		private System.Windows.Forms.ToolTip toolTip1;

		public CaptureSequencerForm()	{     
			//
			// Required for Windows Form Designer support
			// 
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
			
		#region  ABSTRAKTION
		/// <summary>
		/// The CSV box is bound two-way to the SaveTestAsCSV application setting with
		/// OnPropertyChanged, so each change of the box also updates that setting.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaptureSequencerForm));
			this.chkDoGaitAnalysis = new System.Windows.Forms.CheckBox();
			this.chkSaveTest = new System.Windows.Forms.CheckBox();
			this.chkExportVar = new System.Windows.Forms.CheckBox();
			this.chkIncrementTestNum = new System.Windows.Forms.CheckBox();
			this.btSetup = new System.Windows.Forms.Button();
			this.btShow = new System.Windows.Forms.Button();
			this.chkSaveAsCSV = new System.Windows.Forms.CheckBox();
			this.chkComputeSensorPositions = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// chkDoGaitAnalysis
			// 
			resources.ApplyResources(this.chkDoGaitAnalysis, "chkDoGaitAnalysis");
			this.chkDoGaitAnalysis.Name = "chkDoGaitAnalysis";
			this.toolTip1.SetToolTip(this.chkDoGaitAnalysis, resources.GetString("chkDoGaitAnalysis.ToolTip"));
			this.chkDoGaitAnalysis.CheckedChanged += new System.EventHandler(this.chkDoGaitAnalysis_CheckedChanged);
			// 
			// chkSaveTest
			// 
			resources.ApplyResources(this.chkSaveTest, "chkSaveTest");
			this.chkSaveTest.Name = "chkSaveTest";
			this.toolTip1.SetToolTip(this.chkSaveTest, resources.GetString("chkSaveTest.ToolTip"));
			this.chkSaveTest.CheckedChanged += new System.EventHandler(this.chkSaveTest_CheckedChanged);
			// 
			// chkExportVar
			// 
			resources.ApplyResources(this.chkExportVar, "chkExportVar");
			this.chkExportVar.Name = "chkExportVar";
			this.toolTip1.SetToolTip(this.chkExportVar, resources.GetString("chkExportVar.ToolTip"));
			this.chkExportVar.CheckedChanged += new System.EventHandler(this.chkExportVar_CheckedChanged);
			// 
			// chkIncrementTestNum
			// 
			resources.ApplyResources(this.chkIncrementTestNum, "chkIncrementTestNum");
			this.chkIncrementTestNum.Name = "chkIncrementTestNum";
			this.toolTip1.SetToolTip(this.chkIncrementTestNum, resources.GetString("chkIncrementTestNum.ToolTip"));
			this.chkIncrementTestNum.CheckedChanged += new System.EventHandler(this.chkIncrementTestNum_CheckedChanged);
			// 
			// btSetup
			// 
			resources.ApplyResources(this.btSetup, "btSetup");
			this.btSetup.Name = "btSetup";
			this.toolTip1.SetToolTip(this.btSetup, resources.GetString("btSetup.ToolTip"));
			this.btSetup.UseVisualStyleBackColor = true;
			this.btSetup.Click += new System.EventHandler(this.btSetup_Click);
			// 
			// btShow
			// 
			resources.ApplyResources(this.btShow, "btShow");
			this.btShow.Name = "btShow";
			this.toolTip1.SetToolTip(this.btShow, resources.GetString("btShow.ToolTip"));
			this.btShow.UseVisualStyleBackColor = true;
			// 
			// chkSaveAsCSV
			// 
			resources.ApplyResources(this.chkSaveAsCSV, "chkSaveAsCSV");
			this.chkSaveAsCSV.Checked = global::Ralralin.Properties.Settings.Default.SaveTestAsCSV;
			this.chkSaveAsCSV.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSaveAsCSV.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Ralralin.Properties.Settings.Default, "SaveTestAsCSV", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkSaveAsCSV.Name = "chkSaveAsCSV";
			this.toolTip1.SetToolTip(this.chkSaveAsCSV, resources.GetString("chkSaveAsCSV.ToolTip"));
			this.chkSaveAsCSV.UseVisualStyleBackColor = true;
			this.chkSaveAsCSV.CheckedChanged += new System.EventHandler(this.chkSaveAsCSV_CheckedChanged);
			// 
			// chkComputeSensorPositions
			// 
			resources.ApplyResources(this.chkComputeSensorPositions, "chkComputeSensorPositions");
			this.chkComputeSensorPositions.Name = "chkComputeSensorPositions";
			this.toolTip1.SetToolTip(this.chkComputeSensorPositions, resources.GetString("chkComputeSensorPositions.ToolTip"));
			this.chkComputeSensorPositions.CheckedChanged += new System.EventHandler(this.chkComputeSensorPositions_CheckedChanged);
			// 
			// CaptureSequencerForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkSaveAsCSV);
			this.Controls.Add(this.btShow);
			this.Controls.Add(this.btSetup);
			this.Controls.Add(this.chkComputeSensorPositions);
			this.Controls.Add(this.chkIncrementTestNum);
			this.Controls.Add(this.chkExportVar);
			this.Controls.Add(this.chkDoGaitAnalysis);
			this.Controls.Add(this.chkSaveTest);
			this.Name = "CaptureSequencerForm";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.ActSelectForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	
		public static string CategoryName{get{return "Capture Sequencer";}}

		public static void LoadSettings(XmlReader reader)
		{
			if (CaptureSequencer.Sequencer != null)
				CaptureSequencer.Sequencer.GetFrom(reader);
		}

		public static void SaveSettings(XmlWriter writer)
		{
			if (CaptureSequencer.Sequencer != null)
				CaptureSequencer.Sequencer.PutTo(writer);
		}

		#region  ABSTRAKTION
		/// <summary>
		/// AppFormRef stays null when the form passed in does not implement IApplicationForm; the
		/// setup button then passes a null document.
		/// </summary>
		public void RegisterAppForm(Form anIAppForm){ AppFormRef = anIAppForm as IApplicationForm; } 
		/// <summary>
		/// Overridden with an empty body, so calling Refresh on this window does nothing.
		/// </summary>
		public override void Refresh() { }

		#endregion

		/// <summary>
		/// Each box shows its step's state, and the CSV box the save step's option.
		/// </summary>
		private void ActSelectForm_Load(object sender, EventArgs e)
		{
			// Each lookup assumes a step of that name is in the list, as BuildDefaultActionsList
			// ensures. Setting Checked may fire the box's CheckedChanged handler, which writes the
			// same value back to its step.
			bool On(string name) => captureSequencerRef.DocActions.Find(da => da.Name == name).Enabled;
			this.chkIncrementTestNum.Checked = On(IncrementTestNumDocAct.ActionTypeName);
			this.chkComputeSensorPositions.Checked = On(ComputeSensorPositionsDocAct.ActionTypeName);
			this.chkDoGaitAnalysis.Checked = On(DoGaitAnalysisDocAct.ActionTypeName);
			this.chkSaveTest.Checked = On(SaveTestDocAct.ActionTypeName);
			this.chkExportVar.Checked = On(ExportVarDocAct.ActionTypeName);
			// Through the box's data binding, this also copies the option's state into the
			// SaveTestAsCSV setting.
			this.chkSaveAsCSV.Checked = captureSequencerRef.DocActions.Find(da => da.Name == SaveTestDocAct.ActionTypeName).BooleanOptions.Find(bo => bo.Name.Equals("SaveAsCSV")).On;
		}


		/// <summary>
		/// Called only when the window closes, to disable every control.
		/// </summary>
		private void DoEnableEverything(bool bVal)
		{
			this.btSetup.Enabled = bVal;
			this.btShow.Enabled = bVal;
			this.chkComputeSensorPositions.Enabled = bVal;
			this.chkDoGaitAnalysis.Enabled = bVal;
			this.chkExportVar.Enabled = bVal;
			this.chkIncrementTestNum.Enabled = bVal;
			this.chkSaveTest.Enabled = bVal;
			this.chkSaveAsCSV.Enabled = bVal;
		}

		/// <summary>
		/// The box's state becomes the step's Enabled flag, which ExecuteActions checks on its next
		/// run; the step boxes below do the same for their own steps.
		/// </summary>
		private void chkIncrementTestNum_CheckedChanged(object sender, EventArgs e)
		{
			captureSequencerRef.DocActions.Find(da => { return da.Name == IncrementTestNumDocAct.ActionTypeName;}).Enabled = 
				this.chkIncrementTestNum.Checked;
		}

		private void chkComputeSensorPositions_CheckedChanged(object sender, EventArgs e)
		{
			captureSequencerRef.DocActions.Find(da => { return da.Name == ComputeSensorPositionsDocAct.ActionTypeName; }).Enabled =
				this.chkComputeSensorPositions.Checked;

		}

		private void chkDoGaitAnalysis_CheckedChanged(object sender, EventArgs e)
		{
			captureSequencerRef.DocActions.Find(da => { return da.Name == DoGaitAnalysisDocAct.ActionTypeName; }).Enabled =
				this.chkDoGaitAnalysis.Checked;
		}

		private void chkSaveTest_CheckedChanged(object sender, EventArgs e)
		{
			captureSequencerRef.DocActions.Find(da => { return da.Name == SaveTestDocAct.ActionTypeName; }).Enabled =
				this.chkSaveTest.Checked;
		}

		private void chkExportVar_CheckedChanged(object sender, EventArgs e)
		{
			captureSequencerRef.DocActions.Find(da => { return da.Name == ExportVarDocAct.ActionTypeName; }).Enabled =
				this.chkExportVar.Checked;
		}

		/// <summary>
		/// Only the export step has a setup object; the button leaves the other steps untouched.
		/// </summary>
		private void btSetup_Click(object sender, EventArgs e)
		{			
			captureSequencerRef.DocActions.Find(da => { return da.Name == ExportVarDocAct.ActionTypeName; }).SetupObject.DoSetup(AppFormRef?.FrontDoc);
		}

		private void chkSaveAsCSV_CheckedChanged(
			object? sender,
			EventArgs e)
		{
			// Looks up the save step by name and casts it; the option change is skipped when the
			// result is not a SaveTestDocAct.
			SaveTestDocAct? sta = captureSequencerRef.DocActions.Find(da => da.Name == SaveTestDocAct.ActionTypeName) as SaveTestDocAct;
			if(sta != null)
			{
				sta.BooleanOptions.Find(bo => bo.Name.Equals("SaveAsCSV")).On = chkSaveAsCSV.Checked;
			}
		}

		#region  ABSTRAKTION
		/// <summary>
		/// Disables every control before the base closing logic runs.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e){
			DoEnableEverything(false);
			base.OnClosing(e);
		}

		#endregion
	}
}
