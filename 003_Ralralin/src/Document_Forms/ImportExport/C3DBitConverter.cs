namespace Ralralin.Document_Forms.ImportExport
{
	/// <summary>
	/// Reads numbers from raw C3D bytes in one processor byte order. One subclass is chosen for
	/// each file. Callers must make sure that startIndex plus 2 or 4 lies within the array.
	/// </summary>
	public abstract class C3DBitConverter
	{
		/// <summary>
		/// Converts 16 bits to short value
		/// </summary>
		/// <param name="value">Value represented as byte.</param>
		/// <param name="startIndex">Start index.</param>
		/// <returns></returns>
		public abstract short ToInt16(byte[] value, int startIndex);
		/// <summary>
		/// Converts 16 bits to unsigned short value
		/// </summary>
		/// <param name="value">Value represented as byte.</param>
		/// <param name="startIndex">Start index.</param>
		/// <returns></returns>
		public abstract ushort ToUInt16(byte[] value, int startIndex);
		/// <summary>
		/// Converts 32 bits to int value
		/// </summary>
		/// <param name="value">Value represented as byte.</param>
		/// <param name="startIndex">Start index.</param>
		/// <returns></returns>
		public abstract int ToInt32(byte[] value, int startIndex);
		/// <summary>
		/// Converts 32 bits to float value, floating type is IEEE.
		/// </summary>
		/// <param name="value">array of byte</param>
		/// <param name="startIndex">index byte index in the array</param>
		/// <returns></returns>
		public abstract float ToSingle(byte[] value, int startIndex);
	}

}
