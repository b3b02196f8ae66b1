/*
 * Holds one picture overlay's settings (source, position, size ratio, file and a number) and reads
 * or writes them as XML. Enums are stored by name, so ToString on writing and Enum.Parse on
 * reading round-trip. GetFrom reads the child elements in exactly the order PutTo writes them, so
 * the two methods must change together.
 */
using System;
using System.Xml;
using IxlaLix;

namespace Ralralin.Application_Forms
{
  public class PictureOverlay
  {
    /// <summary>
    /// Element name GetFrom expects to start on; PutTo does not write this tag itself.
    /// </summary>
    public const string XmlElm_PictureOverlay = "PictureOverlay";
    
    public PictureSource PictureSrc;
    public Position PicturePosition;
    public PictureSizeRatio PictureSizeRatio;
    public string PictureFile;
    public int number;

    public PictureOverlay(int number)
    {
      this.number = number;
    }

    public PictureOverlay(int number, PictureSource pictureSrc, Position position, PictureSizeRatio sizeRatio, string pictureFile)
    {
      this.number = number;
      PictureSrc = pictureSrc;
      PicturePosition = position;
      PictureSizeRatio = sizeRatio;
      PictureFile = pictureFile;
    }

    /// <summary>
    /// The reader must be on the overlay element with its children in the order PictureSource,
    /// PicturePosition, PictureSizeRatio, PictureFile; it is left past the element. A missing
    /// number attribute gives 0, and an unknown enum name throws.
    /// </summary>
    public static PictureOverlay GetFrom(XmlReader reader)
    {
			// Attributes are read before ReadStartElement because they are only available while
			// the reader is on the start tag. Convert.ToInt32 throws on a non-numeric number
			// attribute.
			int number = 0;
			if (reader.GetAttribute(nameof(number)) != null)
        number = Convert.ToInt32(reader.GetAttribute(nameof(number)));
      PictureOverlay pictureOverlay = new PictureOverlay(number);
      reader.ReadStartElement(XmlElm_PictureOverlay);
      pictureOverlay.PictureSrc = (PictureSource)Enum.Parse(typeof(PictureSource), reader.ReadElementString("PictureSource"));
      pictureOverlay.PicturePosition = (Position)Enum.Parse(typeof(Position), reader.ReadElementString("PicturePosition"));
      pictureOverlay.PictureSizeRatio = (PictureSizeRatio)Enum.Parse(typeof(PictureSizeRatio), reader.ReadElementString(nameof(PictureSizeRatio)));
      // An empty PictureFile element reads back as an empty string.
      pictureOverlay.PictureFile = reader.ReadElementString(nameof(PictureFile));
      reader.ReadEndElement();
      return pictureOverlay;
    }

    /// <summary>
    /// Writes into an element the caller has already opened, so the caller writes the
    /// PictureOverlay start tag before this call and the end tag after it.
    /// </summary>
    public void PutTo(XmlWriter writer)
    {
      // The attribute has to be written before any child element, so it lands on the caller's open
      // start tag.
      writer.WriteAttributeString(nameof(number), number.ToString());
      // These element names must match the ones GetFrom reads, in the same order.
      writer.WriteElementString("PictureSource", PictureSrc.ToString());
      writer.WriteElementString("PicturePosition", PicturePosition.ToString());
      writer.WriteElementString(nameof(PictureSizeRatio), PictureSizeRatio.ToString());
      writer.WriteElementString(nameof(PictureFile), PictureFile);
    }
  }
}
