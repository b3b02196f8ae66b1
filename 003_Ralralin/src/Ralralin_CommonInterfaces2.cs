/*
 * Declares the camera manager application form with its precalibration form, forms that host a
 * test, and the content forms they hold, which can check their host and be minimized or restored.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using Ralralin.Application_Forms;
using Ralralin.Application_classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.AcquisitionForms;
using Ralralin.Document_Forms.Calibration;

namespace Ralralin
{
	public interface ISaga3rtAppForm
	{
		void ShowCameraManagerForm();
		void SetSagaCamManagerForm(SagaCamManagerForm aSagaCamManagerForm);
		PreCalibForm GetPreCalibrateCamForm();
		void ShowPreCalibrateCamForm();
		void SetPreCalibrateCamForm(PreCalibForm aPreCalibForm);
	}

	public interface ITestHostForm
	{
		List<ITestContentForm> ChildForms { get; }
	}

	public interface ITestContentForm
	{
		void CheckTestHostForm();
	
		void Minimize();
		void Restore();
	}
}
