/*
 * Time units as nanosecond counts, e.g. one millisecond is 1000000 ns.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kADUnitFactor
		{
			public const int nanosec = 1;
			public const int microsec = 1000;
			public const int millisec = 1000000;
		}
	}
}
