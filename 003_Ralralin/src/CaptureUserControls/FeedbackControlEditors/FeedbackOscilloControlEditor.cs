/*
 * Oscilloscope editor that sits between the gauge editor and the YX and Yt editors. It forwards
 * filling, the Appearance read and EndEdit to the gauge editor, and declares mode, trigger, shape,
 * background and graduation fields with virtual hooks for them. Its constructor subscribes
 * handlers to the mode and trigger combos, the comparison radio buttons and several check boxes.
 * None of those handlers takes any action, so changing those fields has no effect on the control.
 * Settings handling comes from the YX and Yt editors.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IxlaLix;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.CaptureUserControls.FeedbackControlEditors {
   public class FeedbackOscilloControlEditor
      : FeedbackGaugeControlEditor {

      protected string backGroundImageFileName;
      protected string shapeFileName;
      private ImageList imageList1;
      private IContainer components;
      private TabPage modeTabPage;
      private TabPage triggerTabPage;
      protected Label trigUnitLabel;
      protected RadioButton greaterRadioButton;
      protected FloatTextBox thresholdFloatTextBox;
      protected Label thresholdLabel;
      protected ComboBox triggerVarComboBox;
      protected Label label1;
      protected CheckBox triggerActivatedCheckBox;
      protected RadioButton lowerRadioButton;
      protected ComboBox shapeComboBox;
      protected PictureBox shapePictureBox;
      protected IntegerTextBox shapeHeightIntegerTextBox;
      protected IntegerTextBox shapeWidthIntegerTextBox;
      protected Label shapeHeightLabel;
      protected Label shapeWidthLabel;
      protected ComboBox modeComboBox;
      protected Label shapeLabel;
      protected Label modeLabel;
      private NumericUpDown shapeNumericUpDown;
      protected CheckBox showBackgroundImageCheckBox;
      protected Label backgroundImageLabel;
      protected Button selectBackgroundImageButton;
      private Label graduationsLabel;
      private CheckBox tickCheckBox;
      private CheckBox diagonalsCheckBox;
      private Panel curveStylePanel;
      private FloatTextBox markSizeFloatTextBox;
      private RadioButton rhombusRadioButton;
      private RadioButton circleRadioButton;
      private RadioButton noneRadioButton;
      private Label curveStyleLabel;
      private CheckBox markCheckBox;
      private Label markLabel;
      private CheckBox dashCheckBox;

      public FeedbackOscilloControlEditor(
      ) {
         InitializeComponent();

         EventHandler modeChanged = new EventHandler(
             modeComboBox_SelectedIndexChanged);
         this.modeComboBox.SelectedIndexChanged += modeChanged;

         EventHandler triggerVarChanged = new EventHandler(
             triggerVarComboBox_SelectedIndexChanged);
         this.triggerVarComboBox.SelectedIndexChanged += triggerVarChanged;

         // lowerRadioButton gets this handler and OnLowerRadioButtonChecked below. Both run, in
         // subscription order, on each check change, whether the button gains or loses its check.
         EventHandler lowerChanged = new EventHandler(
             lowerRadioButton_CheckedChanged);
         this.lowerRadioButton.CheckedChanged += lowerChanged;

         // greaterRadioButton likewise gets this handler and OnGreaterRadioButtonChecked.
         EventHandler greaterChanged = new EventHandler(
            greaterRadioButton_CheckedChanged);
         this.greaterRadioButton.CheckedChanged += greaterChanged;

         EventHandler triggerActivatedChanged = new EventHandler(
            triggerActivatedCheckBox_CheckedChanged);
         this.triggerActivatedCheckBox.CheckedChanged += triggerActivatedChanged;

         EventHandler showBackgroundImageChanged = new EventHandler(
            showBackgroundImageCheckBox_CheckedChanged);
         this.showBackgroundImageCheckBox.CheckedChanged += showBackgroundImageChanged;

         EventHandler tickChanged = new EventHandler(
            tickCheckBox_CheckedChanged);
         this.tickCheckBox.CheckedChanged += tickChanged;

         EventHandler diagonalsChanged = new EventHandler(
            diagonalsCheckBox_CheckedChanged);
         this.diagonalsCheckBox.CheckedChanged += diagonalsChanged;

         EventHandler lowerChecked = new EventHandler(
            OnLowerRadioButtonChecked);
         this.lowerRadioButton.CheckedChanged += lowerChecked;

         EventHandler greaterChecked = new EventHandler(
            OnGreaterRadioButtonChecked);
         this.greaterRadioButton.CheckedChanged += greaterChecked;

      }

      #region TabPages Init

      /// <summary>
      /// Forwards to the gauge editor, which fills General, Appearance and, through virtual
      /// dispatch, the most-derived InitSettingsTab.
      /// </summary>
      public override void InitFormWithFBControl(
         IFeedbackControl feedbackGauge
      ) {
         base.InitFormWithFBControl(feedbackGauge);
      }


      protected override void InitAppearenceTab(
         IFeedbackGauge feedbackGauge
      ) {
         base.InitAppearenceTab(feedbackGauge);
      }


      /// <summary>
      /// Filling Settings is left to the YX and Yt editors, which override this hook with their own
      /// ranges.
      /// </summary>
      protected override void InitSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      private void greaterRadioButton_CheckedChanged(
          object sender,
          System.EventArgs e
      ) {

      }


      /// <summary>
      /// The YX and Yt editors override this hook as well.
      /// </summary>
      protected virtual void EnableGraduationsFields(
         bool enable
      ) {

      }


      private void triggerActivatedCheckBox_CheckedChanged(
         Object sender,
         EventArgs e
      ) {

      }


      private void showBackgroundImageCheckBox_CheckedChanged(
         Object sender,
         EventArgs e
      ) {

      }

      #endregion TabPages Init

      #region TabPages Extract Values

      private void tickCheckBox_CheckedChanged(
         object sender,
         EventArgs e
      ) {

      }

      private void diagonalsCheckBox_CheckedChanged(
          object sender,
          EventArgs e
      ) {

      }

      private void OnLowerRadioButtonChecked(
         object sender,
         EventArgs e
      ) {

      }

      private void RadioButtonClicked(
         RadioButton radioButton
      ) {

      }


      private void OnGreaterRadioButtonChecked(
         Object sender,
         EventArgs e
      ) {

      }

      private void modeComboBox_SelectedIndexChanged(
         Object sender,
         EventArgs e
      ) {

      }

      private void triggerVarComboBox_SelectedIndexChanged(
         Object sender,
         EventArgs e
      ) {

      }

      private void lowerRadioButton_CheckedChanged(
         Object sender,
         EventArgs e
      ) {

      }

      /// <summary>
      /// The mode and trigger hooks are not in the InitFormWithFBControl chain shown, so they run
      /// only if an override calls them.
      /// </summary>
      protected virtual void InitModeTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      private void shapeLoad_Click(
         Object sender,
         EventArgs e
      ) {

      }

      private void triggerVarComboBox_TextChanged(
         Object sender,
         EventArgs e
      ) {

      }

      private void shapeSelect_Click(
          object sender,
          EventArgs e
      ) {

      }


      private void EnableShapeFields(
          bool bChecked
      ) {

      }

      protected virtual void InitTriggerTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      private void triggerCheckBox_Click(
          object sender,
          EventArgs e
      ) {

      }


      protected void EnableTriggerFields(
         bool enable
      ) {

      }
      #endregion

      #region TabPages Save Values

      /// <summary>
      /// The gauge editor writes General, then the variable, then Appearance, and then calls
      /// GetSettingsTab virtually, so the YX or Yt override is the one that runs.
      /// </summary>
      protected override void EndEdit(
      ) {
         base.EndEdit();
      }


      protected override void GetAppearenceTab(
         IFeedbackGauge feedbackGauge
      ) {
         base.GetAppearenceTab(feedbackGauge);
      }


      /// <summary>
      /// Does not call the gauge editor's version, which is empty, so nothing is lost.
      /// </summary>
      protected override void GetSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      /// <summary>
      /// Like the mode and trigger fill hooks, these read hooks are reached only when an override
      /// calls them; EndEdit calls only Appearance and Settings.
      /// </summary>
      protected virtual void GetModeTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      protected virtual void GetTriggerTab(
         IFeedbackGauge feedbackGauge
      ) {

      }
      #endregion TabPages Save Values

      protected override void Dispose(
         bool disposing
      ) {
         // Each class in this hierarchy has its own private components container. Each Dispose
         // frees its own container and then calls base, so every level is released.
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      /// <summary>
      /// The oscilloscopes draw their curve over the range of their variables, with no mode, trigger, shape,
      /// background image or graduations to set: those fields are made but not shown.
      /// </summary>
      private void InitializeComponent() {
         components = new Container();
         imageList1 = new ImageList(components);
         modeTabPage = new TabPage { Name = "modeTabPage", Text = "Mode" };
         triggerTabPage = new TabPage { Name = "triggerTabPage", Text = "Trigger" };
         trigUnitLabel = new Label();
         greaterRadioButton = new RadioButton { Text = "Greater" };
         thresholdFloatTextBox = new FloatTextBox();
         thresholdLabel = new Label { Text = "Threshold" };
         triggerVarComboBox = new ComboBox();
         label1 = new Label { Text = "Variable" };
         triggerActivatedCheckBox = new CheckBox { Text = "Activated" };
         lowerRadioButton = new RadioButton { Text = "Lower" };
         shapeComboBox = new ComboBox();
         shapePictureBox = new PictureBox();
         shapeHeightIntegerTextBox = new IntegerTextBox();
         shapeWidthIntegerTextBox = new IntegerTextBox();
         shapeHeightLabel = new Label { Text = "Height" };
         shapeWidthLabel = new Label { Text = "Width" };
         modeComboBox = new ComboBox();
         shapeLabel = new Label { Text = "Shape" };
         modeLabel = new Label { Text = "Mode" };
         shapeNumericUpDown = new NumericUpDown();
         showBackgroundImageCheckBox = new CheckBox { Text = "Background image" };
         backgroundImageLabel = new Label();
         selectBackgroundImageButton = new Button { Text = "..." };
         graduationsLabel = new Label { Text = "Graduations" };
         tickCheckBox = new CheckBox { Text = "Ticks" };
         diagonalsCheckBox = new CheckBox { Text = "Diagonals" };
         curveStylePanel = new Panel();
         markSizeFloatTextBox = new FloatTextBox();
         rhombusRadioButton = new RadioButton { Text = "Rhombus" };
         circleRadioButton = new RadioButton { Text = "Circle" };
         noneRadioButton = new RadioButton { Text = "None" };
         curveStyleLabel = new Label { Text = "Curve" };
         markCheckBox = new CheckBox { Text = "Marks" };
         markLabel = new Label { Text = "Marks" };
         dashCheckBox = new CheckBox { Text = "Dashed" };
         Name = "FeedbackOscilloControlEditor";
      }
   }

}
