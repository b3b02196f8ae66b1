/*
 * Clock constants: up to 5 frequencies, clock 0 by default, frequencies from 10 Hz with 50 Hz by
 * default.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kADClock
		{
			public const int NBFREQMAX = 5;
			public const int DefaultClockNumber = 0;
			public const int LowestFrequency = 10;                                         // Hz
			public const int DefaultFrequency = 50;                                        // Hz
		}
	}
}
