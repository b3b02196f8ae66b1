using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Ralralin.Application_classes;
using Ralralin.Application_classes.HDevices;
using Ralralin.Application_Forms;
using Ralralin.B3D;
using Ralralin.Document_Forms.BluetoothAcq;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.WirelessSensor;
using Ralralin.Utility_classes;
using DraleTix;
using NLog;

namespace Ralralin
{
    internal static class Program
    {
        /// <summary>
        /// The variable that holds instance of main application.
        /// </summary>
        private static IApplicationForm mainApplication;

        /// <summary>
        /// The main form instance.
        /// </summary>
        private static MoviaForm moviaForm = null;

        public static int DirectXMajorVersion;
        public static int DirectXMinorVersion;
        public static char DirectXLetter;
        private static char softType = 'a';
        private static string optionalSetting = null;

        /// <summary>
        /// Logger of this class.
        /// </summary>
        public static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private static string settingsFileName = Utilities.GetProductName() + "Settings.xml";
        private static string startTabName = "Dev1";

        [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        public static extern int ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// The main instance of <see cref="Ralralin.IApplicationForm"/>.
        /// </summary>
        public static IApplicationForm MainApplication
        {
            get
            {
                return mainApplication;
            }
        }

        /// <summary>
        /// The main instance of <see cref="MoviaForm"/>.
        /// </summary>
        public static MoviaForm MoviaFormInstance
        {
            get
            {
                return moviaForm;
            }
            private set
            {
                moviaForm = value;
            }
        }

        /// <summary>
        /// Character of the Validity verifier level.
        /// </summary>
        public static char ValidityLevel
        {
            get
            {
                return DirectXLetter;
            }
        }

        /// <summary>
        /// The key of the preferences for skipping the password query.
        /// </summary>
        public static string QueryKey
        {
            get
            {
                // The query key is the settings file name followed by "Query".
                return CategoryName + "Query";
            }
        }

        [STAThread]
        private static void Main()
        {
            try
            {
                // Single instance check: another process with the same assembly name restores and
                // maximises the existing window instead of starting.
                Process[] processes = Process.GetProcessesByName(Assembly.GetExecutingAssembly().GetName().Name);
                if (processes.Length <= 1)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    // Devices, logging context and culture are set up before any preferences or
                    // settings files are read, so the parsing that follows uses the fixed culture.
                    BioConfig.gAD_Device = DAQmx_AD_Device.CreateADDevice(0);
                    InitLogContext();
                    Preferences.GeneralitiesPref.FixMachineCulture();
                    WlInertialSensorSettings.LoadSensorsCalibrations();
                    EmgContractionsDatabase.LoadDefaultEmgContractionsDatabases();
                    Ralralin.DB.DBSetupForm.LoadSettings();
                    // Reads the settings file from the working directory, because CategoryName is
                    // a relative file name.
                    LoadSettings(); // Load the settings file if it exists
                    Model3Ds.LoadHumanParts();
                    Preferences.GetPreferences();
                    SetWorkspace();
                    WlSensorList.LoadSampleModesFiles();
                    UpdatePlugins();

                    // Preferences are applied only after everything they depend on has been loaded
                    // above.
                    PreferencesForm.ApplyPreferences(true);

                    MoviaForm f = new MoviaForm();
                    MoviaFormInstance = f;

                    // If Initialize fails, the app quits quietly without the exit log line or any
                    // saving.
                    if (!MoviaFormInstance.Initialize())
                    {
                        return;
                    }

                    mainApplication = (IApplicationForm)MoviaFormInstance;

                    Char versionLetter = '\0';

                    if (DSGraph.IsDirectXVersion9orMore(ref DirectXMajorVersion, ref DirectXMinorVersion, ref versionLetter))
                    {
                        DirectXLetter = versionLetter;
                        if (AboutForm.GetLevel() >= 3 && Preferences.MobiEmgBT.UseMobiEmgBT) 
                            ConnectMobiEmg();
                        
                        // Lets controls be changed from camera and sensor threads without the
                        // cross-thread check; the handlers must cope with that themselves.
                        Control.CheckForIllegalCrossThreadCalls = false;
                       
                        Application.Run((Form)MoviaFormInstance);

                        // These exit steps run only after the main form closes normally; the catch
                        // below only closes the servers and saves nothing.
                        MobiEmgWLStatusForm.CloseServer();
                        CloseMobiEmg();
                        SaveSettings();
                        Ralralin.B3D.Model3Ds.HumanParts.Save();
                        Ralralin.WirelessSensor.WlInertialSensorSettings.SaveSensorsCalibrations();
                        UpdatePlugins();

                    }
                    else
                    {
                        MessageUtilities.ShowError("FatalError", "BadDxVersion", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                }
                else
                {
                    // Show, Restore then Maximize in this order brings back a window that may have
                    // been hidden or minimised.
                    // Only a window that exists can be brought back (no handle where the runtime gives
                    // none, as under Mono).
                    if (processes[0].MainWindowHandle != IntPtr.Zero)
                    {
                        ShowWindowAsync(processes[0].MainWindowHandle, (Int32)ShowWindowConstants.SW_SHOW);
                        ShowWindowAsync(processes[0].MainWindowHandle, (Int32)ShowWindowConstants.SW_RESTORE);
                        ShowWindowAsync(processes[0].MainWindowHandle, (Int32)ShowWindowConstants.SW_MAXIMIZE);
                    }
                }
                Log.Info("*****  {App} closed by {@User}", Utilities.GetProductName(), Environment.UserName);
            }
            catch (Exception e)
            {
                // Any exception during startup or the message loop ends up here and ends the
                // process after the message box.
                Log.Error<Exception>("!!!!!  Unhandled exception: {$Exception}", e);
                MobiEmgWLStatusForm.CloseServer();
                CloseMobiEmg();
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Initialisation of the logging context.
        /// </summary>
        private static void InitLogContext()
        {
            try
            {
                string logPath = Path.Combine(Utilities.ProductFolder.Local, "logs");
                NLog.GlobalDiagnosticsContext.Set("CurrentUser", Environment.UserName);
                NLog.GlobalDiagnosticsContext.Set("LogFileBasePath", logPath );

            }
            catch (Exception ex)
            {
                MessageBox.Show("029" + ex.Message);
            }
        }

        public static string GetProductVersion()
        {
            IApplicationForm application = MainApplication;
            return (application != null) ? application.ProductVersion : null;
        }

        public static void UpdatePlugins()
        {
        }

        /// <summary>
        /// Logs the start of the application, including the version information.
        /// </summary>
        public static void LogStart()
        {
            Log.Info("starting {App} v.{@Version} by {@User}", Utilities.GetProductName(), GetProductVersion(), Environment.UserName);

        }

        public static void SavePreferences()
        {
            Utilities.ErrorLog("Program.SavePreferences>");
        }

        public static string GetComboTitle(int type)
        {
            return null;
        }

        private static List<string> LoadTitles()
        {
            return null;
        }

        /// <summary>
        /// Setting the workspace.
        /// </summary>
        private static void SetWorkspace()
        {
            // Every workspace change saves the settings.
            WorkSpace.WorkSpaceModifiedEvent += SaveSettings;
        }

        public static bool ConnectMobiEmg()
        {
            return true;
        }

        public static void CloseMobiEmg()
        {
            
        }

        /// <summary>
        /// The name of the settings file.
        /// </summary>
        private static string CategoryName
        {
            get
            {
                return settingsFileName;
            }
        }

        /// <summary>
        /// Load the settings from the settings file, if it exists.
        /// </summary>
        public static void LoadSettings()
        {
            if (File.Exists(CategoryName))
            {
                // A failed read still shows a message in ReadSettings and does not propagate, but
                // then the stream is not closed when an exception escapes before Close;
                // FileShare.ReadWrite lets other writers keep the file open.
                FileStream FileStream = new FileStream(CategoryName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.CheckCharacters = true;
                settings.CloseInput = true;
                settings.IgnoreComments = true;
                settings.IgnoreProcessingInstructions = true;
                settings.IgnoreWhitespace = true;
                ReadSettings(XmlReader.Create(FileStream, settings));
                FileStream.Close();
            }
        }

        /// <summary>
        /// Load the settings from file.
        /// </summary>
        /// <param name="reader">The file that should be read.</param>
        private static void ReadSettings(XmlReader reader)
        {
            try
            {
                // Each branch has to move the reader forward, either with Read or
                // ReadElementContent, or this loop never ends.
                while (!reader.EOF)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "Setting":
                                if (reader.GetAttribute("Name") == QueryKey)
                                {
                                    // ReadElementContentAsBoolean already moves past the element,
                                    // so no extra Read is needed here.
                                    Properties.Settings.Default.SkipStartingQuery = reader.ReadElementContentAsBoolean();
                                }
                                else
                                {
                                    reader.Read();
                                }
                                break;
                            case "StartMovia":
                                startTabName = reader.ReadElementContentAsString();
                                break;
                            case "WorkSpace":
                                WorkSpace.LoadFrom(reader);
                                break;
                            case PosesComputationsSettings.XmlElem_PosesComputationsSettings:
                                PosesComputationsSettings.Settings.LoadSettings(reader);
                                break;
                            case "CameraAttributes":
                                CameraAttribute.LoadSettings(reader);
                                break;
                            case "TypeOfSoft":
                                // Only the first character is kept; an empty element throws, and
                                // the catch below reports it.
                                softType = reader.ReadElementContentAsString()[0];
                                break;
                            default:
                                reader.Read();
                                break;
                        }
                    }
                    else
                    {
                        reader.Read();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(settingsFileName + ":" + ex.Message);
            }
        }

        private static void SaveSettings()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(CategoryName, settings))
                WriteSettings(writer);
        }

        /// <summary>
        /// Writes the elements that ReadSettings reads.
        /// </summary>
        private static void WriteSettings(XmlWriter writer)
        {
            try
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Settings");
                writer.WriteStartElement("Setting");
                writer.WriteAttributeString("Name", QueryKey);
                writer.WriteValue(Properties.Settings.Default.SkipStartingQuery);
                writer.WriteEndElement();
                writer.WriteElementString("StartMovia", startTabName);
                writer.WriteElementString("TypeOfSoft", softType.ToString());
                WorkSpace.PutTo(writer);
                PosesComputationsSettings.Settings.SaveSettings(writer);
                CameraAttribute.SaveSettings(writer);
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            catch (Exception ex)
            {
                MessageBox.Show(settingsFileName + ":" + ex.Message);
            }
        }

        /// <summary>
        /// The name of the tab the main window starts on; the main window keeps it up to date.
        /// </summary>
        public static string StartTabName
        {
            get { return startTabName; }
            set { startTabName = value; }
        }

        /// <summary>
        /// Set by the main window when the user stops an import in progress.
        /// </summary>
        public static bool ImportCancelled { get; set; }

        /// <summary>
        /// Full name of the database context whose tests are listed with their acquisition tables.
        /// </summary>
        public const string DBCLASSNAMEFORMWORK = "Ralralin.DB.EFcBioModel";

        /// <summary>
        /// Adds a line to the program's log.
        /// </summary>
        public static void AddLogText(string text)
        {
            Log.Info(text);
        }


    }
}
