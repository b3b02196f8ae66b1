using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.DB
{
	/// <summary>
	/// Settings dialog for the database connection and folders. All state lives in the static
	/// DBSettings, so every instance of the form and every static helper reads and writes the same
	/// settings object.
	/// </summary>
	public class DBSetupForm : Form
	{
		private DataBaseChangeReason changeReason;
		private bool nameFirstNameOrderChanged;
		private static string xmlSettingsCategoryName;
		private IContainer components;
		private CheckBox checkBoxCreateBackupOnClose;
		private Button buttonSetDatabasesRootFolder;
		private TextBox textBoxDBpath;
		private Label labelDatabasesRootFolder;
		private GroupBox groupBoxProvider;
		private RadioButton radioButtonSqlite;
		private RadioButton radioButtonPostgreSql;
		private RadioButton radioButtonSqlServer;
		private Button buttonOk;
		private Button buttonCancel;
		private Button buttonTestConnection;
		private Label labelHost;
		private TextBox textBoxHost;
		private TextBox textBoxPort;
		private Label labelPort;
		private TextBox textBoxUserName;
		private Label labelUserName;
		private TextBox textBoxPassword;
		private Label labelPassword;
		private TextBox textBoxDatabaseName;
		private Label labelDatabaseName;
		private Button buttonDefaultConnection;
		private Button buttonCreateDatabase;
		private RadioButton radioButtonLocalDatabase;
		private RadioButton radioButtonServerDatabase;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel toolStripStatusLabelConnection;
		private TabControl tabControl;
		private TabPage tabPageDatabase;
		private TabPage tabPageFolders;
		private TextBox textBoxBackupName;
		private RadioButton radioButtonNameFirst;
		private RadioButton radioButtonFirstNameFirst;
		private TextBox textBoxBlobsFolder;
		private Label labelBlobsFolder;
		private Label labelNameOrder;
		private Label labelSelectedDatabase;
		private ComboBox comboBoxDatabases;
		private Label labelActiveUser;
		private TextBox textBoxActiveUser;
		private Button buttonSetUserName;
		private Label labelSessionCounter;
		private ToolTip toolTip;
		private TextBox textBoxSessionCounter;
		private Label labelAllowedSessions;
		private Label labelWorkspaceRelativePath;
		private TextBox textBoxWorkspaceRelativePath;
		private Label labelBackupName;
		private Label labelWorkspaceRoot;
		private TextBox textBoxWorkspaceRoot;
		private CheckBox checkBoxUseService;
		private Label labelLocalWorkspacePath;
		private TextBox textBoxLocalWorkspacePath;
		private ToolStripStatusLabel toolStripStatusLabelInfo;
		private Button buttonBrowseWorkspace;
		private Button buttonSetBlobsFolder;
		private TextBox textBoxDBrootPath;
		private Button buttonApplyRootPath;
		private Label labelSslMode;
		private ComboBox comboBoxSslMode;
		private Label labelServerAddress;
		private CheckBox checkBoxTrustServerCertificate;
		private IPAddressUsrCtrl ipAddressControl;
		private TabPage tabPageOptions;
		private GroupBox groupBoxConnection;
		private CheckBox checkBoxPooling;
		private CheckBox checkBoxAnyDatabase;
		private CheckBox checkBoxUseTransitService;
		private CheckBox checkBoxUseTransitDBpath;
		private Label labelProvider;
		private ComboBox comboBoxProvider;
		private CheckBox checkBoxServiceCounterActive;
		private Button buttonResetSessionCounter;
		private CheckBox checkBoxSimulation;
		private ComboBox comboBoxUser;
		private Label labelTimeout;
		private NumericUpDown numericUpDownTimeout;

		/// <summary>
		/// Shared settings for the whole process. The static constructor creates it before any
		/// member of this class is used, so callers never see it null.
		/// </summary>
		public static DBSetup DBSettings
		{
			get;
			// nur von hier setzbar
			private set; // nur von hier setzbar
		}
		public event EventHandler<DataBaseSetupEventArgs> DataBaseSetupClosed;

		/// <summary>
		/// Runs once, before the first use of DBSettings or XmlSettingsCategoryName, so
		/// LoadSettings can rely on the category name being set.
		/// </summary>
		static DBSetupForm()
		{
			DBSettings = new DBSetup();
			xmlSettingsCategoryName = "DatabaseSettings";
		}

		public DBSetupForm()
		{
			InitializeComponent();
		}

		protected override CreateParams CreateParams
		{
			get
			{
				return base.CreateParams;
			}
		}

		/// <summary>
		/// Returns a context from whatever engine is currently installed. If no engine has been set
		/// up yet, SqlEngine is null and this call throws.
		/// </summary>
		public static EFcBioModel GetAppDbContext()
		{
			return
				Ralralin.DB.DBSetupForm.DBSettings.SqlEngine.GetAppDbContext();
		}

		/// <summary>
		/// Keeps everything before the first 'M' and appends "M0". For example, "COM3" splits into
		/// "CO" and "3", which gives "COM0". A name without 'M' simply gets "M0" appended.
		/// </summary>
		private static string GetFirstOrdPortName(string portName)
		{
			string[] array = portName.Split('M');
			return array[0] + "M0";
		}

		/// <summary>
		/// Formats a log text. With a null exception only the context is returned, so callers can
		/// pass the exception out-parameter without checking it first.
		/// </summary>
		private string GetExceptionMessage(System.Exception exception, string context)
		{
			if (exception == null)
			{
				return context;
			}
			return $"{context}: {exception.Message}";
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// One handler for all connection text boxes. Every keystroke is copied into DBSettings at
		/// once, so the settings hold what is typed even when the dialog is cancelled.
		/// </summary>
		private void tb_settings_TextChanged(object sender, EventArgs e)
		{
			if (sender == textBoxHost)
			{
				DBSettings.Host = textBoxHost.Text;
			}
			else if (sender == textBoxPort)
			{
				DBSettings.Port = textBoxPort.Text;
			}
			else if (sender == textBoxUserName)
			{
				DBSettings.UserName = textBoxUserName.Text;
			}
			else if (sender == textBoxPassword)
			{
				DBSettings.Password = textBoxPassword.Text;
			}
			else if (sender == textBoxDatabaseName)
			{
				DBSettings.DatabaseName = textBoxDatabaseName.Text;
			}
		}

		/// <summary>
		/// Accepts only 1 to 65535. Any other input, including an empty box, is replaced by the
		/// port already stored. The handler never sets e.Cancel, so focus is never held in the box.
		/// </summary>
		private void textBoxPort_Validating(object sender, CancelEventArgs e)
		{
			if (!int.TryParse(textBoxPort.Text, out int port) || port < 1 || port > 65535)
			{
				textBoxPort.Text = DBSettings.Port;
			}
		}

		/// <summary>
		/// Runs for both OK and Cancel. The order matters: saving writes the current DBSettings and
		/// loading then reads the file back, so the object reflects what was really persisted. If
		/// the save is skipped, the reload discards unsaved edits.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			try
			{
				SaveSettings();
				LoadSettings();
			}
			catch (System.Exception ex)
			{
				Log.Error($"DatabaseSettingsForm.OnClosing: {ex}");
			}
			// Listeners are notified even when saving or loading failed, because the exception is
			// only logged. The Status argument carries the selected database id.
			DataBaseSetupClosed?.Invoke(this, new DataBaseSetupEventArgs(DBSettings.SqlEngine, changeReason, DBSettings.SelectednDbId)
			{
				NameFirstNameOrderChanged = nameFirstNameOrderChanged
			});
			base.OnClosing(e);
		}

		private void numericUpDownTimeout_ValueChanged(object sender, EventArgs e)
		{
			// NumericUpDown limits the value to the range 1 to 600 set in InitializeComponent, so
			// the cast to int cannot overflow.
			DBSettings.ConnectionTimeout = ((int)numericUpDownTimeout.Value).ToString();
		}

		private void checkBoxSimulation_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void btnResetSessionCounter_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only the reset flag has any effect. The other parameters are ignored.
		/// </summary>
		private void CheckCounter(bool serviceCounterActive, bool useService, bool resetCounter, bool forceGlobalActivation = false)
		{
			if (resetCounter)
			{
				Log.Warning("Session counter will be reset!");
				btnResetSessionCounter_Click(null, null);
			}
		}

		private int GetAllowedSessions()
		{
			return 200;
		}

		#region Remote path

		public static string GetRemotePath(string localFullPath)
		{
			return null;
		}

		#endregion
		private void btn_setDbpath_Click(object sender, EventArgs e)
		{

		}

		private void textBoxDBpath_DoubleClick(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Installs a new engine only when it initialised without error. The old engine is closed
		/// first so its connection is not left open. On failure the text box shows the folder again
		/// and the current engine stays in place, but DataBasesRootFolder already holds the new
		/// value.
		/// </summary>
		public void ChangeDatabasesRootFolder(string dataBasesRootFolder)
		{
			DBSettings.DataBasesRootFolder = dataBasesRootFolder;
			SQLengine sqlEngine = DBSettings.InitDBSQLengine(out System.Exception dbException);
			if (dbException == null)
			{
				if (DBSettings.SqlEngine != null)
				{
					DBSettings.SqlEngine.Close();
				}
				DBSettings.SqlEngine = sqlEngine;
				DBSettings.SetupSuccessfulDone = false;
				SaveSettings();
				changeReason = DataBaseChangeReason.SelectedDBCompletelyChanged;
				// Raised directly here rather than on close, so the application switches databases
				// at once. It fires again with the same reason when the dialog later closes.
				DataBaseSetupClosed?.Invoke(this, new DataBaseSetupEventArgs(DBSettings.SqlEngine, DataBaseChangeReason.SelectedDBCompletelyChanged, DBSettings.SelectednDbId));
			}
			else
			{
				textBoxDBpath.Text = dataBasesRootFolder;
				Console.WriteLine(GetExceptionMessage(dbException, "ChangeDatabasesRootFolder"));
			}
		}

		/// <summary>
		/// Will return true if a valid database was selected or could be created!
		/// </summary>
		public static bool CheckDatabaseSetup()
		{
			DBSetup settings = DBSetupForm.DBSettings;
			if (Directory.Exists(settings.DataBasesRootFolder) && settings.DBinfos.Any((DBInfo o) => o != null))
			{
				// An id below 1 counts as no selection; -1 is what LoadSettings stores when the
				// setting is missing. The first non-null entry is then taken.
				if (settings.SelectednDbId < 1)
					settings.SelectednDbId = settings.DBinfos.First((DBInfo o) => o != null).DBid;
				SQLengine sQLengine = settings.CreateSQLengine();
				// Connect must succeed and the engine must also report itself open. The exception
				// from a failed attempt is dropped, and the dialog is shown instead.
				if (sQLengine != null && sQLengine.Connect(out System.Exception exception) && sQLengine.IsOpen)
				{
					if (settings.SqlEngine != null)
					{
						DBSetupForm.DBSettings.SqlEngine.Close();
					}
					DBSetupForm.DBSettings.SqlEngine = sQLengine;
					DBSetupForm.DBSettings.SetupSuccessfulDone = false;
					return true;
				}
			}
			new DBSetupForm().ShowDialog();
			if (DBSetupForm.DBSettings.SqlEngine != null && DBSetupForm.DBSettings.SqlEngine.IsOpen)
			{
				return true;
			}
			else
			{
				DBSetupForm.DBSettings.SqlEngine = null;
				DBSetupForm.DBSettings.SetupSuccessfulDone = false;
			}
			return false;
		}

		private void btnSetBlobsFolder_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Sets the root folder without building an engine. It takes effect only when the settings
		/// are saved and applied later.
		/// </summary>
		private void buttonApplyRootPath_Click(object sender, EventArgs e)
		{
			textBoxDBpath.Text = textBoxDBrootPath.Text;
			DBSettings.DataBasesRootFolder = textBoxDBrootPath.Text;
		}

		private bool LoadDatabases()
		{
			return true;
		}

		/// <summary>
		/// Same sequence as ChangeDatabasesRootFolder, applied to the blobs folder.
		/// </summary>
		public void ChangeDatabaseBlobsFolder(string dataBasesBlobsFolder)
		{
			DBSettings.DatabaseBlobsFolder = dataBasesBlobsFolder;
			SQLengine sqlEngine = DBSettings.InitDBSQLengine(out System.Exception dbException);
			if (dbException == null)
			{
				if (DBSettings.SqlEngine != null)
				{
					DBSettings.SqlEngine.Close();
				}
				DBSettings.SqlEngine = sqlEngine;
				DBSettings.SetupSuccessfulDone = false;
				SaveSettings();
				changeReason = DataBaseChangeReason.SelectedDBCompletelyChanged;
				DataBaseSetupClosed?.Invoke(this, new DataBaseSetupEventArgs(DBSettings.SqlEngine, DataBaseChangeReason.SelectedDBCompletelyChanged, DBSettings.SelectednDbId));
			}
			else
			{
				textBoxBlobsFolder.Text = dataBasesBlobsFolder;
				Console.WriteLine(dbException?.ToString());
			}
		}

		private void SelectnDbId_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void btn_SetUserName_Click(object sender, EventArgs e)
		{

		}

		private void SelectUserID_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Only when the flag turns on and a database path is set is the local workspace path set
		/// to the workspace root.
		/// </summary>
		private void XmlDoc_CreateBackupOnCloseChanged(object sender, FieldChangedEventArgs e)
		{
			if ((bool)e.NewValue && !string.IsNullOrEmpty(textBoxDBpath.Text))
			{
				textBoxLocalWorkspacePath.Text = textBoxWorkspaceRoot.Text;
			}
		}

		private void checkBoxUseTransitService_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void checkBoxUseTransitDBpath_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void buttonTestConnection_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The relative path is computed with the databases folder as the base. For example, base
		/// C:/db/ and target C:/db/ws give "ws". Without a trailing slash on the base, the last
		/// segment is dropped from the base. If either path is not a valid absolute URI, the
		/// absolute path is shown instead.
		/// </summary>
		private void BrowseButton_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
			folderBrowserDialog.ShowNewFolderButton = true;
			folderBrowserDialog.SelectedPath = textBoxLocalWorkspacePath.Text;
			folderBrowserDialog.Description = "Choose the Workspace Path, where the Logfiles are saved.";
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			textBoxLocalWorkspacePath.Text = folderBrowserDialog.SelectedPath;
			if (string.IsNullOrEmpty(textBoxDBpath.Text))
			{
				return;
			}
			try
			{
				System.Uri uri = new System.Uri(textBoxDBpath.Text, UriKind.Absolute);
				System.Uri uri2 = new System.Uri(textBoxLocalWorkspacePath.Text, UriKind.Absolute);
				textBoxWorkspaceRelativePath.Text = uri.MakeRelativeUri(uri2).ToString();
			}
			catch
			{
				textBoxWorkspaceRelativePath.Text = textBoxLocalWorkspacePath.Text;
			}
		}

		private void textBoxBlobsFolder_DoubleClick(object sender, EventArgs e)
		{

		}

		private void btnDefaultConnection_Click(object sender, EventArgs e)
		{

		}

		private void textBoxLocalWorkspacePath_DoubleClick(object sender, EventArgs e)
		{
		}

		private void CBanyDB_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void textBoxWorkspaceRoot_DoubleClick(object sender, EventArgs e)
		{

		}

		private bool HasDatabaseInfos()
		{
			return Directory.Exists(DBSetupForm.DBSettings.DataBasesRootFolder) && DBSetupForm.DBSettings.DBinfos != null;
		}

		/// <summary>
		/// Returns the entry with the lowest position, not the selected id. Single throws if two
		/// non-null entries share that id.
		/// </summary>
		public static DBInfo GetDBInfo()
		{
			DBSetup settings = DBSetupForm.DBSettings;
			if (Directory.Exists(settings.DataBasesRootFolder) && settings.DBinfos != null)
			{
				IEnumerable<int> source = from o in settings.DBinfos
										  where o != null
										  select o.DBid;
				if (source.Any())
				{
					DBInfo dbInfo = settings.DBinfos.Single((DBInfo o) => o != null && o.DBid == source.First());
					if (dbInfo != null)
					{
						return dbInfo;
					}
				}
			}
			return null;
		}

		private void comboBoxProvider_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void radioButtonProvider_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Fires for both radio buttons on every switch, once for the one cleared and once for the
		/// one set. The stored value is always taken from the first-name-first button: "1" for
		/// first name first, "0" otherwise.
		/// </summary>
		private void radioButtonNameOrder_CheckedChanged(object sender, EventArgs e)
		{
			nameFirstNameOrderChanged = true;
			DBSettings.NameFirstNameOrder = radioButtonFirstNameFirst.Checked ? "1" : "0";
		}

		private void UpdateConnectionIndicator()
		{
			if (DBSettings.SqlEngine != null && DBSettings.SqlEngine.IsOpen)
			{
				toolStripStatusLabelConnection.Visible = true;
				return;
			}
			toolStripStatusLabelConnection.Visible = false;
		}

		private void GotoClinicAndRegister(string clinicName, int activeUserIDReset = 2)
		{

		}

		private void checkBoxCreateBackupOnClose_CheckedChanged(object sender, EventArgs e)
		{
			DBSettings.CreateBackupOnClose = checkBoxCreateBackupOnClose.Checked;
		}

		private void checkBoxServiceCounterActive_CheckedChanged(object sender, EventArgs e)
		{
			DBSettings.ServiceCounterActive = checkBoxServiceCounterActive.Checked;
		}

		private void buttonCreateDatabase_Click(object sender, EventArgs e)
		{
		}

		public static string XmlSettingsCategoryName => xmlSettingsCategoryName;

		/// <summary>
		/// One file per Windows profile under the local application data folder. The entries inside
		/// are also keyed by user name, see the prefix in LoadSettings.
		/// </summary>
		public static string DBSettingsFilename => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.ProductName, "DBSettings.xml");

		public static void LoadSettings()
		{
			string settingsDirectory = Path.GetDirectoryName(DBSettingsFilename);
			if (!Directory.Exists(settingsDirectory))
			{
				Directory.CreateDirectory(settingsDirectory);
			}
			DBSetup settings = DBSetupForm.DBSettings;
			string dBSettingsFilename = DBSettingsFilename;
			// Every key is stored as "<username>_<name>", so several accounts can share one file
			// without overwriting each other. SaveSettings builds its prefix with a different
			// Replace pattern, so for some user names the keys written and the keys read can
			// differ.
			var prefix = $"{Environment.UserName.Replace(@"\'", "$")}_";
			settings.Host = ReadSetting("Host", dBSettingsFilename, XmlSettingsCategoryName, "127.0.0.1", prefix);
			settings.Port = ReadSetting("Port", dBSettingsFilename, XmlSettingsCategoryName, "5432", prefix);
			settings.UserName = ReadSetting("UserName", dBSettingsFilename, XmlSettingsCategoryName, "postgres", prefix);
			settings.Password = ReadSetting("Password", dBSettingsFilename, XmlSettingsCategoryName, "<password>", prefix);
			settings.Pooling = ReadSetting("Pooling", dBSettingsFilename, XmlSettingsCategoryName, "true", prefix);
			settings.MinPoolSize = ReadSetting("MinPoolSize", dBSettingsFilename, XmlSettingsCategoryName, "1", prefix);
			settings.MaxPoolSize = ReadSetting("MaxPoolSize", dBSettingsFilename, XmlSettingsCategoryName, "60", prefix);
			settings.TrustServerCertificate = ReadSetting("TrustServerCertificate", dBSettingsFilename, XmlSettingsCategoryName, "true", prefix);
			settings.SSLMode = ReadSetting("SSLMode", dBSettingsFilename, XmlSettingsCategoryName, "Disable", prefix);
			settings.ConnectionTimeout = ReadSetting("ConnectionTimeout", dBSettingsFilename, XmlSettingsCategoryName, "15", prefix);
			settings.DatabaseName = ReadSetting("DatabaseName", dBSettingsFilename, XmlSettingsCategoryName, DatabasAcess.CoreNormalCatalog, prefix);
			settings.NameFirstNameOrder = ReadSetting("NameFirstNameOrder", dBSettingsFilename, XmlSettingsCategoryName, "0", prefix);
			settings.DataBaseRootFolderOverrideValue = ReadSetting("DataBaseRootFolderOverride", dBSettingsFilename, XmlSettingsCategoryName, "", prefix);
			// The defaults for the blobs and workspace folders depend on DataBasesRootFolder, so
			// they are evaluated after the values read before them.
			settings.DatabaseBlobsFolder = ReadSetting("BlobsFolderOverride", dBSettingsFilename, XmlSettingsCategoryName, Path.Combine(Ralralin.DB.DBSetupForm.DBSettings.DataBasesRootFolder, "DBbLobs"), prefix);
			// A missing or unparsable value leaves Guid.Empty, and an unparsable bool gives false.
			Guid.TryParse(ReadSetting("ActiveUserGUID", dBSettingsFilename, XmlSettingsCategoryName, System.Guid.Empty.ToString(), prefix), out Guid result);
			settings.ActiveUserGUID = result;
			bool.TryParse(ReadSetting("UseServiceCounterFlag", dBSettingsFilename, XmlSettingsCategoryName, "false", prefix), out bool result2);
			settings.ServiceCounterActive = result2;
			settings.CreateBackupOnClose = string.Equals(ReadSetting("CreateBackupOnClose", dBSettingsFilename, XmlSettingsCategoryName, "false", prefix), "true", StringComparison.OrdinalIgnoreCase);
			settings.DataBasesLocalWorkspacePath = ReadSetting("DataBasesLocalWorkspacePath", dBSettingsFilename, XmlSettingsCategoryName, Path.Combine(settings.DataBasesRootFolder, "backups"), prefix);
			if (Directory.Exists(settings.DataBasesRootFolder))
			{
				// Changes the process-wide current directory. Relative paths used anywhere else in
				// the process then resolve against the databases folder.
				Directory.SetCurrentDirectory(settings.DataBasesRootFolder);
			}
			// Read last, so an unparsable value falls back to -1, which CheckDatabaseSetup treats
			// as no selection.
			settings.SelectednDbId = int.TryParse(ReadSetting("SelectnDbId", dBSettingsFilename, XmlSettingsCategoryName, "-1", prefix), out int selectedDbId) ? selectedDbId : -1;
		}

		/// <summary>
		/// Writes the file only when the service counter is off and a used service id is set. In
		/// every other case nothing is written and false is returned, and OnClosing then reloads
		/// the old values.
		/// </summary>
		public static bool SaveSettings()
		{
			try
			{
				DBSetup settings = DBSetupForm.DBSettings;
				int num;

				if (settings.ServiceCounterActive)
				{
					num = 0;
				}
				else
				{
					num = settings.UsedServiceID != Guid.Empty ? 1 : 0;
				}

				if (num == 0)
				{
					return false;
				}

				Log.Info("GEN2.1_DataBaseSettingsForm.SaveSettings");
				string pf = $"{Environment.UserName.Replace(@"\\'", "$")}_";

				string dBSettingsFilename = DBSettingsFilename;

				// Each WriteSetting call loads and saves the whole file, so this block rewrites
				// the file once per entry. An exception partway through leaves the earlier entries
				// saved.
				WriteSetting("DataBaseRootFolderOverride", settings.DataBaseRootFolderOverrideValue, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("DataBasesLocalWorkspacePath", settings.DataBasesLocalWorkspacePath, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("CreateBackupOnClose", settings.CreateBackupOnClose.ToString(), dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("SelectnDbId", settings.SelectednDbId.ToString(), dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("ActiveUserGUID", settings.ActiveUserGUID.ToString(), dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("UseServiceCounterFlag", settings.ServiceCounterActive.ToString(), dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("Host", settings.Host, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("Port", settings.Port, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("UserName", settings.UserName, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("Password", settings.Password, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("Pooling", settings.Pooling, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("MinPoolSize", settings.MinPoolSize, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("MaxPoolSize", settings.MaxPoolSize, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("TrustServerCertificate", settings.TrustServerCertificate, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("SSLMode", settings.SSLMode, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("ConnectionTimeout", settings.ConnectionTimeout, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("DatabaseName", settings.DatabaseName, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("NameFirstNameOrder", settings.NameFirstNameOrder, dBSettingsFilename, XmlSettingsCategoryName, pf);
				WriteSetting("BlobsFolderOverride", settings.DatabaseBlobsFolder, dBSettingsFilename, XmlSettingsCategoryName, pf);

				return true;
			}
			catch (System.Exception ex)
			{
				System.Exception ex2 = ex;
				Log.Info("DataBaseSettingsForm.SaveSettings Message:" + ex2.Message + ex2.InnerException?.Message + ex2.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// Only the root folder and the selected id take newValue. Every other name writes the
		/// current DBSettings value, and unknown names do nothing.
		/// </summary>
		private void SetValue(string name, string newValue, string filePath, string category, string pf)
		{
			switch (name)
			{
				case "Host":
					WriteSetting("Host", Ralralin.DB.DBSetupForm.DBSettings.Host, filePath, category, pf);
					break;
				case "Port":
					WriteSetting("Port", Ralralin.DB.DBSetupForm.DBSettings.Port, filePath, category, pf);
					break;
				case "UserName":
					WriteSetting("UserName", Ralralin.DB.DBSetupForm.DBSettings.UserName, filePath, category, pf);
					break;
				case "Password":
					WriteSetting("Password", Ralralin.DB.DBSetupForm.DBSettings.Password, filePath, category, pf);
					break;
				case "Pooling":
					WriteSetting("Pooling", Ralralin.DB.DBSetupForm.DBSettings.Pooling, filePath, category, pf);
					break;
				case "MinPoolSize":
					WriteSetting("MinPoolSize", Ralralin.DB.DBSetupForm.DBSettings.MinPoolSize, filePath, category, pf);
					break;
				case "MaxPoolSize":
					WriteSetting("MaxPoolSize", Ralralin.DB.DBSetupForm.DBSettings.MaxPoolSize, filePath, category, pf);
					break;
				case "TrustServerCertificate":
					WriteSetting("TrustServerCertificate", Ralralin.DB.DBSetupForm.DBSettings.TrustServerCertificate, filePath, category, pf);
					break;
				case "SSLMode":
					WriteSetting("SSLMode", Ralralin.DB.DBSetupForm.DBSettings.SSLMode, filePath, category, pf);
					break;
				case "ConnectionTimeout":
					WriteSetting("ConnectionTimeout", Ralralin.DB.DBSetupForm.DBSettings.ConnectionTimeout, filePath, category, pf);
					break;
				case "DatabaseName":
					WriteSetting("DatabaseName", Ralralin.DB.DBSetupForm.DBSettings.DatabaseName, filePath, category, pf);
					break;
				case "NameFirstNameOrder":
					WriteSetting("NameFirstNameOrder", Ralralin.DB.DBSetupForm.DBSettings.NameFirstNameOrder, filePath, category, pf);
					break;
				case "DataBaseRootFolderOverride":
					WriteSetting("DataBaseRootFolderOverride", newValue, filePath, category, pf);
					break;
				case "BlobsFolderOverride":
					WriteSetting("BlobsFolderOverride", Ralralin.DB.DBSetupForm.DBSettings.DatabaseBlobsFolder, filePath, category, pf);
					break;
				case "SelectnDbId":
					WriteSetting("SelectnDbId", newValue, filePath, category, pf);
					break;
				case "ActiveUserGUID":
					WriteSetting("ActiveUserGUID", Ralralin.DB.DBSetupForm.DBSettings.ActiveUserGUID.ToString(), filePath, category, pf);
					break;
				case "UseServiceCounterFlag":
					WriteSetting("UseServiceCounterFlag", Ralralin.DB.DBSetupForm.DBSettings.ServiceCounterActive.ToString(), filePath, category, pf);
					break;
				case "CreateBackupOnClose":
					WriteSetting("CreateBackupOnClose", Ralralin.DB.DBSetupForm.DBSettings.CreateBackupOnClose.ToString(), filePath, category, pf);
					break;
				case "DataBasesLocalWorkspacePath":
					WriteSetting("DataBasesLocalWorkspacePath", Ralralin.DB.DBSetupForm.DBSettings.DataBasesLocalWorkspacePath, filePath, category, pf);
					break;
			}
		}

		private void RemoveValue(string name, string filePath, string category, string pf)
		{
			if (SettingExists(name, filePath, category, pf))
			{
				RemoveSetting(name, filePath, category, pf);
			}
		}

		/// <summary>
		/// Compares and writes without a user prefix, so it touches keys that are not tied to a
		/// user.
		/// </summary>
		private void SetValueIfChanged(string name, string newValue, string filePath, string category)
		{
			if (ReadSetting(name, filePath, category, null) != newValue)
			{
				WriteSetting(name, newValue, filePath, category, null);
			}
		}

		/// <summary>
		/// Returns the default when the file, the category or the key is missing, or when the file
		/// is not valid XML. Other I/O errors still propagate. XmlResolver is null, so no external
		/// entities are fetched. An entry without a value attribute returns an empty string, not
		/// the default.
		/// </summary>
		private static string ReadSetting(string name, string filePath, string category, string defaultValue, string prefix = null)
		{
			if (!File.Exists(filePath))
			{
				return defaultValue;
			}
			try
			{
				XmlDocument document = new XmlDocument { XmlResolver = null };
				document.Load(filePath);
				XmlElement section = document.DocumentElement?[category];
				if (section == null)
				{
					return defaultValue;
				}
				string key = (prefix ?? string.Empty) + name;
				foreach (XmlElement setting in section.GetElementsByTagName("Setting"))
				{
					if (setting.GetAttribute("name") == key)
					{
						return setting.GetAttribute("value");
					}
				}
			}
			catch (XmlException)
			{
			}
			return defaultValue;
		}

		/// <summary>
		/// Creates the file, the root "Settings" element and the category as needed, then replaces
		/// an existing key or appends a new one. A null value is stored as an empty string. A
		/// malformed file throws here, whereas reading it falls back to defaults.
		/// </summary>
		private static void WriteSetting(string name, string value, string filePath, string category, string prefix)
		{
			XmlDocument document = new XmlDocument { XmlResolver = null };
			if (File.Exists(filePath))
			{
				document.Load(filePath);
			}
			if (document.DocumentElement == null)
			{
				document.AppendChild(document.CreateElement("Settings"));
			}
			XmlElement section = document.DocumentElement[category];
			if (section == null)
			{
				section = document.CreateElement(category);
				document.DocumentElement.AppendChild(section);
			}
			string key = (prefix ?? string.Empty) + name;
			XmlElement found = null;
			foreach (XmlElement setting in section.GetElementsByTagName("Setting"))
			{
				if (setting.GetAttribute("name") == key)
				{
					found = setting;
					break;
				}
			}
			if (found == null)
			{
				found = document.CreateElement("Setting");
				found.SetAttribute("name", key);
				section.AppendChild(found);
			}
			found.SetAttribute("value", value ?? string.Empty);
			document.Save(filePath);
		}

		private static void RemoveSetting(string name, string filePath, string category, string prefix)
		{
			if (!File.Exists(filePath))
			{
				return;
			}
			XmlDocument document = new XmlDocument { XmlResolver = null };
			document.Load(filePath);
			XmlElement section = document.DocumentElement?[category];
			if (section == null)
			{
				return;
			}
			string key = (prefix ?? string.Empty) + name;
			XmlElement found = null;
			foreach (XmlElement setting in section.GetElementsByTagName("Setting"))
			{
				if (setting.GetAttribute("name") == key)
				{
					found = setting;
					break;
				}
			}
			if (found != null)
			{
				section.RemoveChild(found);
				document.Save(filePath);
			}
		}

		/// <summary>
		/// True as soon as the entry exists, even with an empty value, because ReadSetting returns
		/// null only when the entry is missing.
		/// </summary>
		private static bool SettingExists(string name, string filePath, string category, string prefix)
		{
			return ReadSetting(name, filePath, category, null, prefix) != null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			checkBoxCreateBackupOnClose = new CheckBox();
			buttonSetDatabasesRootFolder = new Button();
			textBoxDBpath = new TextBox();
			labelDatabasesRootFolder = new Label();
			groupBoxProvider = new GroupBox();
			radioButtonSqlite = new RadioButton();
			radioButtonPostgreSql = new RadioButton();
			radioButtonSqlServer = new RadioButton();
			buttonOk = new Button();
			buttonCancel = new Button();
			buttonTestConnection = new Button();
			labelHost = new Label();
			textBoxHost = new TextBox();
			textBoxPort = new TextBox();
			labelPort = new Label();
			textBoxUserName = new TextBox();
			labelUserName = new Label();
			textBoxPassword = new TextBox();
			labelPassword = new Label();
			textBoxDatabaseName = new TextBox();
			labelDatabaseName = new Label();
			buttonDefaultConnection = new Button();
			buttonCreateDatabase = new Button();
			radioButtonLocalDatabase = new RadioButton();
			radioButtonServerDatabase = new RadioButton();
			statusStrip = new StatusStrip();
			toolStripStatusLabelConnection = new ToolStripStatusLabel();
			toolStripStatusLabelInfo = new ToolStripStatusLabel();
			tabControl = new TabControl();
			tabPageDatabase = new TabPage();
			tabPageFolders = new TabPage();
			tabPageOptions = new TabPage();
			textBoxBackupName = new TextBox();
			radioButtonNameFirst = new RadioButton();
			radioButtonFirstNameFirst = new RadioButton();
			textBoxBlobsFolder = new TextBox();
			labelBlobsFolder = new Label();
			labelNameOrder = new Label();
			labelSelectedDatabase = new Label();
			comboBoxDatabases = new ComboBox();
			labelActiveUser = new Label();
			textBoxActiveUser = new TextBox();
			buttonSetUserName = new Button();
			labelSessionCounter = new Label();
			toolTip = new ToolTip(components);
			textBoxSessionCounter = new TextBox();
			labelAllowedSessions = new Label();
			labelWorkspaceRelativePath = new Label();
			textBoxWorkspaceRelativePath = new TextBox();
			labelBackupName = new Label();
			labelWorkspaceRoot = new Label();
			textBoxWorkspaceRoot = new TextBox();
			checkBoxUseService = new CheckBox();
			labelLocalWorkspacePath = new Label();
			textBoxLocalWorkspacePath = new TextBox();
			buttonBrowseWorkspace = new Button();
			buttonSetBlobsFolder = new Button();
			textBoxDBrootPath = new TextBox();
			buttonApplyRootPath = new Button();
			labelSslMode = new Label();
			comboBoxSslMode = new ComboBox();
			labelServerAddress = new Label();
			checkBoxTrustServerCertificate = new CheckBox();
			ipAddressControl = new IPAddressUsrCtrl();
			groupBoxConnection = new GroupBox();
			checkBoxPooling = new CheckBox();
			checkBoxAnyDatabase = new CheckBox();
			checkBoxUseTransitService = new CheckBox();
			checkBoxUseTransitDBpath = new CheckBox();
			labelProvider = new Label();
			comboBoxProvider = new ComboBox();
			checkBoxServiceCounterActive = new CheckBox();
			buttonResetSessionCounter = new Button();
			checkBoxSimulation = new CheckBox();
			comboBoxUser = new ComboBox();
			labelTimeout = new Label();
			numericUpDownTimeout = new NumericUpDown();
			groupBoxProvider.SuspendLayout();
			statusStrip.SuspendLayout();
			tabControl.SuspendLayout();
			tabPageDatabase.SuspendLayout();
			tabPageFolders.SuspendLayout();
			tabPageOptions.SuspendLayout();
			groupBoxConnection.SuspendLayout();
			((ISupportInitialize)numericUpDownTimeout).BeginInit();
			SuspendLayout();

			// groupBoxProvider
			groupBoxProvider.Controls.Add(radioButtonSqlite);
			groupBoxProvider.Controls.Add(radioButtonPostgreSql);
			groupBoxProvider.Controls.Add(radioButtonSqlServer);
			groupBoxProvider.Location = new Point(8, 6);
			groupBoxProvider.Size = new Size(560, 48);
			groupBoxProvider.Text = "Provider";
			radioButtonSqlite.AutoSize = true;
			radioButtonSqlite.Checked = true;
			radioButtonSqlite.Location = new Point(10, 20);
			radioButtonSqlite.Text = "SQLite";
			radioButtonSqlite.CheckedChanged += radioButtonProvider_CheckedChanged;
			radioButtonPostgreSql.AutoSize = true;
			radioButtonPostgreSql.Location = new Point(120, 20);
			radioButtonPostgreSql.Text = "PostgreSQL";
			radioButtonPostgreSql.CheckedChanged += radioButtonProvider_CheckedChanged;
			radioButtonSqlServer.AutoSize = true;
			radioButtonSqlServer.Location = new Point(250, 20);
			radioButtonSqlServer.Text = "SQL Server";
			radioButtonSqlServer.CheckedChanged += radioButtonProvider_CheckedChanged;

			// database tab
			radioButtonLocalDatabase.AutoSize = true;
			radioButtonLocalDatabase.Checked = true;
			radioButtonLocalDatabase.Location = new Point(8, 62);
			radioButtonLocalDatabase.Text = "Local database";
			radioButtonServerDatabase.AutoSize = true;
			radioButtonServerDatabase.Location = new Point(160, 62);
			radioButtonServerDatabase.Text = "Database server";
			labelProvider.AutoSize = true;
			labelProvider.Location = new Point(8, 94);
			labelProvider.Text = "Provider:";
			comboBoxProvider.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxProvider.Items.AddRange(new object[] { "SQLite", "PostgreSQL", "SQL Server" });
			comboBoxProvider.Location = new Point(120, 90);
			comboBoxProvider.Size = new Size(200, 21);
			comboBoxProvider.SelectedIndexChanged += comboBoxProvider_SelectedIndexChanged;
			labelServerAddress.AutoSize = true;
			labelServerAddress.Location = new Point(8, 122);
			labelServerAddress.Text = "Server address:";
			ipAddressControl.Location = new Point(120, 118);
			ipAddressControl.Size = new Size(200, 22);
			labelHost.AutoSize = true;
			labelHost.Location = new Point(8, 150);
			labelHost.Text = "Host:";
			textBoxHost.Location = new Point(120, 146);
			textBoxHost.Size = new Size(200, 20);
			textBoxHost.TextChanged += tb_settings_TextChanged;
			labelPort.AutoSize = true;
			labelPort.Location = new Point(8, 176);
			labelPort.Text = "Port:";
			textBoxPort.Location = new Point(120, 172);
			textBoxPort.Size = new Size(80, 20);
			textBoxPort.TextChanged += tb_settings_TextChanged;
			textBoxPort.Validating += textBoxPort_Validating;
			labelUserName.AutoSize = true;
			labelUserName.Location = new Point(8, 202);
			labelUserName.Text = "User name:";
			textBoxUserName.Location = new Point(120, 198);
			textBoxUserName.Size = new Size(200, 20);
			textBoxUserName.TextChanged += tb_settings_TextChanged;
			labelPassword.AutoSize = true;
			labelPassword.Location = new Point(8, 228);
			labelPassword.Text = "Password:";
			textBoxPassword.Location = new Point(120, 224);
			textBoxPassword.Size = new Size(200, 20);
			textBoxPassword.UseSystemPasswordChar = true;
			textBoxPassword.TextChanged += tb_settings_TextChanged;
			labelDatabaseName.AutoSize = true;
			labelDatabaseName.Location = new Point(8, 254);
			labelDatabaseName.Text = "Database:";
			textBoxDatabaseName.Location = new Point(120, 250);
			textBoxDatabaseName.Size = new Size(200, 20);
			textBoxDatabaseName.TextChanged += tb_settings_TextChanged;
			labelSslMode.AutoSize = true;
			labelSslMode.Location = new Point(8, 280);
			labelSslMode.Text = "SSL mode:";
			comboBoxSslMode.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxSslMode.Items.AddRange(new object[] { "Disable", "Allow", "Prefer", "Require", "VerifyCA", "VerifyFull" });
			comboBoxSslMode.Location = new Point(120, 276);
			comboBoxSslMode.Size = new Size(200, 21);
			checkBoxTrustServerCertificate.AutoSize = true;
			checkBoxTrustServerCertificate.Location = new Point(340, 278);
			checkBoxTrustServerCertificate.Text = "Trust server certificate";
			labelTimeout.AutoSize = true;
			labelTimeout.Location = new Point(8, 306);
			labelTimeout.Text = "Timeout (s):";
			numericUpDownTimeout.Location = new Point(120, 302);
			numericUpDownTimeout.Size = new Size(80, 20);
			numericUpDownTimeout.Minimum = 1;
			numericUpDownTimeout.Maximum = 600;
			numericUpDownTimeout.Value = 15;
			numericUpDownTimeout.ValueChanged += numericUpDownTimeout_ValueChanged;
			buttonTestConnection.Location = new Point(420, 88);
			buttonTestConnection.Size = new Size(148, 23);
			buttonTestConnection.Text = "Test connection";
			buttonTestConnection.Click += buttonTestConnection_Click;
			buttonDefaultConnection.Location = new Point(420, 117);
			buttonDefaultConnection.Size = new Size(148, 23);
			buttonDefaultConnection.Text = "Default connection";
			buttonDefaultConnection.Click += btnDefaultConnection_Click;
			buttonCreateDatabase.Location = new Point(420, 146);
			buttonCreateDatabase.Size = new Size(148, 23);
			buttonCreateDatabase.Text = "Create database";
			buttonCreateDatabase.Click += buttonCreateDatabase_Click;
			tabPageDatabase.Controls.Add(groupBoxProvider);
			tabPageDatabase.Controls.Add(radioButtonLocalDatabase);
			tabPageDatabase.Controls.Add(radioButtonServerDatabase);
			tabPageDatabase.Controls.Add(labelProvider);
			tabPageDatabase.Controls.Add(comboBoxProvider);
			tabPageDatabase.Controls.Add(labelServerAddress);
			tabPageDatabase.Controls.Add(ipAddressControl);
			tabPageDatabase.Controls.Add(labelHost);
			tabPageDatabase.Controls.Add(textBoxHost);
			tabPageDatabase.Controls.Add(labelPort);
			tabPageDatabase.Controls.Add(textBoxPort);
			tabPageDatabase.Controls.Add(labelUserName);
			tabPageDatabase.Controls.Add(textBoxUserName);
			tabPageDatabase.Controls.Add(labelPassword);
			tabPageDatabase.Controls.Add(textBoxPassword);
			tabPageDatabase.Controls.Add(labelDatabaseName);
			tabPageDatabase.Controls.Add(textBoxDatabaseName);
			tabPageDatabase.Controls.Add(labelSslMode);
			tabPageDatabase.Controls.Add(comboBoxSslMode);
			tabPageDatabase.Controls.Add(checkBoxTrustServerCertificate);
			tabPageDatabase.Controls.Add(labelTimeout);
			tabPageDatabase.Controls.Add(numericUpDownTimeout);
			tabPageDatabase.Controls.Add(buttonTestConnection);
			tabPageDatabase.Controls.Add(buttonDefaultConnection);
			tabPageDatabase.Controls.Add(buttonCreateDatabase);
			tabPageDatabase.Text = "Database";

			// folders tab
			labelDatabasesRootFolder.AutoSize = true;
			labelDatabasesRootFolder.Location = new Point(8, 12);
			labelDatabasesRootFolder.Text = "Databases root folder:";
			textBoxDBpath.Location = new Point(8, 30);
			textBoxDBpath.Size = new Size(460, 20);
			textBoxDBpath.DoubleClick += textBoxDBpath_DoubleClick;
			toolTip.SetToolTip(textBoxDBpath, "Folder that holds the databases");
			buttonSetDatabasesRootFolder.Location = new Point(474, 28);
			buttonSetDatabasesRootFolder.Size = new Size(90, 23);
			buttonSetDatabasesRootFolder.Text = "Browse...";
			buttonSetDatabasesRootFolder.Click += btn_setDbpath_Click;
			textBoxDBrootPath.Location = new Point(8, 58);
			textBoxDBrootPath.Size = new Size(460, 20);
			buttonApplyRootPath.Location = new Point(474, 56);
			buttonApplyRootPath.Size = new Size(90, 23);
			buttonApplyRootPath.Text = "Apply";
			buttonApplyRootPath.Click += buttonApplyRootPath_Click;
			labelBlobsFolder.AutoSize = true;
			labelBlobsFolder.Location = new Point(8, 88);
			labelBlobsFolder.Text = "Blobs folder:";
			textBoxBlobsFolder.Location = new Point(8, 106);
			textBoxBlobsFolder.Size = new Size(460, 20);
			textBoxBlobsFolder.DoubleClick += textBoxBlobsFolder_DoubleClick;
			buttonSetBlobsFolder.Location = new Point(474, 104);
			buttonSetBlobsFolder.Size = new Size(90, 23);
			buttonSetBlobsFolder.Text = "Browse...";
			buttonSetBlobsFolder.Click += btnSetBlobsFolder_Click;
			labelWorkspaceRoot.AutoSize = true;
			labelWorkspaceRoot.Location = new Point(8, 136);
			labelWorkspaceRoot.Text = "Workspace root:";
			textBoxWorkspaceRoot.Location = new Point(8, 154);
			textBoxWorkspaceRoot.Size = new Size(460, 20);
			textBoxWorkspaceRoot.DoubleClick += textBoxWorkspaceRoot_DoubleClick;
			labelLocalWorkspacePath.AutoSize = true;
			labelLocalWorkspacePath.Location = new Point(8, 184);
			labelLocalWorkspacePath.Text = "Local workspace path:";
			textBoxLocalWorkspacePath.Location = new Point(8, 202);
			textBoxLocalWorkspacePath.Size = new Size(460, 20);
			textBoxLocalWorkspacePath.DoubleClick += textBoxLocalWorkspacePath_DoubleClick;
			buttonBrowseWorkspace.Location = new Point(474, 200);
			buttonBrowseWorkspace.Size = new Size(90, 23);
			buttonBrowseWorkspace.Text = "Browse...";
			buttonBrowseWorkspace.Click += BrowseButton_Click;
			labelWorkspaceRelativePath.AutoSize = true;
			labelWorkspaceRelativePath.Location = new Point(8, 232);
			labelWorkspaceRelativePath.Text = "Relative path:";
			textBoxWorkspaceRelativePath.Location = new Point(8, 250);
			textBoxWorkspaceRelativePath.Size = new Size(460, 20);
			textBoxWorkspaceRelativePath.ReadOnly = true;
			toolTip.SetToolTip(textBoxWorkspaceRelativePath, "Workspace path relative to the databases root folder");
			labelBackupName.AutoSize = true;
			labelBackupName.Location = new Point(8, 280);
			labelBackupName.Text = "Backup name:";
			textBoxBackupName.Location = new Point(8, 298);
			textBoxBackupName.Size = new Size(200, 20);
			checkBoxCreateBackupOnClose.AutoSize = true;
			checkBoxCreateBackupOnClose.Location = new Point(240, 300);
			checkBoxCreateBackupOnClose.Text = "Create backup on close";
			checkBoxCreateBackupOnClose.CheckedChanged += checkBoxCreateBackupOnClose_CheckedChanged;
			labelSelectedDatabase.AutoSize = true;
			labelSelectedDatabase.Location = new Point(8, 330);
			labelSelectedDatabase.Text = "Selected database:";
			comboBoxDatabases.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDatabases.Location = new Point(120, 326);
			comboBoxDatabases.Size = new Size(200, 21);
			comboBoxDatabases.SelectedIndexChanged += SelectnDbId_SelectedIndexChanged;
			tabPageFolders.Controls.Add(labelDatabasesRootFolder);
			tabPageFolders.Controls.Add(textBoxDBpath);
			tabPageFolders.Controls.Add(buttonSetDatabasesRootFolder);
			tabPageFolders.Controls.Add(textBoxDBrootPath);
			tabPageFolders.Controls.Add(buttonApplyRootPath);
			tabPageFolders.Controls.Add(labelBlobsFolder);
			tabPageFolders.Controls.Add(textBoxBlobsFolder);
			tabPageFolders.Controls.Add(buttonSetBlobsFolder);
			tabPageFolders.Controls.Add(labelWorkspaceRoot);
			tabPageFolders.Controls.Add(textBoxWorkspaceRoot);
			tabPageFolders.Controls.Add(labelLocalWorkspacePath);
			tabPageFolders.Controls.Add(textBoxLocalWorkspacePath);
			tabPageFolders.Controls.Add(buttonBrowseWorkspace);
			tabPageFolders.Controls.Add(labelWorkspaceRelativePath);
			tabPageFolders.Controls.Add(textBoxWorkspaceRelativePath);
			tabPageFolders.Controls.Add(labelBackupName);
			tabPageFolders.Controls.Add(textBoxBackupName);
			tabPageFolders.Controls.Add(checkBoxCreateBackupOnClose);
			tabPageFolders.Controls.Add(labelSelectedDatabase);
			tabPageFolders.Controls.Add(comboBoxDatabases);
			tabPageFolders.Text = "Folders";

			// options tab
			labelNameOrder.AutoSize = true;
			labelNameOrder.Location = new Point(8, 12);
			labelNameOrder.Text = "Name order:";
			radioButtonNameFirst.AutoSize = true;
			radioButtonNameFirst.Checked = true;
			radioButtonNameFirst.Location = new Point(120, 10);
			radioButtonNameFirst.Text = "Name, first name";
			radioButtonNameFirst.CheckedChanged += radioButtonNameOrder_CheckedChanged;
			radioButtonFirstNameFirst.AutoSize = true;
			radioButtonFirstNameFirst.Location = new Point(280, 10);
			radioButtonFirstNameFirst.Text = "First name, name";
			radioButtonFirstNameFirst.CheckedChanged += radioButtonNameOrder_CheckedChanged;
			labelActiveUser.AutoSize = true;
			labelActiveUser.Location = new Point(8, 42);
			labelActiveUser.Text = "Active user:";
			comboBoxUser.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxUser.Location = new Point(120, 38);
			comboBoxUser.Size = new Size(200, 21);
			comboBoxUser.SelectedIndexChanged += SelectUserID_SelectedIndexChanged;
			textBoxActiveUser.Location = new Point(330, 38);
			textBoxActiveUser.Size = new Size(130, 20);
			buttonSetUserName.Location = new Point(470, 36);
			buttonSetUserName.Size = new Size(90, 23);
			buttonSetUserName.Text = "Set user";
			buttonSetUserName.Click += btn_SetUserName_Click;
			labelSessionCounter.AutoSize = true;
			labelSessionCounter.Location = new Point(8, 72);
			labelSessionCounter.Text = "Sessions:";
			textBoxSessionCounter.Location = new Point(120, 68);
			textBoxSessionCounter.Size = new Size(80, 20);
			textBoxSessionCounter.ReadOnly = true;
			labelAllowedSessions.AutoSize = true;
			labelAllowedSessions.Location = new Point(210, 72);
			labelAllowedSessions.Text = "Allowed sessions";
			buttonResetSessionCounter.Location = new Point(470, 66);
			buttonResetSessionCounter.Size = new Size(90, 23);
			buttonResetSessionCounter.Text = "Reset";
			buttonResetSessionCounter.Click += btnResetSessionCounter_Click;
			checkBoxServiceCounterActive.AutoSize = true;
			checkBoxServiceCounterActive.Location = new Point(8, 100);
			checkBoxServiceCounterActive.Text = "Service counter active";
			checkBoxServiceCounterActive.CheckedChanged += checkBoxServiceCounterActive_CheckedChanged;
			checkBoxUseService.AutoSize = true;
			checkBoxUseService.Location = new Point(200, 100);
			checkBoxUseService.Text = "Use service";
			groupBoxConnection.Controls.Add(checkBoxPooling);
			groupBoxConnection.Controls.Add(checkBoxAnyDatabase);
			groupBoxConnection.Controls.Add(checkBoxUseTransitService);
			groupBoxConnection.Controls.Add(checkBoxUseTransitDBpath);
			groupBoxConnection.Location = new Point(8, 130);
			groupBoxConnection.Size = new Size(560, 80);
			groupBoxConnection.Text = "Connection";
			checkBoxPooling.AutoSize = true;
			checkBoxPooling.Location = new Point(10, 20);
			checkBoxPooling.Text = "Pooling";
			checkBoxAnyDatabase.AutoSize = true;
			checkBoxAnyDatabase.Location = new Point(10, 44);
			checkBoxAnyDatabase.Text = "Any database";
			checkBoxAnyDatabase.CheckedChanged += CBanyDB_CheckedChanged;
			checkBoxUseTransitService.AutoSize = true;
			checkBoxUseTransitService.Location = new Point(200, 20);
			checkBoxUseTransitService.Text = "Use transit service";
			checkBoxUseTransitService.CheckedChanged += checkBoxUseTransitService_CheckedChanged;
			checkBoxUseTransitDBpath.AutoSize = true;
			checkBoxUseTransitDBpath.Location = new Point(200, 44);
			checkBoxUseTransitDBpath.Text = "Use transit database path";
			checkBoxUseTransitDBpath.CheckedChanged += checkBoxUseTransitDBpath_CheckedChanged;
			checkBoxSimulation.AutoSize = true;
			checkBoxSimulation.Location = new Point(8, 220);
			checkBoxSimulation.Text = "Simulation";
			checkBoxSimulation.CheckedChanged += checkBoxSimulation_CheckedChanged;
			tabPageOptions.Controls.Add(labelNameOrder);
			tabPageOptions.Controls.Add(radioButtonNameFirst);
			tabPageOptions.Controls.Add(radioButtonFirstNameFirst);
			tabPageOptions.Controls.Add(labelActiveUser);
			tabPageOptions.Controls.Add(comboBoxUser);
			tabPageOptions.Controls.Add(textBoxActiveUser);
			tabPageOptions.Controls.Add(buttonSetUserName);
			tabPageOptions.Controls.Add(labelSessionCounter);
			tabPageOptions.Controls.Add(textBoxSessionCounter);
			tabPageOptions.Controls.Add(labelAllowedSessions);
			tabPageOptions.Controls.Add(buttonResetSessionCounter);
			tabPageOptions.Controls.Add(checkBoxServiceCounterActive);
			tabPageOptions.Controls.Add(checkBoxUseService);
			tabPageOptions.Controls.Add(groupBoxConnection);
			tabPageOptions.Controls.Add(checkBoxSimulation);
			tabPageOptions.Text = "Options";

			// tabControl
			tabControl.Controls.Add(tabPageDatabase);
			tabControl.Controls.Add(tabPageFolders);
			tabControl.Controls.Add(tabPageOptions);
			tabControl.Location = new Point(12, 12);
			tabControl.Size = new Size(600, 380);

			// statusStrip
			statusStrip.Items.AddRange(new ToolStripItem[] { toolStripStatusLabelConnection, toolStripStatusLabelInfo });
			toolStripStatusLabelConnection.Text = "Connected to SQL database";
			toolStripStatusLabelConnection.Visible = false;
			toolStripStatusLabelInfo.Text = "";

			// buttons
			buttonOk.Location = new Point(456, 400);
			buttonOk.Size = new Size(75, 23);
			buttonOk.Text = "OK";
			buttonOk.Click += buttonOk_Click;
			buttonCancel.Location = new Point(537, 400);
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.Text = "Cancel";
			buttonCancel.Click += buttonCancel_Click;

			// DBSetupForm
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(624, 460);
			Controls.Add(tabControl);
			Controls.Add(buttonOk);
			Controls.Add(buttonCancel);
			Controls.Add(statusStrip);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Database settings";

			groupBoxProvider.ResumeLayout(false);
			groupBoxProvider.PerformLayout();
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			tabPageDatabase.ResumeLayout(false);
			tabPageDatabase.PerformLayout();
			tabPageFolders.ResumeLayout(false);
			tabPageFolders.PerformLayout();
			groupBoxConnection.ResumeLayout(false);
			groupBoxConnection.PerformLayout();
			tabPageOptions.ResumeLayout(false);
			tabPageOptions.PerformLayout();
			tabControl.ResumeLayout(false);
			((ISupportInitialize)numericUpDownTimeout).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
