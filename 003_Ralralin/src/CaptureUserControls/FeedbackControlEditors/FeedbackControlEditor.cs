/*
 * A modeless WinForms dialog that edits a feedback control's name, visibility and fore and back
 * colours in place. ShowEditor stores the control, registers its document when it is a
 * GaugeControl, fills the fields through the virtual InitFormWithFBControl and shows the form. OK
 * runs the virtual EndEdit, which writes the fields back, and then hides the form. Cancel, Escape
 * and a user close set canceled and hide the form without writing anything. Derived editors extend
 * RegisterDoc, InitFormWithFBControl and EndEdit to handle their extra tabs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses;
using IxlaLix;
using Ralralin.CaptureUserControls.FeedbackControlEditors;

namespace Ralralin.CaptureUserControls.FeedbackControlEditors {
   public class FeedbackControlEditor : Form {
      /// <summary>
      /// Set by RegisterDoc. ShowEditor replaces it only for GaugeControl targets, so any other
      /// control keeps the document registered before it.
      /// </summary>
      protected IDocument thisDoc;

      protected IFeedbackControl editFeedbackControl;

      /// <summary>
      /// ShowEditor gives this the same reference as editFeedbackControl.
      /// </summary>
      protected IFeedbackControl oldFeedbackControl;
      /// <summary>
      /// Null when the edited control is not an IFeedbackGauge.
      /// </summary>
      protected IFeedbackGauge editFeedbackGauge;
      /// <summary>
      /// Cleared by ShowEditor and set by Cancel or a user close. EndEdit does not run on those
      /// paths.
      /// </summary>
      protected bool canceled;
      /// <summary>
      /// False while fields are being filled programmatically, so change handlers that check it
      /// ignore those assignments.
      /// </summary>
      protected bool initialized;
      private IContainer components;
      protected ToolTip toolTip1;
      private ColorSelector colorSelector1;
      private ColorSelector colorSelector2;
      private PictureBox pictureBox1;
      private PictureBox pictureBox2;
      protected TabControl tabControl1;
      protected Button OkBut;
      private Label label2;
      private Label label3;
      protected TextBox NameTextBox;
      protected Button CancelBut;
      private Label label4;
      protected TabPage genTabPage;
      private CheckBox visibleCheckBox;
      private Label label5;

      public FeedbackControlEditor(
      ) {

         InitializeComponent();

         // Load is raised once, before the form is first shown. The General tab opens the first
         // time, and later ShowEditor calls keep whichever tab was last selected.
         EventHandler loadHandler = new EventHandler(
            FeedbackControlEditor_Load);
         this.Load += loadHandler;

      }


      private void FeedbackControlEditor_Load(
         object sender,
         EventArgs e
      ) {
         tabControl1.SelectedTab = genTabPage;
      }


      public virtual void RegisterDoc(
         IDocument aDoc
      ) {
         thisDoc = aDoc;
      }


      /// <summary>
      /// Entry point for filling the dialog from a control; derived editors override it to fill
      /// their extra tabs as well.
      /// </summary>
      /// <summary>
      /// Fills the editor from the control and shows it.
      /// </summary>
      public void ShowEditor(
         IFeedbackControl feedbackControl
      ) {
         // The editor works on the live control, so values change only when EndEdit writes them on
         // OK.
         editFeedbackControl = feedbackControl;
         oldFeedbackControl = feedbackControl;
         editFeedbackGauge = feedbackControl as IFeedbackGauge;
         if (feedbackControl is GaugeControl gauge)
            RegisterDoc(gauge.Document);
         canceled = false;
         // Fields are filled before Show so the form appears with the control's values. Derived
         // overrides fill their own tabs in the same call.
         InitFormWithFBControl(feedbackControl);
         // A control of kind Gauge named Tank1 gives the title "Gauge Tank1".
         Text = feedbackControl.Kind + " " + feedbackControl.Name;
         // Show is modeless and returns at once. Activate brings the form to the front if it is
         // already visible.
         Show();
         Activate();
      }

      /// <summary>
      /// In debug builds, an editor given an id shows it on its control.
      /// </summary>
      public int DebugID { get; set; }

      /// <summary>
      /// Any nonzero id counts as set, and 0 means none.
      /// </summary>
      public bool DebugHaveToDisplayIndex() => DebugID != 0;

      public virtual void InitFormWithFBControl(
         IFeedbackControl feedbackControl
      ) {
         // Derived overrides call this first and then clear and set the flag again around their
         // own fields.
         initialized = false;
         InitGeneralTab(feedbackControl);
         InitToolTip(feedbackControl);
         initialized = true;
      }


      private void InitGeneralTab(
         IFeedbackControl feedbackControl
      ) {
         NameTextBox.Text = feedbackControl.Name;
         // A feedback control that is not a WinForms Control has no Visible property, so the box
         // is shown checked for it.
         visibleCheckBox.Checked = !(feedbackControl is Control control) || control.Visible;
         colorSelector1.Color = feedbackControl.ForeColor;
         colorSelector2.Color = feedbackControl.BackColor;
      }

      private void InitToolTip(
         IFeedbackControl feedbackControl
      ) {
         toolTip1.SetToolTip(NameTextBox, "Name of the " + feedbackControl.Kind + " display");
         toolTip1.SetToolTip(visibleCheckBox, "Shows or hides the display");
      }

      protected virtual void EndEdit(
      ) {
         // The name is trimmed, so "  Tank1 " is saved as "Tank1".
         editFeedbackControl.Name = NameTextBox.Text.Trim();
         editFeedbackControl.ForeColor = colorSelector1.Color;
         editFeedbackControl.BackColor = colorSelector2.Color;
         // Only a WinForms Control gets its visibility applied and a repaint. Other feedback
         // controls get only the name and colours.
         if (editFeedbackControl is Control control) {
            control.Visible = visibleCheckBox.Checked;
            control.Invalidate();
         }
      }

      private void OkBut_Click(
          object sender,
          EventArgs e
      ) {
         EndEdit();
         Hide();
      }

      private void CancelBut_Click(
          object sender,
          EventArgs e
      ) {
         canceled = true;
         Hide();
      }

      /// <summary>
      /// The control keeps its editor: closing it only hides it.
      /// </summary>
      protected override void OnFormClosing(
         FormClosingEventArgs e
      ) {
         base.OnFormClosing(e);
         // base runs first, so FormClosing subscribers see the close. A close with reason
         // UserClosing becomes a hide, which keeps the form for the next ShowEditor; other
         // reasons, such as application exit, proceed.
         if (e.CloseReason == CloseReason.UserClosing) {
            e.Cancel = true;
            canceled = true;
            Hide();
         }
      }

      private void visibleCheckBox_CheckedChanged(
         object sender,
         EventArgs e
      ) {
         // Hiding takes effect only on OK because EndEdit applies Visible, so the label warns
         // about it while the box is unchecked.
         label5.Text = visibleCheckBox.Checked ? "" : "The display is hidden once OK is pressed.";
      }

      private void NameTextBox_LostFocus(
         object sender,
         EventArgs e
      ) {
         NameTextBox.Text = NameTextBox.Text.Trim();
      }

      private void posX_LostFocus(
         object sender,
         EventArgs e
      ) {

      }

      private void posY_LostFocus(
         object sender,
         EventArgs e
      ) {

      }

      protected override void Dispose(
         bool disposing
      ) {
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      /// <summary>
      /// AcceptButton and CancelButton make Enter and Escape click OK and Cancel, so Escape takes
      /// the cancel path. Bottom-right anchors keep both buttons in the corner when the window is
      /// resized.
      /// </summary>
      private void InitializeComponent(
      ) {
         components = new Container();
         toolTip1 = new ToolTip(components);
         tabControl1 = new TabControl();
         genTabPage = new TabPage();
         label2 = new Label();
         NameTextBox = new TextBox();
         visibleCheckBox = new CheckBox();
         label3 = new Label();
         colorSelector1 = new ColorSelector();
         label4 = new Label();
         colorSelector2 = new ColorSelector();
         label5 = new Label();
         pictureBox1 = new PictureBox();
         pictureBox2 = new PictureBox();
         OkBut = new Button();
         CancelBut = new Button();
         tabControl1.SuspendLayout();
         genTabPage.SuspendLayout();
         SuspendLayout();
         // tabControl1
         tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         tabControl1.Controls.Add(genTabPage);
         tabControl1.Location = new System.Drawing.Point(8, 8);
         tabControl1.Name = "tabControl1";
         tabControl1.Size = new System.Drawing.Size(384, 232);
         // genTabPage
         genTabPage.Controls.AddRange(new Control[] { label2, NameTextBox, visibleCheckBox, label3, colorSelector1, pictureBox1, label4, colorSelector2, pictureBox2, label5 });
         genTabPage.Name = "genTabPage";
         genTabPage.Text = "General";
         // label2
         label2.Location = new System.Drawing.Point(8, 14);
         label2.Name = "label2";
         label2.Size = new System.Drawing.Size(96, 16);
         label2.Text = "Name";
         // NameTextBox
         NameTextBox.Location = new System.Drawing.Point(112, 12);
         NameTextBox.Name = "NameTextBox";
         NameTextBox.Size = new System.Drawing.Size(248, 20);
         NameTextBox.LostFocus += NameTextBox_LostFocus;
         // visibleCheckBox
         visibleCheckBox.Location = new System.Drawing.Point(112, 40);
         visibleCheckBox.Name = "visibleCheckBox";
         visibleCheckBox.Size = new System.Drawing.Size(120, 20);
         visibleCheckBox.Text = "Visible";
         visibleCheckBox.CheckedChanged += visibleCheckBox_CheckedChanged;
         // label3
         label3.Location = new System.Drawing.Point(8, 98);
         label3.Name = "label3";
         label3.Size = new System.Drawing.Size(96, 16);
         label3.Text = "Text colour";
         // colorSelector1
         colorSelector1.Location = new System.Drawing.Point(112, 96);
         colorSelector1.Name = "colorSelector1";
         colorSelector1.Size = new System.Drawing.Size(150, 21);
         // pictureBox1
         pictureBox1.Location = new System.Drawing.Point(270, 96);
         pictureBox1.Size = new System.Drawing.Size(0, 0);
         // label4
         label4.Location = new System.Drawing.Point(8, 126);
         label4.Name = "label4";
         label4.Size = new System.Drawing.Size(96, 16);
         label4.Text = "Background";
         // colorSelector2
         colorSelector2.Location = new System.Drawing.Point(112, 124);
         colorSelector2.Name = "colorSelector2";
         colorSelector2.Size = new System.Drawing.Size(150, 21);
         colorSelector2.TransparentButton = true;
         // pictureBox2
         pictureBox2.Location = new System.Drawing.Point(270, 124);
         pictureBox2.Size = new System.Drawing.Size(0, 0);
         // label5
         label5.Location = new System.Drawing.Point(8, 160);
         label5.Name = "label5";
         label5.Size = new System.Drawing.Size(352, 16);
         // OkBut
         OkBut.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         OkBut.Location = new System.Drawing.Point(236, 248);
         OkBut.Name = "OkBut";
         OkBut.Size = new System.Drawing.Size(75, 23);
         OkBut.Text = "OK";
         OkBut.Click += OkBut_Click;
         // CancelBut
         CancelBut.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         CancelBut.Location = new System.Drawing.Point(317, 248);
         CancelBut.Name = "CancelBut";
         CancelBut.Size = new System.Drawing.Size(75, 23);
         CancelBut.Text = "Cancel";
         CancelBut.Click += CancelBut_Click;
         // FeedbackControlEditor
         AcceptButton = OkBut;
         CancelButton = CancelBut;
         ClientSize = new System.Drawing.Size(400, 280);
         Controls.Add(tabControl1);
         Controls.Add(OkBut);
         Controls.Add(CancelBut);
         FormBorderStyle = FormBorderStyle.SizableToolWindow;
         Name = "FeedbackControlEditor";
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
         genTabPage.ResumeLayout(false);
         genTabPage.PerformLayout();
         tabControl1.ResumeLayout(false);
         ResumeLayout(false);
      }
   }

}
