// Element of Document datas

namespace Ralralin
{
	namespace DocClasses
	{
		/// <summary>
		/// Each member is a distinct bit, so values can be OR-combined into a mask.
		/// </summary>
		public enum DocElement
		{
			data2D = 0x0001,
			data3D = 0x0002,
			dataAD = 0x0004,
			markers = 0x0100,
			segments = 0x0200,
			forcesPlatform = 0x0400
		}
	}
}
