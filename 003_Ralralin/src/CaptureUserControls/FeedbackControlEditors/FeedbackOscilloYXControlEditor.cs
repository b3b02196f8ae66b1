using System;
using System.ComponentModel;
using System.Windows.Forms;
using IxlaLix;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.CaptureUserControls.FeedbackControlEditors {
   /// <summary>
   /// Oscilloscope editor for plotting one value against another: adds an X variable, theta, and a
   /// scale choice of auto, range or manual.
   /// </summary>
   public class FeedbackOscilloYXControlEditor
      : FeedbackOscilloControlEditor {

      private IContainer components;
      protected ComboBox VarXComboBox;
      private Label varXLabel;
      private FloatTextBox thetaFloatTextBox;
      private Label thetaLabel;
      private Panel scalePanel;
      private RadioButton rangeRadioButton;
      private RadioButton manualRadioButton;
      private FloatTextBox intervalFloatTextBox;
      private Label intervalLabel;
      private RadioButton autoRadioButton;
      private FloatTextBox minFloatTextBox;
      private FloatTextBox maxFloatTextBox;
      private FloatTextBox tMinFloatTextBox;
      private Label minLabel;
      private Label maxLabel;
      private Label tMinLabel;
      private FloatTextBox tMaxFloatTextBox;
      private FloatTextBox xMinFloatTextBox;
      private FloatTextBox xMaxFloatTextBox;
      private Label tMaxLabel;
      private Label xMinLabel;
      private Label xMaxLabel;

      public FeedbackOscilloYXControlEditor(
      ) {

         // The X variable box is wired like the inherited Y box: TextChanged while typing, Leave
         // when focus moves away.
         EventHandler varXTextChanged = new System.EventHandler(
            VarXComboBox_TextChanged);
         this.VarXComboBox.TextChanged += varXTextChanged;

         EventHandler varXLeave = new System.EventHandler(
            VarXComboBox_Leave);
         this.VarXComboBox.Leave += varXLeave;

         EventHandler thetaLeave = new System.EventHandler(
            thetaFloatTextBox_Leave);
         this.thetaFloatTextBox.Leave += thetaLeave;

         // Only range and manual get handlers here; the three scale buttons share one panel, so
         // checking one unchecks the others.
         EventHandler rangeChanged = new EventHandler(
            rangeRadioButton_CheckedChanged);
         this.rangeRadioButton.CheckedChanged += rangeChanged;

         EventHandler manualChanged = new EventHandler(
            manualRadioButton_CheckedChanged);
         this.manualRadioButton.CheckedChanged += manualChanged;

      }

      #region TabPages Init

      protected override void InitSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      protected override void GetSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      /// <summary>
      /// Overridden so the Y bounds and labels can follow the chosen Y variable.
      /// </summary>
      protected override void OnVarYChanged(
         CVariable VarY
      ) {

      }


      private void VarXComboBox_TextChanged(
         object sender,
         EventArgs e
      ) {

      }


      protected override void EnableGraduationsFields(
         bool enable
      ) {

      }


      private void VarXComboBox_SelectedIndexChanged(
         object sender,
         EventArgs e
      ) {

      }

      private void VarXComboBox_Leave(
         Object sender,
         EventArgs e
      ) {

      }

      private void thetaFloatTextBox_Leave(
         Object sender,
         EventArgs e
      ) {

      }

      private void selectBackgroundImageButton_Click(
         object sender,
         EventArgs e
      ) {

      }

      private void triggerVarComboBox_Leave(
         object sender,
         EventArgs e
      ) {

      }

      private void scaleGaugeButton_Click(
         Object sender,
         EventArgs e
      ) {

      }

      private void autoRadioButton_CheckedChanged(
         object sender,
         EventArgs e
      ) {

      }

      private void rangeRadioButton_CheckedChanged(
          object sender,
          EventArgs e
      ) {

      }

      private void manualRadioButton_CheckedChanged(
         object sender,
         EventArgs e
      ) {

      }

      /// <summary>
      /// Shared by the scale radio button handlers so each scale mode goes through one code path.
      /// </summary>
      private void ScaleRadioButtonClicked(
         RadioButton rb
      ) {

      }

      private void shapeGenerateButton_Click(
          object sender,
          EventArgs e
      ) {

      }
      #endregion TabPages Init

      #region TabPages Extract Values

      protected override void Dispose(
         bool disposing
      ) {

      }

      private void InitializeComponent() {

      }
      #endregion TabPages Save Values
   }

}
