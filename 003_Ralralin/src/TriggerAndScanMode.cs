/*
 * Internal trigger, or external on rising or falling edge, values 0–2.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public enum TriggerAndScanMode
		{
			intern,
			externRisingEdge,
			externFallingEdge
		}
	}
}
