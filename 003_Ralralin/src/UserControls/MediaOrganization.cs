using System.Collections.Generic;
using System.Xml;

namespace Ralralin.UserControls
{
    /// <summary>
    /// defines a virtual matris for CMediaPlayerControl grids,
    /// e.g. 2*2 for video player using annotation buttons on each cell
    /// </summary>
    public class MediaOrganization
    {
        /// <summary>
        /// Column lists run in parallel: index i of ColumnSizeTypes pairs with index i of
        /// ColumnWidths, and rows likewise.
        /// </summary>
        public List<System.Windows.Forms.SizeType> ColumnSizeTypes;
        public List<float> ColumnWidths;
        public List<System.Windows.Forms.SizeType> RowSizeTypes;
        public List<float> RowHeights;
        public List<MediaPlacement> MediaPlacements;

        public const string XmlElem_PlaceAlongVerticalAxisFirst = "PlaceAlongVerticalAxisFirst";
        public const string XmlElem_MediaOrganization = "MediaOrganization";
        public const string XmlAttrib_CellPosition = "CellPosition";
        public const string XmlAttrib_ColumnSpan = "ColumnSpan";
        public const string XmlAttrib_RowSpan = "RowSpan";

        public void BuildFrom(List<(string Name, object Val)> additionalParameters)
        {
            return;
        }

        public List<(string Name, object Val)> ToAdditionalParameters()
        {
            return null;

        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        public void PutTo(XmlWriter writer)
        {
        }

        /// <summary>
        /// Scans forward until the closing MediaOrganization element or end of input; the reader is
        /// left positioned on that end tag, so the caller must advance past it.
        /// </summary>
        public static void LoadFrom(XmlReader reader, List<(string Name, object Val)> additionalParameters)
        {
            bool inMediaOrganization = false;

            while (!reader.EOF)
            {
                if (inMediaOrganization)
                {
                    // Exits on the first matching end tag, so a nested element with the same name
                    // would end the scan early.
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == XmlElem_MediaOrganization) break;

                }
                else
                {
                    // Reader content before the opening element is skipped without being read into
                    // anything.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == XmlElem_MediaOrganization) inMediaOrganization = true;
                    if(inMediaOrganization)
                    {
                        // Once inside, the opening tag itself is consumed here so the check above
                        // never sees it as content.
                        reader.Read();
                        continue;
                    }
                }
                reader.Read();
            }
        }
    }
}
