using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// How a captured channel's raw values are turned into the variable's values.
	/// </summary>
	public enum EncodingType { Linear, BioGeneric }

	/// <summary>
	/// The capture channel a variable was generated from by the capture wizard.
	/// </summary>
	public abstract partial class CVariable
	{
		public CVarArray VarArray { get; set; }
		public WlChannelTypes ChannelType { get; set; }
		public int Channel { get; set; }
		public string Id { get; set; }
		public WlChannelTypes[] Pairs { get; set; }
		public EncodingType Encoding { get; set; }
		public WlChannelTypes BridgeParam { get; set; }
	}
}
