/*
 * LengthUnit is a static setting. The test therefore writes cm to XML, switches to m and loads the
 * XML back, then restores the earlier unit in finally for the tests that follow.
 */
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class GaitReportTests
    {
        [Fact]
        public void SavedUnitsAreLoadedBack()
        {
            var saved = GaitReportUserControl.LengthUnit;
            try
            {
                GaitReportUserControl.LengthUnit = GaitReportUserControl.LengthUnits.cm;
                var xml = new System.Text.StringBuilder();
                using (var writer = System.Xml.XmlWriter.Create(xml))
                    GaitReportUserControl.SaveSettings(writer);
                // With m set here, only the load can bring cm back.
                GaitReportUserControl.LengthUnit = GaitReportUserControl.LengthUnits.m;

                using (var reader = System.Xml.XmlReader.Create(new System.IO.StringReader(xml.ToString())))
                    GaitReportUserControl.LoadSettings(reader);

                // Shown in cm with the 0.0 format, 1.4 m becomes 140.0.
                Assert.Equal("140.0", GaitReportUserControl.FormatLengthGaitParam("0.0", 1.4));
            }
            finally
            {
                GaitReportUserControl.LengthUnit = saved;
            }
        }
    }
}
