/*
 * Loads the sample modes file found next to the program's assembly and checks that five sensor
 * models are listed. For the model named "DelsysTrignoAvanti" it checks five modes, default mode
 * 1, and the first mode's text.
 */
using System;
using System.IO;
using System.Linq;
using Ralralin.WirelessSensor.Delsys;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class SampleModesTests
    {
        [Fact]
        public void DelsysSampleModesLoadFromTheFileShippedWithTheProgram()
        {
            string current = Environment.CurrentDirectory;
            // The loader is run from the assembly's folder. The previous working directory is
            // restored in finally so other tests are not affected even if loading throws.
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(WlDelsysSensor).Assembly.Location);
            try
            {
                WlDelsysSensor.LoadSampleModesFiles();
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }

            var avanti = WlDelsysSensor.SensorsSampleModesList.Single(m => m.SensorModel == "DelsysTrignoAvanti");
            Assert.Equal(5, avanti.SampleModes.Count);
            Assert.Equal(1, avanti.DefaultMode);
            Assert.Equal("EMG (2148 Hz)", avanti.SampleModes[0]);
            Assert.Equal(5, WlDelsysSensor.SensorsSampleModesList.Count);
        }
    }
}
