/*
 * Message codes 1 to 4; no code uses 0, so 0 names no message.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kADMsg
		{
			public const int NO_AD_Device = 1;
			public const int UnknownStartError = 2;
			public const int DisableFPADChannels = 3;
			public const int UnknownError = 4;
		}
	}
}
