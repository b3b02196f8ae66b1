namespace Ralralin
{
	/// <summary>
	/// How the strobe output of a camera is timed: over the exposure, after a fixed delay, or at a
	/// fixed duration and delay.
	/// </summary>
	public enum StrobeModes
	{
		ExposureMode,
		FixedDelay,
		FixedAbsoluteTime,
	}

	/// <summary>
	/// A strobe duration and delay, in µs.
	/// </summary>
	public struct GenICamStrobeTime
	{
		public uint Duration;
		public uint Delay;

		public GenICamStrobeTime(uint duration, uint delay)
		{
			Duration = duration;
			Delay = delay;
		}
	}

	/// <summary>
	/// The white balance the camera keeps ready-made (canned): balanced in the camera, with its first
	/// algorithm and model.
	/// </summary>
	public class CannedWhiteBalanceMethod : WhiteBalanceMethod
	{
		public CannedWhiteBalanceMethod() : base(true, 0, 0)
		{
			AlgorithmName = "Canned";
		}
	}
}
