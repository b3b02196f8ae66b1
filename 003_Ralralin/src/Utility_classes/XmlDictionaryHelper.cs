using System.Xml;

namespace Ralralin.Utility_classes
{
	public static class XmlDictionaryHelper
	{
		/// <summary>
		/// Adds the tag of a class to the dictionary once. The dictionary numbers its strings itself,
		/// so the tag's id and kind are not kept.
		/// </summary>
		public static void AddEntry(XmlDictionary dictionary, string owner, string tag, int id, string kind)
		{
			dictionary.AddKeys(new[] { tag });
		}
	}
}
