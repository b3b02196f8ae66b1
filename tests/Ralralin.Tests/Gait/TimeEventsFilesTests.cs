/*
 * Round-trips time events through the XML file format and reads a hand-written legacy binary
 * stream of version 25. Events builds the reference array: one event with nearly every field set,
 * and one hidden, deleted event. AssertSame compares two arrays field by field, stops and data
 * items included, so both paths are held to the same expected values.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using Ralralin.DocClasses.TimeEventClasses;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class TimeEventsFilesTests
    {
        static CTimeEventArray Events()
        {
            var events = new CTimeEventArray();
            // Non-default values in every field let the comparisons catch a field that is dropped
            // or swapped.
            var te = new TimeEvent(TimeEvent.Shapes.FootStrike, Color.FromArgb(255, 10, 20, 30), "left strike", "Gait", 1.25f)
            {
                Name = "GaitTimeZoneStartLeft", Context = "Left", Number1 = 7, SubTimeType = 2, c3dLabel = "LHS", ControllerID = 3,
            };
            te.Tag[0] = 42;
            te.Stops.Add(1.5f);
            te.DataItems.Add(new DataItem { Type = TimeEvent.EventTypes.Text, Frame = 12, X = 1, Y = 2, Width = 30, Height = 40, TextSize = 9, Value = "note" });
            events.Add(te);
            // The second event covers Visible false and Deleted true surviving a save.
            events.Add(new TimeEvent("GaitTimeZoneEnd", "E", 2.0f, "Gait") { Visible = false, Deleted = true });
            return events;
        }

        static void AssertSame(CTimeEventArray expected, CTimeEventArray actual)
        {
            Assert.Equal(expected.Count, actual.Count);
            for (int i = 0; i < expected.Count; i++)
            {
                TimeEvent e = expected[i], a = actual[i];
                // Colours are compared by ARGB because Color equality also looks at whether a
                // colour is a named one.
                Assert.Equal((e.Name, e.Time, e.Category, e.Shape, e.Color.ToArgb(), e.Description, e.Context, e.Number1, e.Visible, e.Deleted, e.SubTimeType, e.c3dLabel, e.ControllerID, e.Tag[0]),
                    (a.Name, a.Time, a.Category, a.Shape, a.Color.ToArgb(), a.Description, a.Context, a.Number1, a.Visible, a.Deleted, a.SubTimeType, a.c3dLabel, a.ControllerID, a.Tag[0]));
                Assert.Equal(e.Stops, a.Stops);
                // Data items are projected to tuples, so only these fields, in this order, must
                // match.
                Assert.Equal(e.DataItems.Select(d => (d.Type, d.Frame, d.X, d.Y, d.Width, d.Height, d.TextSize, d.Value)),
                    a.DataItems.Select(d => (d.Type, d.Frame, d.X, d.Y, d.Width, d.Height, d.TextSize, d.Value)));
            }
        }

        [Fact]
        public void XmlFileRoundTrip()
        {
            CTimeEventArray events = Events();
            // GetTempFileName creates an empty file, whose path is then given to SaveXml.
            string file = Path.GetTempFileName();
            try
            {
                events.SaveXml(file);
                var loaded = new CTimeEventArray();
                loaded.LoadFromXml(file);
                AssertSame(events, loaded);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LegacyBinaryVersion25IsRead()
        {
            // The writes follow the field order that GetFrom reads for version 25; one missing or
            // extra write shifts every field after it.
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            w.Write(1);                       // events
            w.Write(false); w.Write(42);       // IsNew, Tag[0]
            w.Write("Left"); w.Write("left strike");
            w.Write(false); w.Write("GaitTimeZoneStartLeft");
            w.Write(0); w.Write(7);            // Number0, Number1
            w.Write((uint)TimeEvent.Shapes.FootStrike); w.Write(Color.FromArgb(255, 10, 20, 30).ToArgb());
            w.Write(1.25f); w.Write(1.25f);     // Time, MeasuredTime
            w.Write((uint)TimeEvent.TimeTypes.Relative); w.Write(2);
            w.Write(true); w.Write(0); w.Write(Color.Empty.ToArgb());
            w.Write(10f);                      // compatibility version
            w.Write("Gait");
            w.Write((short)0); w.Write(""); w.Write(3u);
            w.Write("LHS"); w.Write(0);
            w.Write(1); w.Write(42);            // tags
            w.Write(1); w.Write(1.5f);          // stops
            // One data item, whose frame, type, position, size, text size and text match the item
            // Events builds.
            w.Write(1); w.Write(12); w.Write((int)TimeEvent.EventTypes.Text); w.Write(1); w.Write(2); w.Write(30); w.Write(40); w.Write(9); w.Write("note");
            w.Write(0);                        // version >= 12 items
            // Rewound so that GetFrom starts at the first write.
            stream.Position = 0;

            var loaded = new CTimeEventArray();
            // The version is passed in by the caller, not read from the stream.
            loaded.GetFrom(new BinaryReader(stream), 25);

            CTimeEventArray expected = Events();
            // The stream holds only the first event, so the second is dropped from the expected
            // array.
            expected.RemoveAt(1);
            expected[0].IsNew = false;
            AssertSame(expected, loaded);
        }
    }
}
