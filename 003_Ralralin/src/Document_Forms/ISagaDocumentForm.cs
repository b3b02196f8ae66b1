/*
 * Contract for the camera forms of a document window: calibration, camera models, 3D
 * post-processing and 3D report. Each form is read by a Get method, opened by Show and replaced by
 * Set. The Set methods take a plain Form, so the compiler does not check the argument against the
 * form's own type.
 */
using System.Windows.Forms;

using Ralralin.Document_Forms.Calibration;
using Ralralin.Document_Forms.MarkersForm;

namespace Ralralin.Document_Forms
{
    public interface ISagaDocumentForm
    {
        CalibrateCamerasForm GetCalibrateCamerasForm();
        void ShowCalibrateCamerasForm();
        void SetCalibrateCamerasForm(Form aCalibrateCamerasForm);

        void LoadCameraModels();
        CameraModelsForm GetCameraModelsForm();
        void ShowCameraModelsForm();
        void SetCameraModelsForm(Form aCameraModelsForm);

        string SelectBodyModel();

        PostProcess3DForm GetPostProcess3DForm();
        void ShowPostProcess3DForm();
        void SetPostProcess3DForm(Form aForm);

        Report3DForm GetReport3DForm();
        void ShowReport3DForm();
        void SetReport3DForm(Form aForm);

        void Repaint();
    }
}
