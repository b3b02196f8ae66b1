using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ralralin.Utility_classes
{
	/// <summary>
	/// Type codes written before each value of a legacy saga stream.
	/// </summary>
	public enum VarType
	{
		NULL_TYPE = 0,
		LENGHT__TYPE = 0x100,
		NAME_TYPE,
		UNIT_TYPE,
		DERIV_TYPE,
		AXIS_TYPE,
		ANGLE_UNIT_TYPE,
		SPEED_OR_ACC_TYPE,
		FORCE_PLATE_INDEX_TYPE,
		IN_G_LOCAL_AXES_TYPE,
		MARKER_AXIS_CONFIGURATION_TYPE,
		ADDATAVAR_CONFIGURATION_TYPE,
		DATA_EMBEDDED_TYPE,
		PATH_TYPE,
		VARIABLESFILEPATH_TYPE,
		START_TIME_TYPE,
		END_TIME_TYPE,
		EXEC_PROGRAM_PATH_TYPE,
		EXTERNAL_DEPENDENCY_TYPE,
		DEPENDENCY_MODE_TYPE,
		DEPENDENCY_TIMEOUT,
		DEPENDENCY_EXT_TIMEOUT_TYPE,
		DEPENDENCY_TIME_WINDOW_TYPE,
		HIGH_LEVEL_BASE_EVENT_NAME_TYPE,
		HIGH_LEVEL_VALUE_TYPE,
		LOW_LEVEL_BASE_EVENT_NAME_TYPE,
		LOW_LEVEL_VALUE_TYPE,
		ARRAY_TYPE,
		POINTER_TYPE,
		BOOL_TYPE,
	}

	/// <summary>
	/// Reader and writer of the binary saga files (.saga, .v3d, dat2d, dat3d): plain values, values
	/// behind a type code, RIFF-like four-character chunks, named tags and versioned sections.
	/// </summary>
	public class CSagaFile : IDisposable
	{
		/// <summary>
		/// Trailing code that closes an object written behind type codes.
		/// </summary>
		public const int kERROR_TYPE = -1;

		public struct ErrorInfo
		{
			public int Code;
			public bool isOK { get { return Code == 0; } }
		}

		public static ErrorInfo errInfo;
		public static int FileVersionNumber;

		Stream baseStream;
		BinaryReader reader;
		BinaryWriter writer;
		readonly Dictionary<string, object> tags = new Dictionary<string, object>();
		int lastFourCC;
		int lastFourCCSize;

		public int LastError;
		public int Version;

		public CSagaFile()
		{
		}

		public CSagaFile(string fileName, bool write)
		{
			baseStream = write ? new FileStream(fileName, FileMode.Create, FileAccess.Write) : new FileStream(fileName, FileMode.Open, FileAccess.Read);
			if (write)
				Writer = new BinaryWriter(baseStream);
			else
				Reader = new BinaryReader(baseStream);
		}

		public CSagaFile(Stream stream)
		{
			baseStream = stream;
			if (stream.CanRead)
				reader = new BinaryReader(stream);
			if (stream.CanWrite)
				writer = new BinaryWriter(stream);
		}

		public BinaryReader Reader
		{
			get { return reader; }
			set { reader = value; baseStream = value?.BaseStream ?? baseStream; }
		}

		public BinaryWriter Writer
		{
			get { return writer; }
			set { writer = value; baseStream = value?.BaseStream ?? baseStream; }
		}

		public long Pos
		{
			get { return baseStream.Position; }
			set { baseStream.Position = value; }
		}

		public long Seek(long offset, SeekOrigin origin)
		{
			return baseStream.Seek(offset, origin);
		}

		public void Close()
		{
			writer?.Flush();
			baseStream?.Dispose();
		}

		public void Dispose()
		{
			Close();
		}

		#region Plain values
		public int ReadInt32() { return reader.ReadInt32(); }
		public short ReadInt16() { return reader.ReadInt16(); }
		public double ReadDouble() { return reader.ReadDouble(); }
		public float ReadSingle() { return reader.ReadSingle(); }
		public bool ReadBoolean() { return reader.ReadBoolean(); }
		public bool getBool() { return reader.ReadBoolean(); }
		public int GetValInt() { return reader.ReadInt32(); }
		public int GetValSint() { return reader.ReadInt32(); }

		/// <summary>
		/// Next byte, or -1 at the end of the stream.
		/// </summary>
		public int Read() { return baseStream.ReadByte(); }

		public void Read(out int value) { value = reader.ReadInt32(); }
		public void Read(out short value) { value = reader.ReadInt16(); }
		public void Read(out float value) { value = reader.ReadSingle(); }
		public void Read(out double value) { value = reader.ReadDouble(); }
		public void Read(out bool value) { value = reader.ReadBoolean(); }

		public void readPointData(float[] point)
		{
			for (int i = 0; i < point.Length; i++)
				point[i] = reader.ReadSingle();
		}

		public void Write(int value) { writer.Write(value); }
		public void Write(short value) { writer.Write(value); }
		public void Write(float value) { writer.Write(value); }
		public void Write(double value) { writer.Write(value); }
		public void Write(bool value) { writer.Write(value); }
		public void Write(byte value) { writer.Write(value); }
		public void Write(char value) { writer.Write(value); }
		public void Write(string value) { writer.Write(value ?? ""); }
		public void Write(byte[] value) { writer.Write(value); }
		#endregion

		#region Values behind a type code
		/// <summary>
		/// Reads the type code; LastError tells whether it was the expected one. The value follows
		/// only when it was.
		/// </summary>
		bool ReadCode(int code)
		{
			LastError = 0;
			if (baseStream.Position + 4 > baseStream.Length)
			{
				LastError = 1;
				errInfo.Code = 1;
				return false;
			}
			int read = reader.ReadInt32();
			if (read != code)
			{
				LastError = 1;
				errInfo.Code = 1;
				return false;
			}
			return true;
		}

		public int ReadInt(int code)
		{
			return ReadCode(code) ? reader.ReadInt32() : 0;
		}

		public int ReadInt()
		{
			return reader.ReadInt32();
		}

		public short ReadShort(int code)
		{
			return ReadCode(code) ? reader.ReadInt16() : (short)0;
		}

		/// <summary>
		/// A missing string leaves the stream where it was and gives null.
		/// </summary>
		public string ReadString(int code)
		{
			long pos = baseStream.Position;
			if (ReadCode(code))
				return reader.ReadString();
			if (baseStream.Position != pos)
				baseStream.Position = pos;
			return null;
		}

		public void WriteInt(int code, int value)
		{
			writer.Write(code);
			writer.Write(value);
		}

		public void WriteShort(int code, short value)
		{
			writer.Write(code);
			writer.Write(value);
		}

		public void WriteString(int code, string value)
		{
			writer.Write(code);
			writer.Write(value ?? "");
		}

		/// <summary>
		/// Closes an object: the trailing kERROR_TYPE code its reader checks.
		/// </summary>
		public void WriteEnd()
		{
			writer.Write(kERROR_TYPE);
			writer.Write(0);
		}

		public int GetArraySize(ref int val)
		{
			val = ReadInt((int)VarType.ARRAY_TYPE);
			return val;
		}

		/// <summary>
		/// Reads an object reference: its index in the file's object table and its size.
		/// </summary>
		public int GetPtr<T>(ref T obj, out int size) where T : class
		{
			int ptr = ReadInt((int)VarType.POINTER_TYPE);
			size = LastError == 0 ? reader.ReadInt32() : 0;
			return ptr;
		}

		public void InitPtr(int ptr, out int size)
		{
			size = 0;
			if (ptr < 0)
				errInfo.Code = 1;
		}
		#endregion

		#region Four-character chunks
		/// <summary>
		/// True when a chunk header (four characters and a size) follows.
		/// </summary>
		public bool TestFourCC()
		{
			return baseStream.Position + 8 <= baseStream.Length;
		}

		public int GetFourCC()
		{
			lastFourCC = reader.ReadInt32();
			lastFourCCSize = reader.ReadInt32();
			return lastFourCC;
		}

		public void SkipFourCC()
		{
			baseStream.Seek(lastFourCCSize, SeekOrigin.Current);
		}

		public static int FourCC(string code)
		{
			byte[] b = Encoding.ASCII.GetBytes(code.PadRight(4).Substring(0, 4));
			return BitConverter.ToInt32(b, 0);
		}

		public void WriteFourCC(string code, int size)
		{
			writer.Write(FourCC(code));
			writer.Write(size);
		}
		#endregion

		#region Named tags
		public int get_Tag(string name, int defValue) { return tags.TryGetValue(name, out object v) ? Convert.ToInt32(v) : defValue; }
		public float get_Tag(string name, float defValue) { return tags.TryGetValue(name, out object v) ? Convert.ToSingle(v) : defValue; }
		public double get_Tag(string name, double defValue) { return tags.TryGetValue(name, out object v) ? Convert.ToDouble(v) : defValue; }
		public bool get_Tag(string name, bool defValue) { return tags.TryGetValue(name, out object v) ? Convert.ToBoolean(v) : defValue; }
		public string get_Tag(string name, string defValue) { return tags.TryGetValue(name, out object v) ? Convert.ToString(v) : defValue; }
		public void get_Tag(string name, ref int value, int defValue) { value = get_Tag(name, defValue); }
		public void get_Tag(string name, ref float value, float defValue) { value = get_Tag(name, defValue); }
		public void get_Tag(string name, ref short value, short defValue) { value = (short)get_Tag(name, (int)defValue); }

		/// <summary>
		/// A flag word: the bits of mask set in the tag, shifted down; defValue when absent.
		/// </summary>
		public int get_Tag(string name, int maskHigh, int mask, int defValue)
		{
			if (!tags.TryGetValue(name, out object v))
				return defValue;
			return Convert.ToInt32(v) & mask;
		}

		public void set_Tag(string name, object value) { tags[name] = value; }

		/// <summary>
		/// Writes the tags as name/type/value triples.
		/// </summary>
		public void WriteTags()
		{
			writer.Write(tags.Count);
			foreach (var kv in tags)
			{
				writer.Write(kv.Key);
				switch (kv.Value)
				{
					case int i: writer.Write('i'); writer.Write(i); break;
					case float f: writer.Write('f'); writer.Write(f); break;
					case double d: writer.Write('d'); writer.Write(d); break;
					case bool b: writer.Write('b'); writer.Write(b); break;
					default: writer.Write('s'); writer.Write(Convert.ToString(kv.Value)); break;
				}
			}
		}

		public void ReadTags()
		{
			tags.Clear();
			int n = reader.ReadInt32();
			for (int k = 0; k < n; k++)
			{
				string name = reader.ReadString();
				switch (reader.ReadChar())
				{
					case 'i': tags[name] = reader.ReadInt32(); break;
					case 'f': tags[name] = reader.ReadSingle(); break;
					case 'd': tags[name] = reader.ReadDouble(); break;
					case 'b': tags[name] = reader.ReadBoolean(); break;
					default: tags[name] = reader.ReadString(); break;
				}
			}
		}
		#endregion

		#region Sections
		/// <summary>
		/// A named part of the file: its version and its bytes, read through its own reader.
		/// </summary>
		public class Section
		{
			public string Name;
			public int Version;
			public long Start;
			public long Length;
			internal CSagaFile Owner;

			/// <summary>
			/// The section starts with a word derived from the machine's address: it must match
			/// the one computed here. The count that follows is given back.
			/// </summary>
			public bool CheckPassword(int magicLen, out int count, byte[] macAddress, string magic)
			{
				BinaryReader r = Owner.reader;
				byte[] stored = r.ReadBytes(magicLen);
				count = r.ReadInt32();
				byte[] expected = MakePassword(magic, macAddress);
				if (stored.Length != expected.Length)
					return false;
				for (int i = 0; i < stored.Length; i++)
					if (stored[i] != expected[i])
						return false;
				return true;
			}

			public static byte[] MakePassword(string magic, byte[] macAddress)
			{
				byte[] b = Encoding.ASCII.GetBytes(magic);
				if (macAddress != null && macAddress.Length > 0)
					for (int i = 0; i < b.Length; i++)
						b[i] ^= macAddress[i % macAddress.Length];
				return b;
			}
		}

		public Section CurrentSection;

		/// <summary>
		/// null leaves the current section (with a version: opens an unnamed one here); a name
		/// moves to that section of the file, written by BeginSection. False when it is absent.
		/// </summary>
		public bool AdoptSection(string name, int version = -1)
		{
			if (name == null)
			{
				if (version == -1)
				{
					if (CurrentSection != null && CurrentSection.Length > 0)
						baseStream.Position = CurrentSection.Start + CurrentSection.Length;
					CurrentSection = null;
				}
				else
					CurrentSection = new Section { Version = version, Start = baseStream.Position, Owner = this };
				return true;
			}
			long pos = 0;
			while (pos + 4 < baseStream.Length)
			{
				baseStream.Position = pos;
				string secName;
				int secVersion;
				long secLength;
				try
				{
					if (reader.ReadInt32() != FourCC("SECT"))
						break;
					secName = reader.ReadString();
					secVersion = reader.ReadInt32();
					secLength = reader.ReadInt64();
				}
				catch (EndOfStreamException)
				{
					break;
				}
				if (secName == name)
				{
					CurrentSection = new Section { Name = name, Version = secVersion, Start = baseStream.Position, Length = secLength, Owner = this };
					return true;
				}
				pos = baseStream.Position + secLength;
			}
			return false;
		}

		/// <summary>
		/// Writes a named section: the content is what write puts in the stream.
		/// </summary>
		public void WriteSection(string name, int version, Action<BinaryWriter> write)
		{
			writer.Write(FourCC("SECT"));
			writer.Write(name);
			writer.Write(version);
			long lengthPos = baseStream.Position;
			writer.Write(0L);
			long start = baseStream.Position;
			write(writer);
			writer.Flush();
			long end = baseStream.Position;
			baseStream.Position = lengthPos;
			writer.Write(end - start);
			baseStream.Position = end;
		}

		public BinaryReader TimeEventReader()
		{
			return reader;
		}

		public BinaryReader VideoImagesReader()
		{
			return reader;
		}
		#endregion
	}
	/// <summary>
	/// Names and words of the sections of a document file.
	/// </summary>
	public static class SagaFile
	{
		public const string xVideoImages = "xVideoImages";

		/// <summary>
		/// Address of this machine's first network card that has one (empty when none).
		/// </summary>
		public static byte[] GetCurrentMac()
		{
			foreach (var nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
			{
				byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
				if (mac.Length > 0)
					return mac;
			}
			return new byte[0];
		}

		/// <summary>
		/// The word the video images section of a given version starts with.
		/// </summary>
		public static string Get_xVideoImages_MagicWord(int version)
		{
			return xVideoImages + version;
		}
	}
}
