/*
 * Keeps an ordered list of steps that run on a test after capture: incrementing the test number,
 * computing sensor poses, gait analysis, saving and exporting variables. It runs the enabled ones
 * in list order. The first CaptureSequencer built becomes the shared Sequencer, which the settings
 * form edits and whose steps' enabled flags are written to and read back from XML. Each step is a
 * DocAction subclass that overrides ExecuteAction; its Name identifies it when settings are
 * merged, and its class name is written as an attribute so DocAction.GetFrom can recreate it.
 * Steps carry BooleanOptions and may carry a SetupObject that configures them interactively.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DB;
using Ralralin.Document_Forms.AcquisitionForms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms.ImportExport;
using Ralralin.WirelessSensor;

#endregion

namespace Ralralin.Document_Forms.AcquisitionForms
{
	public class CaptureSequencer
	{
		/// <summary>
		/// Set by the first instance constructed; later instances leave it unchanged. The settings
		/// form and its static load and save methods go through it.
		/// </summary>
		public static CaptureSequencer? Sequencer;
		private CaptureSequencerForm SqcForm;
		private bool bActivated;
		private List<DocAction> docActions;
#region  ABSTRAKTION
		/// <summary>
		/// Scans every remaining node of the reader. For each step element it rebuilds a DocAction
		/// and copies only that step's Enabled flag onto the step in this list with the same Name.
		/// A step in the file with an unrecognised class attribute, or with a name absent here, is
		/// ignored, so the list keeps its default members and order.
		/// </summary>
		public void GetFrom(XmlReader reader){
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					// The element name is upper-cased before it is compared with the constant.
					switch(reader.Name.ToUpper())
					{
						case  TestDB.Cs_CaptureSequencer:
							DocAction? da = DocAction.GetFrom(reader);
							// Here continue moves on to the next node of the enclosing while loop.
							if (da == null) continue;
							{
								DocAction? on_re_da = this.DocActions.Find(o=>o.Name == da.Name);
								if (on_re_da != null)
								{
									on_re_da.Enabled = da.Enabled;
								}
							}											
							break;																		
					}
				}
			}
		}

		/// <summary>
		/// Writes one element per step, in list order, holding the step's class name, enabled flag
		/// and options; GetFrom reads this shape back.
		/// </summary>
		public void PutTo(XmlWriter writer){
			foreach(DocAction da in DocActions){
				writer.WriteStartElement(TestDB.Cs_CaptureSequencer);
				da.PutTo(writer);
				writer.WriteEndElement();
			}
		}
#endregion


		/// <summary>
		/// Builds the five default steps, all disabled because DocAction leaves Enabled false, and
		/// registers this instance as Sequencer when none exists yet.
		/// </summary>
		public CaptureSequencer(){
			docActions = new();
			BuildDefaultActionsList();
			if(Sequencer == null)
				Sequencer = this;
		}

		/// <summary>
		/// The order added here is the order ExecuteActions runs them, so the test number is
		/// incremented before saving and exporting. Only the save step gets an option, SaveAsCSV,
		/// which the form looks up by that exact name.
		/// </summary>
		public void BuildDefaultActionsList()
		{
			this.DocActions.Add(new IncrementTestNumDocAct());
			this.DocActions.Add(new ComputeSensorPositionsDocAct());
			this.DocActions.Add(new DoGaitAnalysisDocAct());
			var sta = new SaveTestDocAct();
			sta.BooleanOptions.Add(new BooleanOption("SaveAsCSV"));
			this.DocActions.Add(sta);
			this.DocActions.Add(new ExportVarDocAct());			
		}
		
		public CaptureSequencerForm CaptureSequencerForm
		{
			get { return this.SqcForm; }
			set { this.SqcForm = value; }
		}

		public bool Activated
		{
			get { return this.bActivated; }
			set { this.bActivated = value; }
		}

		public List<DocAction> DocActions
		{
			get { return this.docActions; }
		}

		/// <summary>
		/// Runs only the enabled steps, in list order, and stops at the first one that returns
		/// false, making false the result. The steps shown all return the base's true, so the
		/// result is true unless a step throws. Example: with only SaveTest and ExportVar enabled,
		/// the save runs first, then the export.
		/// </summary>
		public bool ExecuteActions(Test test)
		{
			foreach (DocAction da in this.DocActions.FindAll(da => da.Enabled == true))
			{
				if (!da.ExecuteAction(test))
					return false;
			}
			return true;
		}		
    	}

	/// <summary>
	/// Its ExecuteAction adds one to the document's TestNumber, so 7 becomes 8, before any later
	/// step saves or exports.
	/// </summary>
	public class IncrementTestNumDocAct : DocAction
	{
		public static string ActionTypeName = "IncrementTestNum";

		public IncrementTestNumDocAct()
			: base()
		{
			Name = IncrementTestNumDocAct.ActionTypeName;
			Description = "Increments the test-number by one.";
		}

		public override bool ExecuteAction(Test test)
		{
			test.Document.TestNumber++;
			return base.ExecuteAction(test);
		}

	}

	public class ComputeSensorPositionsDocAct : DocAction
	{
		public static string ActionTypeName = "ComputeSensorPositions";

		public ComputeSensorPositionsDocAct()
			: base()
		{
			Name = ComputeSensorPositionsDocAct.ActionTypeName;
			Description = "Computes the position of all sensors and segments.";
		}

		/// <summary>
		/// The poses are computed when the test has wireless sensors.
		/// </summary>
		public override bool ExecuteAction(Test test)
		{
			// Skips pose computation when the test has no wireless sensors.
			if (test.WlSRecords.Sensors.Count > 0)
				WlSensorList.ComputePoses(test);
			return base.ExecuteAction(test);
		}
	}

	public class DoGaitAnalysisDocAct : DocAction
	{
		public static string ActionTypeName = "DoGaitAnalysis";

		public DoGaitAnalysisDocAct()
			: base()
		{
			Name = DoGaitAnalysisDocAct.ActionTypeName;
			Description = "Computes gait analysis variables.";
		}

		/// <summary>
		/// The gait of the document's foot sensors, as the window's Gait > From inertial sensors shows it.
		/// </summary>
		public override bool ExecuteAction(Test test)
		{
			(test.DocumentContainer as DocumentForm)?.ShowGaitFromImu();
			// When the container is null or not a DocumentForm, nothing is shown and the step
			// still returns true.
			return base.ExecuteAction(test);
		}
	}

	public class SaveTestDocAct : DocAction
	{
		public static string ActionTypeName = "SaveTest";

		public SaveTestDocAct()
			: base()
		{
			Name = SaveTestDocAct.ActionTypeName;
			Description = "Saves the test in the .biogtest file format.";
		}

		/// <summary>
		/// The test is saved through the window that holds its document.
		/// </summary>
		public override bool ExecuteAction(Test test)
		{
			// When the test has no container, the save is skipped and the step still succeeds.
			test.DocumentContainer?.SaveTest();
			return base.ExecuteAction(test);
		}
	}

	public class ExportVarDocAct : DocAction
	{
		public static string ActionTypeName = "ExportVar";
		/// <summary>
		/// Rebuilt from the document on each run, so a value set through SrcVariables is replaced.
		/// </summary>
		private CVarArray src_vars;
		/// <summary>
		/// Names written by ExportVarSetup; until then it is a one-element array holding null.
		/// </summary>
		private string[] niName = new string[1];
		/// <summary>
		/// Null or empty means the default file that ExecuteAction builds at export time.
		/// </summary>
		private string fileName;

		public ExportVarDocAct()
			: base()
		{
			Name = ExportVarDocAct.ActionTypeName;
			Description = "Exports variables to file.";
			// The setup object keeps a reference back to this step so its dialog can write the
			// file name and variable names into it.
			setupObject = new ExportVarSetup { Step = this };
		}

		public CVarArray SrcVariables
		{
			get { return src_vars; }
			set { src_vars = value; }
		}

		public string[] VarNames
		{
			get { return this.niName; }
			set { this.niName = value; }
		}

		public string FileName
		{
			get { return this.fileName; }
			set { this.fileName = value; }
		}

		/// <summary>
		/// Writes the chosen variables (all of the document's when none is chosen) over the export range, as
		/// File > Export variables writes them, to the chosen file, else to the document's name in its export folder.
		/// </summary>
		public override bool ExecuteAction(Test test)
		{
			CDocument doc = test.Document;
			src_vars = ExportForm.GenerateVar(doc);
			CVarArray vars = src_vars.GetVariablesFromNames(niName);
			if (vars.Count == 0)
				vars = src_vars;
			// Example: with no file chosen and a document named Walk1, the file is Walk1.txt
			// inside the document's default export folder.
			string file = string.IsNullOrEmpty(fileName) ? System.IO.Path.Combine(doc.GetDefaultExportFolder(), doc.Name + ".txt") : fileName;
			ExportForm.ExportValues(doc, vars, file, ExportForm.GetFromTime(doc), ExportForm.GetToTime(doc));
			return base.ExecuteAction(test);
		}
	}

	/// <summary>
	/// Setup object of the export step; its dialog fills the step's file and variable names.
	/// </summary>
	public class ExportVarSetup : SetupObject
	{
		public ExportVarSetup()
		{
			this.Name = "ExportVarSetup";
			this.Description = "Setup for exporting variables to text files.";
		}

		/// <summary>The export step set up.</summary>
		public ExportVarDocAct Step { get; set; }

		/// <summary>
		/// The step's file, chosen as File > Export variables chooses it, and its variables: those selected in the
		/// document, as the export's Take var button takes them (all when none is).
		/// </summary>
		public override void DoSetup(CDocument doc)
		{
			using (var dlg = new SaveFileDialog { Title = Description, Filter = ExportForm.FileFilter, FileName = Step.FileName ?? "" })
			{
				// Cancelling leaves both the file name and the variable names unchanged.
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
				Step.FileName = dlg.FileName;
				// With no document, an empty name list is stored.
				Step.VarNames = doc?.Variables.GetSelectedVarNames() ?? new string[0];
			}
		}
	}

	/// <summary>
	/// Base class for general document actions.
	/// The actions are: incrementing the test number, re-computing sensor positions,
	/// computing gait analysis, saving the test and exporting variables.
	/// </summary>
	public class DocAction
	{
		public static string ActDescPreffix = "DocAct";
		public event EventHandler<CaptureSequencerEventArgs>? ActionExecuted;		
		private string sName;
		private string sDescription;
		protected List<BooleanOption> booleanOptions;
		/// <summary>
		/// Defaults to false, so every step starts disabled until settings or the form enable it.
		/// </summary>
		private bool bEnabled;
		/// <summary>
		/// Null for every step except ExportVarDocAct, which sets it in its constructor; the form
		/// calls it only for that step.
		/// </summary>
		protected SetupObject setupObject;

		public DocAction()
		{
			this.booleanOptions = new List<BooleanOption>();
			this.Name = string.Empty;
			this.Description = string.Empty;			
		}

		/// <summary>
		/// Maps an ActionTypeName such as "SaveTest" to a new step of that type, and returns null
		/// for any other string. Unlike GetFrom, which keys on class names, this keys on Name. A
		/// SaveTestDocAct made here lacks the SaveAsCSV option that BuildDefaultActionsList adds.
		/// </summary>
		public static DocAction? FromName(string actionName)
		{
			if (actionName == IncrementTestNumDocAct.ActionTypeName)
				return new IncrementTestNumDocAct();
			if (actionName == ComputeSensorPositionsDocAct.ActionTypeName)
				return new ComputeSensorPositionsDocAct();
			if (actionName == DoGaitAnalysisDocAct.ActionTypeName)
				return new DoGaitAnalysisDocAct();
			if (actionName == SaveTestDocAct.ActionTypeName)
				return new SaveTestDocAct();
			if (actionName == ExportVarDocAct.ActionTypeName)
				return new ExportVarDocAct();
			return null;
		}

		public string Name
		{
			get { return this.sName; }
			protected set { this.sName = value; }
		}

		public string Description
		{
			get { return this.sDescription; }
			protected set { this.sDescription = value; }
		}

		public bool Enabled
		{
			get { return this.bEnabled; }
			set { this.bEnabled = value;}
		}

		public List<BooleanOption> BooleanOptions { get { return this.booleanOptions; } }

		public SetupObject SetupObject { get { return this.setupObject; } }

		public virtual bool ExecuteAction(Test test)
		{
			bool result = true;
			return result;
		}

		/// <summary>
		/// Expects the reader on a step element. It reads that element's class-name attribute,
		/// builds a fresh step of that class, then reads only its subtree. An Enabled element sets
		/// the flag. An option element is applied only when the new step already has an option of
		/// that name, and only its On flag is copied. Returns null for an unknown or missing class
		/// name without consuming the element.
		/// </summary>
		public static DocAction? GetFrom(XmlReader reader){
			DocAction? result = null;
			string? sRootElement = reader
				.GetAttribute(TestDB.De_RootElement);
			
			switch (sRootElement) {
				case nameof(IncrementTestNumDocAct):
					result = new IncrementTestNumDocAct();
					break;

				case nameof(ComputeSensorPositionsDocAct):
					result = new ComputeSensorPositionsDocAct();
					break;

				case nameof(DoGaitAnalysisDocAct):
					result = new DoGaitAnalysisDocAct();
					break;

				case nameof(SaveTestDocAct):
					result = new SaveTestDocAct();
					break;

				case nameof(ExportVarDocAct):
					{
						result = new ExportVarDocAct();
					}
					break;
			}
			if(result != null){
				// Reads only the nodes inside this step's element, stopping at its end.
				using XmlReader sub = reader.ReadSubtree();
				while(sub.Read())
				{
					if(sub.NodeType == XmlNodeType.Element)
					{
						switch (sub.Name) {
							case TestDB.Doa_Enabled:
								result.Enabled = sub.SafeReadElementContentAsBoolean(TestDB.Doa_Enabled,result.Enabled);
								break;

							case TestDB.BO_BOOLEANOPTION:
								BooleanOption? bo = BooleanOption.GetFrom(sub);
								if(bo != null)
								{
									var re = result.booleanOptions.Find(ro => ro.Name == bo.Name);
									if(re != null){
										re.On = bo.On;
									}
								}
								break;
						}

					}
				}

			}
			return result;
		}

		/// <summary>
		/// Writes the class-name attribute first, because attributes must precede child content;
		/// the caller opens and closes the enclosing element.
		/// </summary>
		public virtual void PutTo(XmlWriter writer){
			writer.WriteAttributeString(TestDB.De_RootElement,this.GetType().Name);
			writer.WriteElementString(TestDB.Doa_Enabled,this.Enabled.ToString());
			foreach(var bo in this.booleanOptions)
			{
				writer.WriteStartElement(TestDB.BO_BOOLEANOPTION);
				bo.PutTo(writer);
				writer.WriteEndElement();
			}

		}
	}


	/// <summary>
	/// CaptureSequencerEventArgs for containing information about the
	/// event in which a Doc-action is executed. This is employed in the capture sequence.
	/// </summary>
	public class CaptureSequencerEventArgs : EventArgs
	{
		public CaptureSequencerEventArgs(DocAction action)
		{
			this.Action = action;
		}

		public DocAction Action { get;private set; }
	}

	/// <summary>
	/// Named on/off flag of a step, off by default; options are matched by Name when read back.
	/// </summary>
	public class BooleanOption{
		string sName;
		string sDescription;
		bool bOn;
		
		public BooleanOption()
		{
			this.Name = string.Empty;
			this.Description = string.Empty;
			this.bOn = false;
		}
		public BooleanOption(string optName)
			: this()
		{
			this.Name = optName; 
		}

		/// <summary>
		/// Never returns null; any name gives a new option that is off.
		/// </summary>
		public static BooleanOption? FromName(string optionName)
		{
			return new BooleanOption(optionName);
		}

		public string Name
		{
			get { return this.sName; }
			set { this.sName = value; }
		}
		public string Description
		{
			get { return this.sDescription; }
			set { this.sDescription = value; }
		}
		public bool On
		{
			get { return this.bOn; }
			set { this.bOn = value; }
		}

		/// <summary>
		/// Reads the subtree of the current element into a new option. Child elements missing from
		/// it leave the constructor's empty name, empty description and off state.
		/// </summary>
		public static BooleanOption? GetFrom(XmlReader reader)
		{
			BooleanOption? result = new BooleanOption();
			using XmlReader sub = reader.ReadSubtree();
			while(sub.Read()){
				if(sub.NodeType == XmlNodeType.Element)
				{
					switch(sub.Name){
						case TestDB.BO_NAME:
							result.Name = sub.SafeReadElementContentAsString(TestDB.BO_NAME,result.Name);
							break;

						case TestDB.BO_DESCRIPTION:
							result.Description = sub.SafeReadElementContentAsString(TestDB.BO_DESCRIPTION,result.Description);
							break;

						case TestDB.BO_ON:
							result.On = sub.SafeReadElementContentAsBoolean(TestDB.BO_ON,result.On);
							break;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// The On flag is written with bool.ToString, as True or False.
		/// </summary>
		public virtual void PutTo(XmlWriter writer){
			writer.WriteElementString(TestDB.BO_NAME,Name);
			writer.WriteElementString(TestDB.BO_DESCRIPTION,Description);
			writer.WriteElementString(TestDB.BO_ON,On.ToString());
		}
	}

	/// <summary>
	/// Base for the interactive configuration of a step; both DoSetup overloads do nothing unless
	/// overridden, and ExportVarSetup overrides only the document one.
	/// </summary>
	public class SetupObject{
		
		protected string name;
		protected string description;

		public string Name { get { return this.name; } set { this.name = value; } }
		public string Description { get { return this.description; } set { this.description = value; } }

		public virtual void DoSetup() { }
		public virtual void DoSetup(CDocument doc) { }
	}
}
