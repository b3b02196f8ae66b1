/*
 * Lets the user pick a start and an end for a document, each as the beginning or end, a numeric
 * time, or a named time event. Each radio-button, spin-box or drop-down handler enables the
 * controls that belong to the chosen mode. It then sets MModified by comparing what is on screen
 * with the stored settings in the fromX and toX fields. When the main timer changes, the document
 * handler resets both ends to the full range. On closing, unsaved changes go through the
 * document-change dialog, and a Yes answer calls the overridable RecordSettings hook.
 */
using Ralralin.DocClasses;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace Ralralin.Document_Forms
{
    public class FromToForm : DocDependantForm
    {
        /// <summary>
        /// Keeps the dialog returned by ShowDocChangesDlg so it is handed back on the next close.
        /// </summary>
        Form docChgDlg;

        /// <summary>
        /// Explicit values 0 to 3; beginning and end are meant for the From and To sides
        /// respectively, while Time and TE apply to both.
        /// </summary>
        public enum TimeMarks { beginning=0, Time=1, TE=2, end=3 };
        /// <summary>
        /// fromTimeMode through toTime are the stored settings; handlers compare screen values with
        /// them to decide whether MModified is set.
        /// </summary>
        protected TimeMarks fromTimeMode;
        protected TimeMarks toTimeMode;
        protected string fromTEName;
        protected string toTEName;
        protected int fromTime;
        protected int toTime;

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.GroupBox fromGroupBox;
        protected System.Windows.Forms.RadioButton fromBeginningRadioButton;
        protected System.Windows.Forms.ComboBox fromTEComboBox;
        protected System.Windows.Forms.NumericUpDown FromNumericUpDown;
        protected System.Windows.Forms.RadioButton fromTERadioButton;
        protected System.Windows.Forms.RadioButton fromTimeRadioButton;
        protected System.Windows.Forms.GroupBox toGroupBox;
        protected System.Windows.Forms.RadioButton toEndRadioButton;
        protected System.Windows.Forms.ComboBox toTEComboBox;
        protected System.Windows.Forms.NumericUpDown ToNumericUpDown;
        protected System.Windows.Forms.RadioButton toTimeRadioButton;
        protected System.Windows.Forms.RadioButton toTERadioButton;
		protected System.Windows.Forms.Button closeButton;

		public FromToForm()
		{
			InitializeComponent();

			// Starts both spin boxes with a global upper limit; DocChangeHandler later replaces it
			// with one based on the document's duration.
			FromNumericUpDown.Maximum = (decimal)PViewGlobals.maxSessionDuration;
			ToNumericUpDown.Maximum = (decimal)PViewGlobals.maxSessionDuration;
		}
        #endregion

		public override void RegisterDoc(CDocument aDoc)
		{
			base.RegisterDoc(aDoc);
		}
        #region <<< Event handlers
        /// <summary>
        /// Reasons are bit flags; when mainTimerChanged is set, the file-name branch is skipped
        /// even if that flag is set too.
        /// </summary>
        protected override void DocChangeHandler(kDocChgReasons reason, object info)
        {
			if ((reason & kDocChgReasons.mainTimerChanged) == kDocChgReasons.mainTimerChanged)
			{
                // The maximum is the duration times 1000, rounded: a duration of 12.3456 gives
                // 12345.6, rounded to 12346.
                ToNumericUpDown.Maximum =
                    FromNumericUpDown.Maximum =
                    (decimal)System.Math.Round(thisDoc.Duration * 1000);
				fromTimeRadioButton.Enabled = true;
				toTimeRadioButton.Enabled = true;
                // Both ends reset to beginning and end; the spin boxes are normally disabled in
                // those modes, so their ValueChanged handlers return early.
                FromNumericUpDown.Value = 0;
                fromBeginningRadioButton.Checked = true;
                toEndRadioButton.Checked = true;
				ToNumericUpDown.Value= ToNumericUpDown.Maximum;
			} 
            else if ((reason & kDocChgReasons.sessionFileNameChanged)!=0)
				Text = "Specify Start/End for " + thisDoc.FileName;
        }
        private void DoClose(object sender, System.EventArgs e)
        {
            // DoOnClosing hides the form, and Close then runs even when the user cancelled in the
            // change dialog.
            DoOnClosing();
            this.Close();
        }
        public override void DoOnClosing()
        {
            // Yes records the settings, No hides without recording, and Cancel returns before
            // Hide, leaving the form shown.
            if (Modified)
            {
				DialogResult dlgRes = (docChgDlg=ShowDocChangesDlg(docChgDlg)).ShowDialog();
				if (dlgRes == DialogResult.Yes)
					RecordSettings();
				else if (dlgRes == DialogResult.Cancel)
					return;
            }
            this.Hide();
        }
        private void fromBeginningRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Handlers do nothing while their group box is disabled, and also when their button is
            // being unchecked.
            if (!fromGroupBox.Enabled)
                return;
            if (!fromBeginningRadioButton.Checked)
                return;
			FromNumericUpDown.Enabled = false;
            fromTEComboBox.Enabled = false;
            // A null sender means a direct call, which updates control states without touching
            // MModified.
            if (sender != null)
				MModified = !(fromTimeMode == TimeMarks.beginning);
        }
        private void fromTimeRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!fromGroupBox.Enabled)
                return;
            if (!fromTimeRadioButton.Checked)
                return;
            FromNumericUpDown.Enabled = true;
            fromTEComboBox.Enabled = false;
            if (sender != null)
                MModified = !(fromTimeMode == TimeMarks.Time && fromTime == (int)FromNumericUpDown.Value);
        }
        /// <summary>
        /// Ignores changes while the box is disabled. Example: with fromTimeMode Time and fromTime
        /// 500, moving to 600 sets MModified, and returning to 500 clears it.
        /// </summary>
        private void FromNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            if (!FromNumericUpDown.Enabled)
                return;
			FromNumericUpDown.Enabled = true;
			if (sender != null)
                MModified = !(fromTimeMode == TimeMarks.Time && fromTime==(int)FromNumericUpDown.Value);
        }
        private void fromTERadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!fromGroupBox.Enabled)
                return;
            if (!fromTERadioButton.Checked)
                return;
            FromNumericUpDown.Enabled = false;
            fromTEComboBox.Enabled = true;
            if (sender != null)
                MModified = !(fromTimeMode == TimeMarks.TE && fromTEName == (string)fromTEComboBox.SelectedItem);
        }
        private void fromTEComboBox_DropDown(object sender, System.EventArgs e)
        {
            if (!fromGroupBox.Enabled)
                return;
            // Event names are re-read on each drop-down, so the list reflects the document's
            // current time events; a null TimeEvents leaves the list empty.
            string[] teNames = thisDoc.TimeEvents?.Select(te => te.Name).ToArray();
            fromTEComboBox.Items.Clear();
            if (teNames != null)
                fromTEComboBox.Items.AddRange(teNames);
            fromTEComboBox.Enabled = true;
        }

        private void toEndRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!toGroupBox.Enabled)
                return;
            if (!toEndRadioButton.Checked)
                return;
			ToNumericUpDown.Enabled = false;
            toTEComboBox.Enabled = false;
            if (sender != null)
				MModified = !(toTimeMode == TimeMarks.end);
		}
        private void toTimeRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!toGroupBox.Enabled)
                return;
            if (!toTimeRadioButton.Checked)
                return;
            ToNumericUpDown.Enabled = true;
            toTEComboBox.Enabled = false;
            if (sender != null)
                MModified = !(toTimeMode == TimeMarks.Time && toTime == (int)ToNumericUpDown.Value);
        }
        /// <summary>
        /// Same comparison as the From box, made against toTimeMode and toTime.
        /// </summary>
        private void ToNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            if (!ToNumericUpDown.Enabled)
                return;
			ToNumericUpDown.Enabled = true;
			if (sender != null)
                MModified = !(toTimeMode==TimeMarks.Time && toTime==(int)ToNumericUpDown.Value);
        }
        private void toTERadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!toGroupBox.Enabled)
                return;
            if (!toTERadioButton.Checked)
                return;
            ToNumericUpDown.Enabled = false;
            toTEComboBox.Enabled = true;
            if (sender != null)
                MModified = !(toTimeMode == TimeMarks.TE && toTEName == (string)toTEComboBox.SelectedItem);
        }
        private void toTEComboBox_DropDown(object sender, System.EventArgs e)
        {
            if (!toGroupBox.Enabled)
                return;
            string[] teNames = thisDoc.TimeEvents?.Select(te => te.Name).ToArray();
            toTEComboBox.Items.Clear();
            if (teNames != null)
                toTEComboBox.Items.AddRange(teNames);
            toTEComboBox.Enabled = true;
        }
        #endregion

        #region Initialize, Record Settings
        /// <summary>
        /// Empty hook for subclasses to load stored settings into the controls.
        /// </summary>
        protected virtual void InitSettings()
        {
        }
        /// <summary>
        /// Empty hook; DoOnClosing calls it when the user answers Yes to the change dialog.
        /// </summary>
        protected virtual void RecordSettings()
        {
        }
        #endregion

        #region Destroy
        /// <summary>
        /// Releases the designer component container, if one was created, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
				components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.fromGroupBox = new System.Windows.Forms.GroupBox();
            this.fromBeginningRadioButton = new System.Windows.Forms.RadioButton();
            this.fromTimeRadioButton = new System.Windows.Forms.RadioButton();
            this.FromNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.fromTERadioButton = new System.Windows.Forms.RadioButton();
            this.fromTEComboBox = new System.Windows.Forms.ComboBox();
            this.toGroupBox = new System.Windows.Forms.GroupBox();
            this.toEndRadioButton = new System.Windows.Forms.RadioButton();
            this.toTimeRadioButton = new System.Windows.Forms.RadioButton();
            this.ToNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.toTERadioButton = new System.Windows.Forms.RadioButton();
            this.toTEComboBox = new System.Windows.Forms.ComboBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.fromGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FromNumericUpDown)).BeginInit();
            this.toGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // fromGroupBox
            // 
            this.fromGroupBox.Controls.Add(this.fromBeginningRadioButton);
            this.fromGroupBox.Controls.Add(this.fromTimeRadioButton);
            this.fromGroupBox.Controls.Add(this.FromNumericUpDown);
            this.fromGroupBox.Controls.Add(this.fromTERadioButton);
            this.fromGroupBox.Controls.Add(this.fromTEComboBox);
            this.fromGroupBox.Location = new System.Drawing.Point(12, 12);
            this.fromGroupBox.Name = "fromGroupBox";
            this.fromGroupBox.Size = new System.Drawing.Size(260, 108);
            this.fromGroupBox.TabIndex = 0;
            this.fromGroupBox.TabStop = false;
            this.fromGroupBox.Text = "From";
            // 
            // fromBeginningRadioButton
            // 
            this.fromBeginningRadioButton.Checked = true;
            this.fromBeginningRadioButton.Location = new System.Drawing.Point(12, 20);
            this.fromBeginningRadioButton.Name = "fromBeginningRadioButton";
            this.fromBeginningRadioButton.Size = new System.Drawing.Size(84, 20);
            this.fromBeginningRadioButton.TabIndex = 0;
            this.fromBeginningRadioButton.TabStop = true;
            this.fromBeginningRadioButton.Text = "Beginning";
            this.fromBeginningRadioButton.CheckedChanged += new System.EventHandler(this.fromBeginningRadioButton_CheckedChanged);
            // 
            // fromTimeRadioButton
            // 
            this.fromTimeRadioButton.Location = new System.Drawing.Point(12, 48);
            this.fromTimeRadioButton.Name = "fromTimeRadioButton";
            this.fromTimeRadioButton.Size = new System.Drawing.Size(84, 20);
            this.fromTimeRadioButton.TabIndex = 1;
            this.fromTimeRadioButton.Text = "Time";
            this.fromTimeRadioButton.CheckedChanged += new System.EventHandler(this.fromTimeRadioButton_CheckedChanged);
            // 
            // FromNumericUpDown
            // 
            this.FromNumericUpDown.Enabled = false;
            this.FromNumericUpDown.Location = new System.Drawing.Point(104, 48);
            this.FromNumericUpDown.Name = "FromNumericUpDown";
            this.FromNumericUpDown.Size = new System.Drawing.Size(140, 20);
            this.FromNumericUpDown.TabIndex = 2;
            this.FromNumericUpDown.ValueChanged += new System.EventHandler(this.FromNumericUpDown_ValueChanged);
            // 
            // fromTERadioButton
            // 
            this.fromTERadioButton.Location = new System.Drawing.Point(12, 76);
            this.fromTERadioButton.Name = "fromTERadioButton";
            this.fromTERadioButton.Size = new System.Drawing.Size(84, 20);
            this.fromTERadioButton.TabIndex = 3;
            this.fromTERadioButton.Text = "Event";
            this.fromTERadioButton.CheckedChanged += new System.EventHandler(this.fromTERadioButton_CheckedChanged);
            // 
            // fromTEComboBox
            // 
            this.fromTEComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fromTEComboBox.Enabled = false;
            this.fromTEComboBox.Location = new System.Drawing.Point(104, 76);
            this.fromTEComboBox.Name = "fromTEComboBox";
            this.fromTEComboBox.Size = new System.Drawing.Size(140, 21);
            this.fromTEComboBox.TabIndex = 4;
            this.fromTEComboBox.DropDown += new System.EventHandler(this.fromTEComboBox_DropDown);
            // 
            // toGroupBox
            // 
            this.toGroupBox.Controls.Add(this.toEndRadioButton);
            this.toGroupBox.Controls.Add(this.toTimeRadioButton);
            this.toGroupBox.Controls.Add(this.ToNumericUpDown);
            this.toGroupBox.Controls.Add(this.toTERadioButton);
            this.toGroupBox.Controls.Add(this.toTEComboBox);
            this.toGroupBox.Location = new System.Drawing.Point(12, 128);
            this.toGroupBox.Name = "toGroupBox";
            this.toGroupBox.Size = new System.Drawing.Size(260, 108);
            this.toGroupBox.TabIndex = 1;
            this.toGroupBox.TabStop = false;
            this.toGroupBox.Text = "To";
            // 
            // toEndRadioButton
            // 
            this.toEndRadioButton.Checked = true;
            this.toEndRadioButton.Location = new System.Drawing.Point(12, 20);
            this.toEndRadioButton.Name = "toEndRadioButton";
            this.toEndRadioButton.Size = new System.Drawing.Size(84, 20);
            this.toEndRadioButton.TabIndex = 0;
            this.toEndRadioButton.TabStop = true;
            this.toEndRadioButton.Text = "End";
            this.toEndRadioButton.CheckedChanged += new System.EventHandler(this.toEndRadioButton_CheckedChanged);
            // 
            // toTimeRadioButton
            // 
            this.toTimeRadioButton.Location = new System.Drawing.Point(12, 48);
            this.toTimeRadioButton.Name = "toTimeRadioButton";
            this.toTimeRadioButton.Size = new System.Drawing.Size(84, 20);
            this.toTimeRadioButton.TabIndex = 1;
            this.toTimeRadioButton.Text = "Time";
            this.toTimeRadioButton.CheckedChanged += new System.EventHandler(this.toTimeRadioButton_CheckedChanged);
            // 
            // ToNumericUpDown
            // 
            this.ToNumericUpDown.Enabled = false;
            this.ToNumericUpDown.Location = new System.Drawing.Point(104, 48);
            this.ToNumericUpDown.Name = "ToNumericUpDown";
            this.ToNumericUpDown.Size = new System.Drawing.Size(140, 20);
            this.ToNumericUpDown.TabIndex = 2;
            this.ToNumericUpDown.ValueChanged += new System.EventHandler(this.ToNumericUpDown_ValueChanged);
            // 
            // toTERadioButton
            // 
            this.toTERadioButton.Location = new System.Drawing.Point(12, 76);
            this.toTERadioButton.Name = "toTERadioButton";
            this.toTERadioButton.Size = new System.Drawing.Size(84, 20);
            this.toTERadioButton.TabIndex = 3;
            this.toTERadioButton.Text = "Event";
            this.toTERadioButton.CheckedChanged += new System.EventHandler(this.toTERadioButton_CheckedChanged);
            // 
            // toTEComboBox
            // 
            this.toTEComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toTEComboBox.Enabled = false;
            this.toTEComboBox.Location = new System.Drawing.Point(104, 76);
            this.toTEComboBox.Name = "toTEComboBox";
            this.toTEComboBox.Size = new System.Drawing.Size(140, 21);
            this.toTEComboBox.TabIndex = 4;
            this.toTEComboBox.DropDown += new System.EventHandler(this.toTEComboBox_DropDown);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(197, 244);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 24);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.Click += new System.EventHandler(this.DoClose);
            // 
            // FromToForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 276);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.toGroupBox);
            this.Controls.Add(this.fromGroupBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FromToForm";
            this.Text = "Specify Start/End";
            this.fromGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FromNumericUpDown)).EndInit();
            this.toGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
