using System;

namespace Ralralin.Document_Forms.ImportExport
{
	/// <summary>
	/// Reverses the bytes in place to read them, then restores them. The caller's array is changed
	/// for a moment, so it must not be shared with another thread during the call.
	/// </summary>
	public class C3DBitConverterDEC : C3DBitConverter
	{
		public override short ToInt16(byte[] value, int startIndex)
		{
			Array.Reverse(value, startIndex, 2);
			short result = BitConverter.ToInt16(value, startIndex);
			Array.Reverse(value, startIndex, 2);
			return result;
		}

		public override ushort ToUInt16(byte[] value, int startIndex)
		{
			Array.Reverse(value, startIndex, 2);
			ushort result = BitConverter.ToUInt16(value, startIndex);
			Array.Reverse(value, startIndex, 2);
			return result;
		}

		public override int ToInt32(byte[] value, int startIndex)
		{
			Array.Reverse(value, startIndex, 4);
			int result = BitConverter.ToInt32(value, startIndex);
			Array.Reverse(value, startIndex, 4);
			return result;
		}

		/// <summary>
		/// The four bytes are copied first so the caller's buffer is never modified. The two 16-bit
		/// halves are swapped, and then the value is divided by 4 for the DEC exponent bias.
		/// </summary>
		public override float ToSingle(byte[] value, int startIndex)
		{
			byte[] value2=new byte[4];
			Array.Copy(value, startIndex, value2, 0, 4);
			// Casting to uint makes the shift logical, so the high half does not carry a
			// sign-extended 0xFFFF into a | b.
			int a = (int)((uint)BitConverter.ToInt32(value2, 0) >> 16);
			int b = BitConverter.ToInt32(value2, 0) << 16;
			byte[] value3=new byte[4];
			Array.Copy(BitConverter.GetBytes(a | b), value3, 4);
			float result = BitConverter.ToSingle(value3, 0) / 4f;
			return result;
		}

		public C3DBitConverterDEC()
			: base()
		{
		}
	}
}
