/*
 * Editor for X–Y oscilloscopes. It adds an X variable combo to General, filled from the same
 * variable list as Y, and a Settings tab holding Y min and max. Settings are filled from the
 * OscilloYXControl's X variable name and the gauge's accessible range, and are written back in the
 * same way when EndEdit reaches GetSettingsTab. Choosing a new Y variable replaces min and max
 * with that variable's gauge range. The theta, scale, interval, time and X range fields are
 * created without being placed on a tab.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IxlaLix;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.CaptureUserControls.FeedbackControlEditors {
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
         InitializeComponent();

         EventHandler varXTextChanged = new System.EventHandler(
            VarXComboBox_TextChanged);
         this.VarXComboBox.TextChanged += varXTextChanged;

         EventHandler varXLeave = new System.EventHandler(
            VarXComboBox_Leave);
         this.VarXComboBox.Leave += varXLeave;

         EventHandler thetaLeave = new System.EventHandler(
            thetaFloatTextBox_Leave);
         this.thetaFloatTextBox.Leave += thetaLeave;

         EventHandler rangeChanged = new EventHandler(
            rangeRadioButton_CheckedChanged);
         this.rangeRadioButton.CheckedChanged += rangeChanged;

         EventHandler manualChanged = new EventHandler(
            manualRadioButton_CheckedChanged);
         this.manualRadioButton.CheckedChanged += manualChanged;

      }

      #region TabPages Init

      /// <summary>The X variable is chosen among the same variables as Y.</summary>
      public override void RegisterDoc(
         IDocument aDoc
      ) {
         // The base refills the Y combo first. X gets the same names and is cleared first so a
         // repeated registration does not add duplicates.
         base.RegisterDoc(aDoc);
         VarXComboBox.Items.Clear();
         foreach (CVariable variable in AppState.Parameters.Vars)
            VarXComboBox.Items.Add(variable.Name);
      }

      protected override void InitSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {
         // A gauge that is not an OscilloYXControl, or one with a null X name, shows an empty box.
         VarXComboBox.Text = (feedbackGauge as OscilloYXControl)?.VarXName ?? "";
         if (feedbackGauge is GaugeControl gauge) {
            // The values shown are the gauge's stored range, not the variable's defaults. They
            // change only when the user picks a new Y variable.
            minFloatTextBox.Value = gauge.MinAccessibleRange;
            maxFloatTextBox.Value = gauge.MaxAccessibleRange;
         }
      }


      protected override void GetSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {
         // The X name is written only when it differs, so an unchanged X leaves the control's
         // setter alone.
         if (feedbackGauge is OscilloYXControl oscillo && VarXComboBox.Text != oscillo.VarXName)
            oscillo.VarXName = VarXComboBox.Text;
         if (feedbackGauge is GaugeControl gauge) {
            // Example: picking a Y variable whose gauge range is 0 to 100 fills 0 and 100 through
            // OnVarYChanged, and OK stores those values unless they are edited.
            gauge.MinAccessibleRange = minFloatTextBox.Value;
            gauge.MaxAccessibleRange = maxFloatTextBox.Value;
         }
      }


      protected override void OnVarYChanged(
         CVariable VarY
      ) {
         // Reached only from the Y TextChanged handler after filling, so loading a gauge keeps its
         // stored range.
         base.OnVarYChanged(VarY);
         minFloatTextBox.Value = VarY.GaugeMin;
         maxFloatTextBox.Value = VarY.GaugeMax;
      }


      private void VarXComboBox_TextChanged(
         object sender,
         EventArgs e
      ) {
         // The tooltip is set only on an exact match, and it keeps its last name when the text
         // stops matching.
         if (initialized && AppState.Parameters.Vars.FindExact(VarXComboBox.Text) is CVariable varX)
            toolTip1.SetToolTip(VarXComboBox, varX.Name);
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
         // X is trimmed on Leave, while Y is trimmed on LostFocus.
         VarXComboBox.Text = VarXComboBox.Text.Trim();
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
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      /// <summary>
      /// The base constructors run first and add General and then Appearance. Adding Settings here
      /// puts it third.
      /// </summary>
      private void InitializeComponent() {
         components = new Container();
         varXLabel = new Label { Text = "X variable", Location = new System.Drawing.Point(8, 180), Size = new System.Drawing.Size(96, 16) };
         VarXComboBox = new ComboBox { Name = "VarXComboBox", Location = new System.Drawing.Point(112, 178), Size = new System.Drawing.Size(248, 21) };
         thetaFloatTextBox = new FloatTextBox();
         thetaLabel = new Label();
         scalePanel = new Panel();
         rangeRadioButton = new RadioButton();
         manualRadioButton = new RadioButton();
         intervalFloatTextBox = new FloatTextBox();
         intervalLabel = new Label();
         autoRadioButton = new RadioButton();
         minLabel = new Label { Text = "Y min", Location = new System.Drawing.Point(8, 14), Size = new System.Drawing.Size(60, 16) };
         minFloatTextBox = new FloatTextBox { Name = "minFloatTextBox", Location = new System.Drawing.Point(112, 12), Size = new System.Drawing.Size(70, 20) };
         maxLabel = new Label { Text = "Y max", Location = new System.Drawing.Point(190, 14), Size = new System.Drawing.Size(60, 16) };
         maxFloatTextBox = new FloatTextBox { Name = "maxFloatTextBox", Location = new System.Drawing.Point(254, 12), Size = new System.Drawing.Size(70, 20) };
         tMinFloatTextBox = new FloatTextBox();
         tMinLabel = new Label();
         tMaxFloatTextBox = new FloatTextBox();
         xMinFloatTextBox = new FloatTextBox();
         xMaxFloatTextBox = new FloatTextBox();
         tMaxLabel = new Label();
         xMinLabel = new Label();
         xMaxLabel = new Label();
         // The curve is drawn across the range its X values take: theta, scale and X range are not set.
         genTabPage.Controls.Add(varXLabel);
         genTabPage.Controls.Add(VarXComboBox);
         settingsTabPage.Controls.AddRange(new Control[] { minLabel, minFloatTextBox, maxLabel, maxFloatTextBox });
         tabControl1.TabPages.Add(settingsTabPage);
         Name = "FeedbackOscilloYXControlEditor";
      }
      #endregion TabPages Save Values
   }

}
