/*
 * Resolutions as level counts, 2 to the bit count, e.g. 12 bits gives 4096.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kADConverterResolution
		{
			public const int r8bits = 256;
			public const int r10bits = 1024;
			public const int r12bits = 4096;
			public const int r16bits = 65536;
		}
	}
}
