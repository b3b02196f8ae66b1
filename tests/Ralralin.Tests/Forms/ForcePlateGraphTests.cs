/*
 * Checks that a force plate travel graph writes its frame and axis display flags to XML and reads
 * them back into a graph whose flags start the other way round.
 */
using System.IO;
using System.Xml;
using Ralralin.DocClasses.Graph_Classes;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class ForcePlateGraphTests
	{
		[Fact]
		public void TravelGraphKeepsItsFrameAndAxisChoicesThroughXml()
		{
			var graph = new CFPTravelGraph { showFPFrame = true, showFPAxis = false };
			var text = new StringWriter();
			// PutTo writes content without a root element, so the writer is set to accept a
			// fragment.
			using (var writer = XmlWriter.Create(text, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
				graph.PutTo(writer);

			var loaded = new CFPTravelGraph { showFPFrame = false, showFPAxis = true };
			// The fragment is wrapped in a Graph element, whose start tag is read before
			// LoadFromXml reads the content.
			using (var reader = XmlReader.Create(new StringReader("<Graph>" + text + "</Graph>")))
			{
				reader.ReadStartElement("Graph");
				loaded.LoadFromXml(reader);
			}

			Assert.True(loaded.showFPFrame);
			Assert.False(loaded.showFPAxis);
		}
	}
}
