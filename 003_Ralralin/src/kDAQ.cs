namespace Ralralin
{
	namespace Application_classes
	{
		namespace HDevices
		{
			/// <summary>
			/// Holds the PFI terminal numbers. Each constant's value equals its terminal index,
			/// from 0 to 9.
			/// </summary>
			public struct kDAQ
			{
				// Programmable Function Interface for NI Boards

				// 'Digital Input Terminals
				// 'PFI Input should be high to start and stop scan.
				public const int PFI_0 = 0;
				public const int PFI_1 = 1;
				public const int PFI_2 = 2;
				public const int PFI_3 = 3;
				public const int PFI_4 = 4;
				public const int PFI_5 = 5;
				public const int PFI_6 = 6;
				public const int PFI_7 = 7;
				public const int PFI_8 = 8;
				public const int PFI_9 = 9;
			}
		}
	}
}
