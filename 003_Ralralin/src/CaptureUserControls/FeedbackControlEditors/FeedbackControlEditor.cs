using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses;
using IxlaLix;
using Ralralin.CaptureUserControls.FeedbackControlEditors;

namespace Ralralin.CaptureUserControls.FeedbackControlEditors {
   /// <summary>
   /// Base dialog for every feedback display editor; derived editors add the gauge, oscilloscope
   /// and plot-specific tabs on top of the general tab.
   /// </summary>
   public class FeedbackControlEditor : Form {
      protected IDocument thisDoc;

      /// <summary>
      /// The control being edited, kept apart from oldFeedbackControl so both are held while the
      /// dialog is open.
      /// </summary>
      protected IFeedbackControl editFeedbackControl;

      protected IFeedbackControl oldFeedbackControl;
      protected IFeedbackGauge editFeedbackGauge;
      protected bool canceled;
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

      /// <summary>
      /// Load is hooked here rather than in the designer, so derived editors inherit the handler
      /// without wiring it again.
      /// </summary>
      public FeedbackControlEditor(
      ) {

         EventHandler loadHandler = new EventHandler(
            FeedbackControlEditor_Load);
         this.Load += loadHandler;

      }


      private void FeedbackControlEditor_Load(
         object sender,
         EventArgs e
      ) {

      }


      /// <summary>
      /// Virtual so derived editors can extend document registration with their own
      /// document-dependent setup.
      /// </summary>
      public virtual void RegisterDoc(
         IDocument aDoc
      ) {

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
         editFeedbackControl = feedbackControl;
         editFeedbackGauge = feedbackControl as IFeedbackGauge;
         InitFormWithFBControl(feedbackControl);
         Show();
      }

      /// <summary>
      /// In debug builds, an editor given an id shows it on its control.
      /// </summary>
      public int DebugID { get; set; }

      public bool DebugHaveToDisplayIndex() => DebugID != 0;

      public virtual void InitFormWithFBControl(
         IFeedbackControl feedbackControl
      ) {

      }


      private void InitGeneralTab(
         IFeedbackControl feedbackControl
      ) {

      }

      private void InitToolTip(
         IFeedbackControl feedbackControl
      ) {

      }

      /// <summary>
      /// Virtual so each derived editor can also save the fields of its own tabs.
      /// </summary>
      protected virtual void EndEdit(
      ) {

      }

      private void OkBut_Click(
          object sender,
          EventArgs e
      ) {

      }

      private void visibleCheckBox_CheckedChanged(
         object sender,
         EventArgs e
      ) {

      }

      private void NameTextBox_LostFocus(
         object sender,
         EventArgs e
      ) {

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

      }

      private void InitializeComponent(
      ) {

      }
   }

}
