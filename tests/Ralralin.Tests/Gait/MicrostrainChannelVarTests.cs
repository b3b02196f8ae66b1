/*
 * Saves a channel variable that holds only a channel name to XML, then loads it into a variable
 * tied to a document that has a channel of that name. Its context menu items are clicked by
 * position: item 3 must add a data variable bound to that channel, and item 2 must clear that
 * binding.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.Microstrain_Classes;
using Ralralin.Document_Forms.Microstrain;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class MicrostrainChannelVarTests
    {
        [Fact]
        public void LoadedVariableShowsItsChannelAsDataThenDeselectsIt()
        {
            var doc = new MicrostrainAnalysisDocument();
            var channel = new MicrostrainChannel(null, "ch1", 0, default(ChannelTypes), "V");
            doc.MicrostrainChannels.Add(channel);
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
                new CMicrostrainChannelVar { ChannelName = "ch1" }.PutTo(writer);
            // The document is set before loading, since it holds the channel that the saved name
            // refers to.
            var variable = new CMicrostrainChannelVar { Document = doc };
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
                variable.LoadFromXml(reader);
            var menu = new ContextMenuStrip();
            variable.AddItemTo(menu);

            // Items are reached by index, so changing the menu's item order changes what these
            // clicks do.
            menu.Items[3].PerformClick();
            var data = doc.Variables.OfType<CMicrostrainDataVar>().Single();
            Assert.Same(channel, data.Channel);
            menu.Items[2].PerformClick();
            Assert.Null(data.Channel);
        }
    }
}
