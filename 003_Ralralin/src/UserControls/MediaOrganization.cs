/*
 * Describes a grid layout as column and row size lists plus media placements, and moves it between
 * three forms: these lists, a flat list of (Name, Val) pairs, and XML. LoadFrom reads a
 * MediaOrganization element into pairs, BuildFrom turns pairs into the lists,
 * ToAdditionalParameters turns the lists back into pairs, and PutTo writes those pairs as XML that
 * LoadFrom can read again. Element names double as pair names, so Column, Row and Media are the
 * only names either side acts on.
 */
using System.Collections.Generic;
using System.Globalization;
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
        /// Each column's size type and width share one index in these two lists, as rows do in the
        /// next two; ToAdditionalParameters reads a width at the index of each size type, so each
        /// pair of lists must be the same length. All lists are null until BuildFrom.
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
        public const string XmlElem_Column = "Column";
        public const string XmlElem_Row = "Row";
        public const string XmlElem_Media = "Media";
        public const string XmlAttrib_Name = "Name";
        public const string XmlAttrib_SizeType = "SizeType";
        public const string XmlAttrib_Size = "Size";

        public void BuildFrom(List<(string Name, object Val)> additionalParameters)
        {
            ColumnSizeTypes = new List<System.Windows.Forms.SizeType>();
            ColumnWidths = new List<float>();
            RowSizeTypes = new List<System.Windows.Forms.SizeType>();
            RowHeights = new List<float>();
            MediaPlacements = new List<MediaPlacement>();
            // The lists are replaced before the null check, so a null parameter list leaves an
            // empty layout.
            if (additionalParameters == null)
                return;
            // Pairs keep their order, so the nth Column pair becomes column n, and names other
            // than Column, Row and Media are ignored; e.g. Column (Percent, 50), Column (Percent,
            // 50), Row (Percent, 100) gives two half-width columns and one full-height row.
            foreach (var (name, val) in additionalParameters)
            {
                switch (name)
                {
                    case XmlElem_Column:
                        // Val must be a (SizeType, float) tuple here and a MediaPlacement under
                        // Media, or the cast throws.
                        var column = ((System.Windows.Forms.SizeType, float))val;
                        ColumnSizeTypes.Add(column.Item1);
                        ColumnWidths.Add(column.Item2);
                        break;
                    case XmlElem_Row:
                        var row = ((System.Windows.Forms.SizeType, float))val;
                        RowSizeTypes.Add(row.Item1);
                        RowHeights.Add(row.Item2);
                        break;
                    case XmlElem_Media:
                        MediaPlacements.Add((MediaPlacement)val);
                        break;
                }
            }
        }

        /// <summary>
        /// One entry a column, a row and a media placement, in that order.
        /// </summary>
        public List<(string Name, object Val)> ToAdditionalParameters()
        {
            var parameters = new List<(string Name, object Val)>();
            // A null list counts as empty.
            for (int i = 0; i < (ColumnSizeTypes?.Count ?? 0); i++)
                parameters.Add((XmlElem_Column, (ColumnSizeTypes[i], ColumnWidths[i])));
            for (int i = 0; i < (RowSizeTypes?.Count ?? 0); i++)
                parameters.Add((XmlElem_Row, (RowSizeTypes[i], RowHeights[i])));
            foreach (MediaPlacement placement in MediaPlacements ?? new List<MediaPlacement>())
                parameters.Add((XmlElem_Media, placement));
            return parameters;
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.Add(XmlElem_MediaOrganization);
            dictionary.Add(XmlElem_Column);
            dictionary.Add(XmlElem_Row);
            dictionary.Add(XmlElem_Media);
            dictionary.Add(XmlAttrib_Name);
            dictionary.Add(XmlAttrib_SizeType);
            dictionary.Add(XmlAttrib_Size);
            dictionary.Add(XmlAttrib_CellPosition);
            dictionary.Add(XmlAttrib_ColumnSpan);
            dictionary.Add(XmlAttrib_RowSpan);
        }

        public void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_MediaOrganization);
            foreach (var (name, val) in ToAdditionalParameters())
            {
                writer.WriteStartElement(name);
                // MediaPlacement values are told apart by type; every other value is taken as a
                // size tuple.
                if (val is MediaPlacement placement)
                {
                    writer.WriteAttributeString(XmlAttrib_Name, placement.Name);
                    // Column first, then row, matching how ReadEntry splits it; e.g. column 1, row
                    // 0 is written "1,0".
                    writer.WriteAttributeString(XmlAttrib_CellPosition, string.Format(CultureInfo.InvariantCulture, "{0},{1}", placement.Position.Column, placement.Position.Row));
                    writer.WriteAttributeString(XmlAttrib_ColumnSpan, placement.ColumnSpan.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString(XmlAttrib_RowSpan, placement.RowSpan.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    var size = ((System.Windows.Forms.SizeType, float))val;
                    // The enum name is written, which Enum.Parse in ReadEntry reads back; e.g.
                    // (Percent, 33.5) gives SizeType="Percent" Size="33.5".
                    writer.WriteAttributeString(XmlAttrib_SizeType, size.Item1.ToString());
                    // Invariant culture keeps the decimal separator a period in any locale, as the
                    // invariant float.Parse expects on reading.
                    writer.WriteAttributeString(XmlAttrib_Size, size.Item2.ToString(CultureInfo.InvariantCulture));
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The entry of ToAdditionalParameters that one Column, Row or Media element holds.
        /// </summary>
        private static (string Name, object Val) ReadEntry(XmlReader reader)
        {
            // Media needs CellPosition, ColumnSpan and RowSpan attributes; if one is missing,
            // GetAttribute returns null and the split or the parse throws.
            if (reader.Name == XmlElem_Media)
            {
                string[] cell = reader.GetAttribute(XmlAttrib_CellPosition).Split(',');
                return (XmlElem_Media, new MediaPlacement
                {
                    Name = reader.GetAttribute(XmlAttrib_Name),
                    Position = new System.Windows.Forms.TableLayoutPanelCellPosition(int.Parse(cell[0], CultureInfo.InvariantCulture), int.Parse(cell[1], CultureInfo.InvariantCulture)),
                    ColumnSpan = int.Parse(reader.GetAttribute(XmlAttrib_ColumnSpan), CultureInfo.InvariantCulture),
                    RowSpan = int.Parse(reader.GetAttribute(XmlAttrib_RowSpan), CultureInfo.InvariantCulture),
                });
            }
            // Column and Row share this path and keep reader.Name as their pair name; Enum.Parse
            // here is case-sensitive.
            var sizeType = (System.Windows.Forms.SizeType)System.Enum.Parse(typeof(System.Windows.Forms.SizeType), reader.GetAttribute(XmlAttrib_SizeType));
            // Only attributes are read and the reader stays on the element, so LoadFrom's own Read
            // moves on.
            return (reader.Name, (sizeType, float.Parse(reader.GetAttribute(XmlAttrib_Size), CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Scans forward until the closing MediaOrganization element or end of input; the reader is
        /// left positioned on that end tag (or on the element itself when it is self-closing), so the
        /// caller must advance past it.
        /// </summary>
        public static void LoadFrom(XmlReader reader, List<(string Name, object Val)> additionalParameters)
        {
            // False while the nodes before the MediaOrganization start tag are skipped; if none is
            // found the loop reads to the end of input.
            bool inMediaOrganization = false;

            while (!reader.EOF)
            {
                if (inMediaOrganization)
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == XmlElem_MediaOrganization) break;
                    // Only these three element names become pairs, and other nodes inside are
                    // stepped over. When additionalParameters is null, the null-conditional call
                    // skips ReadEntry, so nothing is parsed.
                    if (reader.NodeType == XmlNodeType.Element && (reader.Name == XmlElem_Column || reader.Name == XmlElem_Row || reader.Name == XmlElem_Media))
                        additionalParameters?.Add(ReadEntry(reader));

                }
                else
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == XmlElem_MediaOrganization) inMediaOrganization = true;
                    if(inMediaOrganization)
                    {
                        // A self-closing element has no children and no end tag, so the loop stops
                        // on it.
                        if (reader.IsEmptyElement) break;
                        reader.Read();
                        continue;
                    }
                }
                reader.Read();
            }
        }
    }
}
