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
