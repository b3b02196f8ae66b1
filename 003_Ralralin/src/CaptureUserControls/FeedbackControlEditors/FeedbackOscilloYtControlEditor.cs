/*
 * Editor for time-based oscilloscopes. It adds a Settings tab with the gauge's value range and a
 * From/To pair in seconds that maps onto the control's TimeWindow. When filled, From is 0 and To
 * shows the window length. On OK the window becomes To minus From if To is larger. Choosing a new
 * Y variable loads that variable's gauge range into Min and Max.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IxlaLix;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.CaptureUserControls.FeedbackControlEditors {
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
         InitializeComponent();

      }

      #region TabPages Init

      protected override void InitSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {
         if (feedbackGauge is GaugeControl gauge) {
            minFloatTextBox.Value = gauge.MinAccessibleRange;
            maxFloatTextBox.Value = gauge.MaxAccessibleRange;
         }
         tMinFloatTextBox.Value = 0;
         // A gauge that is not an OscilloYtControl shows 0.
         tMaxFloatTextBox.Value = (feedbackGauge as OscilloYtControl)?.TimeWindow ?? 0;
      }


      protected override void GetSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {
         if (feedbackGauge is GaugeControl gauge) {
            gauge.MinAccessibleRange = minFloatTextBox.Value;
            gauge.MaxAccessibleRange = maxFloatTextBox.Value;
         }
         // From 2 and To 10 give a window of 8. If To is not above From, for example 5 and 5, the
         // window is left unchanged.
         if (feedbackGauge is OscilloYtControl oscillo && tMaxFloatTextBox.Value > tMinFloatTextBox.Value)
            oscillo.TimeWindow = tMaxFloatTextBox.Value - tMinFloatTextBox.Value;
      }


      /// <summary>
      /// Runs only after filling, from the Y TextChanged handler, so loading a gauge keeps its
      /// stored range.
      /// </summary>
      protected override void OnVarYChanged(
         CVariable VarY
      ) {
         base.OnVarYChanged(VarY);
         minFloatTextBox.Value = VarY.GaugeMin;
         maxFloatTextBox.Value = VarY.GaugeMax;
      }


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
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      /// <summary>
      /// Added after the Appearance tab that the gauge editor's constructor created, so Settings is
      /// the third tab.
      /// </summary>
      private void InitializeComponent() {
         components = new Container();
         rangeLabel = new Label { Text = "Values", Location = new System.Drawing.Point(8, 14), Size = new System.Drawing.Size(96, 16) };
         minLabel = new Label { Text = "Min", Location = new System.Drawing.Point(112, 14), Size = new System.Drawing.Size(30, 16) };
         minFloatTextBox = new FloatTextBox { Name = "minFloatTextBox", Location = new System.Drawing.Point(144, 12), Size = new System.Drawing.Size(70, 20) };
         maxLabel = new Label { Text = "Max", Location = new System.Drawing.Point(222, 14), Size = new System.Drawing.Size(30, 16) };
         maxFloatTextBox = new FloatTextBox { Name = "maxFloatTextBox", Location = new System.Drawing.Point(254, 12), Size = new System.Drawing.Size(70, 20) };
         tMinLabel = new Label { Text = "From (s)", Location = new System.Drawing.Point(8, 42), Size = new System.Drawing.Size(96, 16) };
         tMinFloatTextBox = new FloatTextBox { Name = "tMinFloatTextBox", Location = new System.Drawing.Point(112, 40), Size = new System.Drawing.Size(70, 20) };
         tMaxLabel = new Label { Text = "To (s)", Location = new System.Drawing.Point(190, 42), Size = new System.Drawing.Size(60, 16) };
         tMaxFloatTextBox = new FloatTextBox { Name = "tMaxFloatTextBox", Location = new System.Drawing.Point(254, 40), Size = new System.Drawing.Size(70, 20) };
         settingsTabPage.Controls.AddRange(new Control[] { rangeLabel, minLabel, minFloatTextBox, maxLabel, maxFloatTextBox, tMinLabel, tMinFloatTextBox, tMaxLabel, tMaxFloatTextBox });
         tabControl1.TabPages.Add(settingsTabPage);
         Name = "FeedbackOscilloYtControlEditor";
      }
      #endregion TabPages Save Values
   }

}
