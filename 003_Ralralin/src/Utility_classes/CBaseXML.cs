using System.Xml;

namespace Ralralin.Utility_classes
{
	/// <summary>
	/// Names shared by the document's XML files, and reading helpers.
	/// </summary>
	public static class CBaseXML
	{
		public const string XmlElem_SagaDoc = "SagaDoc";
		public const string XmlElem_VersionType = "version";
		public const int Xml_CurrentVersion = 1;
		public const string Xml_CurrentVersionString = "1";

		/// <summary>
		/// Name of the first element at or after the reader's position ("" at the end).
		/// </summary>
		public static string GetXmlElemName(XmlReader reader)
		{
			if (reader.ReadState == ReadState.Initial)
				reader.Read();
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element)
				reader.Read();
			return reader.EOF ? "" : reader.Name;
		}
	}

	public static class XmlDictionaryExtensions
	{
		/// <summary>
		/// Adds the names the binary XML writes, skipping those already in.
		/// </summary>
		public static void AddKeys(this XmlDictionary dictionary, string[] keys)
		{
			foreach (string key in keys)
				if (!dictionary.TryLookup(key, out XmlDictionaryString _))
					dictionary.Add(key);
		}
	}
}

namespace Ralralin.Utility_classes
{
	/// <summary>
	/// The variables' attributes are named after their stream type codes.
	/// </summary>
	public static class XmlVarTypeExtensions
	{
		public static string GetAttribute(this XmlReader reader, VarType name)
		{
			return reader.GetAttribute(name.ToString());
		}

		/// <summary>
		/// 0 when the attribute is absent.
		/// </summary>
		public static int GetIntAttribute(this XmlReader reader, VarType name)
		{
			string value = reader.GetAttribute(name.ToString());
			return value == null ? 0 : XmlConvert.ToInt32(value);
		}

		/// <summary>
		/// 0 when the attribute is absent.
		/// </summary>
		public static double GetDoubleAttribute(this XmlReader reader, VarType name)
		{
			string value = reader.GetAttribute(name.ToString());
			return value == null ? 0.0 : XmlConvert.ToDouble(value);
		}

		public static byte GetByteAttribute(this XmlReader reader, VarType name)
		{
			string value = reader.GetAttribute(name.ToString());
			return value == null ? (byte)0 : XmlConvert.ToByte(value);
		}

		public static void WriteAttributeString(this XmlWriter writer, VarType name, string value)
		{
			writer.WriteAttributeString(name.ToString(), value ?? "");
		}

		public static void WriteStartElement(this XmlWriter writer, VarType name)
		{
			writer.WriteStartElement(name.ToString());
		}

		public static bool IsStartElement(this XmlReader reader, VarType name)
		{
			return reader.IsStartElement(name.ToString());
		}

		public static void WriteAttribute(this XmlWriter writer, VarType name, object value)
		{
			writer.WriteAttributeString(name.ToString(), System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
