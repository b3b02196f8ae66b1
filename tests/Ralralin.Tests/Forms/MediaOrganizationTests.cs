/*
 * Checks that a media grid's layout survives a trip through XML: BuildFrom takes name and value
 * pairs, PutTo writes them, LoadFrom reads them back into pairs, and a second BuildFrom rebuilds
 * the grid. The written elements are wrapped in a View element so the XML has a single root. The
 * column sizes, the row size type and the placement of one medium, with its position and spans,
 * must all come back as they were.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Forms
{
    public class MediaOrganizationTests
    {
        [Fact]
        public void MediaGridComesBackFromItsXml()
        {
            var organization = new MediaOrganization();
            organization.BuildFrom(new List<(string Name, object Val)>
            {
                ("Column", (SizeType.Percent, 60.5f)),
                ("Column", (SizeType.Absolute, 200f)),
                ("Row", (SizeType.AutoSize, 0f)),
                ("Media", new MediaPlacement { Name = "cam1", Position = new TableLayoutPanelCellPosition(1, 0), ColumnSpan = 1, RowSpan = 2 }),
            });

            // The XML goes to a string, and reading starts only after the writer is disposed and
            // flushed.
            var text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("View");
                organization.PutTo(writer);
                writer.WriteEndElement();
            }
            var read = new List<(string Name, object Val)>();
            using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
                MediaOrganization.LoadFrom(reader, read);
            var back = new MediaOrganization();
            back.BuildFrom(read);

            Assert.Equal(new List<SizeType> { SizeType.Percent, SizeType.Absolute }, back.ColumnSizeTypes);
            Assert.Equal(new[] { 60.5f, 200f }, back.ColumnWidths);
            Assert.Equal(new List<SizeType> { SizeType.AutoSize }, back.RowSizeTypes);
            MediaPlacement media = Assert.Single(back.MediaPlacements);
            Assert.Equal("cam1", media.Name);
            Assert.Equal(new TableLayoutPanelCellPosition(1, 0), media.Position);
            Assert.Equal(2, media.RowSpan);
        }
    }
}
