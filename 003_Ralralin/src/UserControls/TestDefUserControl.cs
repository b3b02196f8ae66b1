/*
 * Defines the arguments sent when editing a test ends, and a WinForms control that shows one
 * stored test and edits it. EditTest loads the test through a database context that is created on
 * first use and kept, binds the description and comment boxes to it, fills the translated option
 * lists and writes the patient and recording figures into labels. When the test is closed,
 * ConfirmCloseTest chooses between saving, discarding and cancelling, then applies that choice
 * through the same context. The save and cancel handlers then raise EditingEnded. Photo members
 * set, load, drag in and enlarge the picture, and clear temporary photo files. ShowTest or
 * EditTest must run first, because they set the test that the later steps read.
 */
using Ralralin.UserControls;
using Ralralin.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NLog;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Runtime.Remoting.Messaging;
using System.Security.AccessControl;
using Ralralin.Properties;
using Ralralin.Utility_classes;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Carries the test, whether it should be saved and whether it changed to EditingEnded
    /// handlers; only CloseFromCloseBox and CancelSave can be written after construction.
    /// </summary>
    public class EditingTestEndedEventArgs : EventArgs
    {
        Test _test;
        bool _saveTest, _changed, _closeFromCloseBox, _cancelSave;

        /// <summary>
        /// Defaults treat the test as changed and the close as not coming from the close box unless
        /// the caller says otherwise.
        /// </summary>
        public EditingTestEndedEventArgs(Test test, bool saveTest, bool changed = true, bool closeFromCloseBox = false)
        {
            _test = test;
            _saveTest = saveTest;
            _changed = changed;
            _closeFromCloseBox = closeFromCloseBox;
        }
        public Test Test
        {
            get { return _test; }
        }

        public bool SaveTest
        {
            get { return _saveTest; }
        }
        public bool Changed
        {
            get { return _changed; }
        }

        public bool CloseFromCloseBox
        {
            get => _closeFromCloseBox;
            set => _closeFromCloseBox = value;
        }

        public bool CancelSave
        {
            get =>_cancelSave; 
            set => _cancelSave = value;
        }
    }
    public partial class TestDefUserControl : UserControl, IPhotoInUserControl
    {
        public event EventHandler<EditingTestEndedEventArgs> EditingEnded;

        /// <summary>
        /// Undo history for the control; it is cleared each time a new photo replaces the current
        /// one, so undo never reaches back past a photo load.
        /// </summary>
        Ralralin.Utility_classes.UndoManager um = new Ralralin.Utility_classes.UndoManager();

        /// <summary>
        /// The test being shown or edited; ShowTest or EditTest sets it, and the cancel handler and
        /// the successful save path set it back to null.
        /// </summary>
        DB.Test _test;
        Pen _correctPen = new Pen(Color.YellowGreen, 2.3f);
        Pen _blackPen = new Pen(Color.Black, 2.3f);
        ImageViewer _imageViewer;
        /// <summary>
        /// Chosen at construction, where it locks the grid's add and delete rows and decides
        /// whether button tooltips are installed; EditTest sets it to true later without redoing
        /// that setup.
        /// </summary>
        bool _editable;
        bool _fromTestManager;
        List<string> _filenames;
        List<string> FAddedDocURIs;
        /// <summary>
        /// Set by every path that puts a new image in pbPhoto, and reset by
        /// UpdateCaptureDependantInfo.
        /// </summary>
        bool _isPhotoChanged = false;
        bool _justClosed = false;
        object _lockObj = new object();
        object _lockObj2 = new object();
        /// <summary>
        /// Static, so one temporary photo path is shared by every instance of the control.
        /// </summary>
        private static string _tempPhotoPath;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageAddedDocs;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbFilters;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.PictureBox pbPhoto;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cmbDailyActivity;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cmbVerticalPosition;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ComboBox cmbQuantityTest;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnEdit;
        private IxlaLix.ToggleButton toggleButton1;
        private DateTimePickerPictButUserControl dtpTestDate;

        public TestDefUserControl(bool editable=false)
        {
            InitializeComponent();

            _editable = editable;

            _fromTestManager = false;

            // Gives the four action buttons the same flat look with a one-pixel gray border.
            foreach (Button b in new Button[] { button4, button5, button3, btnEdit })
            {
                b.FlatStyle = FlatStyle.Flat;
                b.FlatAppearance.BorderSize = 1;
                b.FlatAppearance.BorderColor = Color.Gray;
            }
            #region tooltip
            // A read-only control cannot add or delete grid rows.
            if (!_editable)
            {
                dataGridView1.AllowUserToAddRows = false;
                dataGridView1.AllowUserToDeleteRows = false;
            }

            FAddedDocURIs = new List<string>();

            // Button tooltips are only installed in editable mode; their text comes from each
            // button's Tag.
            if (_editable)
            {
                ToolTip toolTip1 = new ToolTip()
                {
                    AutoPopDelay = 60000,
                    InitialDelay = 500,
                    ReshowDelay = 100,
                    ShowAlways = true,
                    Tag = "button"
                };
                TransferTooltips(toolTip1);
            }

            // The background comes from the user settings, not from the designer.
            BackColor = Settings.Default.TestColor;
            #endregion
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Also disposes the database context, which the control created lazily in GetDbContext
            // and so owns.
            if (disposing)
                dbContext?.Dispose();
            base.Dispose(disposing);
        }

        #region tooltips
        private void Control_Paint(object sender, PaintEventArgs e)
        {
        }
        private void Control_Event1(object sender, EventArgs e)
        {
        }
        private void Control_Event2(object sender, EventArgs e)
        {
        }

        private void Control_Event3(object sender, EventArgs e)
        {
        }

        private void Control_Event4(object sender, EventArgs e)
        {
        }

        private void Control_Event5(object sender, EventArgs e)
        {
        }

        private void Control_Event6(object sender, EventArgs e)
        {
        }

        private void Control_Event7(object sender, EventArgs e)
        {
        }

        private void Control_Event8(object sender, EventArgs e)
        {
        }

        private void Control_Event9(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Scores how well str2 occurs in str1, starting from each place where str2's first
        /// character appears in str1. Each matching step advances i and j together, so the str1
        /// position i+j moves two places while str2 moves one. A match adds toapp to the score, and
        /// toapp becomes the character code of '!' when the match happens at a j divisible by 30. A
        /// mismatch skips i and j ahead by two. For example, "abc" against "abc" matches once at j
        /// 0, then no further 'a' is found, so the result is one '!' code. An empty str1 gives 0.
        /// </summary>
        private int GetMatchScore(string str1, string str2)
        {
            int i = 0;
            int j = 0;
            int l1 = 1;
            int l2 = 1;
            int f = 0;
            int tot = Math.Min(str1.Length, str2.Length);
            int toapp = 0;
            do
            {
                // Looks for the next occurrence of str2's first character at or after i; when none
                // is left, the score so far is returned.
                i = str1.IndexOf(str2[0], i);
                if (i < 0)
                    return f;

                j = 0;
                while (str1.Length - 1 > i + j && str2.Length - 1 > j)
                {
                    if (str1[i + j] == str2[j]) // true positive
                    {
                        l1 = 1;
                        l2 = 1;
                        if ((j % 30) == 0)
                            toapp = '!';
                        f += toapp;

                        i += 1;
                        j++;
                    }
                    else // random matching due to low order
                    {
                        while (str2.Length - 1 > j + l2)
                        {
                            if (str1.IndexOf(str2[j + l2]) >= 0)
                                break;
                            l2++;
                        }

                        while (str1.Length - 1 > i + j + l1)
                        {
                            if (str1.IndexOf(str2[j]) >= 0)
                                break;
                            l1++;
                        }

                        i += 2;
                        j += 2;
                    }
                }
                // Stops once the match has run through nearly the length of the shorter string.
                if ((j + 1) >= tot)
                    return f;
            } while (str1.Length - 1 > i && str2.Length - 1 > j);
            return f;
        }
        #endregion

        public void SetHelpers(EFcBioModel dbContext)
        {
        }


        /// <summary>
        /// With an empty filter text, the list is replaced by the given names, sorted. A null combo
        /// box skips both branches because the null-conditional comparisons are false.
        /// </summary>
        private void SetFilterItems(string[] a)
        {
            if (cmbFilters?.Text?.Length == 0)
            {
                cmbFilters.Sorted = false;

                cmbFilters.Text = "";
                Array.Sort(a);
                cmbFilters.Items.Clear();
                cmbFilters.Items.AddRange(a);
                cmbFilters.Sorted = true;
            }

            // Only texts longer than two characters are scored against the items, because
            // GetMatchScore reads the text's first character.
            if (cmbFilters?.Text?.Length > 2)
            {
                string[] items = cmbFilters.Items.Cast<string>().Select(item =>
                    new
                    {
                        Item = item,
                        Score = GetMatchScore(item, cmbFilters.Text),
                    }).OrderByDescending(item => item.Score).Select(item => item.Item).ToArray();
                if (items.Length > 0)
                {
                    Array.Sort(items);
                    SetComboItems(cmbFilters, items);

                }
            }

        }
        /// <summary>
        /// Acts only while the combo's text is empty, so nothing the user has typed is overwritten.
        /// Sorted is turned off before the items are replaced and back on afterwards.
        /// </summary>
        private void SetComboItems(ComboBox c, string[] items)
        {
            if (c?.Text?.Length == 0)
            {
                c.Sorted = false;
                c.Text = "";
                Array.Sort(items);
                c.Items.Clear();
                c.Items.AddRange(items);
                c.Sorted = true;
            }
        }

        private void SetDailyActivityItems(string[] items)
        {
            SetComboItems(this.cmbDailyActivity, items);

        }

        private void SetVerticalPositionItems(string[] items)
        {

            SetComboItems(this.cmbVerticalPosition, items);

        }
        private void SetQuantityTestItems(string[] items)
        {

            SetComboItems(this.cmbQuantityTest, items);

        }
        #region tooltips
        /// <summary>
        /// Collects buttons at three levels: directly on the control, in the first split
        /// container's left panel and in the first tab page of the first tab control, plus button2.
        /// First() throws if the control has no split container or tab control as a direct child.
        /// </summary>
        public void TransferTooltips(ToolTip toolTip)
        {
            foreach (Button tst in this.Controls.OfType<Button>())
            {
                SetControlToolTip(toolTip, tst);
            }
            foreach (Button tst in this.Controls.OfType<SplitContainer>().First().Panel1.Controls.OfType<Button>())
            {
                SetControlToolTip(toolTip, tst);
            }
            foreach (Button tst in this.Controls.OfType<TabControl>().First().Controls.OfType<TabPage>().First().Controls.OfType<Button>())
            {
                SetControlToolTip(toolTip, tst);
            }

            Control[] accessGpCtrls = new Control[] { button2 };
            foreach (Control c in accessGpCtrls)
            {
                SetControlToolTip(toolTip, c);
            }
        }

        /// <summary>
        /// Controls with an empty or missing Tag get no tooltip.
        /// </summary>
        private void SetControlToolTip(ToolTip toolTip, Control control)
        {
            if (!string.IsNullOrEmpty(control.Tag?.ToString()))
            {
                toolTip.SetToolTip(control, control.Tag.ToString());
            }
        }

        private string GetText(string str)
        {
            return str;
        }

        /// <summary>
        /// The context the edited test is read, tracked and saved in, one for the control.
        /// </summary>
        private DB.EFcBioModel GetDbContext()
        {
            // The first call asks DBSetupForm for a context and stores it. Every later read,
            // change-tracking query and SaveChanges then goes through that one instance.
            return dbContext ?? (dbContext = Ralralin.DB.DBSetupForm.GetAppDbContext());
        }
        #endregion


        /// <summary>
        /// Copies the picked date straight into the test while one is loaded.
        /// </summary>
        private void TestDate_Changed(object sender, DateTimeEventArgs e)
        {
            if (_test != null)
                _test.DateTimeCreation = e.DateTime;
        }

        #region Funtions

        /// <summary>
        /// The image is copied into a new Bitmap so that the window, which disposes its picture
        /// when it closes, never disposes the image still shown in the control.
        /// </summary>
        private void Photo_Click(object sender, EventArgs e)
        {
                if(sender is Ralralin.UserControls.PictureControl )
                { 
                    Ralralin.UserControls.PictureControl PictPanel = (PictureControl)sender;
                    ShowPictureWindow(new Bitmap(PictPanel.BackgroundImage));

                }
                else if(sender is System.Windows.Forms.PictureBox && ((System.Windows.Forms.PictureBox)sender).Image != null)
                {
                        ShowPictureWindow(new Bitmap(((System.Windows.Forms.PictureBox)sender).Image));
                }
        }


        /// <summary>
        /// Only records the test and fills the option lists; unlike EditTest it binds no fields and
        /// does not set the date, photo or labels.
        /// </summary>
        public void ShowTest(DB.Test test, bool fromTestManager=false)
        {
            _fromTestManager = fromTestManager;
            _test=test;
            GetTestEditables();
        }

        /// <summary>
        /// Flips the Edit button's enabled state.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (btnEdit?.Enabled == false)
            {
                btnEdit.Enabled = true;
            }
            else if (btnEdit != null)
            {
                btnEdit.Enabled = false;
            }
        }

        #region Auxiliary Methods

        public void RemoveAddedDocTabPage()
        {
            tabControl.TabPages.Remove(tabPageAddedDocs);
        }
        public void UpdateCaptureDependantInfo()
        {
            _isPhotoChanged = false;
            // Treats the current photo as the saved one: the change flag and the undo history both
            // start over.
            um.Clear();
        }

        /// <summary>
        /// The stored test is read with its patient and shown: its date, description (reference),
        /// comment, photo and recording's figures; edits go to the test. The Edit button is disabled
        /// once the editable lists are filled.
        /// </summary>
        public void EditTest(int idTest)
        {
            // From here the control acts as an editor, whatever the constructor was given.
            _editable = true;

            _test = GetDbContext().GetTestFrom(idTest);
            GetTestEditables();
            dtpTestDate.DateTime = _test.DateTimeCreation;
            // Adding the same binding twice raises an exception in WinForms, so EditTest should
            // run only once for each control. OnPropertyChanged writes every keystroke into the
            // test rather than waiting for focus to leave.
            txtDescription.DataBindings.Add(nameof(TextBox.Text), _test, nameof(Test.Reference), false, DataSourceUpdateMode.OnPropertyChanged);
            richTextBox1.DataBindings.Add(nameof(RichTextBox.Text), _test, nameof(Test.Comment), false, DataSourceUpdateMode.OnPropertyChanged);
            pbPhoto.Image = _test.PhotoToDisplay;
            // Appends each value after the label's designer text, so a label reading "Id" becomes
            // "Id: 42" for test 42. A missing patient leaves nothing after the colon. Calling
            // EditTest again would append the values a second time.
            foreach ((Label label, object value) in new (Label, object)[] { (label3, _test.TestId), (label6, _test.Patient?.FullName), (label11, _test.Duration), (label12, _test.Frequency), (label13, _test.VideoCount), (label14, _test.Marker3DCount), (label15, _test.ForcesPlatesCount) })
                label.Text += ": " + value;

            btnEdit.Enabled = false;

        }
        #region edition
        /// <summary>
        /// Items are appended, never cleared, so each call adds another copy of every translated
        /// entry to the three lists.
        /// </summary>
        public void GetTestEditables()
        {
            cmbDailyActivity.Items.AddRange(new object[] {
                                    DB.Local.RTranslation.GetDataEnum(RDailyActivity.Sedentary   ),
                                    DB.Local.RTranslation.GetDataEnum(RDailyActivity.VeryLowActivity   ),
                                    DB.Local.RTranslation.GetDataEnum(RDailyActivity.LowActivity   ),
                                    DB.Local.RTranslation.GetDataEnum(RDailyActivity.ModerateActivity   ),
                                    DB.Local.RTranslation.GetDataEnum(RDailyActivity.HighActivity   ),
                                    DB.Local.RTranslation.GetDataEnum(RDailyActivity.VeryHighActivity   )
            });

            cmbVerticalPosition.Items.AddRange(new object[] {
                                     DB.Local.RTranslation.GetDataEnum(VerticalPosition.SupinePosition  ),
                                     DB.Local.RTranslation.GetDataEnum(VerticalPosition.SittingPosition),
                                     DB.Local.RTranslation.GetDataEnum(VerticalPosition.StandingPosition)
                             });

            cmbQuantityTest.Items.AddRange(new object[] {
                                    DB.Local.RTranslation.GetDataEnum(QuantityTest.FirstTest),
                                    DB.Local.RTranslation.GetDataEnum(QuantityTest.SubsequentTest)
                                        });
        }
        #endregion
        #endregion

        /// <summary>
        /// Stops at the first empty required field and warns about it. A date equal to
        /// DateTime.MinValue counts as not filled.
        /// </summary>
        public bool CheckFields()
        {
            if (dtpTestDate.DateTime == DateTime.MinValue)
            {
                MessageBox.Show("Debe rellenar la fecha de realización del ensayo", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (txtDescription.Text == String.Empty)
            {
                MessageBox.Show("Debe rellenar la descripción de la prueba", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns whether the test may close. It returns false at once unless the given
        /// TestUserControl is in edition. A stored test that HasChanges reports as changed makes
        /// the user choose Yes, No or Cancel; an unchanged stored test goes down the No path. For a
        /// new test, any changed tracked test saves it without asking unless dialogResultWhenClose
        /// is Cancel; otherwise changed videos make the user choose. Failing both, the new test is
        /// saved when dialogResultWhenClose is Cancel and discarded otherwise. For example, the
        /// save button passes Cancel, so an unchanged new test with untouched videos is saved.
        /// </summary>
        public bool ConfirmCloseTest(TestUserControl testUserCtrl, DialogResult dialogResultWhenClose = DialogResult.None)
        {
            // This promping is to close the user control edition and ask to user to
            // save or discard canges if testUserCtrl is empty
            bool result = true;
            DialogResult dr = DialogResult.Cancel;
            if (testUserCtrl != null && testUserCtrl.TestType == TestType.InEdition)
            {
                // Makes sure the shared context exists before the change checks below.
                GetDbContext();

                string t = $"\"{this._test.DisplayName3}\"";
                string msg = String.Format("the test {0} has been modified.\n¿Do you want to save it?",
                 t);

                if (_test.TestId != 0 && HasChanges(_test))
                {
                    dr = MessageBox.Show(msg,
                    DB.Local.RTranslation.GetDataEnum(MsgID.SaveChanges),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                }
                else if (_test.TestId == 0)
                {
                    // Looks at every Test the context tracks, not only the one shown here.
                    if (GetDbContext().ChangeTracker.Entries<Test>().Any(tst => HasChanges(tst.Entity)) && dialogResultWhenClose != DialogResult.Cancel)
                    {
                        dr = DialogResult.Yes;
                    }
                    else
                    {
                        // Si los videos han cambiado entonces preguntamos si si se guardan los cambios.
                        if (_test.AssignedVideos.Any(arg => arg.IsChanged()))
                        {
                            dr = MessageBox.Show(msg,
                                DB.Local.RTranslation.GetDataEnum(MsgID.SaveChanges),
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                        }
                        else
                        {
                            dr = dialogResultWhenClose == DialogResult.Cancel ? DialogResult.Yes : DialogResult.No;
                        }
                    }
                }
                else
                {
                    dr = DialogResult.No;
                }


                switch (dr)
                {
                    case DialogResult.Yes:
                        #region Save if Yes
                        //If YES: save test
                        if (Validations.ValidateTest(_test).HasErrors == false)
                        {
                            //Save test:
                            if (_test.TestId == 0)
                            {
                                // A new test is added to the context and logged before SaveChanges
                                // runs, so the log call receives the id the test holds at that
                                // moment.
                                GetDbContext().Tests.Add(_test);
                                GetDbContext().PerformLog(LogType.Insert, "Test", _test.TestId, _test.Reference);
                            }
                            else
                            {
                                GetDbContext().PerformLog(LogType.Modify, "Test", _test.TestId, _test.Reference);
                            }
                            GetDbContext().SaveChanges();

                            // Regeneramos los ficheros de documentos aegregados
                            Award1106Interop interop = new Award1106Interop();
                            // The interop files are regenerated only when an assigned video
                            // changed.
                            if (_test.AssignedVideos.Any(arg => arg.IsChanged()))
                            {
                                interop.GenerateAnexoIIIInteropFileFromTest(_test, false);
                                interop.GenerateAnexoIVInteropFileFromTest(_test, false);
                            }

                            result = true;
                        }
                        else
                        {
                            // With invalid data the test stays open, except when the caller passed
                            // Cancel; then result keeps its true value.
                            if (dialogResultWhenClose != DialogResult.Cancel)
                            {
                                //Si se intentaba cerrar por algo distinto de Ctrl+g (o asignando un nuevo video)
                                //no se permite el cierre del test sin que todos los campos esten completos
                                result = false;
                            }
                        }
                        #endregion
                        break;
                    case DialogResult.No:
                        #region Discard if No
                        //If No: discard test and recover from memory to cancel changes
                        if (_test.TestId == 0)
                        {
                            try
                            {
                                // Drops the unsaved test from its patient's collection; any
                                // exception here, for example from a missing patient, is swallowed
                                // so the close still goes ahead.
                                _test.Patient.Tests.Remove(_test);

                            }
                            catch(Exception){
                            }
                        }
                        else
                        {
                            // A stored test has its tracked changes undone in the context instead.
                            GetDbContext().CancelChanges(_test);
                        }
                        // Puts the parent control into recovery after a discard; the close is
                        // still allowed.
                        testUserCtrl.TestType = TestType.Recover;
                        #endregion
                        break;
                    case DialogResult.Cancel:
                        result = false;
                        break;
                }
            }
            else
                result = false;

            return result;
        }
        public bool IsInEdit { get; private set; } = false;
        public void DisableButtons()
        {
        }

        //---------- Event Handlers -----------------
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Undoes the test's pending changes first. _test is cleared before the event arguments
            // are built, so handlers receive a null test with saveTest false.
            GetDbContext().CancelChanges(_test);

            _test = null;
            if (EditingEnded != null)
                EditingEnded(this, new EditingTestEndedEventArgs(_test, false));
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {

            // The parent is cast to TestUserControl, which throws if the parent is any other
            // control type. A null parent makes ConfirmCloseTest return false, so nothing is
            // raised.
            if (ConfirmCloseTest((TestUserControl)this.Parent, DialogResult.Cancel))
            {

                if (Validations.ValidateTest(_test).HasErrors == false)
                {
                    // A valid test is released before the event, so handlers get a null test.
                    // Changed is true only when a button raised the save.
                    _test = null;
                    if (EditingEnded != null && sender is Button)
                        EditingEnded(this, new EditingTestEndedEventArgs(_test, true, true, true));
                    else if (EditingEnded != null)
                        EditingEnded(this, new EditingTestEndedEventArgs(_test, true, false, true));
                }
                else
                {
                  
                    // An invalid test is passed on to handlers as it stands, with Changed false.
                    if (EditingEnded != null)
                        EditingEnded(this, new EditingTestEndedEventArgs(_test, true, false, true));
                }
               
               
            }


        }

        /// <summary>
        /// Hides the control and takes it out of its parent, then makes every remaining sibling
        /// visible again. With no parent it only hides.
        /// </summary>
        private void RemoveFromParent()
        {
            Control parent = this.Parent;
            SuspendLayout();   //no ejecuta todavia        
            this.Hide();
            if (parent == null)
                return;
            parent.Controls.Remove(this);
            foreach (Control ct in parent.Controls)
            {
                ct.Visible = true;
            }
        }
        #region Image Box

        private void Photo_Changed(object sender, PhotoEventArgs e)
        {
        }

        public System.Drawing.Image Photo
        {
            get
            {
                return pbPhoto.Image;
            }
            set
            {
                pbPhoto.Image = value;
                // Assigning through this property counts as a photo change even when the same
                // image is assigned again.
                _isPhotoChanged = true;
            }
        }

        /// <summary>
        /// The picture shown while the test has no photo.
        /// </summary>
        public Image DefaultImage { get; set; }

        public bool ImageIsDefault { get; set; }

        /// <summary>
        /// Shows the image as the test's photo; null shows the default picture.
        /// </summary>
        public void SetImage(Image image)
        {
            ImageIsDefault = image == null;
            pbPhoto.Image = image ?? DefaultImage;
            _isPhotoChanged = true;
        }

        /// <summary>
        /// Opens the picture alone in a maximized window; the window owns its copy.
        /// </summary>
        private static void ShowPictureWindow(Bitmap picture)
        {
            Form window = new Form { WindowState = FormWindowState.Maximized, Text = "Photo" };
            window.Controls.Add(new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = picture });
            window.FormClosed += (s, e) => { picture.Dispose(); window.Dispose(); };
            window.Show();
        }
        #endregion

        /// <summary>
        /// Replaces the photo and clears the undo history, so the undo manager does not reach back
        /// to the old picture.
        /// </summary>
        public void SetPhoto(Image im)
        {

            pbPhoto.Image = im;
            _isPhotoChanged = true;
            um.Clear();



        }

        private void Control_Event10(object sender, EventArgs e)
        {

        }
        private void Control_Event11(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only file drops are accepted, and only as copies; any other data shows the no-drop
        /// cursor.
        /// </summary>
        private void Photo_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        private void Photo_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            // Restores the default cursor on each drag-over event.
            Cursor.Current = DefaultCursor;
        }
        private void Document_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            Cursor.Current = DefaultCursor;
        }
        private void LoadPhotoFromFile(bool a)
        {
            // The filter lists BMP and JPEG files first, with all files as the second choice. A
            // file GDI+ cannot read makes the Bitmap constructor throw.
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "Image Files (*.bmp, *.jpg )|*.BMP;*.JPG;*.JPEG" + "|" + "All Files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                //Create a new Bitmap from the selected file
                Bitmap bmNewImage = new Bitmap(ofd.FileName);

                pbPhoto.Image = bmNewImage;

                _isPhotoChanged = true;

                um.Clear();
            }
        }

        #region Configure / Update Fields

        private void dataGridView1_CellToolTipTextNeeded(object a, DataGridViewCellToolTipTextNeededEventArgs b)
        {
        }
        private void CreateGridToolTip()
        {
            ToolTip t = new ToolTip();
            t.IsBalloon = false;

            t.AutoPopDelay = 10000;
            t.InitialDelay = 1;
            t.ReshowDelay = 500;
            t.ShowAlways = false;
            
        }
        #endregion

        #endregion


        #region "Photo's Implementation"
        /// <summary>Delete the temporal files previously created from the picturebox</summary>
        private void DeleteTempPhotoFiles()
        {
            // Nothing happens until a temporary photo path has been recorded.
            if (_tempPhotoPath != null)
            {
                string tempDir = System.IO.Path.GetDirectoryName(_tempPhotoPath);

                //Be sure it has the correct path
                if (tempDir != null && tempDir.ToLower().TrimEnd('\\').EndsWith("temp"))
                {
                    // Every file in the folder is a candidate, not only the one photo that was
                    // recorded.
                    foreach (string filePath in System.IO.Directory.GetFiles(tempDir))
                    {
                        DeleteTempPhotoFile(filePath);
                    }
                    _tempPhotoPath = null;
                }                
            }
        }

        /// <summary>
        /// A file is kept only when its full path, ignoring case, equals the user's photo folder
        /// joined with the file's name, which happens only when the temporary folder is the photo
        /// folder. Any other file is deleted, and File.Delete throws if the file is in use.
        /// </summary>
        private void DeleteTempPhotoFile(string filePath)
        {
            //Check no matter what extension it has, as long as it is not in the original photopath
            bool is_photo_path = System.IO.Path.Combine(Ralralin.DB.Local.UserConfig.GetUserConfig().PhotoPath, System.IO.Path.GetFileName(filePath)).ToLower() == filePath.ToLower();
            if (is_photo_path == false)
            {
                System.IO.File.Delete(filePath);
            }
        }
        #endregion
    }
}
