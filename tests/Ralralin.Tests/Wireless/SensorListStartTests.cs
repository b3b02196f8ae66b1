/*
 * Checks that WlSensorList.LoadSampleModesFiles loads the sample modes of every sensor family. It
 * is run from the assembly's folder, as in the single-family loader test, and must give five
 * entries for one family and a non-empty list for the other.
 */
using System;
using System.IO;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Delsys;
using Ralralin.WirelessSensor.Yost;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class SensorListStartTests
    {
        [Fact]
        public void StartLoadsTheSampleModesOfEveryFamily()
        {
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(WlSensorList).Assembly.Location);
            try
            {
                // The working directory is process-wide, so it is switched only around this call
                // and put back in finally.
                WlSensorList.LoadSampleModesFiles();
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }

            Assert.Equal(5, WlDelsysSensor.SensorsSampleModesList.Count);
            Assert.NotEmpty(WlYostSensor.SensorsSampleModesList);
        }
    }
}
