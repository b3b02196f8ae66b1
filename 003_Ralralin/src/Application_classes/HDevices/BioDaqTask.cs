using Ralralin.DocClasses.AD_Classes;
using NationalInstruments.DAQmx;


namespace Ralralin.Application_classes.HDevices
{
	/// <summary>
	/// 
	/// </summary>
	public class BioDaqTask : Task
	{
		/// <summary>
		/// Keeps the owning device so that task completion can be reported back to it.
		/// </summary>
		private DAQmx_AD_Device adDevice;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="ad_device"></param>
		public BioDaqTask(DAQmx_AD_Device ad_device)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="ad_device"></param>
		/// <param name="taskName"></param>
		public BioDaqTask(DAQmx_AD_Device ad_device, string taskName)
		{
		}

		/// <summary>
		/// Has the signature required by the Task.Done event raised when this task finishes.
		/// </summary>
		private void OnTaskDone(object a, TaskDoneEventArgs b)
		{
		}
	}
}
