namespace Ralralin.UserControls
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

	using Ralralin.DB;
	using Ralralin.Utility_classes;
    using System.Security.Cryptography;

    public partial class PersonDefUserControl : UserControl
	{
        private EventHandler<EditingEndedEventArgs> EditingEndedHandler;
        private UndoManager _undo_mgr;
		private bool _loaded;
		private Pen _penblkDot;
		private Pen _penLineSeparator;
		private ImageViewer _iViewer;
		private bool _changed = false;

		List<string> dbProfessions;
		List<string> dbHandDominances;
		List<int> dbGenders;
		bool _inUpdate;
		// The person shown, and the names it is stored under.
		Patient _person;
		string _storedFirstName;
		string _storedLastName;

		private System.ComponentModel.IContainer components;
		private Label label1;
		private Label label2;
		private RichTextBox notesRichTextBox;
		private TextBox mrnTextBox;
		private Label label3;
		private Label label4;
		private Label label5;
		private TextBox emailTextBox;
		private PictureBox portraitPictureBox;
		private Label label6;
		private DateTimePicker birthDatePicker;
		private Label label7;
		private RadioButton maleRadioButton;
		private RadioButton femaleRadioButton;
		private TextBox cellPhoneTextBox;
		private Label label8;
		private NumericUpDown heightNumericUpDown;
		private Label label9;
		private NumericUpDown upperArmNumericUpDown;
		private Label label10;
		private ComboBox professionComboBox;
		private Label label11;
		private TextBox middleNameTextBox;
		private TextBox textBox1;
		private Label label12;
		private Label label13;
		private TextBox textBox2;
		private Label label14;
		private TextBox firstNameTextBox;
		private Label label15;
		private TextBox lastNameTextBox;
		private TabControl tabControl;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private TabPage tabPage3;
		private Button saveButton;
		private Button cancelButton;
		private Panel saveCancelPanel;
		private Label label16;
		private ComboBox diagnosisGroupComboBox;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripMenuItem toolStripMenuItem4;
		private ToolTip toolTip;
		private ComboBox handednessComboBox;
		private Label label17;
		private ComboBox educationComboBox;
		private CheckBox subjectIdCheckBox;
		private NumericUpDown handWidthNumericUpDown;
		private NumericUpDown lowerArmNumericUpDown;
		private Label label18;
		private Label label19;
		private SplitContainer splitContainer;
		private ComboBox comboBox1;
		private ComboBox handDominanceComboBox;
		private Label label20;
		private Label label21;
		private TextBox textBox3;
		private TextBox textBox4;
		private Label label22;

		public event EventHandler<EditingEndedEventArgs> EditingEnded
		{
			add { EditingEndedHandler += value; }
			remove { EditingEndedHandler -= value; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public PersonDefUserControl()
		{
			InitializeComponent();

			// Separator lines are painted on every repaint of the portrait, which is why later
			// steps call Invalidate instead of drawing directly.
			portraitPictureBox.Paint += new PaintEventHandler(DrawPortraitOverlay);

			PortraitHasChanged = false;
			IsInEdit = false;
            _undo_mgr = new UndoManager();
			_undo_mgr.Undone += OnUndone;
			// Redo and undo-all only need a repaint; a single undo also flags the form as edited
			// in OnUndone.
			_undo_mgr.Redone = portraitPictureBox.Invalidate;
			_undo_mgr.UndoneAll = portraitPictureBox.Invalidate;

			_loaded = false;

			// Created last so the viewer shares the same undo manager whose events were wired
			// above.
			_iViewer = new ImageViewer(portraitPictureBox, _undo_mgr);
		}

		/// <summary>
		/// Runs code needed after all child widgets are loaded, but before Show().
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			_loaded = true;
			base.OnLoad(e);
		}

		// Draw separator lines over the photograph canvas.
		void DrawPortraitOverlay(object a, PaintEventArgs b)
		{
			// Paint can fire before OnLoad, while the layout and margins used below are not final
			// yet.
			if (!_loaded) { return; }
			if (_loaded)
			{
				if (!IsInEdit) { portraitPictureBox.BackColor = Color.White; }
				// A new pen is made on each paint, while the dotted pen is made once and reused.
				_penLineSeparator = new Pen(Color.Black, .5f);
				b.Graphics.DrawLine(_penLineSeparator, portraitPictureBox.Width - 1, 0, portraitPictureBox.Width - 1, portraitPictureBox.Height - 1);

				if (_penblkDot == null)
				{
					_penblkDot = new Pen(Color.Black, 1); // Set the pen for drawing the horizontal line
				}

				// The horizontal line sits at Margin.Left + 10 from the top as well as the side;
				// with a margin of 3 it is drawn at y = 13 from x = 13 to the right edge.
				b.Graphics.DrawLine(_penblkDot, portraitPictureBox.Margin.Left + 10, portraitPictureBox.Margin.Left + 10, portraitPictureBox.Width - 1, portraitPictureBox.Margin.Left + 10);
			}
		}

		// Handler for global undo commands.
		void OnUndone(object a, EventArgs b)
		{
			if (_loaded)
			{
				IsInEdit = true;
				PortraitHasChanged = true;
				portraitPictureBox.Invalidate();
			}
		}

        /// <summary>
        /// Fill in fields for a new person.
        /// </summary>
        public void NewPerson()
        {
            NumericUpDown[] tst = { heightNumericUpDown, upperArmNumericUpDown, lowerArmNumericUpDown, handWidthNumericUpDown };
            foreach (NumericUpDown nUD in tst)
            {
                // Only values below 15 are raised to 75, and the next loop then lowers anything
                // above 65 to 35, so a value of 10 ends as 35 and a value of 40 is left alone.
                if (nUD.Value < 15)
                {
                    nUD.Value = 75;
                }
            }
            foreach (NumericUpDown nUD in tst)
            {
                if (nUD.Value > 65)
                {
                    nUD.Value = 35;
                }
            }
            // Index 0 throws ArgumentOutOfRangeException on an empty list, so the combo boxes must
            // be filled before a new person is started.
            diagnosisGroupComboBox.SelectedIndex = 0;
            handednessComboBox.SelectedIndex = 0;
            handDominanceComboBox.SelectedIndex = 0; // 0 = Right
            educationComboBox.SelectedIndex = 0;
            ShowPerson(Patient.CreatePatientUnsafe());
            IsInEdit = true;
            ShowEditMode();
        }

        /// <summary>
        /// Fill in fields with values to edit an existing person.
        /// </summary>
        /// <param name="person">non-null to edit information for a given person.</param>
        /// <remarks>Onus on caller to make person non-NULL, to prevent the caller mistakenly
        /// using a widget when not inside _loaded. The other methods in this widget set the value,
        /// and prevent errors from being thrown.</remarks>
        public void EditPerson(Patient person = null)
        {
            // The null check comes before the _loaded check, so a null person throws even when the
            // control is not loaded yet.
            if (person == null) { throw new Exception("Caller configuration error"); }
            if (!_loaded) { return; }
            ShowPerson(person);
            IsInEdit = true;
            ShowEditMode();
        }

        /// <summary>
        /// Display information for a person.
        /// </summary>
        /// <param name="person">non-null to show information related to the person.</param>
        /// <remarks>This is a slightly-cheaper form of EditPerson().</remarks>
        /// <seealso cref="EditPerson"/>
        public void ShowPerson(Patient person)
        {
            // Don't separate into two methods: the control must be
            // set to default values first; if call two methods & have
            // to let _loaded be outside ShowPerson,
            // then programmer could not be sure where the reset
            // should occur.
            if (!_loaded) { return; }

            // Undo history from the previous person is dropped so undo can't bring back another
            // subject's data.
            _undo_mgr.Clear();

            _person = person;
            _storedFirstName = person.FirstName;
            _storedLastName = person.LastName;
            firstNameTextBox.Text = person.FirstName;     // First Name
            middleNameTextBox.Text = person.name_middle;    // Middle Name
            lastNameTextBox.Text = person.LastName;      // family name

            // A person with a zero key counts as not yet stored, and gets today as the birth date.
            if (person.PatientId == 0) { birthDatePicker.Value = DateTime.Now; }
            else { birthDatePicker.Value = person.BirthDate; }

            PortraitHasChanged = false;
            FilePathOfPortrait = person.Portrait_src;
            UpdateTableLayoutPanel(person);
            mrnTextBox.Text = person.MRN;
            cellPhoneTextBox.Text = person.Phone;
            emailTextBox.Text = person.Mail;

            if (person.Gender == Gender.female) // Otherwise, male is default.
            {
                femaleRadioButton.Checked = true;
            }
            else
            {
                maleRadioButton.Checked = true;
            }

            // below lines are default settings for UI test patient.             
            if (person.Height_cm == 0) { person.Height_cm = 50; }
            // Zero and 50 both count as unset here; the writes go back into the person object, so
            // the caller's instance is changed as well.
            if (person.U_arm_len == 0 || person.U_arm_len == 50) { person.U_arm_len = 35; }
            if (person.B_arm_len == 0 || person.B_arm_len == 50) { person.B_arm_len = 35; }
            if (person.Hand_width == 0 || person.Hand_width == 50) { person.Hand_width = 10; }


            // NumericUpDown throws ArgumentOutOfRangeException when the value lies outside its
            // Minimum and Maximum, so these defaults must fit the designer ranges.
            heightNumericUpDown.Value = System.Convert.ToDecimal(person.Height_cm);
            upperArmNumericUpDown.Value = System.Convert.ToDecimal(person.U_arm_len);
            lowerArmNumericUpDown.Value = System.Convert.ToDecimal(person.B_arm_len);
            handWidthNumericUpDown.Value = System.Convert.ToDecimal(person.Hand_width);

            professionComboBox.Text = person.Profession?.ProfessionId;
            // An index that is not in the list falls back to the first entry instead of failing
            // the whole display.
            try { handednessComboBox.SelectedIndex = person.HandednessIndex; }
            catch (ArgumentOutOfRangeException) { handednessComboBox.SelectedIndex = 0; }
            // Assume lookup is safe, constant is only set to right or left.
            try { handDominanceComboBox.SelectedIndex = person.Hand_Dominance; }
            catch (ArgumentOutOfRangeException) { handDominanceComboBox.SelectedIndex = 0; }

            diagnosisGroupComboBox.Text = person.DiagnosisGroup;
            try { educationComboBox.SelectedIndex = person.Educationindex; }
            catch (ArgumentOutOfRangeException)
            {
                educationComboBox.SelectedIndex = 0;
            }
            subjectIdCheckBox.Checked = person.PkIdIsSubjectId;
			// Displaying a person always leaves view mode, including when called from NewPerson or
			// EditPerson, which switch back to edit afterwards.
			IsInEdit = false;
			portraitPictureBox.Invalidate();
        }

        /// <summary>
        /// Retrieve the information displayed on the control.
        /// </summary>
        /// <param name="person">Person to update, or null for a new one.</param>
        /// <remarks>
        /// The provided Person object can be null.
        /// </remarks>
        /// <returns>For a null-parameter, a new test subject. For a non-null parameter,
        /// the person supplied with any changes made.</returns>
        public Patient GetPerson(Patient person = null)
        {
            if (person == null) { person = Patient.CreatePatientUnsafe(); } // If person doesn't exist, create new person
            person.FirstName = firstNameTextBox.Text;
            person.name_middle = middleNameTextBox.Text;
            person.LastName = lastNameTextBox.Text;
            person.BirthDate = birthDatePicker.Value.Date;

            // Note that the event handler is called as the user navigates fields on the form.
            // The handler can import a corresponding picture. As this method
            // does not depend on the handler being controlled, its safest not to
            // update the picture here.

            person.MRN = mrnTextBox.Text;
            person.Phone = cellPhoneTextBox.Text;
            person.Mail = emailTextBox.Text;

            if (femaleRadioButton.Checked == true)
            {
                person.Gender = Gender.female;
            }
            else
            {
                person.Gender = Gender.male;
            }

            person.Height_cm = System.Convert.ToInt32(heightNumericUpDown.Value);
            // The height in the other unit is derived by dividing centimetres by the factor and
            // rounding to the nearest integer.
            person.Height_in = System.Convert.ToInt32(heightNumericUpDown.Value / (decimal)CM_Conversion_Factor);
            person.U_arm_len = System.Convert.ToInt32(upperArmNumericUpDown.Value);
            person.B_arm_len = System.Convert.ToInt32(lowerArmNumericUpDown.Value);
            person.Hand_width = System.Convert.ToInt32(handWidthNumericUpDown.Value);
            person.Profession = professionComboBox.Text.IsNullOrEmpty() ? null : new Profession(professionComboBox.Text);
            person.Hand_Dominance = handDominanceComboBox.SelectedIndex;
            person.DiagnosisGroup = diagnosisGroupComboBox.Text;
            // The education value comes from a lookup, not from the combo box index that
            // ShowPerson sets it from.
            person.Educationindex = (int)EducationID_lookup();
            person.PkIdIsSubjectId = subjectIdCheckBox.Checked;
            person.Portrait_src = FilePathOfPortrait;
            return person;
        }

        /// <summary>
        /// Checks that the required subject information is complete.
        /// </summary>
        bool CheckSubjectInfo()
        {
            // Only these four fields are required; middle name, contacts and measurements may stay
            // empty.
            if (professionComboBox.Text.IsNullOrEmpty()) { return false; }
            if (lastNameTextBox.Text.IsNullOrEmpty()) { return false; }
            if (firstNameTextBox.Text.IsNullOrEmpty()) { return false; }
            if (birthDatePicker.Value > DateTime.Now) { return false; }
            return true;
        }

        /// <summary>
        /// Distance between two strings.
        /// </summary>
        /// <param name="a">First string.</param>
        /// <param name="b">Second string.</param>
        /// <returns>A bigger value for more dissimilar strings.</returns>
        int GetComparableDegreeDissimilarity(string a, string b)
        {
            string source = a;
            string target = b;
            // The longer string becomes the source so the shorter can be padded to the same
            // length.
            if (a.Length < b.Length)
            {
                source = b;
                target = a;
            }

            int diff = source.Length - target.Length;
            for (int i = 0; i < diff; i++)
            {
                // The shorter string is padded with char zero, so each extra character adds its
                // full code; "ab" against "a" gives 98.
                target += char.MinValue;
            }

            int dataDiff = 0;
            for (int i = 0; i < source.Length; ++i)
            {
                if (source[i] != target[i])
                {
                    // The sum adds character code differences by position; "ac" against "ab" gives
                    // 1, and swapped letters count twice.
                    dataDiff += (char)Math.Abs(source[i] - target[i]);
                }
            }
            return dataDiff;
        }

        /// <summary>
        /// Loads the lookup lists shown in the combo boxes.
        /// </summary>
        /// <param name="dbContext">Database context to read the lookup lists from.</param>
        /// <remarks>Option to pass them in explicitly, rather than introduce circular dependency by
        /// creating a private contrtuctor that initializes from the outside.</remarks>
        public void SetHelpers(EFcBioModel dbContext)
		{
			dbProfessions = dbContext.GetProfessions().ToList();
			HelperProfessions = dbProfessions.ToArray();
			dbHandDominances = new List<string> { Side.Right.ToString(), Side.Left.ToString() };
			HelperHandDominances = dbHandDominances.ToArray();
			// Genders are kept as their key values only, not display names.
			dbGenders = Enum.GetValues(typeof(Gender)).Cast<int>().ToList();
			HelperGenders = dbGenders.ToArray();
			// Expensive operations are only done here.
			if (_iViewer != null)
			{
  				_iViewer.InitImage();
			}
		}

		// Load a combobox with the supplied values.
		void LoadComboBoxFromHelper(ComboBox cbx, string[] src)
		{
			cbx.Items.Clear();
			// Index 0 is selected only when something was loaded; with an empty source
			// SelectedIndex stays -1.
			cbx.Items.AddRange(src.ToArray());
			if (cbx.Items.Count > 0)
			{
				cbx.SelectedIndex = 0;
			}
		}

		public string[] HelperProfessions
		{
			set
			{
				LoadComboBoxFromHelper(professionComboBox, value);
			}
		}

		public string[] HelperHandDominances
		{
			set
			{
				LoadComboBoxFromHelper(handDominanceComboBox, value);
			}
		}

		/// <summary>
		/// Offers only the genders the database knows.
		/// </summary>
		public int[] HelperGenders
		{
			set
			{
				maleRadioButton.Visible = value.Contains((int)Gender.male);
				femaleRadioButton.Visible = value.Contains((int)Gender.female);
			}
		}

		/// <summary>
		/// Centimetres in an inch.
		/// </summary>
		const double CM_Conversion_Factor = 2.54;

		/// <summary>
		/// Whether the portrait was replaced, dropped or edited since the person was shown.
		/// </summary>
		public bool PortraitHasChanged { get; private set; }

		/// <summary>
		/// File the portrait was last loaded from.
		/// </summary>
		public string FilePathOfPortrait { get; private set; }

		void PersonHasHadAnEdit()
		{
			_changed = true;
		}

		// Shows the stored portrait of the person, or the default image when there is none.
		void UpdateTableLayoutPanel(Patient person)
		{
			if (person.Portrait == null) { _iViewer.InitImage(); }
			else { _iViewer.SetImage(person.GetPortrait()); }
		}

		// Education is stored as its position in the education list.
		int EducationID_lookup()
		{
			return educationComboBox.SelectedIndex;
		}

		EFcBioModel MakeDbContext()
		{
			return Ralralin.DB.DBSetupForm.GetAppDbContext();
		}

		void ProfessionLostFocus(object a, EventArgs b)
		{
			if (!_loaded) { return; }
			PersonHasHadAnEdit();
		}

		void HandDominanceTextChanged(object a, EventArgs b)
		{
			if (!_loaded) { return; }
			PersonHasHadAnEdit();
		}


		/// <summary>
		/// Gets whether the control is in edit mode.
		/// </summary>
		public bool IsInEdit { get; private set; }

		#region EventsForShowingInfo
		/// <summary>
		/// Update controls & menu to Prepare for editing.
		/// </summary>
		void ShowEditMode()
		{
			// Enable Edit/ Disable edit for Drops instead of texting
			firstNameTextBox.Enabled = true;    // First Name
			middleNameTextBox.Enabled = true;    // Middle Initial
			lastNameTextBox.Enabled = true;    // Last Name
			femaleRadioButton.Enabled = true;    // Gender

			saveCancelPanel.Visible = true;  // Show Save/ Cancel buttons
			ReadOnlyControlClick(null, null); // Disable Edit Tree
		}

		// While editing, the menu entry that starts editing is of no use.
		void ReadOnlyControlClick(object sender, EventArgs e)
		{
			toolStripMenuItem1.Enabled = !saveCancelPanel.Visible;
		}

		void EditPatientWidget()
		{
			ShowEditMode();
		}

		void MenuMakeChangesClick(object sender, EventArgs e)
		{
			EditPatientWidget();
			IsInEdit = true;
		}

		void EditButtonClick(object sender, EventArgs e)
		{
			MenuMakeChangesClick(null, null);
		}

		void MenuDiscardChangesClick(object whocares, EventArgs b)
		{
			// Cancel still sends the on-screen data, as a fresh Patient, so handlers must check
			// Canceled before using it.
			EditingEndedHandler?.Invoke(this, new EditingEndedEventArgs(
				GetPerson(), newPerson: false, canceled: true));
		}

		void SaveChangesClick(object a, EventArgs b)
		{
			// Edit mode ends before validation, so a failed check still leaves the control out of
			// edit mode.
			IsInEdit = false;
			if (CheckSubjectInfo())
			{
				Patient person = GetPerson(_person);
				bool newPerson = person.PatientId == 0;
				using (EFcBioModel db = MakeDbContext())
				{
					if (newPerson) { db.NewPatient(person); }
					else { db.UpdatePatient(_storedFirstName, _storedLastName, person); }
				}
				_storedFirstName = person.FirstName;
				_storedLastName = person.LastName;
				EditingEndedHandler?.Invoke(this, new EditingEndedEventArgs(
					person, newPerson: newPerson, canceled: false, changed: true));

				// Reloading the profession list resets the selection to the first item, so the old
				// index is saved and put back after.
				int selprofindex = professionComboBox.SelectedIndex;
				HelperProfessions = dbProfessions.ToArray();
				professionComboBox.SelectedIndex = selprofindex;

				HelperHandDominances = dbHandDominances.ToArray();
				// Handedness is reset to its first entry after every save.
				handednessComboBox.SelectedIndex = 0;
			}
			else
			{
				MessageBox.Show("Red pops up for labels at position.",
				"Missing/incorrect entry, more information is needed.");
			}
		}
		#endregion

		string[] ProfessionsToMerge
		{
			set
			{
				if (value != null && value.Length != 0)  // Only if there is something to merge
				{
					List<string> newProfessions;
					// With no professions stored yet, the incoming values are taken as they are;
					// otherwise only unknown names are added, ahead of the stored ones.
					if (!MakeDbContext().Professions.Any())
					{
						newProfessions = new List<string>(value);
					}
					else
					{
						newProfessions = new List<string>();
						Array.ForEach(value, se =>
						{
							if (!dbProfessions.Contains(se)) { newProfessions.Add(se); }
						});
						newProfessions.AddRange(dbProfessions);
					}

					// The question is only asked when the merged count differs from the items
					// shown.
					if (newProfessions.Count() != professionComboBox.Items.Count)
					{
						switch (new MessageBoxDialog("Update the professions to include " +
							string.Join(",", newProfessions.Except(dbProfessions).ToArray()), "",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question).ShowDialog())
						{
							case DialogResult.Yes:
								// The union removes duplicates, so names already stored are
								// written once.
								using (EFcBioModel db = MakeDbContext())
								{
									dbProfessions.Union(newProfessions).ToList().ForEach(i => db.CheckProfession(new Profession(i)));
									db.SaveChanges();
									dbProfessions = db.GetProfessions().ToList();
								}
								LoadComboBoxFromHelper(professionComboBox, dbProfessions.ToArray());
								professionComboBox.SelectedItem = professionComboBox.Items[0];
								break;
							default:
								break;
						}
					}
				}
			}
		}

		void PortraitChanged(object a, PhotoEventArgs b)
		{
			if (!_loaded) { return; }
			PersonHasHadAnEdit();
		}

		void FieldValidating(object a, System.ComponentModel.CancelEventArgs b)
		{
			if (!_loaded) { return; }
			PersonHasHadAnEdit();
		}

		byte[] GetPortraitBytes()
		{
			if (_iViewer.Photo == null) { return null; }
			using (MemoryStream ms = new MemoryStream())
			{
				_iViewer.Photo.Save(ms, _iViewer.Photo.RawFormat);
				return ms.ToArray();
			}
		}

		void PortraitDragDrop(object a, DragEventArgs b)
		{
			if (_loaded)
			{
				// Only the first of several dropped files is used; its path is stored even if
				// loading the image then fails.
				string path = FilePathOfPortrait = ((string[])b.Data.GetData(DataFormats.FileDrop))[0];
				_iViewer.SetImage(path);

				PortraitHasChanged = true;
			}
		}

		void PortraitDragEnter(object a, DragEventArgs b)
		{
			if (_loaded)
			{
				// A dragged file is taken as a copy; anything else is refused, as PortraitDragDrop reads a file.
				b.Effect = b.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
				BringToFront();
			}
		}

		void PortraitDragOver(object a, DragEventArgs b)
		{
			if (_loaded)
			{
				BringToFront();
			}
		}

		void PortraitDragLeave(object a, EventArgs b)
		{
			if (_loaded)
			{
				BringToFront();
			}
		}

		protected override void Dispose(Boolean disposing)
		{
			// Dropping the subscribers stops the event from being raised into a disposed control.
			if (EditingEndedHandler != null)
			{
				EditingEndedHandler = null;
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		void ArrangeButtons()
		{
			if (saveButton == null || saveButton.IsDisposed || cancelButton == null || cancelButton.IsDisposed)
			{
				return;
			}

			// Width is not set.
			// - Size.Width is 33% too big
			// - Location.X is too close to the middle
			// X is now fine-tuned; but the center position changes when
			// the window is resized.
			cancelButton.Size = new System.Drawing.Size(
			saveButton.Size.Width - cancelButton.Size.Width / 3,
			cancelButton.Size.Height);
			// The cancel button is moved to seven eighths of the gap between the save width and
			// 4/3 of the cancel width, to the right of the save button's X.
			cancelButton.Location = new System.Drawing.Point(
			saveButton.Location.X +
			7 * (saveButton.Size.Width - (int)(1.3333 * cancelButton.Size.Width)) / 8,
			cancelButton.Location.Y);
		}
	}
}
