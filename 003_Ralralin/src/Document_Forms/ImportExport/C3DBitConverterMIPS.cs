/*
 * Reads big-endian 16-bit, 32-bit and float values by combining bytes most significant first, and
 * never writes to the input array.
 */
using System.Windows.Forms;

namespace Ralralin.Document_Forms.ImportExport
{
	public class C3DBitConverterMIPS : C3DBitConverter
	{
		public override short ToInt16(byte[] value, int startIndex)
		{
			// For example, bytes 0x12, 0x34 give 0x1234, and bytes 0xFF, 0xFF sum to 65535, which
			// the cast truncates to -1.
			short result = (short)(((int)value[startIndex] << 8) + (int)value[startIndex + 1]);
			return result;
		}

		public override ushort ToUInt16(byte[] value, int startIndex)
		{
			ushort result = (ushort)(((int)value[startIndex] << 8) + (int)value[startIndex + 1]);
			return result;
		}

		public override int ToInt32(byte[] value, int startIndex)
		{
			int result = ((int)value[startIndex] << 24) + ((int)value[startIndex + 1] << 16) + ((int)value[startIndex + 2] << 8) + (int)value[startIndex + 3];
			return result;
		}

		public override float ToSingle(byte[] value, int startIndex)
		{
			int value2 = ((int)value[startIndex] << 24) + ((int)value[startIndex + 1] << 16) + ((int)value[startIndex + 2] << 8) + (int)value[startIndex + 3];
			// GetBytes and ToSingle both use the machine's byte order, so this round trip keeps
			// the assembled bits and reads them as an IEEE float.
			float result = System.BitConverter.ToSingle(System.BitConverter.GetBytes(value2), 0);
			return result;
		}

		public C3DBitConverterMIPS()
			: base()
		{
		}
	}
}
