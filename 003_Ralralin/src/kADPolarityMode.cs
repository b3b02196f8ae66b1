/*
 * Polarity codes 0 and 1, matching the voltage spans noted beside them.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kADPolarityMode
		{
			public const int uni = 0; // 0..5V
			public const int bi = 1; // -5..+5V
		}
	}
}
