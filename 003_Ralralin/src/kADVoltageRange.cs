/*
 * Voltage range constants of 5, 10 and 20, given as plain ints.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kADVoltageRange
		{
			public const int v5 = 5;
			public const int v10 = 10;
			public const int v20 = 20;
		}
	}
}
