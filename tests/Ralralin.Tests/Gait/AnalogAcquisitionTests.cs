/*
 * Runs the DAQmx A/D device against a board added to DaqSystem.Local whose signal source gives
 * fixed voltages. The device is prepared, started, waited on and collected into a channel array.
 * Channel arrays are also written to binary and loaded back, whole and cut short.
 */
using System.IO;
using NationalInstruments.DAQmx;
using Ralralin.Application_classes;
using Ralralin.Application_classes.HDevices;
using Ralralin.DocClasses.AD_Classes;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class AnalogAcquisitionTests
    {
        [Fact]
        public void ScanOnTheDeviceFillsTheAcquiredChannels()
        {
            // With no board registered, no device exists at index 0.
            Assert.Null(DAQmx_AD_Device.CreateADDevice(0));
            // The range array reads as min/max pairs: index 0 is −10..10 and index 1 is −5..5, the
            // range asserted below.
            var board = new Device("Dev1", "USB-6009", 8, 4, new[] { -10.0, 10.0, -5.0, 5.0 });
            board.SignalSource = (channel, sample) => channel == 2 ? 2.5 : -1.0;
            DaqSystem.Local.AddDevice(board);
            try
            {
                var device = DAQmx_AD_Device.CreateADDevice(0);
                Assert.Equal(8, device.GetNbChannels());
                Assert.Equal("-5 V .. 5 V", device.GetVoltageRange(1));

                var channels = new CChannelArray(null);
                channels.AddUpTo(4, "EMG");
                // Only channels 0 and 2 are acquired, so channel 1 stays empty.
                channels.ValidateChannels(new[] { 0, 2 });
                foreach (CADChannel c in channels) c.Frequency = 1000;

                // 0.05 s at 1000 Hz gives the 50 samples checked below, the last at index 49.
                Assert.Equal(0, device.PrepareToScan(channels, 0.05, new TriggerAndScanConfig()));
                Assert.Equal(0, device.StartToScan());
                device.WaitForStopped(5);
                device.CollectDataAD(channels, 0);

                Assert.Equal(50, channels[2].nbIm);
                Assert.Equal(2.5, channels[2].GetValue(49), 3);
                Assert.Equal(-1.0, channels[0].GetValue(0), 3);
                Assert.Equal(0, channels[1].nbIm);
            }
            finally
            {
                // Removing the board keeps later tests from finding it.
                DaqSystem.Local.RemoveDevice(board);
            }
        }

        [Fact]
        public void ChannelsWrittenToBinaryLoadBackEqual()
        {
            var channels = new CChannelArray(null);
            channels.AddUpTo(2, "Fz");
            channels[1].Unit = "N";
            channels[1].Sensitivity = 250;
            channels[1].Frequency = 2000;
            channels[1].VoltageMin = -5;
            channels[1].VoltageMax = 5;
            channels[1].nbIm = 1234;
            channels[1].usedClock = 3;
            // Only channel 1 is marked for acquisition, so loaded[0].Acquire is false after the
            // round trip.
            channels.ValidateChannels(new[] { 1 });

            var loaded = new CChannelArray(null);
            Assert.True(loaded.LoadFrom(channels.ToBinary()));

            Assert.Equal(2, loaded.Count);
            CADChannel c = loaded[1];
            Assert.Equal(("Fz.2", "N", 250.0, 2000, -5.0, 5.0, 1234, (short)3, true, 1),
                (c.Name, c.Unit, c.Sensitivity, c.Frequency, c.VoltageMin, c.VoltageMax, c.nbIm, c.usedClock, c.Acquire, c.channel));
            Assert.False(loaded[0].Acquire);
        }

        [Fact]
        public void AChannelsFileCutInItsLastRecordLoadsNoGarbageChannel()
        {
            var channels = new CChannelArray(null);
            channels.AddUpTo(2, "Fz");
            byte[] data = channels.ToBinary();
            // Dropping the last 100 bytes cuts into the second channel's record. LoadFrom reports
            // failure and keeps only the complete first channel.
            System.Array.Resize(ref data, data.Length - 100);

            var loaded = new CChannelArray(null);
            Assert.False(loaded.LoadFrom(data));
            Assert.Single(loaded);
        }
    }
}
