/*
 * Reads 16-bit, 32-bit and float values by passing straight to BitConverter, so results follow the
 * running machine's byte order, which is little-endian on common PCs.
 */
using System;

namespace Ralralin.Document_Forms.ImportExport
{
	public class C3DBitConverterPC : C3DBitConverter
	{
		public override short ToInt16(byte[] value, int startIndex)
		{
			short result = BitConverter.ToInt16(value, startIndex);
			return result;
		}

		public override ushort ToUInt16(byte[] value, int startIndex)
		{
			ushort result = BitConverter.ToUInt16(value, startIndex);
			return result;
		}

		public override int ToInt32(byte[] value, int startIndex)
		{
			int result = BitConverter.ToInt32(value, startIndex);
			return result;
		}

		public override float ToSingle(byte[] value, int startIndex)
		{
			// The bytes at startIndex are read in place, without copying or reordering.
			float result = BitConverter.ToSingle(value, startIndex);
			return result;
		}

		public C3DBitConverterPC()
			: base()
		{
		}
	}
}
