/*
 * Preference categories as single bits from 0x0001 to 0x10000, with 0 for the current category, so
 * a mask can combine several categories.
 */
namespace Ralralin
{
    namespace Application_classes
    {
		public enum PrefCategories : int
        {
            CuurentCategory = 0x00,
            Generalities    = 0x0001,
			Printing        = 0x0002,
			Acquisition     = 0x0004,
			Video           = 0x0008,
			TimeEvents      = 0x0010,
			Variables       = 0x0020,
			Measures		= 0x0040,
			Export          = 0x0080,
			Import          = 0x0100,
			B3DView         = 0x0200,
			Pressures       = 0x0400,
			SagaCameras     = 0x0800,
			MobiEmgBT       = 0x1000,
			Calibration     = 0x2000,
			Tracking        = 0x4000,
			Views           = 0x8000,
			/// <summary>
			/// 0x10000 is 65536, one bit above Views at 0x8000.
			/// </summary>
			WirelessSensors = 0x10000
		}
	}
}
