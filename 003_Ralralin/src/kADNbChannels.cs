/*
 * Channel counts as powers of two from 8 to 64, with a maximum of 256.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kADNbChannels
		{
			public const int nb8 = 8;
			public const int nb16 = 16;
			public const int nb32 = 32;
			public const int nb64 = 64;
			public const int nbMax = 256;
		}
	}
}
