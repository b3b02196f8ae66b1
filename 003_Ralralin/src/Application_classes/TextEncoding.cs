/*
 * Gives text encodings integer ids as constants, Default 0, ASCII 1, UTF8 2 and Unicode 3, beside
 * members for a name list, an id, its name and its System.Text.Encoding.
 */
using System.Text;
using IxlaLix;

namespace Ralralin.Application_classes
{
	public class TextEncoding
	{
		#region Attributes
		public const int Default = 0, ASCII = 1, UTF8 = 2, Unicode = 3;
		private int mEncodingId;
		#endregion

		#region Properties
		public static string[] Names
		{
			get { return null; }
		}
		#endregion

		#region Constructors
		public TextEncoding (int encodingId)
		{
		}
		#endregion

		#region Properties
		public int EncodingId {
			get { return 0; }
			set { }
		}

		public string Name {
			get { return null; }
			set {}
		}

		public System.Text.Encoding Encoding {
			get { return null; }
		}
		#endregion
	}
}
