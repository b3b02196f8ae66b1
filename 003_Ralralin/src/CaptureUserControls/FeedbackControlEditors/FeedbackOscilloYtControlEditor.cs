using System;
using System.ComponentModel;
using System.Windows.Forms;
using IxlaLix;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.CaptureUserControls.FeedbackControlEditors {
   /// <summary>
   /// Oscilloscope editor for plots of one value over time, with value range, time range and
   /// interval fields.
   /// </summary>
   public class FeedbackOscilloYtControlEditor
      : FeedbackOscilloControlEditor {

      private IContainer components;
      private FloatTextBox minFloatTextBox;
      private FloatTextBox maxFloatTextBox;
      private Label rangeLabel;
      private FloatTextBox tMinFloatTextBox;
      private FloatTextBox tMaxFloatTextBox;
      private FloatTextBox intervalFloatTextBox;
      private Label minLabel;
      private Label maxLabel;
      private Label tMinLabel;
      private Label tMaxLabel;

      public FeedbackOscilloYtControlEditor(
      ) {

      }

      #region TabPages Init

      /// <summary>
      /// Replaces the inherited settings tab fill to cover the min/max value and tMin/tMax time
      /// fields.
      /// </summary>
      protected override void InitSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      protected override void GetSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      /// <summary>
      /// Overridden so the value range fields can follow a newly chosen Y variable.
      /// </summary>
      protected override void OnVarYChanged(
         CVariable VarY
      ) {

      }


      /// <summary>
      /// Switches only the graduation fields that this editor declares.
      /// </summary>
      protected override void EnableGraduationsFields(
         bool enable
      ) {

      }


      private void VarYComboBox_SelectedIndexChanged(
         object sender,
         EventArgs e
      ) {

      }

      private void VarYComboBox_Leave(
         object sender,
         EventArgs e
      ) {

      }

      private void selectBackgroundImageButton_Click(
         Object sender,
         EventArgs e
      ) {

      }

      private void triggerVarComboBox_Leave(
         object sender,
         EventArgs e
      ) {

      }

      private void shapeGenerateButton_Click(
         Object sender,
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
