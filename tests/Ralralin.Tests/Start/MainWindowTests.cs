/*
 * Starts the main window and checks that its menus and the document window's menus open the
 * expected forms and workspace views. These cover preferences, the capture sequencer, database
 * setup, variables, the camera manager, time events, kinegrams, cameras, patients, capture setup,
 * simple video and curves. The helpers Item, Items, ViewMenuItem, StartMainWindow and Hosted are
 * shared with the other Start tests. Item finds menu items by walking the drop-downs, and Hosted
 * searches the control tree for views of a given type. Each test closes and disposes the window in
 * finally, and restores any global database or camera state it changed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.Application_Forms;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Start
{
    public class MainWindowTests
    {
        // Mono's ToolStripItemCollection.Find doesn't look into drop-down items: the menus are walked here.
        internal static ToolStripMenuItem Item(MenuStrip menu, string name) => Items(menu.Items).Single(i => i.Name == name);

        /// <summary>
        /// Depth first, each item comes before its drop-down items. Separators and other non-menu
        /// items are skipped, along with anything under them.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items) =>
            items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Items(i.DropDownItems)));

        /// <summary>The item of a variable in a submenu of the document window's View menu, which lists them as it opens.</summary>
        internal static ToolStripMenuItem ViewMenuItem(DocumentForm documentForm, string submenu, string variable)
        {
            ToolStripMenuItem view = Item(documentForm.MainMenuStrip, "viewMenu");
            // Opening the View menu makes it list the variables in its submenus. Closing it again
            // leaves those items in place for the lookup below.
            view.ShowDropDown();
            view.HideDropDown();
            return Item(documentForm.MainMenuStrip, submenu).DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == variable);
        }

        internal static MoviaForm StartMainWindow()
        {
            // No database query at start: the tests open the database setup themselves.
            Properties.Settings.Default.SkipStartingQuery = true;
            MoviaForm moviaForm = new MoviaForm();
            // Initialize must succeed before Show. DoEvents then lets the new window handle its
            // pending messages before the test drives it.
            Assert.True(moviaForm.Initialize());
            moviaForm.Show();
            Application.DoEvents();
            return moviaForm;
        }

        [Fact]
        public void MenusOpenPreferencesCaptureSequencerAndDatabaseSetup()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                Item(moviaForm.MainMenuStrip, "preferencesMenuItem").PerformClick();
                Assert.True(moviaForm.PreferencesForm.Visible);

                Item(moviaForm.MainMenuStrip, "captureSequencerMenuItem").PerformClick();
                Assert.True(moviaForm.CaptureSequencer.Visible);
                // its steps, their options and its buttons each have their own place in the window
                Control[] sequencerControls = moviaForm.CaptureSequencer.Controls.Cast<Control>().ToArray();
                // Eight controls are expected, each inside the client area and none overlapping
                // another. The control's name is the failure message.
                Assert.Equal(8, sequencerControls.Length);
                Assert.All(sequencerControls, c => Assert.True(moviaForm.CaptureSequencer.ClientRectangle.Contains(c.Bounds), c.Name));
                Assert.All(sequencerControls, c => Assert.DoesNotContain(sequencerControls, o => o != c && o.Bounds.IntersectsWith(c.Bounds)));
                // Setup... chooses the file the export step writes
                string exportFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
                // The click runs inside Dialogs.Answering with the temporary path. The sequence's
                // single export action must then hold that path.
                Dialogs.Answering(exportFile, ((Button)moviaForm.CaptureSequencer.Controls["btSetup"]).PerformClick);
                Assert.Equal(exportFile, Document_Forms.AcquisitionForms.CaptureSequencer.Sequencer.DocActions.OfType<Document_Forms.AcquisitionForms.ExportVarDocAct>().Single().FileName);

                // The database setup is a dialog: it is closed as soon as it shows.
                bool dbSetupShown = false;
                // A modal dialog keeps PerformClick from returning until it closes. Idle still
                // fires inside the dialog's message loop, so this handler closes the dialog and
                // records that it appeared.
                EventHandler closeDialog = (s, e) =>
                {
                    DBSetupForm dbSetupForm = Application.OpenForms.OfType<DBSetupForm>().FirstOrDefault();
                    if (dbSetupForm != null)
                    {
                        dbSetupShown = true;
                        dbSetupForm.Close();
                    }
                };
                Application.Idle += closeDialog;
                Item(moviaForm.MainMenuStrip, "dbSetupMenuItem").PerformClick();
                // The handler is removed once the click returns, so it cannot close forms of later
                // tests.
                Application.Idle -= closeDialog;
                Assert.True(dbSetupShown);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void OpenedDocumentHasAWindowThatOpensTheVariablesDefinitionAndTheCameraManager()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                CDocument document = new CDocument("walk");
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Assert.Same(document, moviaForm.FrontDoc);
                Assert.Same(documentForm, moviaForm.GetFrontIDocumentForm());

                Item(documentForm.MainMenuStrip, "variablesMenuItem").PerformClick();
                Assert.True(documentForm.VarDefForm.Visible);
                // The variables definition form must be owned by the document window, not just
                // shown.
                Assert.Contains(documentForm.VarDefForm, documentForm.OwnedForms);

                Item(documentForm.MainMenuStrip, "cameraManagerMenuItem").PerformClick();
                Assert.Single(documentForm.OwnedForms.OfType<Document_Forms.AcquisitionForms.SagaCamManagerForm>());

                // Closing the document window must also remove its document from the main window
                // and clear the front document.
                documentForm.Close();
                Assert.Empty(moviaForm.DocList);
                Assert.Null(moviaForm.FrontDoc);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void AC3DFileOpensAsADocumentWhoseTimeEventsAndKinegramShowInTheWorkspace()
        {
            MoviaForm moviaForm = StartMainWindow();
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            try
            {
                File.WriteAllBytes(path, Forms.C3DReaderTests.WriteC3D(false));
                // Importing the C3D bytes written by the reader tests opens a document window. Its
                // markers, 3D data and frame rate come from that file.
                DocumentForm documentForm = moviaForm.ImportDocFile(path);
                CDocument document = documentForm.Document;
                Assert.Equal(new[] { "HEEL", "TOE" }, document.MarkersDef.Cast<DocClasses.Markers_Classes.Marker>().Select(m => m.Name));
                document.Data3DPath.Get3DCoordinatesAtIm(2, 1, out SPoint3D toe);
                Assert.Equal(202f, toe.Y);
                Assert.Equal(100.0, document.VideoFrameRate);

                Item(documentForm.MainMenuStrip, "timeEventsMenuItem").PerformClick();
                Assert.Single(Hosted<TimeEventsUserControl>(moviaForm));

                // The kinegram is the document's 3D window.
                Item(documentForm.MainMenuStrip, "kinegramMenuItem").PerformClick();
                // The first kinegram is the document's 3D window, its FormDocument.
                Assert.Same(Hosted<KineUserControl>(moviaForm).Single(), document.FormDocument);
                Item(documentForm.MainMenuStrip, "kinegram3DMenuItem").PerformClick();
                Item(documentForm.MainMenuStrip, "kinegram3DRTMenuItem").PerformClick();
                // Each of the three kinegram items hosts one more KineUserControl.
                Assert.Equal(3, Hosted<KineUserControl>(moviaForm).Count());
            }
            finally
            {
                File.Delete(path);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void TheCamerasMenuShowsATestCameraLiveInTheWorkspace()
        {
            var keys = new System.Collections.Generic.Dictionary<string, string> { { Basler.Pylon.CameraInfoKey.FriendlyName, "Basler acA1300-30gm (7)" }, { Basler.Pylon.CameraInfoKey.ModelName, "acA1300-30gm" }, { Basler.Pylon.CameraInfoKey.SerialNumber, "7" } };
            // The emulated camera sends blank 32 by 24 frames. It is connected before the main
            // window starts so the cameras menu can find it.
            var device = new Basler.Pylon.EmulatedCameraInfo(keys, 32, 24, n => new byte[32 * 24]);
            Basler.Pylon.CameraFinder.Connect(device);
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                Item(moviaForm.MainMenuStrip, "camerasMenuItem").PerformClick();
                GenICamPanel panel = Hosted<GenICamPanel>(moviaForm).Single();
                var watch = System.Diagnostics.Stopwatch.StartNew();
                // Images arrive asynchronously, so the test polls every 20 ms for up to 10
                // seconds.
                while (panel.CurrentImage == null && watch.ElapsedMilliseconds < 10000)
                    System.Threading.Thread.Sleep(20);
                Assert.NotNull(panel.CurrentImage);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                // Disconnecting the device keeps it out of later tests' camera lists.
                Basler.Pylon.CameraFinder.Disconnect(device);
            }
        }

        [Fact]
        public void TheDatabaseMenuListsThePatientsAndTheDocumentWindowOpensTheCaptureSetup()
        {
            // A new SQLite folder holds just the one patient added below, which is why the viewer
            // lists a single patient.
            Database.DatabaseSetup.UseSqlite(Database.DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                db.NewPatient(new Patient("Ada", "Lovelace") { BirthDate = new DateTime(1815, 12, 10) });
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                Item(moviaForm.MainMenuStrip, "patientsMenuItem").PerformClick();
                // The viewer is hosted in a form owned by the main window, not in the window
                // itself.
                var viewer = moviaForm.OwnedForms.SelectMany(f => Hosted<DB.Forms.DbMainEntitiesViewerUserControl>(f)).Single();
                Assert.Single(viewer.GetDisplayedPatients());

                DocumentForm documentForm = moviaForm.OpenDocument(new CDocument("walk"));
                Item(documentForm.MainMenuStrip, "captureSetupMenuItem").PerformClick();
                Assert.Single(moviaForm.OwnedForms.SelectMany(f => Hosted<CaptureUserControls.CaptureWizardUserControl>(f)));
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                // The SQL engine is shared global state. It is closed and cleared so later tests
                // start without this database.
                DBSetupForm.DBSettings.SqlEngine.Close();
                DBSetupForm.DBSettings.SqlEngine = null;
            }
        }

        [Fact]
        public void TheViewMenuHostsASimpleVideoViewOfTheDocumentsVideoThatPausesAndResumesTheViews()
        {
            string dir = Path.Combine(Path.GetTempPath(), "simple-video-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // WriteFrames adds unmanaged frame buffers to this list, and the finally block frees
            // each one with FreeHGlobal.
            var frames = new System.Collections.Generic.List<IntPtr>();
            MoviaForm moviaForm = StartMainWindow();
            // Opening the document shows a modal question that blocks OpenDocument. This timer
            // ticks inside that modal loop and clicks No on the last modal form.
            var no = new Timer { Interval = 100 };
            try
            {
                var document = new CDocument("walk");
                document.SetVideoCaptureFileNames(new System.Collections.Specialized.StringCollection { Video.AviFileWriterTests.WriteFrames(Path.Combine(dir, "0.avi"), 32, 24, 3, frames) });
                // the window asks whether to show the videos in the mixer: no
                no.Tick += (s, e) => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal)?
                    .Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick();
                no.Start();
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Application.DoEvents();
                no.Stop();

                Item(documentForm.MainMenuStrip, "simpleVideoMenuItem").PerformClick();
                SimpleVideoUserControl view = Hosted<SimpleVideoUserControl>(moviaForm).Single();
                Assert.Same(document, view.Document);
                // The player is a private field. One source means the view took the document's one
                // AVI file.
                var player = (DraleTix.VideoPlayer)typeof(SimpleVideoUserControl).GetField("player", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                Assert.Equal(1, player.CountOfSources);

                // its buttons resume and pause the views of the open documents
                ((Button)view.Controls.Find("resumeVideoButton", false).Single()).PerformClick();
                // Resume and pause act on the document's animation, not only on this view.
                Assert.True(document.IsAnimationRunning());
                ((Button)view.Controls.Find("pauseVideoButton", false).Single()).PerformClick();
                Assert.False(document.IsAnimationRunning());
            }
            finally
            {
                no.Dispose();
                moviaForm.Close();
                moviaForm.Dispose();
                frames.ForEach(System.Runtime.InteropServices.Marshal.FreeHGlobal);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheViewMenuHostsTheCurvesOfTheDocumentsVariables()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                CDocument document = Document.DocumentFixture.Build();
                var x = new DocClasses.Variable_Classes.CCoor3DVar { VarName = "x1", MarkerName = "M1", Axis = 0 };
                document.RegisterOrReplaceVariable(x);
                // The variable is registered with the document first and then initialised.
                x.InitVar();
                DocumentForm documentForm = moviaForm.OpenDocument(document);

                Item(documentForm.MainMenuStrip, "curvesMenuItem").PerformClick();
                CurvesUserControl view = Hosted<CurvesUserControl>(moviaForm).Single();
                Assert.Same(document, view.Document);
                Assert.Contains(x, view.Curve.List);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        /// <summary>
        /// Depth first. A control of type T is returned without searching its children, so a T
        /// nested inside another T is never found.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<T> Hosted<T>(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => c is T t ? new[] { t } : Hosted<T>(c));
    }
}
