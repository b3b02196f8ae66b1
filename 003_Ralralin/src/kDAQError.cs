/*
 * DAQ error codes as shorts: 0 means no error, 1 memory full.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		namespace HDevices
		{
			public struct kDAQError
			{
				public const short noError = 0;
				public const short memFullError = 1;
			}
		}
	}
}
