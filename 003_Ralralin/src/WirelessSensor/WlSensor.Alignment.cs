namespace Ralralin.WirelessSensor
{
	public partial class WlSensor
	{
		public bool MagnetometerCalibrationDone { get; set; }

		/// <summary>The sensor axis, "X" or "Z", aligned on its positioning marker.</summary>
		public string AlignmentToNormString { get; set; } = "X";
	}
}
