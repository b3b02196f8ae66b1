/*
 * Hosts one open document in a window: a label and a picture show its information and photo, and a
 * menu opens the tools and views that act on it. Tool forms live in fields; ShowTool creates each
 * on its first showing, registers it with the document and makes this window its owner, so later
 * clicks bring back the same form until it is disposed. Views such as gauges, oscilloscopes,
 * curves and gait reports go to the main window's workspace through HostInWorkspace and are not
 * kept here. The window sets itself as the document's container and change listener when built,
 * and undoes both when it closes, after broadcasting the close. Live views on wireless channel
 * variables are fed by FeedFromChannels, which scans new samples on the UI thread whenever a
 * channel receives data or the document changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Document_Forms.AD_Forms;
using Ralralin.Document_Forms.BluetoothAcq;
using Ralralin.Document_Forms.Calibration;
using Ralralin.Document_Forms.GraphDefForms;
using Ralralin.Document_Forms.ImportExport;
using Ralralin.Document_Forms.MarkersForm;
using Ralralin.Document_Forms.Microstrain;
using Ralralin.Document_Forms.PlanDefForms;
using Ralralin.Document_Forms.VarDefForms;
using Ralralin.Document_Forms.ViewForms;
using Ralralin.CaptureUserControls;
using Ralralin.UserControls;
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor;

namespace Ralralin.Document_Forms
{
    /// <summary>
    /// The window of one open document (a test of the database or a document file): its
    /// information, and a menu that opens each tool on the document. Each tool form is owned by
    /// this window, is created on its first showing and shown again afterwards.
    /// </summary>
    public class DocumentForm : Form, IDocumentContainer, ITestHostForm, IPrintableContents, ISaga3rtAppForm
    {
        /// <summary>
        /// The document this window shows, fixed for the window's life; every tool and view opened
        /// from the menu acts on it.
        /// </summary>
        private readonly CDocument document;
        private readonly MenuStrip menu = new MenuStrip();
        /// <summary>
        /// Fixed at 110 pixels high; printing uses this height both to size the contents and to
        /// place the photo under the text.
        /// </summary>
        private readonly Label infoLabel = new Label { Dock = DockStyle.Top, Height = 110 };
        private readonly PictureBox photoBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        /// <summary>
        /// Created on the first footscan import and reused while it is not disposed;
        /// ImportShowFootscan builds the form that holds it.
        /// </summary>
        private FootscanUserControl footscanControl;

        public DocumentForm(CDocument document)
        {
            this.document = document;
            // The document reaches its window through DocumentContainer; OnFormClosed clears this
            // link only if it still points to this window.
            document.DocumentContainer = this;
            Text = document.Name;
            Size = new Size(640, 420);
            BuildMenu();
            // The fill picture box is added first and the menu last. Docking lays controls out
            // from the end of the collection, so the menu takes the top edge, the label the strip
            // under it and the photo what is left.
            Controls.Add(photoBox);
            Controls.Add(infoLabel);
            Controls.Add(menu);
            MainMenuStrip = menu;
            // Run once here so the label and photo are filled before any change notice arrives.
            UpdateInfo();
            // From now on every change the document broadcasts refreshes the information;
            // OnFormClosed removes this listener.
            document.AddDocChangeDlg(OnDocChanged);
        }

        private void OnDocChanged(kDocChgReasons reason, object info)
        {
            // The document can still notify after this window is disposed, and setting text or
            // images on disposed controls would fail, so such calls are ignored.
            if (!IsDisposed)
                UpdateInfo();
        }

        private void UpdateInfo()
        {
            photoBox.Image = document.Photo;
            // Four lines: name; test number, reference and type; date and time; comment. A missing
            // reference or type shows as empty text after its label.
            infoLabel.Text = string.Join(Environment.NewLine, new[]
            {
                GetNameLabel() + ": " + GetNameText(),
                TestNumLabel + ": " + TestNumText + "    " + TestReferenceLabel + ": " + TestReferenceText + "    " + TestTypeLabel + ": " + TestTypeText,
                GetDateLabel() + ": " + GetDateText() + "    " + GetTimeLabel() + ": " + GetTimeText(),
                GetCommentLabel() + ": " + GetCommentText(),
            });
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Set before the broadcast, so the listeners reached by it see the document as
            // closing.
            document.IsClosing = true;
            // This window's own listener is removed first, so the close broadcast does not refresh
            // a window that is going away.
            document.RemoveDocChangeDlg(OnDocChanged);
            // The document's own windows (definitions, setups) close with it.
            document.BroadcastDocChanged(kDocChgReasons.dcrDocClosed, document);
            // Another window may have become the container in the meantime; only a link to this
            // window is cleared.
            if (document.DocumentContainer == this)
                document.DocumentContainer = null;
            base.OnFormClosed(e);
        }

        private void BuildMenu()
        {
            // Each item gets a Name so it can be found in the menu by name; the letter after the
            // ampersand is the keyboard accelerator.
            ToolStripMenuItem file = new ToolStripMenuItem("&Document") { Name = "documentMenu" };
            AddItem(file, "&Save test", SaveTest, "saveTestMenuItem");
            AddItem(file, "&Export variables...", ShowExportForm, "exportMenuItem");
            AddItem(file, "Import &variable...", DoImportVariable, "importVariableMenuItem");
            AddItem(file, "Import &time events...", ShowImportTimeEventsWindow, "importTimeEventsMenuItem");
            AddItem(file, "Export time e&vents...", ShowExportTimeEventsWindow, "exportTimeEventsMenuItem");
            AddItem(file, "Export time events &images...", ShowExportTimeEventsImagesWindow, "exportTEImagesMenuItem");
            AddItem(file, "Import &footscan...", ImportShowFootscan, "footscanMenuItem");

            ToolStripMenuItem definitions = new ToolStripMenuItem("De&finitions") { Name = "definitionsMenu" };
            AddItem(definitions, "&Variables...", ShowVariablesDefinition, "variablesMenuItem");
            AddItem(definitions, "&Plans...", ShowPlanDefinition, "plansMenuItem");
            AddItem(definitions, "&Graphs...", ShowGraphDefinition, "graphsMenuItem");
            AddItem(definitions, "&Generate variables...", ShowVariablesGeneratorForm, "generateVariablesMenuItem");
            AddItem(definitions, "&Markers...", ShowMarkersEditor, "markersMenuItem");
            AddItem(definitions, "&Sticks...", ShowSticksEditor, "sticksMenuItem");
            AddItem(definitions, "&Dynamic measures...", ShowDynMeasuresEditor, "dynMeasuresMenuItem");
            AddItem(definitions, "3D &post-processing...", ShowPostProcess3DForm, "postProcess3DMenuItem");
            AddItem(definitions, "&Compute 3D", Compute3D, "compute3DMenuItem");
            AddItem(definitions, "&Track 3D", Track3D, "track3DMenuItem");

            ToolStripMenuItem setup = new ToolStripMenuItem("&Setup") { Name = "setupMenu" };
            AddItem(setup, "Ca&pture setup...", ShowCaptureWizard, "captureSetupMenuItem");
            AddItem(setup, "&Analog channels...", ShowADSetupForm, "adSetupMenuItem");
            AddItem(setup, "&Force plates...", ShowFPSetupForm, "fpSetupMenuItem");
            AddItem(setup, "Analog &calibration...", ShowADCalibrator, "adCalibratorMenuItem");
            AddItem(setup, "&Bluetooth channels...", ShowBlueChannelsSetupForm, "blueChannelsMenuItem");
            AddItem(setup, "Bluetooth channels c&alibration...", ShowBlueChannelsCalibrator, "blueCalibratorMenuItem");
            // Wrapped in a lambda because the method has an optional parameter and so does not
            // convert to Action directly.
            AddItem(setup, "&Wireless sensors...", () => ShowWirelessSensorSetupForm(), "wirelessSensorsMenuItem");
            AddItem(setup, "&Inertial sensors settings...", ShowInertialSensorsSettingsForm, "inertialSettingsMenuItem");
            AddItem(setup, "&Microstrain...", ShowMicrostrainSetupForm, "microstrainMenuItem");

            ToolStripMenuItem video = new ToolStripMenuItem("&Video") { Name = "videoMenu" };
            // Opens the mixer with no mixing mode chosen.
            AddItem(video, "&Mixer", () => ShowVideoMixForm(MixingModes.None), "mixerMenuItem");
            AddItem(video, "&Clap synchronisation...", ShowClapForm, "clapMenuItem");
            AddItem(video, "Camera &pre-calibration...", ShowPreCalibrateCamForm, "preCalibMenuItem");
            AddItem(video, "&Network cameras...", ShowCameraManagerForm, "cameraManagerMenuItem");
            AddItem(video, "&Time events images", UpdateTEsImages, "teImagesMenuItem");

            ToolStripMenuItem view = new ToolStripMenuItem("Vie&w") { Name = "viewMenu" };
            // These views are hosted first and given the document by Init afterwards, while the
            // kinegram views get the document through a property before they are hosted.
            AddItem(view, "&Time events", () => { TimeEventsUserControl control = new TimeEventsUserControl(); HostInWorkspace(control); control.Init(document); }, "timeEventsMenuItem");
            AddItem(view, "&Coordinates", () => { CoordinatesViewerUsrCtrl control = new CoordinatesViewerUsrCtrl(); HostInWorkspace(control); control.Init(document); }, "coordinatesMenuItem");
            AddItem(view, "&Kinegram", () => HostInWorkspace(new KineUserControl { Document = document }), "kinegramMenuItem");
            AddItem(view, "&3D kinegram", () => HostInWorkspace(new Kine3DUserControl { Document = document }), "kinegram3DMenuItem");
            AddItem(view, "&Live 3D kinegram", () => HostInWorkspace(new Kine3DRTUserControl { Document = document }), "kinegram3DRTMenuItem");
            AddItem(view, "&Static measures", () => { StaticVideoMeasuresUsrCtrl control = new StaticVideoMeasuresUsrCtrl(); HostInWorkspace(control); control.Init(document); }, "staticMeasuresMenuItem");
            AddItem(view, "Simple &video", ShowSimpleVideos, "simpleVideoMenuItem");
            AddItem(view, "C&urves", ShowCurves, "curvesMenuItem");
            // The gauge and oscilloscope submenus start empty and are filled each time the View
            // menu opens, so they list the variables the document holds at that moment.
            ToolStripMenuItem gauge = new ToolStripMenuItem("&Gauge") { Name = "gaugeMenuItem" };
            view.DropDownItems.Add(gauge);
            view.DropDownOpening += (s, e) => ListGaugeVariables(gauge);
            ToolStripMenuItem oscilloYt = new ToolStripMenuItem("Oscilloscope &Y(t)") { Name = "oscilloYtMenuItem" };
            ToolStripMenuItem oscilloYX = new ToolStripMenuItem("Oscilloscope Y(&X)") { Name = "oscilloYXMenuItem" };
            view.DropDownItems.AddRange(new ToolStripItem[] { oscilloYt, oscilloYX });
            // A second handler on the same event; both rebuild their entries on every opening.
            view.DropDownOpening += (s, e) => ListOscilloVariables(oscilloYt, oscilloYX);

            // Gait is added after the others, so it stands last on the menu bar.
            menu.Items.AddRange(new ToolStripItem[] { file, definitions, setup, video, view });

            ToolStripMenuItem gait = new ToolStripMenuItem("&Gait") { Name = "gaitMenu" };
            AddItem(gait, "From &markers...", ShowGaitFromMarkers, "gaitFromMarkersMenuItem");
            AddItem(gait, "From &time events", ShowGaitFromTimeEvents, "gaitFromTimeEventsMenuItem");
            AddItem(gait, "From &inertial sensors", ShowGaitFromImu, "gaitFromImuMenuItem");
            AddItem(gait, "From &FSR insoles", ShowGaitFromFsr, "gaitFromFsrMenuItem");
            menu.Items.Add(gait);
        }

        /// <summary>
        /// The document's capture setup: its settings are stored when configured; a capture that
        /// starts records a new test of the patient chosen in the tests list, with the wireless sensors the
        /// wireless setup found, and once it stops the capture sequencer's steps run on that new test.
        /// </summary>
        private void ShowCaptureWizard()
        {
            // The window that owns this one, else the application's main instance, hosts the
            // wizard and makes new tests.
            MoviaForm moviaForm = Owner as MoviaForm ?? Program.MoviaFormInstance;
            // With a test, the wizard is built on it; without one, the parameterless constructor
            // is used.
            CaptureWizardUserControl wizard = document.TestDoc == null ? new CaptureWizardUserControl() : new CaptureWizardUserControl(document.TestDoc);
            // The Closing arguments tell how the wizard ends: Configure stores its settings,
            // Prepare starts a new test, and any other ending is the capture stopping.
            wizard.Closing += (s, e) =>
            {
                if (e.Configure)
                    wizard.SaveToXml();
                else if (e.Prepare)
                {
                    // Only when a new test was made are its date and time reset and the wireless
                    // sensors started; if the wireless setup form was never opened, nothing
                    // streams.
                    if (moviaForm.NewTestOf(document))
                    {
                        // the test is of the time its capture starts, which the document's test takes when saved
                        document.TestDoc.ResetDateTimeCreation();
                        // The document copies the time the test just took, so both carry the same
                        // creation time.
                        document.DateTimeCreation = document.TestDoc.DateTimeCreation;
                        wirelessSensorsSetupForm?.StartStreaming();
                    }
                }
                else
                {
                    // The wireless setup form, when open, takes the recording before the sequencer
                    // runs.
                    wirelessSensorsSetupForm?.TakeRecording();
                    // TestId 0 marks a test not yet in the database, as in SaveTest, so the
                    // sequencer's actions run only on a fresh test; the existing sequencer is used
                    // when there is one, else a new one is made.
                    if (document.TestDoc?.TestId == 0)
                        (AcquisitionForms.CaptureSequencer.Sequencer ?? new AcquisitionForms.CaptureSequencer()).ExecuteActions(document.TestDoc);
                }
            };
            // its Close button closes the window it stands in
            Form window = moviaForm.ShowInWindow(wizard, Text);
            // The button is found by its name closeBtn among the wizard's controls.
            wizard.Controls["closeBtn"].Click += (s, e) => window.Close();
        }

        /// <summary>
        /// Shows a control of the document in the main window's workspace.
        /// </summary>
        private void HostInWorkspace(Control control)
        {
            // Title and size are set before the hand-over, so the workspace receives the control
            // named after the document and sized 640 by 360.
            control.Text = document.Name;
            control.Size = new Size(640, 360);
            (Owner as MoviaForm ?? Program.MoviaFormInstance).HostControl(control);
        }

        /// <summary>
        /// Computes the markers' 3D positions at every image from their 2D points in the
        /// document's calibrated cameras.
        /// </summary>
        public void Compute3D()
        {
            // Without a 3D data path there is nothing to compute; the user is told and the
            // document stays as it was.
            if (document.Data3DPath == null)
            {
                MessageBox.Show(this, "The document has no 3D data.", Text);
                return;
            }
            DocClasses.Computer3D.CALH2_Computer3D computer = new DocClasses.Computer3D.CALH2_Computer3D();
            // The computer is first given the document's Voies and 3D data, then asked for each
            // image in turn from 0 to NbImages - 1; with 250 images it runs 250 times.
            computer.IC3DComputer(document.Voies, document.Data3DPath);
            for (int im = 0; im < document.Data3DPath.NbImages; im++)
                computer.Compute3DAtIm(im);
            // One AllDataChanged notice after the loop, not one per image, tells the listeners
            // that all data may differ.
            document.ConfirmNewData(kDocChgReasons.AllDataChanged);
        }

        /// <summary>
        /// Shows each video of the document in a simple video view in the workspace.
        /// </summary>
        public void ShowSimpleVideos()
        {
            // With no video there is nothing to show; the user is told.
            if (document.NbVideo == 0)
            {
                MessageBox.Show(this, "The document has no video.", Text);
                return;
            }
            // One view per video: with 3 videos, views for videos 0, 1 and 2 are hosted, each
            // initialised only after it is in the workspace.
            for (int nuVideo = 0; nuVideo < document.NbVideo; nuVideo++)
            {
                SimpleVideoUserControl control = new SimpleVideoUserControl(nuVideo, document);
                HostInWorkspace(control);
                control.InitMovie();
            }
        }

        /// <summary>
        /// Shows the document's main graph (else a curve of its variables) in a curves view in the
        /// workspace; the view takes its document from the hosting form around it.
        /// </summary>
        public void ShowCurves()
        {
            // The main graph is used as it is; only when there is none is a curve built that holds
            // every variable of the document.
            DocClasses.Graph_Classes.CCurve curve = document.MainCurve;
            if (curve == null)
            {
                curve = new DocClasses.Graph_Classes.CCurve(document);
                curve.List.AddRange(document.Variables.Cast<DocClasses.Variable_Classes.CVariable>());
            }
            // The hosting form carries the document for the curves view; made borderless and not
            // top level, it can be placed in the workspace like a control.
            CHostingForm host = new CHostingForm(document) { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Visible = true };
            CurvesUserControl view = new CurvesUserControl { Dock = DockStyle.Fill };
            host.Controls.Add(view);
            HostInWorkspace(host);
            // InitView comes last, once the view sits in its host and the host in the workspace.
            view.InitView(curve);
        }

        /// <summary>
        /// Tracks the markers in 3D image after image over the whole sequence; by preference, with
        /// a body model the user picks.
        /// </summary>
        public void Track3D()
        {
            // Same check as Compute3D: no 3D data, no tracking.
            if (document.Data3DPath == null)
            {
                MessageBox.Show(this, "The document has no 3D data.", Text);
                return;
            }
            // Whether a body model is used comes from the application's 3D tracking preferences.
            var tracker = new DocClasses.Computer3D.Tracker3D(document) { TrackerUsed = true, TrackWithBodyModel = Application_classes.Preferences.Tracking3D.TrackWithBodyModel };
            // The user picks and loads the body model before any image is tracked.
            if (tracker.TrackWithBodyModel)
                tracker.SelectAndLoadBodyModel();
            // Tracks images 0 to NbImages - 1 (0 to 99 for 100 images) within this call; the
            // BackgroundWorker is only passed in, and this method never starts it.
            tracker.HandFreeTrack(new System.ComponentModel.BackgroundWorker(), new DocClasses.DataAccess.ImageSequence(0, document.Data3DPath.NbImages - 1));
            // The whole document is announced as changed once tracking returns.
            document.ConfirmNewData(kDocChgReasons.AllDataChanged);
        }

        /// <summary>
        /// The gauge entry offers the document's variables of the wireless channels, into which the
        /// sensors stream, as they are when the menu opens.
        /// </summary>
        private void ListGaugeVariables(ToolStripMenuItem gauge)
        {
            // Cleared first because this runs on every opening of the View menu; without it the
            // entries would pile up.
            gauge.DropDownItems.Clear();
            // Only wireless channel variables are offered; each entry's handler captures the
            // variable of its own iteration.
            foreach (DocClasses.Variable_Classes.CWlChannelVar variable in document.Variables.OfType<DocClasses.Variable_Classes.CWlChannelVar>())
                gauge.DropDownItems.Add(new ToolStripMenuItem(variable.Name, null, (s, e) => ShowGauge(variable)));
        }

        /// <summary>
        /// Hosts in the workspace a feedback gauge on the variable, which the capture's definitions
        /// then hold under its name. Each sample the channel receives, and each notification of the
        /// document, scans the samples the channel got since the last scan: the gauge follows them.
        /// </summary>
        public void ShowGauge(DocClasses.Variable_Classes.CWlChannelVar variable)
        {
            // Registered before the gauge is built, so the capture's definitions already hold the
            // variable when the gauge is given its name.
            RegisterCaptureVariable(variable);
            GaugeControl gauge = new GaugeControl(document);
            gauge.VarName = variable.Name;
            // Feeding is set up before hosting; its first scan runs at once on the samples already
            // received.
            FeedFromChannels(gauge);
            HostInWorkspace(gauge);
        }

        /// <summary>
        /// The oscilloscope entries offer the document's variables of the wireless channels as the
        /// gauge entry does; Y(X) offers each as Y, then each other one as X.
        /// </summary>
        private void ListOscilloVariables(ToolStripMenuItem oscilloYt, ToolStripMenuItem oscilloYX)
        {
            // Both submenus are emptied on each opening, as the gauge submenu is.
            oscilloYt.DropDownItems.Clear();
            oscilloYX.DropDownItems.Clear();
            // Taken into an array once, since it is walked for the Y entries and again, for each
            // Y, for the X entries.
            DocClasses.Variable_Classes.CWlChannelVar[] variables = document.Variables.OfType<DocClasses.Variable_Classes.CWlChannelVar>().ToArray();
            foreach (DocClasses.Variable_Classes.CWlChannelVar y in variables)
            {
                oscilloYt.DropDownItems.Add(new ToolStripMenuItem(y.Name, null, (s, e) => ShowOscilloYt(y)));
                ToolStripMenuItem against = new ToolStripMenuItem(y.Name);
                // A variable is never offered against itself: with A, B and C, Y(X) lists A
                // against B and C, B against A and C, and C against A and B.
                foreach (DocClasses.Variable_Classes.CWlChannelVar x in variables.Where(x => x != y))
                    against.DropDownItems.Add(new ToolStripMenuItem(x.Name, null, (s, e) => ShowOscilloYX(y, x)));
                oscilloYX.DropDownItems.Add(against);
            }
        }

        /// <summary>
        /// Hosts in the workspace a Y(t) oscilloscope on the variable, fed as the gauge is.
        /// </summary>
        public void ShowOscilloYt(DocClasses.Variable_Classes.CWlChannelVar variable)
        {
            RegisterCaptureVariable(variable);
            OscilloYtControl oscillo = new OscilloYtControl(document);
            oscillo.VarName = variable.Name;
            FeedFromChannels(oscillo);
            HostInWorkspace(oscillo);
        }

        /// <summary>
        /// Hosts in the workspace a Y(X) oscilloscope drawing y against x, fed with their samples
        /// paired by index.
        /// </summary>
        public void ShowOscilloYX(DocClasses.Variable_Classes.CWlChannelVar y, DocClasses.Variable_Classes.CWlChannelVar x)
        {
            // Both are registered, Y first; each keeps or receives its own code.
            RegisterCaptureVariable(y);
            RegisterCaptureVariable(x);
            OscilloYXControl oscillo = new OscilloYXControl(document);
            oscillo.VarName = y.Name;
            oscillo.VarXName = x.Name;
            FeedFromChannels(oscillo);
            HostInWorkspace(oscillo);
        }

        /// <summary>
        /// The capture's definitions hold the variable under its name, as for a gauge.
        /// </summary>
        private static void RegisterCaptureVariable(DocClasses.Variable_Classes.CWlChannelVar variable)
        {
            // The definitions are taken from AppState's parameters, not from the document.
            VarDefinitions vars = AppState.Parameters.Vars;
            // Looked up by name: a variable of a known name replaces the entry there and keeps its
            // index; a new name is appended. With 4 definitions and an unknown name, the code is
            // 4.
            int code = vars.IndexOf(variable.Name);
            if (code < 0)
            {
                code = vars.Count;
                vars.Add(variable);
            }
            else
                vars[code] = variable;
            // The variable carries its index in the definitions as its code.
            variable.Code = code;
        }

        /// <summary>
        /// Each sample a channel receives, and each notification of the document, scans on the
        /// control's window thread the samples that the channels of the variables the control shows
        /// (which its editor may change) have got since the last scan, setting the variables' values
        /// together before the control takes them.
        /// </summary>
        private void FeedFromChannels(GaugeControl control)
        {
            // Index of the next sample to read, one for all shown variables, so Y(X) pairs samples
            // of the same index; it goes back to 0 whenever the set of variables changes.
            int scanned = 0;
            // The variables currently listened to; empty until the first scan takes up those the
            // control shows.
            DocClasses.Variable_Classes.CWlChannelVar[] variables = { };
            // Declared before Listen and feed so both can use it; it is assigned before the first
            // scan runs, so the subscriptions never add a null handler.
            Action received = null;
            void Listen(bool listen)
            {
                // Variables without a channel are skipped both when subscribing and when
                // unsubscribing, so the two stay symmetric.
                foreach (DocClasses.Variable_Classes.CWlChannelVar variable in variables.Where(v => v.Channel != null))
                    if (listen)
                        variable.Channel.DataReceived += received;
                    else
                        variable.Channel.DataReceived -= received;
            }
            // a Scan or a Record puts new variables of the same names into the document: the control follows them
            DocClasses.Variable_Classes.CWlChannelVar Renewed(DocClasses.Variable_Classes.CVariable shownVar) => document.Variables.OfType<DocClasses.Variable_Classes.CWlChannelVar>().FirstOrDefault(v => v != shownVar && v.Name == shownVar?.Name);
            // The scan, run as the document's change listener and through received: it follows
            // renewed variables, resubscribes if the shown set changed, then takes every sample
            // that all channels have.
            docChangeDlg feed = (reason, info) =>
            {
                // A variable with the same name but another instance in the document replaces the
                // shown one, after taking its place in the definitions.
                if (Renewed(control.Variable) is DocClasses.Variable_Classes.CWlChannelVar y)
                {
                    RegisterCaptureVariable(y);
                    control.Variable = y;
                }
                if (control is OscilloYXControl yx && Renewed(yx.VariableX) is DocClasses.Variable_Classes.CWlChannelVar x)
                {
                    RegisterCaptureVariable(x);
                    yx.VariableX = x;
                }
                // Null entries drop out, so a gauge or Y(t) scope yields one variable and a Y(X)
                // scope two.
                var shown = new[] { control.Variable, (control as OscilloYXControl)?.VariableX }.OfType<DocClasses.Variable_Classes.CWlChannelVar>().ToArray();
                // When the set differs from the one listened to, the old channels are left, the
                // new ones joined and scanning starts again from sample 0.
                if (!shown.SequenceEqual(variables))
                {
                    Listen(false);
                    variables = shown;
                    Listen(true);
                    scanned = 0;
                }
                // One slot per variable: all values of an index are read before any is set, so the
                // control never sees values of two different indices together.
                double[] values = new double[variables.Length];
                // The scan runs under the recorder's RecordingThread.SyncObject, so code locking
                // that object cannot run between the reads.
                lock (CaptureUserControls.Recorder.RecordingThread.SyncObject)
                    for (; variables.Length > 0 && Enumerable.Range(0, variables.Length).All(i => variables[i].Calvar(scanned, out values[i]) && scanned < variables[i].Channel.DataCount); scanned++)
                    {
                        // Reached only while every variable gave a value at the index and every
                        // channel holds more samples than it; with channels of 5 and 3 samples and
                        // scanned at 0, indices 0, 1 and 2 are shown and the next scan resumes at
                        // 3.
                        for (int i = 0; i < variables.Length; i++)
                            variables[i].Value = values[i];
                        // The second argument is true only for the first sample after a reset.
                        control.OnNewDataScanned(0, scanned == 0);
                    }
            };
            // The sensors tell of their samples from their readers' threads.
            received = () =>
            {
                // Off the UI thread, BeginInvoke queues the scan on the control's thread without
                // waiting, so a reader thread is not held up; on the UI thread the scan runs at
                // once.
                if (control.InvokeRequired)
                    control.BeginInvoke(feed, kDocChgReasons.NewDataCollected, null);
                else
                    feed(kDocChgReasons.NewDataCollected, null);
            };
            // The first scan subscribes to the channels and shows the samples already there.
            feed(kDocChgReasons.NewDataCollected, null);
            // Document changes, such as new variables after a Scan or a Record, trigger a scan as
            // well.
            document.AddDocChangeDlg(feed);
            // When the user changes the shown variable in the control's editor, a scan follows it.
            control.VariableChanged += (s, e) => received();
            // On disposal the document listener and the channel handlers are removed, so neither
            // keeps calling into the disposed control.
            control.Disposed += (s, e) =>
            {
                document.RemoveDocChangeDlg(feed);
                Listen(false);
            };
        }

        private static void AddItem(ToolStripMenuItem parent, string text, Action action, string name)
        {
            // The click handler ignores its sender and arguments and just runs the action.
            parent.DropDownItems.Add(new ToolStripMenuItem(text, null, (s, e) => action()) { Name = name });
        }

        /// <summary>
        /// Creates the tool form on its first showing (or after it was closed), gives it the
        /// document and shows it.
        /// </summary>
        private T ShowTool<T>(ref T form, Func<T> create) where T : Form
        {
            // A null field means never shown, a disposed one means the user closed it; either way
            // a new form is made and stored back in the caller's field through the ref.
            if (form == null || form.IsDisposed)
            {
                form = create();
                // Forms that depend on a document are registered with it before they are shown.
                if (form is DocDependantForm docDependantForm)
                    docDependantForm.RegisterDoc(document);
                // Owned by this window, so it appears in ChildForms and is minimised and closed
                // along with it.
                AddOwnedForm(form);
            }
            // An existing form is shown again and brought to the front.
            form.Show();
            form.Activate();
            return form;
        }

        public CDocument Document => document;

        public UndoManager UndoMgr => document.UndoMan;

        /// <summary>
        /// Built anew on each read from the owned forms that are test content forms.
        /// </summary>
        public List<ITestContentForm> ChildForms => OwnedForms.OfType<ITestContentForm>().ToList();

        /// <summary>
        /// The documents added to the test (files, folders) that are saved with it.
        /// </summary>
        public List<AddedDocument> GetAddedDocuments() => document.AddedDocuments;

        /// <summary>
        /// Forgets the added documents once they are saved, so they are not saved twice.
        /// </summary>
        public void CleanDocContainer() => document.AddedDocuments.Clear();

        /// <summary>
        /// Saves the test in the database: a new test is added, one already there is updated.
        /// </summary>
        public void SaveTest()
        {
            // A document without a test has nothing to store in the database, so the call does
            // nothing.
            DB.Test test = document.TestDoc;
            if (test == null)
                return;
            // The test first takes the document's current data, and only then is stored.
            test.UpdateWith(document);
            // TestId 0 means the test is not yet in the database: it is added; otherwise the
            // stored one is updated.
            if (test.TestId == 0)
                test.SaveNewDocument();
            else
                using (DB.EFcBioModel dbContext = DB.DBSetupForm.GetAppDbContext())
                    test.UpdateDocument(dbContext);
            // Cleared only after the store returned without throwing.
            document.Changed = false;
            // the save gives the document its test's date and time
            UpdateInfo();
        }

        #region Information
        public string GetNameLabel() => "Name";
        /// <summary>
        /// The patient's display name when there is one, else the document's name.
        /// </summary>
        public string GetNameText() => document.PatientDisplayName ?? document.Name;
        public string AgeLabel => "Age";
        /// <summary>
        /// Whole years since birth, truncated: 3652 days / 365.25 = 9.998 gives 9. Empty when the
        /// test, the patient or the birth date is missing.
        /// </summary>
        public string AgeText => document.TestDoc?.Patient?.BirthDate is DateTime birth ? ((int)((DateTime.Today - birth).TotalDays / 365.25)).ToString() : "";
        public string TestNumLabel => "Test";
        public string TestNumText => document.TestNumber.ToString();
        public string TestReferenceLabel => "Reference";
        public string TestReferenceText => document.TestDoc?.Reference ?? "";
        public string TestTypeLabel => "Type";
        public string TestTypeText => document.TestType?.TestTypeName ?? "";
        public string GetDateLabel() => "Date";
        public string GetDateText() => document.TestDate;
        public string GetTimeLabel() => "Time";
        public string GetTimeText() => document.TestTime;
        public string GetCommentLabel() => "Comment";
        public string GetCommentText() => document.Comment;

        public void SetPhoto(string fileName) => document.SetPhoto(fileName);
        public void SetPhoto(Image photo) => document.SetPhoto(photo);

        public Image Photo
        {
            get => document.Photo;
            set => document.SetPhoto(value);
        }

        /// <summary>
        /// Writes only the comment, replacing any content of the file; a null comment gives an
        /// empty file.
        /// </summary>
        public bool SaveCommentToFile(string file)
        {
            try
            {
                File.WriteAllText(file, GetCommentText() ?? "");
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false instead of being thrown.
                Utilities.LogMessage("Error", "SaveCommentToFile " + file + ": " + ex.Message);
                return false;
            }
        }
        #endregion

        #region Videos
        /// <summary>
        /// The video mixer of the document; there is none until a video view is opened on it.
        /// </summary>
        public IVideoForm VideoMixer { get; private set; }

        /// <summary>
        /// A mixer whose host form was closed counts as not open, even though the property still
        /// holds it.
        /// </summary>
        public bool MixerOpened() => VideoMixer != null && !VideoMixer.HostForm.IsDisposed;

        /// <summary>
        /// True when the mixer stands in its own form rather than in this window.
        /// </summary>
        public bool MixerOpenAndSeparate() => MixerOpened() && VideoMixer.HostForm != this;

        public bool UseAccurateTimerForVideoViews
        {
            set
            {
                // Write-only: with no open mixer the value is dropped, not kept for a later mixer.
                if (MixerOpened())
                    VideoMixer.UseAccurateTimer = value;
            }
        }

        public bool Mute
        {
            set
            {
                // As for the timer setting, the value only reaches an open mixer.
                if (MixerOpened())
                    VideoMixer.Mute = value;
            }
        }

        public void ShowVideoMixForm(MixingModes mixingMode)
        {
            // A mixer is created only when none is open and the document has videos; an open one
            // is reused.
            if (!MixerOpened() && document.NbVideo > 0)
            {
                VideoMixer = new VideoMixerForm(document);
                AddOwnedForm(VideoMixer.HostForm);
            }
            // Still not open at this point means the document has no video.
            if (!MixerOpened())
            {
                MessageBox.Show(this, "No video view is open on this document.", Text);
                return;
            }
            // The mode is applied on every call, also to a mixer that was already open.
            VideoMixer.SetMixingMode(mixingMode);
            VideoMixer.HostForm.Show();
            VideoMixer.HostForm.Activate();
        }

        public bool AskShowVideoMixerUserControl()
        {
            // With no video the answer is false without asking the user.
            return document.NbVideo > 0 && MessageBox.Show(this, "Show the videos of the document?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        protected override void OnShown(EventArgs e)
        {
            // Asked after the base call, once the window is on screen.
            base.OnShown(e);
            if (AskShowVideoMixerUserControl())
                ShowVideoMixForm(MixingModes.None);
        }

        /// <summary>
        /// Kept here so ShowTool reuses the clap form; the property lets other code replace it.
        /// </summary>
        private ClapForm clapper;
        public ClapForm Clapper { get => clapper; set => clapper = value; }

        /// <summary>
        /// Synchronises the document's videos on a clap.
        /// </summary>
        public void ShowClapForm()
        {
            // Both videos and an open mixer are needed; each missing one gets its own message.
            if (document.NbVideo == 0)
            {
                MessageBox.Show(this, "The document has no video.", Text);
                return;
            }
            // The clap acts on the videos of the open video view.
            if (!MixerOpened())
            {
                MessageBox.Show(this, "No video view is open on this document.", Text);
                return;
            }
            ShowTool(ref clapper, () =>
            {
                // One player per video, made on this window with the preferred renderer and given
                // that video's file name.
                List<DraleTix.VideoPlayer> videoPlayers = new List<DraleTix.VideoPlayer>();
                for (int nuVideo = 0; nuVideo < document.NbVideo; nuVideo++)
                {
                    DraleTix.VideoPlayer videoPlayer = new DraleTix.VideoPlayer(this, Application_classes.Preferences.Video.PlayRendererType, nuVideo);
                    videoPlayer.AddSrcFileName(document.GetVideoFileName(nuVideo));
                    videoPlayers.Add(videoPlayer);
                }
                // The clap form gets the mixer, the players, the document's sync offsets and its
                // frame period, and is initialised before ShowTool shows it.
                ClapForm clapForm = new ClapForm(VideoMixer, videoPlayers, document.SyncOffsets, document.VideoFramePeriod);
                clapForm.RegisterDoc(document);
                clapForm.Init();
                return clapForm;
            });
        }

        private PreCalibForm preCalibForm;
        public PreCalibForm GetPreCalibrateCamForm() => preCalibForm;
        public void SetPreCalibrateCamForm(PreCalibForm aPreCalibForm) => preCalibForm = aPreCalibForm;
        /// <summary>
        /// The pre-calibration form is linked to this window as its application form rather than
        /// given the document.
        /// </summary>
        public void ShowPreCalibrateCamForm() => ShowTool(ref preCalibForm, () => { PreCalibForm form = new PreCalibForm(); form.RegisterAppForm(this); return form; });

        private Document_Forms.AcquisitionForms.SagaCamManagerForm sagaCamManagerForm;
        public void SetSagaCamManagerForm(Document_Forms.AcquisitionForms.SagaCamManagerForm aSagaCamManagerForm) => sagaCamManagerForm = aSagaCamManagerForm;
        /// <summary>
        /// The camera manager gets the document through its constructor.
        /// </summary>
        public void ShowCameraManagerForm() => ShowTool(ref sagaCamManagerForm, () => new Document_Forms.AcquisitionForms.SagaCamManagerForm(document));

        private PostProcess3DForm postProcess3DForm;
        public PostProcess3DForm GetPostProcess3DForm() => postProcess3DForm;
        /// <summary>
        /// A form of any other type leaves the field null.
        /// </summary>
        public void SetPostProcess3DForm(Form aForm) => postProcess3DForm = aForm as PostProcess3DForm;
        public void ShowPostProcess3DForm() => ShowTool(ref postProcess3DForm, () => new PostProcess3DForm());
        #endregion

        #region Definitions
        /// <summary>
        /// Each definition tool keeps the same shape: a field ShowTool fills, a property through
        /// which other code reads or replaces it, and a Show method the menu calls.
        /// </summary>
        private PlanDefinition planDefinitionForm;
        public PlanDefinition PlanDefinitionForm { get => planDefinitionForm; set => planDefinitionForm = value; }
        public void ShowPlanDefinition() => ShowTool(ref planDefinitionForm, () => new PlanDefinition());

        private VariablesDefinition varDefForm;
        public VariablesDefinition VarDefForm { get => varDefForm; set => varDefForm = value; }
        public void ShowVariablesDefinition() => ShowTool(ref varDefForm, () => new VariablesDefinition());

        private GenerateVarForm variablesGeneratorForm;
        public GenerateVarForm VariablesGeneratorForm { get => variablesGeneratorForm; set => variablesGeneratorForm = value; }
        public void ShowVariablesGeneratorForm() => ShowTool(ref variablesGeneratorForm, () => new GenerateVarForm());

        private GraphDefinition graphDefForm;
        public GraphDefinition GraphDefForm { get => graphDefForm; set => graphDefForm = value; }
        public void ShowGraphDefinition() => ShowTool(ref graphDefForm, () => new GraphDefinition());

        private MarkersEditor markersEditor;
        public MarkersEditor MarkersEditor { get => markersEditor; set => markersEditor = value; }
        public void ShowMarkersEditor() => ShowTool(ref markersEditor, () => new MarkersEditor());

        private SticksEditor sticksEditor;
        public SticksEditor SticksEditor { get => sticksEditor; set => sticksEditor = value; }
        public void ShowSticksEditor() => ShowTool(ref sticksEditor, () => new SticksEditor());

        private DynMeasuresEditor dynamicMeasuresEditor;
        public DynMeasuresEditor DynamicMeasuresEditor { get => dynamicMeasuresEditor; set => dynamicMeasuresEditor = value; }
        public void ShowDynMeasuresEditor() => ShowTool(ref dynamicMeasuresEditor, () => new DynMeasuresEditor());
        #endregion

        #region Time events images
        public void VerifyTEsImages()
        {
            // Every camera in turn, from 0 to NbVideo - 1.
            for (int nuCamera = 0; nuCamera < document.NbVideo; nuCamera++)
                VerifyTEsImages(nuCamera);
        }

        /// <summary>
        /// Takes again the images of the time events that lack the one of this camera.
        /// </summary>
        public void VerifyTEsImages(int nuCamera)
        {
            foreach (TimeEvent te in document.TimeEvents)
            {
                // The event's image slots are matched to the number of videos before this camera's
                // image is checked.
                te.VerifyImagesDataMembers(document.NbVideo);
                // Only an event lacking this camera's image is taken again, and without forcing.
                if (!te.ImageUpdated(nuCamera))
                    UpdateTEImages(te, false);
            }
        }

        public void UpdateTEsImages()
        {
            // Forced: every event takes its images again, including those already taken.
            foreach (TimeEvent te in document.TimeEvents)
                UpdateTEImages(te, true);
        }

        /// <summary>
        /// Takes the images of a time event from the mixer's videos at the event's time (no
        /// mixer, no image to take).
        /// </summary>
        public void UpdateTEImages(TimeEvent te, bool forceUpdate = true)
        {
            // No open mixer, nothing to take; without forcing, an event already marked as updated
            // is left as it is.
            if (!MixerOpened() || (!forceUpdate && te.ImagesUpdated()))
                return;
            te.VerifyImagesDataMembers(document.NbVideo);
            // The document's current time is set to the event's time, with this window as the
            // source, before the mixer's current images are read.
            document.SetCurrentTime(te.Time, this);
            // The number of images follows the mixer's videos, not the document's count.
            for (int nuCamera = 0; nuCamera < VideoMixer.NbVideo; nuCamera++)
                te.SetImage(nuCamera, VideoMixer.GetCurrentImage(nuCamera));
            // Marked updated, so a later unforced pass skips this event.
            te.SetImagesUpdated(true);
        }

        /// <summary>
        /// Reads a footscan (pressure plate) recording into the document and shows it.
        /// </summary>
        public void ImportShowFootscan()
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Import footscan", Filter = "All files (*.*)|*.*" })
            {
                // Cancelling leaves the document as it was.
                if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                    return;
                DocClasses.Pressures.Footscan footscan = new DocClasses.Pressures.Footscan();
                try
                {
                    // The reader and its file are closed as soon as reading ends, whether it
                    // succeeds or fails.
                    using (BinaryReader reader = new BinaryReader(File.OpenRead(openFileDialog.FileName)))
                        footscan.GetFrom(reader);
                }
                catch (Exception e) when (e is IOException || e is OutOfMemoryException || e is OverflowException)
                {
                    // Only I/O, memory and overflow failures are caught, the kind a file of
                    // another format can raise; other exceptions reach the caller, and in both
                    // cases the document keeps its former footscan.
                    MessageBox.Show(this, openFileDialog.FileName, "The file holds no footscan recording", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Set only after the whole file was read.
                document.Footscan = footscan;
            }
            // The control and its form are built once and reused while alive; the form is owned by
            // this window.
            if (footscanControl == null || footscanControl.IsDisposed)
            {
                footscanControl = new FootscanUserControl { Dock = DockStyle.Fill, Kind = ControlKind.Normal };
                Form footscanForm = new Form { Text = "Footscan - " + Text, Size = new Size(640, 480) };
                footscanForm.Controls.Add(footscanControl);
                AddOwnedForm(footscanForm);
            }
            // Init runs on every import, so a reused control shows the new recording.
            footscanControl.Init(document);
            // FindForm returns the form built around the control, which is shown again if it was
            // hidden.
            footscanControl.FindForm().Show();
        }
        #endregion

        #region Setup
        /// <summary>
        /// The setup tools follow the same field, property and Show pattern as the definitions.
        /// </summary>
        private ADSetupForm adSetupForm;
        public ADSetupForm ADSetupForm { get => adSetupForm; set => adSetupForm = value; }
        public void ShowADSetupForm() => ShowTool(ref adSetupForm, () => new ADSetupForm());

        private FPSetupForm fpSetupForm;
        public FPSetupForm FPSetupForm { get => fpSetupForm; set => fpSetupForm = value; }
        public void ShowFPSetupForm() => ShowTool(ref fpSetupForm, () => new FPSetupForm());

        private ADCalibrator adCalibrator;
        public ADCalibrator ADCalibrator { get => adCalibrator; set => adCalibrator = value; }
        public void ShowADCalibrator() => ShowTool(ref adCalibrator, () => new ADCalibrator());

        private BlueChannelsSetupForm blueChannelsSetupForm;
        public BlueChannelsSetupForm BlueChannelsSetupForm { get => blueChannelsSetupForm; set => blueChannelsSetupForm = value; }
        public void ShowBlueChannelsSetupForm() => ShowTool(ref blueChannelsSetupForm, () => new BlueChannelsSetupForm());

        private BlueChannelsCalibrator blueChannelsCalibratorForm;
        public BlueChannelsCalibrator BlueChannelsCalibratorForm { get => blueChannelsCalibratorForm; set => blueChannelsCalibratorForm = value; }
        public void ShowBlueChannelsCalibrator() => ShowTool(ref blueChannelsCalibratorForm, () => new BlueChannelsCalibrator());

        /// <summary>
        /// The capture wizard starts streaming and takes the recording through this field, only
        /// when the form has been opened.
        /// </summary>
        private WirelessSensorSetupForm wirelessSensorsSetupForm;
        public WirelessSensorSetupForm WirelessSensorsSetupForm { get => wirelessSensorsSetupForm; set => wirelessSensorsSetupForm = value; }
        public void ShowWirelessSensorSetupForm(bool calledFromMenu = true) => ShowTool(ref wirelessSensorsSetupForm, () => new WirelessSensorSetupForm());

        private InertialSensorsSettingsForm inertialSensorsSettingsForm;
        public InertialSensorsSettingsForm InertialSensorsSettingsForm { get => inertialSensorsSettingsForm; set => inertialSensorsSettingsForm = value; }
        /// <summary>
        /// With a test, the settings form is built on it; otherwise without one.
        /// </summary>
        public void ShowInertialSensorsSettingsForm() => ShowTool(ref inertialSensorsSettingsForm, () => document.TestDoc != null ? new InertialSensorsSettingsForm(document.TestDoc) : new InertialSensorsSettingsForm());

        private MicrostrainSetupForm microstrainSetupForm;
        public MicrostrainSetupForm GetMicrostrainSetupForm() => microstrainSetupForm;
        public void SetMicrostrainSetupForm(Form microstrainSetupForm) => this.microstrainSetupForm = microstrainSetupForm as MicrostrainSetupForm;
        public void ShowMicrostrainSetupForm() => ShowTool(ref microstrainSetupForm, () => new MicrostrainSetupForm());
        #endregion

        #region Import and export
        private ExportForm exportForm;
        public ExportForm ExportForm { get => exportForm; set => exportForm = value; }
        public void ShowExportForm() => ShowTool(ref exportForm, () => new ExportForm());

        /// <summary>
        /// Reads a data file of variables into the document.
        /// </summary>
        public void DoImportVariable()
        {
            // Listeners hear of new data only when the file was loaded; a cancel or a failed load
            // broadcasts nothing.
            using (OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Import variable", Filter = "All files (*.*)|*.*" })
                if (openFileDialog.ShowDialog(this) == DialogResult.OK && document.Variables.LoadDataVarFile(document, openFileDialog.FileName))
                    document.BroadcastDocChanged(kDocChgReasons.NewDataCollected, null);
        }

        /// <summary>
        /// Reads time events from a file into the document.
        /// </summary>
        public void ShowImportTimeEventsWindow()
        {
            // Cancelling does nothing; no change is broadcast after loading.
            using (OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Import time events", Filter = "All files (*.*)|*.*" })
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    document.TimeEvents.LoadFromXml(openFileDialog.FileName);
        }

        /// <summary>
        /// Writes the document's time events to an XML file, as Import time events reads them.
        /// </summary>
        public void ShowExportTimeEventsWindow()
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog { Title = "Export time events", Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*" })
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    document.TimeEvents.SaveXml(saveFileDialog.FileName);
        }

        /// <summary>
        /// Writes the images of the document's time events: an animated GIF per camera, or the images themselves.
        /// </summary>
        public void ShowExportTimeEventsImagesWindow()
        {
            // When the count is zero, the user is told and no dialog opens.
            if (document.TimeEvents.CountTEWithImagesToUpdate() == 0)
            {
                MessageBox.Show(this, "No time event of the document has images.", Text);
                return;
            }
            // In the same order as the dialog's filters; FilterIndex is 1-based, so the third
            // filter (PNG) gives formats[2].
            ExportTEImagesFormat[] formats = { ExportTEImagesFormat.GIF, ExportTEImagesFormat.JPEG, ExportTEImagesFormat.PNG, ExportTEImagesFormat.TIFF };
            using (SaveFileDialog saveFileDialog = new SaveFileDialog { Title = "Export time events images",
                Filter = "Graphics Interchange Format (GIF) files|*.gif|JPEG files|*.jpg|Portable Network Graphics (PNG) files|*.png|Tag Image File Format (TIFF) files|*.tif" })
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    document.TimeEvents.SaveImages(saveFileDialog.FileName, formats[saveFileDialog.FilterIndex - 1], 1f);
        }
        #endregion

        #region Gait
        /// <summary>
        /// The gait of the walk found in the trajectories of the heel (and forefoot) markers chosen for each side.
        /// </summary>
        public void ShowGaitFromMarkers()
        {
            // The names of the document's markers fill the pickers.
            List<Marker> markers = document.MarkersDef.Cast<Marker>().ToList();
            GaitProcessUserControl parameters = new GaitProcessUserControl(markers.Select(m => m.Name).ToArray()) { Dock = DockStyle.Fill };
            // the markers chosen last time are chosen again
            DataNode chosen = document.dataRoot.NewChild("GaitMarkers");
            parameters.LeftMarkerName = chosen.GetChild(nameof(PSTsMarkerTypes.LeftHeel)) as string;
            parameters.RightMarkerName = chosen.GetChild(nameof(PSTsMarkerTypes.RightHeel)) as string;
            parameters.LeftForefootMarkerName = chosen.GetChild(nameof(PSTsMarkerTypes.LeftToe)) as string;
            parameters.RightForefootMarkerName = chosen.GetChild(nameof(PSTsMarkerTypes.RightToe)) as string;
            // Each change is written to the document's data at once, so it is remembered even when
            // the dialog is cancelled.
            parameters.PSTsMarkerChanged += (s, e) => chosen.SetChild(e.PSTsMarkerType.ToString(), e.PSTsMarkerName);
            using (Form dialog = new Form { Text = "Gait markers", Size = new Size(400, 460), StartPosition = FormStartPosition.CenterParent })
            {
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK }, cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                // With right-to-left flow, Cancel, added first, stands on the right and OK to its
                // left.
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                dialog.Controls.Add(parameters);
                dialog.Controls.Add(buttons);
                // Enter confirms and Escape cancels.
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            // At least one heel marker is needed; one side alone is accepted, and the other then
            // gives no contacts.
            if (parameters.LeftMarkerName == null && parameters.RightMarkerName == null)
            {
                MessageBox.Show(this, "No heel marker was chosen.", Text);
                return;
            }

            // Contact windows of one foot: an unknown heel name gives an empty list, and the
            // forefoot marker is looked up only when the parameters ask for it.
            List<FootContactWindow> Contacts(string markerName, string forefootMarkerName, Side side)
            {
                Marker marker = markers.FirstOrDefault(m => m.Name == markerName);
                Marker forefootMarker = parameters.UseForefootsMarkers ? markers.FirstOrDefault(m => m.Name == forefootMarkerName) : null;
                if (marker == null)
                    return new List<FootContactWindow>();
                // The contacts are found along the travel axis chosen in the dialog, tagged with
                // the side.
                return new MarkerWorkingObjects(document, marker, forefootMarker, parameters.TravelAxis) { Side = side }.FindFootContactsWindows();
            }
            // Left contacts first, then right, are combined into one gait result.
            GaitSpatioTemporalEventArgs gait = GaitSpatioTemporalEventArgs.Create(Contacts(parameters.LeftMarkerName, parameters.LeftForefootMarkerName, Side.Left),
                Contacts(parameters.RightMarkerName, parameters.RightForefootMarkerName, Side.Right), 0);
            // A null FootSupports means no contact was found on either side.
            if (gait.FootSupports == null)
            {
                MessageBox.Show(this, "No foot contact was found in the trajectories of the markers chosen.", Text);
                return;
            }
            ShowGaitReport(gait);
        }

        /// <summary>
        /// The gait of the walk given by the document's gait time events, over the distance its test's stored gait
        /// results travelled (m), else the analyser's default travel length.
        /// </summary>
        public void ShowGaitFromTimeEvents()
        {
            // The test's stored gait results if it has a test, else the document's; the largest
            // Traveling among them is kept, and the result is null when there are none.
            double? traveling = (document.TestDoc?.GlobalGaitParams ?? document.GlobalGaitParams)?.Max(g => g.Traveling);
            // A null or non-positive distance uses the analyser's default; otherwise the metres
            // times 1000, rounded, are passed: 7.5 becomes 7500.
            GaitSpatioTemporalEventArgs gait = traveling > 0 ? document.TimeEvents.AnalyseGait((int)Math.Round(traveling.Value * 1000)) : document.TimeEvents.AnalyseGait();
            if (gait.FootSupports == null)
            {
                MessageBox.Show(this, "The document has no gait time events.", Text);
                return;
            }
            ShowGaitReport(gait);
        }

        /// <summary>
        /// The gait of the walk found in the signals of the document's foot sensors, with their contact panels in
        /// the workspace; the report below them follows each analysis the panels run again.
        /// </summary>
        public void ShowGaitFromImu()
        {
            // The panels work on the document's test, or on a test made for the document alone.
            GaitSpatioTemporalIMUUserControl control = new GaitSpatioTemporalIMUUserControl(GaitTest());
            HostInWorkspace(control);
            // Shared by the handler across analyses: the first result creates the report, later
            // ones refresh it unless it was closed.
            GaitReportUserControl report = null;
            // Subscribed before the first analysis, so its result reaches the report too.
            control.GaitSpatioTemporalAnalysisEnded += (s, e) => report = ShowGaitReport(e, report);
            control.DoGaitAnalysis();
        }

        /// <summary>
        /// The gait of the walk found in the FSR insole signals of the document's recordings, with their contact
        /// panels in the workspace.
        /// </summary>
        public void ShowGaitFromFsr()
        {
            // Recordings must exist under a Measurements node, and at least one must hold FSR
            // series; otherwise the user is told.
            if (!(document.dataRoot.GetChildOfType("Measurements") is DataNode measurements) || !measurements.ChildNodes.Any(r => r.GetDescendantsListNames(GaitFSRMethodsDataContext.FsrSeries).Count > 0))
            {
                MessageBox.Show(this, "The document has no recordings.", Text);
                return;
            }
            GaitSpatioTemporalFSRUserControl control = new GaitSpatioTemporalFSRUserControl(GaitTest());
            HostInWorkspace(control);
            // A null result shows no report.
            GaitSpatioTemporalEventArgs gait = control.DoGaitAnalysis();
            if (gait != null)
                ShowGaitReport(gait);
        }

        /// <summary>The document's test, else a test of the document alone for the gait panels.</summary>
        private DB.Test GaitTest() => document.TestDoc ?? new DB.Test(document.TestNumber) { Document = document };

        /// <summary>
        /// Keeps the results with the document's test (they are saved with it) and shows them in the report given,
        /// else in a new report in the workspace.
        /// </summary>
        private GaitReportUserControl ShowGaitReport(GaitSpatioTemporalEventArgs gait, GaitReportUserControl report = null)
        {
            DB.Test test = document.TestDoc;
            // Results are kept only with a test and with averages for both sides; otherwise they
            // are only shown.
            if (test != null && gait.LeftAverageSupport != null && gait.RightAverageSupport != null)
            {
                // Loads the stored parameters, then deletes the previous analysis, within one
                // context disposed right after.
                using (DB.EFcBioModel dbContext = DB.DBSetupForm.GetAppDbContext())
                {
                    test.LoadSpatioTempParam(dbContext);
                    test.DeletePreviousGaitAnalysis(dbContext);
                }
                // The new supports, the global parameters of both sides and the averages are
                // recorded on the test.
                DB.FootSupport.RecordFootSupports(test, gait.FootSupports);
                DB.GlobalGaitParam.RecordGlobalGaitParameters(test, gait.LeftGlobalGaitParam, gait.RightGlobalGaitParam);
                DB.SpatioTempParam.RecordSpatioTempParams(test, gait.LeftAverageSupport, gait.RightAverageSupport);
                // Marked changed, so saving the test stores the new results.
                document.Changed = true;
            }
            // A report passed in and still alive is reused; otherwise a new one is hosted, built
            // on the test, which may be null.
            if (report == null || report.IsDisposed)
            {
                report = new GaitReportUserControl(test);
                HostInWorkspace(report);
            }
            report.ShowGaitReport(gait);
            // Returned so callers such as the inertial panels can pass it back on the next
            // analysis.
            return report;
        }
        #endregion

        #region Printing
        public SendTo WhereToSend => SendTo.printer;
        public int GetWidth() => ClientSize.Width;
        /// <summary>
        /// Label height plus the photo's full pixel height, even though printing may draw the photo
        /// smaller.
        /// </summary>
        public int GetHeight() => infoLabel.Height + (photoBox.Image?.Height ?? 0);
        /// <summary>
        /// The information and photo always print on a single page.
        /// </summary>
        public int GetNbPages() => 1;

        public void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {
            RectangleF bounds = e.MarginBounds;
            // vOffset moves the contents up by that amount; the text starts at the top left of the
            // margins.
            g.DrawString(infoLabel.Text, Font, Brushes.Black, bounds.Left, bounds.Top - vOffset);
            // The photo goes under the label, its width capped by the margin width and its height
            // by the room left below the label, each side on its own.
            if (photoBox.Image != null)
                g.DrawImage(photoBox.Image, bounds.Left, bounds.Top - vOffset + infoLabel.Height, Math.Min(bounds.Width, photoBox.Image.Width), Math.Min(bounds.Height - infoLabel.Height, photoBox.Image.Height));
        }
        #endregion
    }
}
