using System.Xml;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.AD_Classes
{
	/// <summary>
	/// Bindable list holding all force plates of one setup.
	/// </summary>
	public class CForcePlateArray : BindingList<CForcePlate>
	{
		/// <summary>
		/// Element name written to XML; renaming it changes the stored format.
		/// </summary>
		public const string XmlElem_ForcesPlates = "ForcesPlates";   //!<  Name of XML element

		/// <summary>
		/// The plates, each in its element, as a test keeps them.
		/// </summary>
		public byte[] ToXmlBinary()
		{
			var xmlStream = new System.IO.MemoryStream();
			using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(xmlStream))
			{
				writer.WriteStartElement(XmlElem_ForcesPlates);
				foreach (CForcePlate plate in this)
					plate.PutTo(writer);
				writer.WriteEndElement();
			}
			return xmlStream.ToArray();
		}

		/// <summary>
		/// The plates a test kept, in place of these, on the document.
		/// </summary>
		public void LoadFromXml(byte[] xmlData, IDocument doc)
		{
			Clear();
			using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(xmlData, XmlDictionaryReaderQuotas.Max))
			{
				reader.ReadToFollowing(CForcePlate.XmlElem_ForcePlate);
				while (reader.IsStartElement(CForcePlate.XmlElem_ForcePlate))
					Add(CForcePlate.CreateFrom(reader, doc));
			}
		}
	}
}
