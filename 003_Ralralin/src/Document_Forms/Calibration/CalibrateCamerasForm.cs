/*
 * Shows how many of a document's camera models are ready, and makes every camera's calibration
 * relative to the first one. The label and the button are refreshed only when a document is
 * registered and after the button is clicked. The click changes the document and broadcasts the
 * change, so other document forms update.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;

namespace Ralralin.Document_Forms.Calibration
{
    /// <summary>
    /// The cameras calibration window of a 3D document: makes every camera's calibration relative
    /// to the first camera once all their models are ready.
    /// </summary>
    public class CalibrateCamerasForm : DocDependantForm
    {
        private Label stateLabel;
        private Button relativeButton;

        public CalibrateCamerasForm()
        {
            stateLabel = new Label { Dock = DockStyle.Top, Height = 40, Name = "stateLabel" };
            relativeButton = new Button { Dock = DockStyle.Bottom, Name = "relativeButton", Text = "Relative to camera 1" };
            relativeButton.Click += relativeButton_Click;
            Controls.Add(stateLabel);
            Controls.Add(relativeButton);
            ClientSize = new Size(240, 90);
            Name = "CalibrateCamerasForm";
            Text = "Cameras calibration";
        }

        public override void RegisterDoc(CDocument aDoc)
        {
            base.RegisterDoc(aDoc);
            ShowState();
        }

        private void ShowState()
        {
            // With no document or no models, both counts are 0, and the label reads "0 of 0".
            int count = thisDoc?.CameraModels?.Count ?? 0;
            int ready = thisDoc?.CameraModels?.Count(m => m.ModelReady) ?? 0;
            stateLabel.Text = string.Format("{0} of {1} camera models ready", ready, count);
            // Needs at least two models. Because of the count check, thisDoc is dereferenced only
            // when it is non-null; for example, 3 models make the button depend on
            // AreCameraModelsHere.
            relativeButton.Enabled = count > 1 && thisDoc.AreCameraModelsHere();
        }

        private void relativeButton_Click(object sender, EventArgs e)
        {
            thisDoc.CameraModels.MakeAllCamRelativeCalibMatrix();
            // Marks the document changed before telling its forms, so the new matrices count as
            // unsaved.
            thisDoc.Changed = true;
            // kCalibDataChanged is one of the reasons on which CameraModelsForm refills its list.
            thisDoc.BroadcastDocChanged(kDocChgReasons.kCalibDataChanged, null);
            // Refreshes this window, because this form has no change handler of its own.
            ShowState();
        }
    }
}
