/*
 * Lists a document's camera models in a details view, one row for each model, showing its number
 * and whether it is ready. The list is filled when a document is registered. It is refilled
 * whenever the document broadcasts a change to its camera models or to its calibration data, such
 * as the broadcast from CalibrateCamerasForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;

namespace Ralralin.Document_Forms.Calibration
{
    /// <summary>
    /// The camera models of a 3D document: one line a camera, with whether its model is ready.
    /// </summary>
    public class CameraModelsForm : DocDependantForm
    {
        private ListView modelsListView;

        public CameraModelsForm()
        {
            modelsListView = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                Name = "modelsListView",
            };
            modelsListView.Columns.Add("Camera", 120);
            modelsListView.Columns.Add("Model ready", 100);
            Controls.Add(modelsListView);
            ClientSize = new Size(240, 200);
            Name = "CameraModelsForm";
            Text = "Camera models";
        }

        public override void RegisterDoc(CDocument aDoc)
        {
            base.RegisterDoc(aDoc);
            FillList();
        }

        protected override void DocChangeHandler(kDocChgReasons reason, object info)
        {
            // The base handler runs first, for every reason, before this form decides whether to
            // refill.
            base.DocChangeHandler(reason, info);
            // Other reasons leave the list as it is.
            if (reason == kDocChgReasons.CameraModelsChanged || reason == kDocChgReasons.kCalibDataChanged)
                FillList();
        }

        private void FillList()
        {
            // Clearing first means a refill replaces the rows instead of adding duplicates. With
            // no document or no models, the list stays empty.
            modelsListView.Items.Clear();
            if (thisDoc?.CameraModels == null)
                return;
            // The columns follow the order "Camera", "Model ready"; a model that isn't ready shows
            // "no".
            foreach (CALH2_Model model in thisDoc.CameraModels)
                modelsListView.Items.Add(new ListViewItem(new[] { model.Number.ToString(), model.ModelReady ? "yes" : "no" }));
        }
    }
}
