/*
 * Extends the base editor for gauges with a Y variable combo on the General tab, an Appearance tab
 * for border and curve colour, and Settings hooks for subclasses. Filling calls the base first,
 * then clears initialized again while setting its own fields. EndEdit writes the base fields
 * first, then the variable if it changed, then Appearance and Settings, and then repaints.
 * OnVarYChanged, InitSettingsTab and GetSettingsTab are where derived editors add range handling.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using IxlaLix;

using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.CaptureUserControls.FeedbackControlEditors {

   public class FeedbackGaugeControlEditor
      : FeedbackControlEditor {

      private IContainer components;
      protected ComboBox VarYComboBox;
      protected Label VarYLabel;
      protected ComboBox borderStyleComboBox;
      protected ColorSelector curveColorSelector;
      private Label borderStyleLabel;
      protected Label curveColorLabel;
      protected TabPage appearenceTabPage;
      protected TabPage settingsTabPage;

      /// <summary>
      /// Default Constructor
      /// </summary>
      public FeedbackGaugeControlEditor(
      ) {
         InitializeComponent();

         // TextChanged fires on typing as well as on selection. The handler acts only on an exact
         // variable name.
         EventHandler varYTextChanged = new System.EventHandler(
            VarYComboBox_TextChanged);
         this.VarYComboBox.TextChanged += varYTextChanged;

         EventHandler varYLostFocus = new System.EventHandler(
            VarYComboBox_LostFocus);
         this.VarYComboBox.LostFocus += varYLostFocus;

      }


      /// <summary>
      /// Refills the editor from the gauge it edits.
      /// </summary>
      public void UpdateDisplay() => InitFormWithFBControl(editFeedbackControl);

      /// <summary>
      /// The variables offered are those the feedback displays show: the capture's definitions.
      /// </summary>
      public override void RegisterDoc(
         IDocument aDoc
      ) {
         base.RegisterDoc(aDoc);
         // The list is cleared first so a repeated registration does not add the names twice. The
         // names come from AppState.Parameters.Vars, not from aDoc.
         VarYComboBox.Items.Clear();
         foreach (CVariable variable in AppState.Parameters.Vars)
            VarYComboBox.Items.Add(variable.Name);
      }



      public override void InitFormWithFBControl(
         IFeedbackControl feedbackControl
      ) {
         base.InitFormWithFBControl(feedbackControl);
         // The base set the flag to true. It is cleared again so the VarY text assignment below
         // does not reach OnVarYChanged, which in derived editors would overwrite the gauge's
         // stored range with the variable's defaults.
         initialized = false;
         // A hard cast, so a control that is not an IFeedbackGauge throws InvalidCastException
         // here.
         IFeedbackGauge feedbackGauge = (IFeedbackGauge)feedbackControl;
         VarYComboBox.Text = feedbackGauge.VarName ?? "";
         InitAppearenceTab(feedbackGauge);
         InitSettingsTab(feedbackGauge);
         initialized = true;
      }

      protected virtual void InitAppearenceTab(
         IFeedbackGauge feedbackGauge
      ) {
         // The list holds every BorderTypes value, so any defined value the gauge returns is found
         // and selected.
         borderStyleComboBox.SelectedItem = feedbackGauge.BorderType;
         curveColorSelector.Color = feedbackGauge.CurveColor;
      }


      protected virtual void InitSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {
      }


      // this method is overidden in derived classes with IFeedbackGauge
      // with settingsTab
      protected override void EndEdit(
      ) {
         base.EndEdit();
         if (VarYComboBox.Text != editFeedbackGauge.VarName) {
            // The control takes its new variable with that variable's range, without refilling this editor
            // before the fields set here are read.
            editFeedbackControl.Editor = null;
            editFeedbackGauge.VarName = VarYComboBox.Text;
            editFeedbackControl.Editor = this;
         }
         // The tabs are read after the variable change, so a range typed on Settings overrides the
         // one the new variable brings.
         GetAppearenceTab(editFeedbackGauge);
         GetSettingsTab(editFeedbackGauge);
         (editFeedbackGauge as Control)?.Invalidate();
      }


      protected virtual void GetAppearenceTab(
         IFeedbackGauge feedbackGauge
      ) {
         // The pattern match skips the border when nothing is selected and SelectedItem is null.
         if (borderStyleComboBox.SelectedItem is BorderTypes borderType)
            feedbackGauge.BorderType = borderType;
         feedbackGauge.CurveColor = curveColorSelector.Color;
      }


      protected virtual void GetSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {
      }


      private void OkBut_Click(
          object sender,
          System.EventArgs e
      ) {

      }


      private void VarYComboBox_TextChanged(
         object sender,
         System.EventArgs e
      ) {
         // Partial or unknown names typed into the box are ignored. Only an exact match, after
         // filling has finished, reaches OnVarYChanged.
         if (initialized && AppState.Parameters.Vars.FindExact(VarYComboBox.Text) is CVariable varY)
            OnVarYChanged(varY);
      }

      protected virtual void OnVarYChanged(
         CVariable VarY
      ) {
         toolTip1.SetToolTip(VarYComboBox, VarY.Name);
      }


      private void VarYComboBox_LostFocus(
         object sender,
         System.EventArgs e
      ) {
         VarYComboBox.Text = VarYComboBox.Text.Trim();
      }


      protected override void Dispose(
         bool disposing
      ) {
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      /// <summary>
      /// The Settings tab is built here but added to tabControl1 only by subclasses. Enum.GetValues
      /// lists a number once for each name, so the Contains check keeps aliased values from
      /// appearing twice.
      /// </summary>
      private void InitializeComponent() {
         components = new Container();
         VarYLabel = new Label();
         VarYComboBox = new ComboBox();
         appearenceTabPage = new TabPage();
         borderStyleLabel = new Label();
         borderStyleComboBox = new ComboBox();
         curveColorLabel = new Label();
         curveColorSelector = new ColorSelector();
         settingsTabPage = new TabPage();
         // VarYLabel
         VarYLabel.Location = new System.Drawing.Point(8, 70);
         VarYLabel.Name = "VarYLabel";
         VarYLabel.Size = new System.Drawing.Size(96, 16);
         VarYLabel.Text = "Variable";
         // VarYComboBox
         VarYComboBox.Location = new System.Drawing.Point(112, 68);
         VarYComboBox.Name = "VarYComboBox";
         VarYComboBox.Size = new System.Drawing.Size(248, 21);
         genTabPage.Controls.Add(VarYLabel);
         genTabPage.Controls.Add(VarYComboBox);
         // appearenceTabPage
         appearenceTabPage.Controls.AddRange(new Control[] { borderStyleLabel, borderStyleComboBox, curveColorLabel, curveColorSelector });
         appearenceTabPage.Name = "appearenceTabPage";
         appearenceTabPage.Text = "Appearance";
         // borderStyleLabel
         borderStyleLabel.Location = new System.Drawing.Point(8, 14);
         borderStyleLabel.Name = "borderStyleLabel";
         borderStyleLabel.Size = new System.Drawing.Size(96, 16);
         borderStyleLabel.Text = "Border";
         // borderStyleComboBox
         borderStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
         borderStyleComboBox.Location = new System.Drawing.Point(112, 12);
         borderStyleComboBox.Name = "borderStyleComboBox";
         borderStyleComboBox.Size = new System.Drawing.Size(150, 21);
         foreach (BorderTypes borderType in Enum.GetValues(typeof(BorderTypes)))
            if (!borderStyleComboBox.Items.Contains(borderType))
               borderStyleComboBox.Items.Add(borderType);
         // curveColorLabel
         curveColorLabel.Location = new System.Drawing.Point(8, 42);
         curveColorLabel.Name = "curveColorLabel";
         curveColorLabel.Size = new System.Drawing.Size(96, 16);
         curveColorLabel.Text = "Colour";
         // curveColorSelector
         curveColorSelector.Location = new System.Drawing.Point(112, 40);
         curveColorSelector.Name = "curveColorSelector";
         curveColorSelector.Size = new System.Drawing.Size(150, 21);
         // settingsTabPage: the displays that have settings fill it and show it
         settingsTabPage.Name = "settingsTabPage";
         settingsTabPage.Text = "Settings";
         tabControl1.TabPages.Add(appearenceTabPage);
         Name = "FeedbackGaugeControlEditor";
      }
   }

}
