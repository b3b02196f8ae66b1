/*
 * Writes a graph's axis settings to XML with PutTo and reads them into a fresh graph of the same
 * document with LoadFromXml. It checks that the manual Y range and graduation, both crossing
 * methods with their stored crossing values, and the automatic X flag come back.
 */
using System.IO;
using System.Xml;
using Ralralin.DocClasses.Graph_Classes;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class VaryVarxGraphTests
	{
		[Fact]
		public void AxisSettingsComeBackFromTheSavedGraph()
		{
			var doc = DocumentFixture.Build();
			var saved = new CVary_VarxGraph(doc)
			{
				YAutomatic = false, YMinimum = -2.5, YMaximum = 7.0, YGraduation = 0.5, YCrossMethod = 1, YCrossXAt = 3.0,
				XAutomatic = true, XMinimum = 4.0, XMaximum = 9.0, XCrossMethod = 2, XCrossYAt = 1.25,
			};
			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text))
				saved.PutTo(writer);

			var loaded = new CVary_VarxGraph(doc);
			using (var reader = XmlReader.Create(new StringReader(text.ToString())))
				loaded.LoadFromXml(reader);

			Assert.Equal(new[] { -2.5, 7.0, 0.5 }, new[] { loaded.YMinimum, loaded.YMaximum, loaded.YGraduation });
			// Crossing "at the maximum" drops the stored value; a given crossing keeps it.
			Assert.Equal(1, loaded.YCrossMethod);
			Assert.Equal(0.0, loaded.YCrossXAt);
			Assert.Equal(2, loaded.XCrossMethod);
			Assert.Equal(1.25, loaded.XCrossYAt);
			Assert.True(loaded.XAutomatic);
		}
	}
}
