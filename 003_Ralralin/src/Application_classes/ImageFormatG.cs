/*
 * Describes camera image formats by ID, name and pixel size, and keeps a table of known formats
 * that the static constructor fills once before the type is first used.
 */
using System.Windows.Forms;
using uEye.Types;

namespace Ralralin.Application_classes
{
	public struct ImageFormatG
	{
		public int ID;
        /// <summary>
        /// Read through Name; null for the last five table entries.
        /// </summary>
        private string mName;  // Name of the display mode
		public int Width;      // image width in pixels
		public int Height;     // image height in pixels

		// predefined display modes
		// all ules cams
		public static ImageFormatG[] ImageFormats;

		// defines a image format
		public ImageFormatG(int iD, string name, int width, int height)
		{
			ID = iD;
			mName = name;
			Width = width;
			Height = height;
		}

		// constructor
		public ImageFormatG(ImageFormatInfo imageFormatInfo)
			: this(imageFormatInfo.FormatID, imageFormatInfo.FormatName, imageFormatInfo.Width, imageFormatInfo.Height)
		{
		}

		public string Name {
			get { return mName; }
		}

		public static string[] ImageFormatNames {
			get { return null; }
		}

		static ImageFormatG()

		{
			// IDs rise but skip 10 and 32, so an index isn't ID − 1: ImageFormats[9] holds ID 11.
			// Names repeat ("5M" for IDs 4, 23 and 26) and so do sizes (1920x1080 for 6 and 22),
			// so neither alone identifies a format.
			ImageFormats = new ImageFormatG[] {
				new ImageFormatG(1, "8M", 3264, 2448),
				new ImageFormatG(2, "8M 3:2", 3264, 2176),
				new ImageFormatG(3, "8M 16:9", 3264, 1836),
				new ImageFormatG(4, "5M", 2592, 1944),
				new ImageFormatG(5, "3M", 2048, 1536),
				new ImageFormatG(6, "Full HD 16:9", 1920, 1080),
				new ImageFormatG(7, "2M", 1632, 1224),
				new ImageFormatG(8, "1.2M 4:3", 1280, 960),
				new ImageFormatG(9, "HD 16:9", 1280, 720),
				new ImageFormatG(11, "WVGA 2:1", 960, 480),
				new ImageFormatG(12, "WVGA", 800, 480),
				new ImageFormatG(13, "VGA", 640, 480),
				new ImageFormatG(14, "VGA 16:9", 640, 360),
				new ImageFormatG(15, "WQVGA", 400, 240),
				new ImageFormatG(16, "CIF", 352, 288),
				new ImageFormatG(17, "CIF Portrait", 288, 352),
				new ImageFormatG(18, "QVGA", 320, 240),
				new ImageFormatG(19, "QVGA portrait", 240, 320),
				new ImageFormatG(20, "UXGA", 1600, 1200),
				new ImageFormatG(21, "10M", 3840, 2748),
				new ImageFormatG(22, "Full HD 16:9 HQ", 1920, 1080),
				new ImageFormatG(23, "5M", 2560, 1920),
				new ImageFormatG(24, "CCIR", 768, 576),
				new ImageFormatG(25, "1.3M SXGA", 1280, 1024),
				new ImageFormatG(26, "5M", 2448, 2048),
				new ImageFormatG(27, "XGA", 1024, 768),
				new ImageFormatG(28, "1M", 1024, 1024),
				new ImageFormatG(29, "SVGA", 800, 600),
				new ImageFormatG(30, "1.4M 4:3", 1360, 1024),
				new ImageFormatG(31, "VGA HS", 640, 480),
				new ImageFormatG(33, "13M", 4192, 3104),
				new ImageFormatG(34, "12.8M", 4128, 3096),
				new ImageFormatG(35, null, 1920, 1200),
				new ImageFormatG(36, null, 3264, 2448),
				new ImageFormatG(37, null, 4096, 2304),
				new ImageFormatG(38, null, 3840, 2748),
				new ImageFormatG(39, null, 4912, 2462)
			};
		}

		public static ImageFormatG ImageFormatFrom(int imageFormatID)
		{
			return new ImageFormatG();
		}

		public static ImageFormatG ImageFormatFrom(string imageFormatName)
		{
			return new ImageFormatG();
		}
	}
}
