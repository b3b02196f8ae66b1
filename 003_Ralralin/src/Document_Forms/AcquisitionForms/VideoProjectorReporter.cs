/*
 * A form bound to the document that holds a list box for reports. AddCalibrationReport receives a
 * video projector whose calibration is to be reported, and DoOnClosing overrides the form's
 * closing hook. Dispose and InitializeComponent share the components container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.AcquisitionForms
{
	public class VideoProjectorReporter : DocDependantForm
	{
		private IContainer components;

		private ListBox reportListBox;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VideoProjectorReporter()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void DoOnClosing()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AddCalibrationReport(IVideoProjector videoProjector)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
		}
	}
}
