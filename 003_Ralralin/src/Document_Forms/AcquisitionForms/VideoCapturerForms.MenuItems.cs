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

namespace Ralralin.Document_Forms.AcquisitionForms
{
	public partial class ExposureMenuItemDS
	{
		/// <summary>
		/// The item shows and sets an exposure, in microseconds.
		/// </summary>
		public ExposureMenuItemDS(VideoCaptureGraph videoCaptureGraph, int exposure)
			: base(videoCaptureGraph, VideoCapturerContextMenu.ExposureTostring(exposure))
		{
			this.exposure = exposure;
		}
	}

	/// <summary>
	/// A video projector saved under its own type, for the projections computed with VELDENOR.
	/// </summary>
	public class VP_VELDENOR : VideoProjector
	{
		public VP_VELDENOR(int nuVideo, string cameraName) : base(nuVideo, cameraName)
		{
		}

		public static new string XmlVP_Element => "VP_VELDENOR";

		public override string TypeString => XmlVP_Element;
	}
}
