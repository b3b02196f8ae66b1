using System;
using System.ComponentModel;
using System.Windows.Forms;

using IxlaLix;

using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.CaptureUserControls.FeedbackControlEditors {

   /// <summary>
   /// Editor for gauge displays: adds a Y variable choice plus appearance and settings tabs to the
   /// general editor.
   /// </summary>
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

         // Both TextChanged and LostFocus are handled, so typing in the box and leaving it each
         // reach a handler.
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

      public override void RegisterDoc(
         IDocument aDoc
      ) {

      }



      /// <summary>
      /// Overrides the base fill so the gauge tabs are filled as well.
      /// </summary>
      public override void InitFormWithFBControl(
         IFeedbackControl feedbackControl
      ) {

      }

      /// <summary>
      /// Virtual, so derived editors can replace how the appearance tab is filled for their display
      /// type.
      /// </summary>
      protected virtual void InitAppearenceTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      protected virtual void InitSettingsTab(
         IFeedbackGauge feedbackGauge
      ) {

      }


      // this method is overidden in derived classes with IFeedbackGauge
      // with settingsTab
      protected override void EndEdit(
      ) {

      }


      /// <summary>
      /// Read-back counterpart of InitAppearenceTab; overrides should save the same fields that the
      /// matching Init method shows.
      /// </summary>
      protected virtual void GetAppearenceTab(
         IFeedbackGauge feedbackGauge
      ) {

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

      }

      /// <summary>
      /// Hook for derived editors whose ranges or labels follow the chosen Y variable.
      /// </summary>
      protected virtual void OnVarYChanged(
         CVariable VarY
      ) {

      }


      private void VarYComboBox_LostFocus(
         object sender,
         System.EventArgs e
      ) {

      }


      protected override void Dispose(
         bool disposing
      ) {

      }

      private void InitializeComponent() {

      }
   }

}
