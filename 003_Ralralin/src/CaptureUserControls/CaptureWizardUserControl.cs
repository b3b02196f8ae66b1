/*
 * A WinForms panel that drives capture preparation and keeps a small camera setup between
 * sessions. Its buttons raise Closing with CaptureWizardEventArgs, and the prepare button
 * alternates between asking to start and asking to stop. The DirectShow, built-in and GenICam
 * check boxes and the two frame-rate spinners are written as XML elements named after each
 * control. SaveToXml sends that XML to the database when an SQL engine is configured, else to a
 * file, and OnLoad reads it back from the database by Name, falling back to the file.
 * GenerateVariables fills a variable array from a wireless sensor's active channel types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using NLog;

using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.WirelessSensor;
using Ralralin.Properties;


namespace Ralralin.CaptureUserControls
{
    // ReSharper disable once InconsistentNaming
    public class CaptureWizardUserControl : UserControl
    {
        #region Properties and Events

        /// <summary>
        /// Closing event is fired when the Camera Window or the Stop Button is pressed, 
        /// sends CaptureWizardEventArgs.
        /// </summary>
        public event EventHandler<CaptureWizardEventArgs> Closing;

        /// <summary>
        /// Set only by the Test constructor and null otherwise; SaveToDB passes it on and
        /// AddUniqueGraph reads its Document.Graphs.
        /// </summary>
        private Test currentTest;

        private int dsCamCount;
        private int genICamCount;
        private int currentDevicePlot;

        private static XmlDictionary xmlDictionary;

        #endregion

        #region Constructors

        /// <summary>
        /// With this constructor currentTest stays null.
        /// </summary>
        public CaptureWizardUserControl() =>
            InitializeComponent();

        public CaptureWizardUserControl(Test test)
        {
            InitializeComponent();
            currentTest = test;
        }

        #endregion

        #region Event Delegates

        // Event to support MDI document tabs.
        void ActivateDocumentHandler(object sender, EventArgs e)
        {
            // Subscribers are told first with prepare false; DialogResult is then set on the
            // hosting form, if there is one.
            OnClosing(new CaptureWizardEventArgs(false));
            if (ParentForm != null) ParentForm.DialogResult = DialogResult.OK;
        }

        // Event to support MDI document tabs.
        void CloseDocumentHandler(object sender, EventArgs e)
        {
            // Fire Closing event.
            OnClosing(new CaptureWizardEventArgs(false));

            // Close window.
            Parent.Dispose();
        }

        // Event to support MDI document tabs.
        void DeleteDocumentHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clearing the event's backing delegate detaches every subscriber at once, so any later
        /// OnClosing call does nothing because of its null-conditional invoke.
        /// </summary>
        private void OnClosing(object sender, FormClosedEventArgs e)
        {
            // Removes all handlers from OnClosing event. To prevent memory leaks.
            Closing = null;
        }

        // On MID deactivate.
        private void cameraWindow_DockHandlerMDIDeactivate(object sender, EventArgs e)
        {
            // Removes all handlers from OnClosing event.
            Closing = null;
        }

        // Event checks if button was pressed and fires Closing event corresponding to button.
        private void prepareBtn_Click(object sender, EventArgs e)
        {
            // Check if preparation is about to start.
            var prepare = prepareBtn.Text == "START PREPARE";

            // Fire Closing event and pass true for start or false for stop.
            OnClosing(new CaptureWizardEventArgs(prepare));

            // The text is the toggle state, so this comparison must match the exact string set in
            // InitializeComponent. Trace: with "START PREPARE", Closing gets prepare true and the
            // text becomes "STOP PREPARE"; the next click sends false and restores it.
            prepareBtn.Text = prepareBtn.Text == "START PREPARE" ? "STOP PREPARE" : "START PREPARE";
        }

        // Event checks if button was pressed and fires Closing event corresponding to button.
        private void configureBtn_Click(object sender, EventArgs e)
        {
            // Fire Closing event and pass true for configure.
            OnClosing(new CaptureWizardEventArgs(prepare: false, configure: true));
        }

        // Event checks if button was pressed and fires Closing event corresponding to button.
        private void closeBtn_Click(object sender, EventArgs e)
        {
            // Fire Closing event.
            OnClosing(new CaptureWizardEventArgs(false));

            // Unhook event handlers.
            Closing = null;

            // Closing is raised before the handlers are cleared, so subscribers still hear the
            // final request before the form is given Abort.
            if (ParentForm != null) ParentForm.DialogResult = DialogResult.Abort;
        }

        /// <summary>
        /// Resetting the text means the next prepare click always sends prepare true, whichever
        /// state the toggle was in.
        /// </summary>
        private void stopBtn_Click(object sender, EventArgs e)
        {
            // Fire Closing event.
            OnClosing(new CaptureWizardEventArgs(false));
            // The next preparation starts again.
            prepareBtn.Text = "START PREPARE";
        }

        // Fires the Closing event.
        private void OnClosing(CaptureWizardEventArgs e)
        {
            // With no subscribers, or after Closing was set to null, nothing is invoked and no
            // exception occurs.
            Closing?.Invoke(this, e);
        }

        #endregion

        #region DB-Functions

        /// <summary>
        /// Gets the current DBContext-Object EFCioBiomodel
        /// </summary>
        /// <returns>The current DBContext as EFcBioModel</returns>
        private EFcBioModel GetDBContext()
        {
            // Null when no SQL engine is configured; OnLoad copes through db?. and a using on
            // null, and SaveToXml calls SaveToDB only when the engine exists.
            return DBSetupForm.DBSettings.SqlEngine?.GetAppDbContext();
        }

        /// <summary>
        /// Encoding of a string to Java readable UTF8 format
        /// </summary>
        /// <param name="inStr">the string to encode</param>
        /// <returns>encoded string</returns>
        private string utf16toutf8(string inStr)
        {
            return "";
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Creation of standard naming for XmlElementsNames
        /// </summary>
        public static void CreateDictionary()
        {
        }
        #endregion

        #region XmlReadWrite

        /// <summary>
        /// Writes all main preferences: into the database in use, else into the setup's file;
        /// false when they could not be written.
        /// </summary>
        public bool SaveToXml()
        {
            // Any exception from either storage path is logged and turned into a false result
            // instead of reaching the caller.
            try
            {
                // Same source as GetDBContext, so the database path is taken only when a context
                // can be built from it.
                if (DBSetupForm.DBSettings.SqlEngine != null)
                    SaveToDB();
                else
                    SaveTheSetups(SetupFileName);
                return true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex, "CaptureWizardUserControl.SaveToXml");
                return false;
            }

            // CreateDirectory makes any missing folders and does nothing when they already exist;
            // WriteAllBytes then replaces an existing file whole.
            void SaveTheSetups(string file)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, ToXmlBinary());
            }
        }

        // Save CaptureTest to database 
        public void SaveToDB()
        {
            // The context is disposed right after this one call; it receives both the test and
            // this control.
            using (EFcBioModel db = GetDBContext())
                db.AddCaptureSetup(currentTest, this);
        }

        /// <summary>
        /// The file that keeps the setup when no database is in use.
        /// </summary>
        private string SetupFileName => Path.Combine(Utilities.ProductFolder.Local, Name + ".xml");

        /// <summary>
        /// The setup stored under the wizard's name comes back when it shows.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The base call comes first so Load subscribers run before the stored setup is
            // applied.
            base.OnLoad(e);
            byte[] xmlData;
            // The database lookup by the control's Name comes first; with no engine, db is null
            // and xmlData stays null.
            using (EFcBioModel db = GetDBContext())
                xmlData = db?.GetCaptureSetup(Name)?.XmlDefinition;
            // The file is consulted only when the database gave nothing.
            if (xmlData == null && File.Exists(SetupFileName))
                xmlData = File.ReadAllBytes(SetupFileName);
            // The bool result is ignored: with a wrong root, or XML that fails to parse,
            // LoadFromXml returns false and the controls keep their designer values.
            if (xmlData != null)
                LoadFromXml(xmlData);
        }

        public byte[] ToXmlBinary()
        {
            var stream = new MemoryStream();
            // UTF8Encoding(false) writes no byte-order mark.
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                SaveToXml(writer);
            // ToArray runs after the using block has disposed the writer, so every buffered byte
            // has been flushed into the stream.
            return stream.ToArray();
        }


        #region Writing

        /// <summary>
        /// Writes this instances main preferences to stream.
        /// </summary>
        private void SaveToXml(XmlWriter xmlWriter, string lineString = null)
        {
            // The root name is the same constant LoadFromXml(byte[]) checks. Each child element is
            // named after a control, so renaming a control orphans its stored value.
            xmlWriter.WriteStartElement(XmlElem_CaptureWizardUserControl);
            // The reader ignores this attribute; OnLoad finds the setup by Name instead.
            xmlWriter.WriteAttributeString("Name", Name);
            // bool.ToString gives "True" or "False", which bool.Parse accepts when reading back.
            xmlWriter.WriteElementString(dsPrefCheckBox.Name, dsPrefCheckBox.Checked.ToString());
            xmlWriter.WriteElementString(builtInCheckBox.Name, builtInCheckBox.Checked.ToString());
            xmlWriter.WriteElementString(genICamCheckBox.Name, genICamCheckBox.Checked.ToString());
            // Invariant culture keeps the decimal point fixed: 25.5 is written "25.5" on every
            // machine, never "25,5".
            xmlWriter.WriteElementString(dsFramerateNumericUpDown.Name, dsFramerateNumericUpDown.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString(genICamFramerateNumericUpDown.Name, genICamFramerateNumericUpDown.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xmlWriter.WriteEndElement();
        }

        #endregion//Writing


        #region Reading

        /// <summary>
        /// Reads all main preferences from a byte array.
        /// </summary>
        public bool LoadFromXml(byte[] xmlData)
        {
            try
            {
                // MoveToContent skips the declaration and whitespace and stops on the root
                // element.
                using (XmlReader reader = XmlReader.Create(new MemoryStream(xmlData)))
                {
                    // A foreign root is refused before any control is touched.
                    if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != XmlElem_CaptureWizardUserControl)
                        return false;
                    LoadFromXml(reader);
                }
                return true;
            }
            catch (XmlException)
            {
                // Only XmlException is caught here; a FormatException from bool.Parse or
                // decimal.Parse, or a value outside a spinner's range, still propagates.
                return false;
            }
        }

        /// <summary>
        /// Reads all main preferences from an xml stream.
        /// </summary>
        private void LoadFromXml(XmlReader xmlReader)
        {
            // Steps from the root's start tag onto its first child.
            xmlReader.Read();
            while (!xmlReader.EOF)
            {
                // Whitespace, text and the root's end tag are not elements and are stepped over
                // one node at a time until EOF.
                if (xmlReader.NodeType != XmlNodeType.Element)
                {
                    xmlReader.Read();
                    continue;
                }
                string name = xmlReader.Name;
                // ReadElementContentAsString also moves past the element's end tag, which is why
                // the element branch has no separate Read.
                string value = xmlReader.ReadElementContentAsString();
                // Controls[name] searches only direct children by Name and yields null when there
                // is no match. An element with no matching check box or spinner is read and
                // ignored.
                if (Controls[name] is CheckBox checkBox)
                    checkBox.Checked = bool.Parse(value);
                else if (Controls[name] is NumericUpDown numericUpDown)
                    numericUpDown.Value = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        #endregion

        public const string XmlElem_CaptureWizardUserControl = "CaptureWizardUserControl";

        #endregion

        #region Capture-Setup-Specific File-I/O-Methods

        /// <summary>
        /// Reads properties of one setup from a byte array
        /// </summary>
        public CaptureSetup_MainProperties LoadSetupMainsFromXml(byte[] xmlData)
        {
            return null;
        }

        private CaptureSetup_MainProperties LoadSetupMainsFromXml(XmlReader xmlReader)
        {
            return null;
        }
        #endregion//Capture-Setup-Specific File-I/O-Methods

        #region Hardware Detection and Selection Handlers

        // Capture System Type Validation
        private void ValidateCaptureSystems()
        {
        }
        #endregion

        #region Expandable Hardware

        private int nrOfMDASensors = 0;
        private List<string> mdaDefNameList = null;

        #endregion

        #region Variable Pairs

        
        /// <summary>
        /// Adds to varArray one CADDataVar for each channel listed for each sensor channel type
        /// that has an active channel. Types already present in the array are left alone.
        /// </summary>
        private void GenerateVariables(CVarArray varArray, WlSensor sensor)
        {
            #region "Function Code"
            // Shared by the local functions and bumped once per created variable, so ids run _d_0,
            // _d_1 and so on within one call.
            int channelNo = 0;


            void AddOnlyOneChannelPerType(CVarArray va, List<(WlChannelTypes, int)> newTyp)
            {
                foreach ((WlChannelTypes typ, int numb) in newTyp)
                    AddOnlyOneChannelOfType(va, (typ, numb));
            }

            // Skips a (type, index) pair already in the array, so repeated requests cannot create
            // duplicates. Gyroscopic channels get BioGeneric encoding and all others Linear.
            void AddOnlyOneChannelOfType(CVarArray va, (WlChannelTypes typ, int index) newTyp)
            {
                if (va.Find(v => v.ChannelType == newTyp.typ && v.Channel == newTyp.index) == null)
                {
                    CVariable vn = new CADDataVar
                    {
                        VarArray = va,
                        ChannelType = newTyp.typ,
                        Channel = newTyp.index,
                        Id = $"_d_{channelNo++}",
                        Pairs = WlSensor.VarPairsByType(newTyp.typ),
                        Encoding = (newTyp.typ == WlChannelTypes.wcGyroscopic) ? EncodingType.BioGeneric : EncodingType.Linear
                    };
                    // The variable takes the name of the sensor's channel of that type when one
                    // exists; otherwise its name is left unset.
                    if (sensor.ChannelsByType.TryGetValue(newTyp.typ, out WlChannel cc))
                        vn.Name = cc.Name;
                    // The bridge parameter comes from the channel type alone.
                    vn.BridgeParam = WlSensor.BridgeElectronicsType(newTyp.typ);
                    va.Add(vn);
                }
            }

            // If any variable of this type already exists the whole type is skipped. Otherwise
            // each index the table lists for it is added: wcAccelerometricX yields indices 0 and
            // 1, two variables. The second wcMagneticFlux, 0 entry is dropped by
            // AddOnlyOneChannelOfType's duplicate check.
            void AddChannelsOfType(CVarArray va, WlChannelTypes newTyp)
            {
                if (va.Find(v => v.ChannelType == newTyp) == null)
                {
                    (WlChannelTypes ChannelType, int Index)[] indices =
                    {
                        // Standard DelSys WiredD8 channel order:
                        (WlChannelTypes.wcAccelerometricX, 0),
                        (WlChannelTypes.wcAccelerometricY, 0),
                        (WlChannelTypes.wcAccelerometricZ, 0),
                        (WlChannelTypes.wcElectric, 0),
                        (WlChannelTypes.wcAccelerometricX, 1),
                        (WlChannelTypes.wcAccelerometricY, 1),
                        (WlChannelTypes.wcAccelerometricZ, 1),
                        (WlChannelTypes.wcElectric, 1),
                        (WlChannelTypes.wcAngleEulerPsi, 0),
                        (WlChannelTypes.wcAngleEulerTheta, 0),
                        (WlChannelTypes.wcAngleEulerPhi, 0),
                        (WlChannelTypes.wcAngularRate, 0),
                        (WlChannelTypes.wcMagneticFlux, 0),
                        (WlChannelTypes.wcMagneticFluxX, 0),
                        (WlChannelTypes.wcMagneticFluxY, 0),
                        (WlChannelTypes.wcMagneticFluxZ, 0),
                        (WlChannelTypes.wcGyroscopic, 0),

                        (WlChannelTypes.wcMagneticFlux, 0), // should provide 9 axis
                    };
                    // Table order fixes the order of creation, and so the _d_ ids.
                    foreach ((WlChannelTypes ChannelType, int Index) in indices)
                    {
                        if (newTyp != ChannelType)
                            continue;
                        AddOnlyOneChannelOfType(va, (newTyp, Index));
                    }
                }
            }

            void AddUniqueGraphs(List<int> availableGraphs)
            {
                foreach (int i in availableGraphs)
                    AddUniqueGraph(i);
            }

            void AddUniqueGraph(int graphType)
            {
                if (currentTest.Document.Graphs.ToList().Find(g => (int)g.GraphType == graphType) == null)
                {
                }
            }

            CMultiVarGraph CreateMultiVarGraphFromVarArray(CVarArray va)
            {
                CMultiVarGraph graph = new CMultiVarGraph
                {
                    GraphArray = null,
                    Name = Ralralin.DocClasses.Graph.GenerateNextMultiVarGraphName("Live Data Graph from", va),
                    IsClientGraph = true,
                    NoOfGraphGrids = 1,
                    AutoScaleToData = true,
                    TimeRangeMinimum = 0.0f,
                    TimeRangeMaximum = 10.0f,
                    TimeRangeLocked = false
                };
                return graph;
            }
            #endregion

            // nullification
            nrOfMDASensors = 0;

            #region Wireless Sensors
            // Only enum values 0 through 6 are examined. A type is added once the sensor reports
            // at least one active channel of it.
            for (int chType = 0; chType < 7; chType++)
            {
                if (sensor.GetActiveChannelsOfType((WlChannelTypes)chType).Count > 0)
                {
                    AddChannelsOfType(varArray, (WlChannelTypes)chType);
                }
            }
            #endregion

            // Remove all variables that have not been added.
            varArray.RemoveAll(v => v.VarArray == null);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Holds the tool tip; Dispose releases it, while the child controls are released by the
        /// base class.
        /// </summary>
        private IContainer components;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private NumericUpDown numericUpDown1;
        private NumericUpDown numericUpDown2;
        private NumericUpDown numericUpDown3;
        private NumericUpDown numericUpDown4;
        private NumericUpDown numericUpDown5;
        private Button prepareBtn;
        private Button configureBtn;
        private Button closeBtn;
        private Button stopBtn;
        private Button button1;
        private Button button2;
        private Button button3;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private ToolTip toolTip;
        private ComboBox comboBox1;
        private Label label1;
        private TextBox textBox1;
        private GroupBox groupBox6;
        private GroupBox groupBox7;
        private Panel panel1;
        private Button button4;
        private Button button5;
        private TextBox textBox2;
        private Label label2;
        private TextBox textBox3;
        private Label label3;
        private Button button6;
        private CheckBox dsPrefCheckBox;
        private GroupBox groupBox8;
        private PictureBox pictureBox6;
        private Button button7;
        private Button button8;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private CheckBox builtInCheckBox;
        public NumericUpDown genICamFramerateNumericUpDown;
        public NumericUpDown dsFramerateNumericUpDown;
        private CheckBox genICamCheckBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The five named controls, plus the two prepare-related buttons, are laid out in a grid at
        /// x = 220 + 130 × column, y = 12 + 32 × row, size 120 × 26. For example,
        /// genICamFramerateNumericUpDown (row 2, column 1) lands at 350, 76. Their Name values are
        /// the keys SaveToXml writes and LoadFromXml looks up.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            pictureBox1 = new PictureBox();
            pictureBox2 = new PictureBox();
            pictureBox3 = new PictureBox();
            pictureBox4 = new PictureBox();
            pictureBox5 = new PictureBox();
            numericUpDown1 = new NumericUpDown();
            numericUpDown2 = new NumericUpDown();
            numericUpDown3 = new NumericUpDown();
            numericUpDown4 = new NumericUpDown();
            numericUpDown5 = new NumericUpDown();
            prepareBtn = new Button();
            configureBtn = new Button();
            closeBtn = new Button();
            stopBtn = new Button();
            button1 = new Button();
            button2 = new Button();
            button3 = new Button();
            groupBox1 = new GroupBox();
            groupBox2 = new GroupBox();
            groupBox3 = new GroupBox();
            groupBox4 = new GroupBox();
            groupBox5 = new GroupBox();
            toolTip = new ToolTip(components);
            comboBox1 = new ComboBox();
            label1 = new Label();
            textBox1 = new TextBox();
            groupBox6 = new GroupBox();
            groupBox7 = new GroupBox();
            panel1 = new Panel();
            button4 = new Button();
            button5 = new Button();
            textBox2 = new TextBox();
            label2 = new Label();
            textBox3 = new TextBox();
            label3 = new Label();
            button6 = new Button();
            dsPrefCheckBox = new CheckBox();
            groupBox8 = new GroupBox();
            pictureBox6 = new PictureBox();
            button7 = new Button();
            button8 = new Button();
            label4 = new Label();
            label5 = new Label();
            label6 = new Label();
            label7 = new Label();
            builtInCheckBox = new CheckBox();
            genICamFramerateNumericUpDown = new NumericUpDown();
            dsFramerateNumericUpDown = new NumericUpDown();
            genICamCheckBox = new CheckBox();
            SuspendLayout();

            prepareBtn.Name = "prepareBtn";
            prepareBtn.Text = "START PREPARE";
            prepareBtn.Click += prepareBtn_Click;

            configureBtn.Name = "configureBtn";
            configureBtn.Click += configureBtn_Click;

            closeBtn.Name = "closeBtn";
            closeBtn.Click += closeBtn_Click;

            stopBtn.Name = "stopBtn";
            stopBtn.Click += stopBtn_Click;

            dsPrefCheckBox.Name = "dsPrefCheckBox";
            builtInCheckBox.Name = "builtInCheckBox";
            genICamCheckBox.Name = "genICamCheckBox";
            genICamFramerateNumericUpDown.Name = "genICamFramerateNumericUpDown";
            dsFramerateNumericUpDown.Name = "dsFramerateNumericUpDown";

            // The named controls, in rows beside the unnamed ones (which take the top left corner).
            dsPrefCheckBox.Text = "DirectShow";
            builtInCheckBox.Text = "Built-in camera";
            genICamCheckBox.Text = "GenICam";
            configureBtn.Text = "Configure";
            stopBtn.Text = "Stop";
            closeBtn.Text = "Close";
            Control[][] rows = { new Control[] { dsPrefCheckBox, dsFramerateNumericUpDown }, new Control[] { builtInCheckBox }, new Control[] { genICamCheckBox, genICamFramerateNumericUpDown }, new Control[] { configureBtn, prepareBtn }, new Control[] { stopBtn, closeBtn } };
            for (int row = 0; row < rows.Length; row++)
                for (int column = 0; column < rows[row].Length; column++)
                    rows[row][column].SetBounds(220 + 130 * column, 12 + 32 * row, 120, 26);

            Controls.Add(pictureBox1);
            Controls.Add(pictureBox2);
            Controls.Add(pictureBox3);
            Controls.Add(pictureBox4);
            Controls.Add(pictureBox5);
            Controls.Add(numericUpDown1);
            Controls.Add(numericUpDown2);
            Controls.Add(numericUpDown3);
            Controls.Add(numericUpDown4);
            Controls.Add(numericUpDown5);
            Controls.Add(prepareBtn);
            Controls.Add(configureBtn);
            Controls.Add(closeBtn);
            Controls.Add(stopBtn);
            Controls.Add(button1);
            Controls.Add(button2);
            Controls.Add(button3);
            Controls.Add(groupBox1);
            Controls.Add(groupBox2);
            Controls.Add(groupBox3);
            Controls.Add(groupBox4);
            Controls.Add(groupBox5);
            Controls.Add(comboBox1);
            Controls.Add(label1);
            Controls.Add(textBox1);
            Controls.Add(groupBox6);
            Controls.Add(groupBox7);
            Controls.Add(panel1);
            Controls.Add(button4);
            Controls.Add(button5);
            Controls.Add(textBox2);
            Controls.Add(label2);
            Controls.Add(textBox3);
            Controls.Add(label3);
            Controls.Add(button6);
            Controls.Add(dsPrefCheckBox);
            Controls.Add(groupBox8);
            Controls.Add(pictureBox6);
            Controls.Add(button7);
            Controls.Add(button8);
            Controls.Add(label4);
            Controls.Add(label5);
            Controls.Add(label6);
            Controls.Add(label7);
            Controls.Add(builtInCheckBox);
            Controls.Add(genICamFramerateNumericUpDown);
            Controls.Add(dsFramerateNumericUpDown);
            Controls.Add(genICamCheckBox);
            Name = "CaptureWizardUserControl";
            ResumeLayout(false);
        }

        #endregion
    }
}
