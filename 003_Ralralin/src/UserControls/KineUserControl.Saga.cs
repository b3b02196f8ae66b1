using System;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.Calibration;
using Ralralin.Document_Forms.MarkersForm;

namespace Ralralin.UserControls
{
	/// <summary>
	/// The kinegram view is its document's 3D window: it shows the document's 3D tools.
	/// </summary>
	public partial class KineUserControl : ISagaDocumentForm
	{
		private CalibrateCamerasForm calibrateCamerasForm;
		private CameraModelsForm cameraModelsForm;
		private PostProcess3DForm postProcess3DForm;
		private Report3DForm report3DForm;

		/// <summary>
		/// Creates the tool on its first showing (or after it was closed), gives it the document
		/// and shows it.
		/// </summary>
		private void ShowTool<T>(ref T form, Func<T> create) where T : DocDependantForm
		{
			if (form == null || form.IsDisposed)
			{
				form = create();
				form.RegisterDoc(thisDoc as CDocument);
			}
			form.Show(FindForm());
			form.Activate();
		}

		public CalibrateCamerasForm GetCalibrateCamerasForm() => calibrateCamerasForm;
		public void ShowCalibrateCamerasForm() => ShowTool(ref calibrateCamerasForm, () => new CalibrateCamerasForm());
		public void SetCalibrateCamerasForm(Form aCalibrateCamerasForm) => calibrateCamerasForm = (CalibrateCamerasForm)aCalibrateCamerasForm;

		/// <summary>
		/// Shows the document's camera models.
		/// </summary>
		public void LoadCameraModels() => ShowCameraModelsForm();
		public CameraModelsForm GetCameraModelsForm() => cameraModelsForm;
		public void ShowCameraModelsForm() => ShowTool(ref cameraModelsForm, () => new CameraModelsForm());
		public void SetCameraModelsForm(Form aCameraModelsForm) => cameraModelsForm = (CameraModelsForm)aCameraModelsForm;

		/// <summary>
		/// The body model file the user picks, from the one the document names, or null.
		/// </summary>
		public string SelectBodyModel()
		{
			using (OpenFileDialog dialog = new OpenFileDialog { Title = "Body model", FileName = thisDoc?.Infoman?.bodyModelFile ?? "" })
				return dialog.ShowDialog(FindForm()) == DialogResult.OK ? dialog.FileName : null;
		}

		public PostProcess3DForm GetPostProcess3DForm() => postProcess3DForm;
		public void ShowPostProcess3DForm() => ShowTool(ref postProcess3DForm, () => new PostProcess3DForm());
		public void SetPostProcess3DForm(Form aForm) => postProcess3DForm = (PostProcess3DForm)aForm;

		public Report3DForm GetReport3DForm() => report3DForm;
		public void ShowReport3DForm() => ShowTool(ref report3DForm, () => new Report3DForm());
		public void SetReport3DForm(Form aForm) => report3DForm = (Report3DForm)aForm;
	}
}
