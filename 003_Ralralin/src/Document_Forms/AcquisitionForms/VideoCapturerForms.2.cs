using DraleTix;

namespace Ralralin.Document_Forms.AcquisitionForms
{
	public partial class GainModeMenuItemDS
	{
		/// <summary>
		/// The item sets the graph's gain to gainAutoMode; its text is the mode ("Off", "Once", "On").
		/// </summary>
		public GainModeMenuItemDS(VideoCaptureGraph videoCaptureGraph, AutoModesDS gainAutoMode)
			: base(videoCaptureGraph, gainAutoMode.ToString().Substring(gainAutoMode.ToString().IndexOf('_') + 1), null)
		{
			gainAutoModes = (GainAutoModes)gainAutoMode;
		}
	}

	public partial class WhiteBalanceMenuItemDS
	{
		/// <summary>
		/// The item sets the graph's white balance to whiteBalanceMode; its text is the mode.
		/// </summary>
		public WhiteBalanceMenuItemDS(VideoCaptureGraph videoCaptureGraph, AutoModesDS whiteBalanceMode)
			: base(videoCaptureGraph, whiteBalanceMode.ToString().Substring(whiteBalanceMode.ToString().IndexOf('_') + 1), null)
		{
			whiteBalanceModes = (WhiteBalanceModes)whiteBalanceMode;
		}
	}
}
