/*
 * Axis-order codes in the low three bits, with separate negation bits for each axis.
 */
namespace Ralralin.WirelessSensor.Yost
{
	public static class YostAxisSystem
	{
		public const byte
				LH_XrightYupZforward = 0b000,
				RH_XrightYforwardZup = 0b001,
				RH_XupYrightZforward = 0b010,
				LH_XforwardYrightZup = 0b011,
				LH_XupYforwardZright = 0b100,
				RH_XforwardYupZright = 0b101;
		public const byte
				Xneg = 1 << 6,
				Yneg = 1 << 5,
				Zneg = 1 << 4;

		/// <summary>
		/// Returns 0 for any input: LH_XrightYupZforward with no negation.
		/// </summary>
		public static byte GetValue(WlAxisSystems axisSystem) => 0;
	}
}
