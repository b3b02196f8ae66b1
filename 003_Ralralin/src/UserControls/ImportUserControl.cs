/*
 * Lets the user choose an import type and a set of files, taken from a source folder, a file
 * dialog or a drop on the control, and passes each set with the type and the two options to the
 * FilesMustBeImported handler, which does the import. The source folder is static, so every
 * instance shares it; LoadSettings and SaveSettings persist it, and the Load handler checks it
 * through SetSourceFolder. The settingTypes flag mutes the ItemCheck handler while
 * SelectImportType sets checks in code.
 */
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
        /// ImportFileTypes.none stands for all types and is never an item of the list.
        /// </summary>
        private ImportFileTypes ImportType = ImportFileTypes.DemographicsFile;
        private bool sourceFolderIsValid = false;
        /// <summary>
        /// These are the files the folder button would import; RequestImport also replaces them
        /// with the last requested set.
        /// </summary>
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
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private string getOnsiteByWorkingFolder(string folder)
        {
            return Path.Combine(folder, Constants.OnsiteSettingsFileName);
        }

        private void labelFillImportFolderWith_Click(object sender, EventArgs e)
        {
            // Shows the chosen source folder, so the user can put the files to import in it.
            if (sourceFolderIsValid)
                System.Diagnostics.Process.Start(sourceFolder);
        }

        private void setFileFolderButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = sourceFolder ?? "";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SetSourceFolder(dialog.SelectedPath);
            }
        }

        /// <summary>
        /// Static, so it is shared by all instances; it may name a folder without the settings file
        /// until SetSourceFolder checks it.
        /// </summary>
        private static string sourceFolder;

        /// <summary>
        /// A source folder is valid when it holds the onsite settings file; its other files are
        /// the ones to import.
        /// </summary>
        public void SetSourceFolder(string folder)
        {
            sourceFolder = folder;
            // Only a non-empty path whose folder holds the settings file is valid; otherwise no
            // files are listed, the import button is disabled and the label is cleared.
            sourceFolderIsValid = !string.IsNullOrEmpty(folder) && File.Exists(getOnsiteByWorkingFolder(folder));
            // Directory.GetFiles lists only the top level, and the settings file is left out by a
            // case-insensitive name match, so a folder with it and two data files yields two
            // files.
            filesToImport = sourceFolderIsValid
                ? Array.FindAll(Directory.GetFiles(folder), f => !string.Equals(Path.GetFileName(f), Constants.OnsiteSettingsFileName, StringComparison.OrdinalIgnoreCase))
                : new string[0];
            buttonImport.Enabled = filesToImport.Length > 0;
            labelFillImportFolderWith.Text = sourceFolderIsValid ? folder : "";
        }

        public string SourceFolder => sourceFolder;

        private void SelectImportType(ImportFileTypes type)
        {
            ImportType = type;
            // For none every item is checked; otherwise only the item equal to type is. Each
            // SetItemChecked raises ItemCheck again, which is why callers set settingTypes first.
            for (int i = 0; i < checkedListBoxFileTypes.Items.Count; i++)
                checkedListBoxFileTypes.SetItemChecked(i, type == ImportFileTypes.none || (ImportFileTypes)checkedListBoxFileTypes.Items[i] == type);
        }

        /// <summary>
        /// During ItemCheck the new state is not yet applied, so the re-selection is posted with
        /// BeginInvoke to run afterwards; unchecking an item leaves ImportType as it is.
        /// </summary>
        private void checkedListBoxFileTypes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Checking one type makes it the import type; the list then shows it alone.
            if (e.NewValue == CheckState.Checked && !settingTypes)
                BeginInvoke((Action)(() => { settingTypes = true; SelectImportType((ImportFileTypes)checkedListBoxFileTypes.Items[e.Index]); settingTypes = false; }));
        }

        /// <summary>
        /// True while checks are set in code, so ItemCheck does not take them as a user choice.
        /// </summary>
        private bool settingTypes;

        /// <summary>
        /// Raises FilesMustBeImported for these files, with the import type and the two options
        /// of the control; returns the file the handler says it imported.
        /// </summary>
        private string RequestImport(string[] files)
        {
            // A null or empty set raises nothing and returns null.
            if (files == null || files.Length == 0)
                return null;
            // The requested files replace the folder's list, so FilesToImport and a later folder
            // import use them until SetSourceFolder runs again.
            filesToImport = files;
            ImportRequestEventArgs request = new ImportRequestEventArgs(ImportType, files)
            {
                DoGaitAnlysisOnImport = checkBoxDoGaitAnalysis.Checked,
                CreateTestOn1fileImport = checkBoxCreateTest.Checked,
            };
            FilesMustBeImported?.Invoke(this, request);
            // Null when no handler is attached or none sets FileImported.
            return request.FileImported;
        }

        private void AllFileTypesButton_Click(object sender, EventArgs e)
        {
            settingTypes = true;
            SelectImportType(ImportFileTypes.none);
            settingTypes = false;
        }

        private void importSelectedButtons_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (sourceFolderIsValid)
                    dialog.InitialDirectory = sourceFolder;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    RequestImport(dialog.FileNames);
            }
        }

        public event EventHandler<ImportRequestEventArgs> FilesMustBeImported;

        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (sourceFolderIsValid)
                RequestImport(filesToImport);
        }

        public string[] FilesToImport => filesToImport;

        private void tableLayoutPanelDropZones_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                RequestImport((string[])e.Data.GetData(DataFormats.FileDrop));
        }

        private void tableLayoutPanelDropZones_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; other data gets None, so DragDrop is not raised
            // for it.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void tableLayoutPanelDropZones_DragLeave(object sender, DragEventArgs e)
        {
        }

        public static string XmlCat_ImportToTest => "ImportToTest";

        public static void LoadSettings(XmlReader reader)
        {
            // <ImportToTest Folder="..."/>: the source folder last chosen.
            if (reader.IsStartElement(XmlCat_ImportToTest))
            {
                // GetAttribute returns null when Folder is absent, leaving no source folder.
                sourceFolder = reader.GetAttribute("Folder");
                // Skip moves past the whole element, its children included; when the reader is not
                // on ImportToTest it is left where it is.
                reader.Skip();
            }
        }
        public static void SaveSettings(XmlWriter writer)
        {
            writer.WriteStartElement(XmlCat_ImportToTest);
            // The element is always written, so a missing folder reads back as null.
            if (sourceFolder != null)
                writer.WriteAttributeString("Folder", sourceFolder);
            writer.WriteEndElement();
        }

        private void ImportUserControl_Load(object sender, EventArgs e)
        {
            checkedListBoxFileTypes.Items.Clear();
            foreach (ImportFileTypes type in Enum.GetValues(typeof(ImportFileTypes)))
                if (type != ImportFileTypes.none)
                    checkedListBoxFileTypes.Items.Add(type);
            // The first selection is made with settingTypes set, so ItemCheck posts no second
            // selection.
            settingTypes = true;
            SelectImportType(ImportType);
            settingTypes = false;
            // Checks the stored folder, which LoadSettings may have set before this control
            // existed, and sets the file list, button and label from it.
            SetSourceFolder(sourceFolder);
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
            this.checkBoxDoGaitAnalysis.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkBoxDoGaitAnalysis.Text = "Gait analysis";
            this.checkBoxDoGaitAnalysis.Checked = true;
            this.checkBoxDoGaitAnalysis.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // checkBoxCreateTest
            // 
            this.checkBoxCreateTest.Name = "checkBoxCreateTest";
            this.checkBoxCreateTest.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkBoxCreateTest.Text = "Create a test";
            this.checkBoxCreateTest.Checked = true;
            this.checkBoxCreateTest.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // labelFillImportFolderWith
            // 
            this.labelFillImportFolderWith.Name = "labelFillImportFolderWith";
            this.labelFillImportFolderWith.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelFillImportFolderWith.Click += new System.EventHandler(this.labelFillImportFolderWith_Click);
            // 
            // setFileFolderButton
            // 
            this.setFileFolderButton.Name = "setFileFolderButton";
            this.setFileFolderButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.setFileFolderButton.Text = "Source folder...";
            this.setFileFolderButton.Click += new System.EventHandler(this.setFileFolderButton_Click);
            // 
            // checkedListBoxFileTypes
            // 
            this.checkedListBoxFileTypes.Name = "checkedListBoxFileTypes";
            this.checkedListBoxFileTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkedListBoxFileTypes.CheckOnClick = true;
            this.checkedListBoxFileTypes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFileTypes_ItemCheck);
            // 
            // allFileTypesButton
            // 
            this.allFileTypesButton.Name = "allFileTypesButton";
            this.allFileTypesButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.allFileTypesButton.Text = "All file types";
            this.allFileTypesButton.Click += new System.EventHandler(this.AllFileTypesButton_Click);
            // 
            // importSelectedButton
            // 
            this.importSelectedButton.Name = "importSelectedButton";
            this.importSelectedButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.importSelectedButton.Text = "Import files...";
            this.importSelectedButton.Click += new System.EventHandler(this.importSelectedButtons_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonImport.Text = "Import the folder";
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
