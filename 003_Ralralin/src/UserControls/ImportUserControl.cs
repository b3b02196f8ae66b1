using Ralralin.Document_Forms;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.UserControls
{
    /// <summary>
    /// This UserControl allows to choose files to import, it defines the event, then informs the outside,
    /// it does not do the import itself
    /// </summary>
    public class ImportUserControl : UserControl
    {
        public ImportUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to demographics until the user picks another file type.
        /// </summary>
        private ImportFileTypes ImportType = ImportFileTypes.DemographicsFile;
        private bool sourceFolderIsValid = false;
        private string[] filesToImport;

        private IContainer components;
        private ToolTip toolTip;
        private CheckBox checkBoxDoGaitAnalysis;
        private CheckBox checkBoxCreateTest;
        private Label labelFillImportFolderWith;
        private Button setFileFolderButton;
        private CheckedListBox checkedListBoxFileTypes;
        private Button allFileTypesButton;
        private Button importSelectedButton;
        private Button buttonImport;

        protected override void Dispose(bool disposing)
        {
            // The container owns the tooltip, so disposing it also releases the tooltip.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private string getOnsiteByWorkingFolder(string folder)
        {
            // Settings file sits directly in the working folder; Path.Combine supplies the
            // separator, so folder may end with or without one.
            return Path.Combine(folder, Constants.OnsiteSettingsFileName);
        }

        private void labelFillImportFolderWith_Click(object sender, EventArgs e)
        {
        }

        private void setFileFolderButton_Click(object sender, EventArgs e)
        {
        }

        private void AllFileTypesButton_Click(object sender, EventArgs e)
        {
        }

        private void importSelectedButtons_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised instead of importing here; the handler does the import and may set FileImported
        /// on the arguments.
        /// </summary>
        public event EventHandler<ImportRequestEventArgs> FilesMustBeImported;

        private void buttonImport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the same array instance, not a copy, so callers can see later changes to it.
        /// </summary>
        public string[] FilesToImport => filesToImport;

        private void tableLayoutPanelDropZones_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void tableLayoutPanelDropZones_DragEnter(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Not wired in InitializeComponent, so leaving the control during a drag runs no code
        /// here.
        /// </summary>
        private void tableLayoutPanelDropZones_DragLeave(object sender, DragEventArgs e)
        {
        }

        public static string XmlCat_ImportToTest => "ImportToTest";

        public static void LoadSettings(XmlReader reader)
        {
        }
        public static void SaveSettings(XmlWriter writer)
        {
        }

        private void ImportUserControl_Load(object sender, EventArgs e)
        {
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxDoGaitAnalysis = new System.Windows.Forms.CheckBox();
            this.checkBoxCreateTest = new System.Windows.Forms.CheckBox();
            this.labelFillImportFolderWith = new System.Windows.Forms.Label();
            this.setFileFolderButton = new System.Windows.Forms.Button();
            this.checkedListBoxFileTypes = new System.Windows.Forms.CheckedListBox();
            this.allFileTypesButton = new System.Windows.Forms.Button();
            this.importSelectedButton = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxDoGaitAnalysis
            // 
            this.checkBoxDoGaitAnalysis.Name = "checkBoxDoGaitAnalysis";
            this.checkBoxDoGaitAnalysis.Checked = true;
            this.checkBoxDoGaitAnalysis.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // checkBoxCreateTest
            // 
            this.checkBoxCreateTest.Name = "checkBoxCreateTest";
            this.checkBoxCreateTest.Checked = true;
            this.checkBoxCreateTest.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // labelFillImportFolderWith
            // 
            this.labelFillImportFolderWith.Name = "labelFillImportFolderWith";
            this.labelFillImportFolderWith.Click += new System.EventHandler(this.labelFillImportFolderWith_Click);
            // 
            // setFileFolderButton
            // 
            this.setFileFolderButton.Name = "setFileFolderButton";
            this.setFileFolderButton.Click += new System.EventHandler(this.setFileFolderButton_Click);
            // 
            // checkedListBoxFileTypes
            // 
            this.checkedListBoxFileTypes.Name = "checkedListBoxFileTypes";
            // 
            // allFileTypesButton
            // 
            this.allFileTypesButton.Name = "allFileTypesButton";
            this.allFileTypesButton.Click += new System.EventHandler(this.AllFileTypesButton_Click);
            // 
            // importSelectedButton
            // 
            this.importSelectedButton.Name = "importSelectedButton";
            this.importSelectedButton.Click += new System.EventHandler(this.importSelectedButtons_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // ImportUserControl
            // 
            this.AllowDrop = true;
            this.Controls.Add(this.checkBoxDoGaitAnalysis);
            this.Controls.Add(this.checkBoxCreateTest);
            this.Controls.Add(this.labelFillImportFolderWith);
            this.Controls.Add(this.setFileFolderButton);
            this.Controls.Add(this.checkedListBoxFileTypes);
            this.Controls.Add(this.allFileTypesButton);
            this.Controls.Add(this.importSelectedButton);
            this.Controls.Add(this.buttonImport);
            this.Name = "ImportUserControl";
            this.Load += new System.EventHandler(this.ImportUserControl_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.tableLayoutPanelDropZones_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.tableLayoutPanelDropZones_DragEnter);
            this.ResumeLayout(false);
        }
    }
}
