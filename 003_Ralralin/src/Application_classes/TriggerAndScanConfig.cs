using Ralralin.DocClasses.AD_Classes;


namespace Ralralin.Application_classes
{
	/// <summary>
	/// 
	/// </summary>
	public class TriggerAndScanConfig
	{
		/// <summary>
		/// 
		/// </summary>
		public TriggerAndScanMode TriggerMode;

		/// <summary>
		/// 
		/// </summary>
		public int TriggerLine;

		/// <summary>
		/// 
		/// </summary>
		public TriggerAndScanMode ScanMode;

		/// <summary>
		/// 
		/// </summary>
		public int ScanLine;
	}
}
