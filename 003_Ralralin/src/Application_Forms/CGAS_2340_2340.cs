namespace Ralralin.Application_Forms
{
	internal static class CGAS_2340_2340
	{
		/// <summary>
		/// Bytes of one image row of width pixels at bitsPerPixel, rounded up to whole 4-byte words
		/// as bitmap rows are.
		/// </summary>
		public static int GenerateStride(int width, int bitsPerPixel)
		{
			return (width * bitsPerPixel + 31) / 32 * 4;
		}
	}
}
