/*
 * Device type codes; UNKNOWN is 0, the VME boards negative, NI_DAQmx 1.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kADDeviceType
		{
			public const int VME_MPV_908A = -2;
			public const int VME_DVME_612B = -1;
			public const int UNKNOWN = 0;
			public const int NI_DAQmx = 1;
		}
	}
}
