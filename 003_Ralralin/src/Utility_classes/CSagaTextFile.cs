using System.Xml;

namespace Ralralin.Utility_classes
{
	/// <summary>
	/// The named tags of a saga file read from XML: each element of the reader's subtree that holds
	/// text gives a tag of its name.
	/// </summary>
	public class CSagaTextFile : CSagaFile
	{
		public CSagaTextFile(XmlReader reader)
		{
			if (reader.ReadState == ReadState.Initial)
				reader.MoveToContent();
			using (XmlReader sub = reader.ReadSubtree())
			{
				string name = null;
				while (sub.Read())
				{
					if (sub.NodeType == XmlNodeType.Element)
						name = sub.LocalName;
					else if (sub.NodeType == XmlNodeType.Text && name != null)
						set_Tag(name, sub.Value);
				}
			}
		}
	}
}
