/*
 * Extends BinaryWriter with Write overloads for a Guid and a string array, and BinaryReader with
 * ReadGuid and ReadStringArray; every member is marked NoInlining, so the JIT keeps each one a
 * separate call.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Ralralin.WirelessSensor
{
	public static class BinaryIOExtensions
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Write(this BinaryWriter writer, Guid guid)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Write(this BinaryWriter writer, string[] strings)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Guid ReadGuid(this BinaryReader reader)
		{
			return default(Guid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string[] ReadStringArray(this BinaryReader reader)
		{
			return null;
		}
	}
}
