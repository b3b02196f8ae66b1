/*
 * Hosts the settings form for a document's wireless inertial sensors and its calibration. The
 * display and filter flags are static fields, so every form instance and any view reading the
 * public properties share one set of values. LoadSettings fills those flags from XML, and closing
 * the form writes the filter radio button back into doABFilter. Calibrate checks that both sides
 * of the lower body carry a sensor, initialises every sensor from its stored settings, computes
 * poses and raises the static InertialCalibrated event. The remaining handlers switch trajectory
 * trimming in an open SmartTrack window, pick model files while remembering one folder per kind,
 * and assign cameras to sensors from the results grid.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using VELDENOR;
using Ralralin.B3D;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Ralralin.Utility_classes;
using IxlaLix;

// This file contains the form elements of the WlInertialSensorsSettings form
namespace Ralralin.WirelessSensor
{
    public partial class InertialSensorsSettingsForm : DocDependantForm
    {
        /// <summary>
        /// Starts true and can only be set inside this class; no method here changes it.
        /// </summary>
        public static bool RTPoseComputationEnabled { get; private set; } = true;

        /// <summary>
        /// This and the five properties below are plain wrappers over static fields, so a change
        /// made through one form is seen by every instance and by the views; axis and box start
        /// true, the others false.
        /// </summary>
        public static bool InertialShowAxis
        {
            get => inertialShowAxis;
            set => inertialShowAxis = value;
        }

        public static bool InertialShowBox
        {
            get => inertialShowBox;
            set => inertialShowBox = value;
        }

        public static bool InertialShowText
        {
            get => inertialShowText;
            set => inertialShowText = value;
        }

        public static bool InertialShow3DModel
        {
            get => inertialShow3DModel;
            set => inertialShow3DModel = value;
        }

        public static bool InertialShowBothBoxAnd3DModel
        {
            get => inertialShowBothBoxAnd3DModel;
            set => inertialShowBothBoxAnd3DModel = value;
        }

        public static bool InertialShowHuman3DModel
        {
            get => inertialShowHuman3DModel;
            set => inertialShowHuman3DModel = value;
        }

        /// <summary>
        /// The test the form was opened for; it stays null with the parameterless constructor, and
        /// Calibrate then builds a test around the document instead.
        /// </summary>
        Ralralin.DB.Test test;

        static int NoOfInertialBoxes = 0;
        /// <summary>
        /// Public static field with no setter logic, so any code can change it for all forms at
        /// once.
        /// </summary>
        public static float MagnetoSphereRadius = 500f;

        // Used for coupling tests with a selected 3D model for inertial
        int activeModelIndex;

        /// <summary>
        /// LoadSettings overwrites this flag and the three filter flags below; SaveGUISettings also
        /// overwrites doABFilter.
        /// </summary>
        static bool moveMonPositionDetection = false;
        static bool inertialShow3DModel = false;
        static bool inertialShowText = false;
        static bool inertialShowAxis = true;
        static bool inertialShowBox = true;
        static bool inertialShowBothBoxAnd3DModel = false;
        static bool inertialShowHuman3DModel = false;
        static bool doABFilter = true;
        static bool doKalmanFilter = true;
        static bool imu9CompleteKalmanFilter = true;

        EventHandler<InertialEventArgs> inertialChanged;

        // Events
        public static event EventHandler<InertialCalibEventArgs> InertialCalibrated;
        /// <summary>
        /// Static events keep their subscribers for the life of the program, and one subscription
        /// receives events from every form instance.
        /// </summary>
        public static event EventHandler<Model3DAngleChangedEventArgs> FootModelAngleChanged;
        public static event EventHandler<Model3DOffsetChangedEventArgs> FootModelOffsetChanged;

        /// <summary>
        /// These tracking arrays are set to null on closing; the length of camOrientations gives
        /// the count of tracking cameras.
        /// </summary>
        QuaternionD[] camAxisAdjustments;
        QuaternionD[] camOrientations;
        int[] sensorIds;

        bool[] trackingBonesEnabled;

        int updateIntervalMs;

        /// <summary>
        /// Only read, through CategoryName.
        /// </summary>
        static string categoryName = "WlInertialSensorsSettings";

        public InertialSensorsSettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The test stored here takes precedence over the form's document in Calibrate.
        /// </summary>
        public InertialSensorsSettingsForm(Ralralin.DB.Test test)
        {
            InitializeComponent();
            this.test = test;
        }

        /// <summary>
        /// Double.Parse uses the current culture and throws on text that is not a number; "180"
        /// gives π and "90" gives about 1.5707963, each returned as a string again.
        /// </summary>
        private string DegreesToRadians(String degrees)
        {
            return (Double.Parse(degrees) * Math.PI / 180f).ToString();
        }

        /// <summary>
        /// Settings are saved before the tracking data is cleared, and the base closing runs last.
        /// </summary>
        public override void DoOnClosing()
        {
            SaveGUISettings();
            ClearMoveMonInertialData();
            base.DoOnClosing();
        }

        /// <summary>Keeps the filter choice of the form for the next computations.</summary>
        void SaveGUISettings()
        {
            // Stored statically, so the choice outlives this instance and is used by later forms
            // until LoadSettings reads a new value.
            doABFilter = DoInertialFilterRadBtn.Checked;
        }

        /// <summary>Forgets the cameras and sensors the tracking was set up with.</summary>
        void ClearMoveMonInertialData()
        {
            // Set to null rather than emptied; noOfTrackingCamerasPresent then returns 0, so later
            // grid clicks assign no camera.
            camAxisAdjustments = null;
            camOrientations = null;
            sensorIds = null;
            trackingBonesEnabled = null;
        }

        public static string CategoryName => categoryName;

        private void calibrateButton_Click(object sender, EventArgs e)
        {
            Calibrate();
        }

        /// <summary>
        /// Gives each sensor of the document its filed calibration, computes the sensors' poses with the poses
        /// computation settings, then tells the views the sensors are calibrated.
        /// </summary>
        public void Calibrate()
        {
            // The stored test is preferred; only when there is none and the form has a document is
            // a new test created and attached to that document.
            Ralralin.DB.Test calibrated = test;
            if (calibrated == null && thisDoc != null)
            {
                calibrated = Ralralin.DB.Test.CreateTestUnsafe();
                calibrated.Document = thisDoc;
            }
            // With neither a test nor a document, sensors is null and the user gets the message
            // below.
            WlSensorList sensors = calibrated?.Document?.WirelessSensors;
            if (sensors == null || sensors.Count == 0)
            {
                MessageBox.Show(this, "The document has no wireless sensor to calibrate.", Text);
                return;
            }
            // The poses computed are those of the lower body: a sensor placed on each side of it (its Tag).
            foreach (WlSensorTags side in new[] { WlSensorTags.Left, WlSensorTags.Right })
                if (!sensors.Any(s => (s.Tag & (WlSensorTags.LowerBody | side)) == (WlSensorTags.LowerBody | side)))
                {
                    // Reached when no sensor's Tag holds both the LowerBody flag and this side's
                    // flag; extra flags on a tag do not matter because only those two bits are
                    // compared. Left is checked first, so when both sides are missing only the
                    // left message appears and nothing is computed.
                    MessageBox.Show(this, "No wireless sensor is placed on the " + side.ToString().ToLower() + " side of the lower body.", Text);
                    return;
                }
            // Sensors are initialised only after both sides have passed the check, so a missing
            // side leaves every sensor untouched.
            foreach (WlSensor sensor in sensors)
                sensor.InitFromWlInertialSensorSettings();
            // One shared settings object is passed both to the pose computation and to the event.
            PosesComputationsSettings settings = PosesComputationsSettings.Settings;
            WlSensorList.ComputePoses(calibrated, settings);
            // Handlers receive the estimator algorithm as an int and the settings themselves in
            // args; the event is raised only after ComputePoses returns.
            InertialCalibrated?.Invoke(this, new InertialCalibEventArgs((int)settings.PoseEstimatorAlgorithm) { args = settings });
        }

        /// <summary>
        /// Used for firing up another Document called Documentation where preview / help notes are saved. "How to use the system"
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shown modeless, so this form stays usable while the documentation window is open.
            Window_Documentation window_Documentation = new Window_Documentation(12);
            window_Documentation.Show();
        }

        /// <summary>The trajectory window the trimming is set on, when one is open.</summary>
        public SmartTrackWindow Window_SmartTrack { get; set; }

        private void DoInertialFilterRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTrajectoryTrimming();
        }

        void UpdateTrajectoryTrimming()
        {
            // Every access goes through ?., so without a window nothing happens and setTarValues
            // is not reached. The two texts are read after the controls are updated and passed
            // back unchanged at the end, once the trimming flag has been set.
            Window_SmartTrack?.update_tarDynamicCtrls(DoInertialFilterRadBtn.Checked);

            var timeApplied = Window_SmartTrack?.tar_timeAppliedTxtBox.Text;
            var transitionTime = Window_SmartTrack?.tar_transitionTimeTxtBox.Text;

            if (Window_SmartTrack != null)
            {
                // The window's flag and opt3Scal always receive the same value: the checked state
                // of the radio button.
                if (DoInertialFilterRadBtn.Checked)
                {
                    Window_SmartTrack.tar_trajTrimOn = true;
                    Window_SmartTrack?.opt3Scal.SetTrajTrimming(true);
                }
                else
                {
                    Window_SmartTrack.tar_trajTrimOn = false;
                    Window_SmartTrack?.opt3Scal.SetTrajTrimming(false);
                }
            }

            Window_SmartTrack?.setTarValues(timeApplied, transitionTime);
        }

        private void SensorGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
        }

        /// <summary>
        /// Each kind's numeric value indexes lastFolders: Model 0, Texture 1.
        /// </summary>
        public enum ModelFileKind { Model, Texture }

        /// <summary>Folder each kind of file was last taken from.</summary>
        static readonly string[] lastFolders = new string[2];

        /// <summary>
        /// Asks for a file of the kind given, starting in the folder the last one of that kind came from.
        /// </summary>
        DialogResult ShowOpenFileDialog(IntPtr ownerWindowHandle, string filterName, string filterPatterns, ModelFileKind kind, out string selectedFilePath, bool multiselect)
        {
            // Stays null unless the user confirms with OK.
            selectedFilePath = null;
            // A kind with no remembered folder passes "", leaving the start folder to the dialog.
            // The filter becomes, for example, "3D Models|*.fbx;*.dae". The dialog is disposed
            // when the using block ends.
            using (var dialog = new OpenFileDialog { Filter = filterName + "|" + filterPatterns, Multiselect = multiselect, InitialDirectory = lastFolders[(int)kind] ?? "" })
            {
                // The owner is looked up from the window handle, so callers can pass the handle of
                // any form.
                DialogResult result = dialog.ShowDialog(Control.FromHandle(ownerWindowHandle));
                if (result == DialogResult.OK)
                {
                    selectedFilePath = dialog.FileName;
                    // Only a confirmed choice updates the folder. Because the array is static, the
                    // folder is remembered per kind across all instances for as long as the
                    // program runs.
                    lastFolders[(int)kind] = Path.GetDirectoryName(dialog.FileName);
                }
                return result;
            }
        }

        /// <summary>
        /// Selects the 3D model file, or the texture file, used for the human avatar
        /// </summary>
        public string SelectModelFile(IntPtr ownerWindowHandle, bool textureFile = false)
        {
            // textureFile only chooses which remembered folder to start in; the filter and
            // patterns are the same for both kinds.
            string filePath = DialogResult.OK == ShowOpenFileDialog(ownerWindowHandle, "3D Models",
                                  "*.fbx;*.dae",
                                  textureFile ? ModelFileKind.Texture : ModelFileKind.Model,
                                  out string selectedFilePath, false)
                                  ? selectedFilePath
                                  : null;

            try
            {
                if (filePath != null)
                {
                    // The whole file is read and then cut to its first 32 bytes; a shorter file is
                    // checked on the bytes it has. Because All is true on an empty sequence, an
                    // empty file also triggers the warning.
                    var fileHeader = File.ReadAllBytes(filePath).Take(32);
                    if (fileHeader.All(x => 0x00 == x))
                    {
                        DialogResult dialogResult = MessageBox.Show(
                            "The first bytes of the selected file are all zeroes, meaning most likely the file has been corrupted during the file transfer to the sensor while creating the backup. You either select another or exit from here and remove the file and try again",
                            "", MessageBoxButtons.OKCancel);
                        // OK turns the path into "", which the check below returns; Cancel keeps
                        // the path, so the file is returned even though its header is all zeroes.
                        if (dialogResult == DialogResult.OK)
                        {
                            filePath = "";
                        }
                    }

                    // A path of only spaces is also treated as no selection.
                    if (filePath.Trim().Replace(" ", "") == "")
                    {
                        return "";
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from the checks above, such as a failed read, shows this box;
                // after it closes, the method goes on to return the path as it stood.
                var saveCancelResult = MessageBox.Show(
                    "An error has occured when trying to find the selected model on the sensor. \n To retry retrieving, press 'save' button. You might have to retry a few times!",
                    "", MessageBoxButtons.RetryCancel);
            }

            // A cancelled dialog leaves filePath null, so callers always get a string, with ""
            // meaning no file.
            return filePath ?? "";
        }

        /// <summary>
        /// Only the changes 2→1 and 1→2 are handled: 2→1 disables and unchecks the box, while 1→2
        /// re-enables it but leaves it unchecked. Any other change, such as 3→1, leaves the box as
        /// it is.
        /// </summary>
        private void InertialSwapDisplay3rdLevelNumeric_ValueChanged(Object sender, NumericUpDownCurrValueArgs e)
        {
            //Get value that is currently used in the uControl
            Int32 tempValue = e.currentValue;

            //if old value was 2 and selected value is 1
            if (e.oldValue == 2 && tempValue == 1)
            {
                displaySwappedLegsCb3rdLevel.Enabled = false;
                displaySwappedLegsCb3rdLevel.Checked = false;
            }
            //if old value was 1 and new value is 2
            else if (e.oldValue == 1 && tempValue == 2)
            {
                displaySwappedLegsCb3rdLevel.Enabled = true;
            }
        }

        /// <summary>Cameras the tracking found: those whose orientation is known.</summary>
        int noOfTrackingCamerasPresent => camOrientations?.Length ?? 0;

        /// <summary>Assigns the camera selected in the results grid to the sensor of that row</summary>
        private void inertialCameraResultsDataGridView_CellMouseDown(object sender, DataGridViewCellEventArgs e)
        {
            //Get selected cell
            var selectedCell = inertialCameraResultsDataGridView.CurrentCell;

            //Handle the clicking of a cell in the cam selection tab.
            if (selectedCell != null && selectedCell.ColumnIndex == 6 && e.RowIndex > -1 && selectedCell.Value != null)
            {
                // The grid's row index is used directly as the index into
                // WlInertialSensorSettingsList, so the rows must keep the list's order. A RowIndex
                // of -1, the header, never gets here.
                string latestValue = selectedCell.Value.ToString();
                // With no tracking cameras known, the click is ignored and the sensor keeps its
                // camera.
                if (noOfTrackingCamerasPresent > 0)
                {
                    WlInertialSensorSettings.WlInertialSensorSettingsList[e.RowIndex].SetCameraFromUuid(latestValue);
                }
            }
        }

        #region Settings

        /// <summary>
        /// Used to read the SAGA | MoveMon properties from XML
        /// </summary>
        public static void LoadSettings(XmlReader reader)
        {
            // If the element is absent, the reader ends up at the end of the input with NodeType
            // None, and the filter lookups below then keep their current values.
            reader.ReadToFollowing("doMoveMonPositionDetection");

            if (reader.NodeType != XmlNodeType.None)
            {
                try
                {
                    // bool.TryParse accepts "true" or "false" in any letter case; other text
                    // leaves the flag unchanged. Exceptions from malformed XML are logged rather
                    // than passed on.
                    if (bool.TryParse(reader.ReadString(), out bool boolValue))
                        moveMonPositionDetection = boolValue;
                }
                catch (Exception ex)
                {
                    LogOutput.logInfo("Loading all InertialSensor settings failed:" + ex.Message + ex.StackTrace);
                }
            }

            // ReadToFollowing only moves forward, so the three filter elements must come after
            // doMoveMonPositionDetection and in this order. For example, if
            // imu9CompleteKalmanFilter came before doABFilter, it would be skipped and keep its
            // current value.
            doABFilter = LoadDoABFilter(reader);
            doKalmanFilter = LoadDoKalmanFilter(reader);
            imu9CompleteKalmanFilter = LoadImu9CompleteKalmanFilter(reader);
        }

        /// <summary>
        /// Each flag falls back to its own current static value, so missing elements change
        /// nothing.
        /// </summary>
        static bool LoadDoABFilter(XmlReader reader) => ReadFlag(reader, "doABFilter", doABFilter);
        static bool LoadDoKalmanFilter(XmlReader reader) => ReadFlag(reader, "doKalmanFilter", doKalmanFilter);
        static bool LoadImu9CompleteKalmanFilter(XmlReader reader) => ReadFlag(reader, "imu9CompleteKalmanFilter", imu9CompleteKalmanFilter);

        /// <summary>The flag of the next element of that name, or the current value when there is none or it is not a boolean.</summary>
        static bool ReadFlag(XmlReader reader, string name, bool current)
        {
            // On success the reader is left after the element's text, and the next lookup
            // continues from there.
            if (!reader.ReadToFollowing(name))
                return current;
            return bool.TryParse(reader.ReadString(), out bool value) ? value : current;
        }

        #endregion

        /// <summary>
        /// Controls of the form, created by InitializeComponent; of these, the methods above use
        /// the filter radio button, the swapped-legs check box, the camera results grid and the
        /// calibrate button.
        /// </summary>
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private SplitContainer splitContainer1;
        private Button button1;
        private DataGridView dataGridView1;
        private ComboBox comboBox1;
        private Label label1;
        private Label label2;
        private ListBox listBox1;
        private TextBox textBox1;
        private Label label3;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private Label label4;
        private Label label5;
        private CheckBox checkBox3;
        private ErrorProvider errorProvider1;
        private CheckBox checkBox4;
        private CheckBox checkBox5;
        private CheckBox checkBox6;
        private TabPage tabPage2;
        private CheckBox checkBox7;
        private CheckBox checkBox8;
        private CheckBox checkBox9;
        private CheckBox checkBox10;
        private Button button2;
        private TabPage tabPage3;
        private TabControl tabControl2;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private ComboBox comboBox2;
        private Label label6;
        private TabPage tabPage6;
        private ComboBox comboBox3;
        private Label label7;
        private ComboBox comboBox4;
        private Label label8;
        private ComboBox comboBox5;
        private Label label9;
        private CheckBox checkBox11;
        private CheckBox checkBox12;
        private TabPage tabPage7;
        private TabControl tabControl3;
        private TabPage tabPage8;
        private GroupBox groupBox1;
        private TextBox textBox2;
        private Label label10;
        private TextBox textBox3;
        private Label label11;
        private GroupBox groupBox2;
        private LinkLabel linkLabel1;
        private TextBox textBox4;
        private TextBox textBox5;
        private TextBox textBox6;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private TextBox textBox7;
        private Label label16;
        private TextBox textBox8;
        private Label label17;
        private TextBox textBox9;
        private Label label18;
        private GroupBox groupBox3;
        private TextBox textBox10;
        private TextBox textBox11;
        private Label label19;
        private Label label20;
        private GroupBox groupBox4;
        private TextBox textBox12;
        private Label label21;
        private Label label22;
        private TextBox textBox13;
        /// <summary>
        /// Its state sets trajectory trimming in the SmartTrack window and is copied into
        /// doABFilter on closing.
        /// </summary>
        private RadioButton DoInertialFilterRadBtn;
        private RadioButton GenInertialTrajectoryRadBtn;
        private Label label23;
        private ComboBox comboBox6;
        private Label label24;
        private TabPage tabPage9;
        private CheckBox checkBox13;
        private ListBox listBox2;
        private Button button3;
        private TabPage tabPage10;
        private CheckBox checkBox14;
        private CheckBox checkBox15;
        private CheckBox checkBox16;
        private CheckBox checkBox17;
        private Label label25;
        private CheckBox checkBox18;
        private TextBox textBox14;
        private CheckBox checkBox19;
        private TextBox textBox15;
        private Button button4;
        private TextBox textBox16;
        private CheckBox checkBox20;
        private Label label26;
        private CheckBox checkBox21;
        private TextBox textBox17;
        private Label label27;
        private TextBox textBox18;
        private TextBox textBox19;
        private TextBox textBox20;
        private Label label28;
        private TextBox textBox21;
        private NumericUpDown numericUpDown1;
        private CheckBox checkBox22;
        private CheckBox checkBox23;
        private TabPage tabPage11;
        private FilterUserControl filterUserControl1;
        private IntegerTextBox integerTextBox1;
        private IntegerTextBox integerTextBox2;
        private IntegerTextBox integerTextBox3;
        private TextBox textBox22;
        private Label label29;
        private TextBox textBox23;
        private Label label30;
        private NumericUpDown numericUpDown2;
        private Button button5;
        private Button button6;
        private Button button7;
        private CheckBox checkBox24;
        private Label label31;
        private NumericUpDown numericUpDown3;
        private CheckBox checkBox25;
        private NumericUpDown numericUpDown4;
        private Label label32;
        private Label label33;
        private TextBox textBox24;
        private Label label34;
        private TextBox textBox25;
        private Label label35;
        private TextBox textBox26;
        private CheckBox checkBox26;
        private ComboBox comboBox7;
        private Label label36;
        private TextBox textBox27;
        private CheckBox checkBox27;
        private CheckBox checkBox28;
        private CheckBox checkBox29;
        private Button button8;
        private CheckBox checkBox30;
        private GroupBox groupBox5;
        private GroupBox groupBox6;
        private GroupBox groupBox7;
        private GroupBox groupBox8;
        private TextBox textBox28;
        private Label label37;
        /// <summary>
        /// Enabled and cleared by InertialSwapDisplay3rdLevelNumeric_ValueChanged as the level
        /// moves between 1 and 2.
        /// </summary>
        private CheckBox displaySwappedLegsCb3rdLevel;
        private NumericUpDown numericUpDown5;
        private CheckBox checkBox31;
        private CheckBox checkBox32;
        private CheckBox checkBox33;
        private TabPage tabPage12;
        private Button button9;
        private Button button10;
        private Button button11;
        private Label label38;
        private ComboBox comboBox8;
        private Label label39;
        private ComboBox comboBox9;
        private Label label40;
        private GroupBox groupBox9;
        private FilterUserControl filterUserControl2;
        private IntegerTextBox integerTextBox4;
        private IntegerTextBox integerTextBox5;
        private IntegerTextBox integerTextBox6;
        private IntegerTextBox integerTextBox7;
        private IntegerTextBox integerTextBox8;
        private IntegerTextBox integerTextBox9;
        private GroupBox groupBox10;
        private CheckBox checkBox34;
        private CheckBox checkBox35;
        private Label label41;
        private ComboBox comboBox10;
        /// <summary>
        /// Each row stands for the sensor settings entry with the same index; a click in column 6
        /// assigns that row's camera.
        /// </summary>
        private DataGridView inertialCameraResultsDataGridView;
        private GroupBox groupBox11;
        private ComboBox comboBox11;
        private NumericUpDown numericUpDown6;
        private Label label42;
        private ComboBox comboBox12;
        private Label label43;
        private Label label44;
        private CheckBox checkBox36;
        private FloatTextBox floatTextBox1;
        private Label label45;
        private Button button12;
        private Button button13;
        private TabPage tabPage13;
        private ComboBox comboBox13;
        private Label label46;
        private CheckBox checkBox37;
        private Button button14;
        private ComboBox comboBox14;
        private ComboBox comboBox15;
        private Label label47;
        private CheckBox checkBox38;
        private Label label48;
        private ComboBox comboBox16;
        private CheckBox checkBox39;
        private ComboBox comboBox17;
        private Label label49;
        /// <summary>
        /// Its click runs Calibrate.
        /// </summary>
        private Button calibrateButton;
    }
}
