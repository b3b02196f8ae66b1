/*
 * Tests a document's Bluetooth channels. It covers the setup and calibrator windows opened from
 * the document's menu, the voltage limits a channel takes from its range or gain code, and the
 * offset a calibration computes from accumulated samples. The window test starts the main window,
 * opens a new document in it and closes the main window in its finally block.
 */
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.BluetoothAcq;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Wireless
{
    public class BluetoothChannelsTests
    {
        static DataGridView Grid(Form form) => form.Controls.OfType<DataGridView>().Single();

        [Fact]
        public void TheSetupAndTheCalibrationShowTheDocumentsBluetoothChannels()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                var document = new CDocument("walk");
                Assert.Equal(16, document.NbChannels);
                // Only the first four of the sixteen channels stay selected, so the windows list
                // EMG1 to EMG4.
                document.BlueChannels.UnselectFrom(4);
                DocumentForm documentForm = moviaForm.OpenDocument(document);

                // a column of labels, then the name and range of each channel transmitted over two columns
                Item(documentForm.MainMenuStrip, "blueChannelsMenuItem").PerformClick();
                DataGridView setup = Grid(documentForm.BlueChannelsSetupForm);
                // Channel names sit in the odd-indexed visible columns of the first row, because
                // each channel takes two columns after the column of labels.
                object[] Shown() => setup.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c.Index % 2 == 1).Select(c => setup.Rows[0].Cells[c.Index].Value).ToArray();
                Assert.Equal(new[] { "EMG1", "EMG2", "EMG3", "EMG4" }, Shown());
                Assert.Equal("±8.50mV", setup.Rows[1].Cells[1].Value);

                // the buttons beside the grid scroll the channels shown, one at a time, as far as the last one
                Button next = (Button)documentForm.BlueChannelsSetupForm.Controls["bt_DownChannels"], previous = (Button)documentForm.BlueChannelsSetupForm.Controls["bt_UpChannels"];
                Assert.False(setup.Bounds.IntersectsWith(next.Bounds) || setup.Bounds.IntersectsWith(previous.Bounds));
                next.PerformClick();
                next.PerformClick();
                Assert.Equal(new[] { "EMG3", "EMG4" }, Shown());
                next.PerformClick();
                next.PerformClick();
                // After the next click only EMG4 is shown, and the click after that leaves it
                // unchanged: scrolling stops at the last channel.
                Assert.Equal(new[] { "EMG4" }, Shown());
                previous.PerformClick();
                Assert.Equal(new[] { "EMG3", "EMG4" }, Shown());

                Item(documentForm.MainMenuStrip, "blueCalibratorMenuItem").PerformClick();
                DataGridView calibration = Grid(documentForm.BlueChannelsCalibratorForm);
                Assert.Equal(new[] { "EMG1", "EMG2", "EMG3", "EMG4" }, calibration.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Channel"].Value));
                ((Button)documentForm.BlueChannelsCalibratorForm.Controls["bt_Cancel"]).PerformClick();
                // Cancel must dispose the calibrator form, not merely hide it.
                Assert.True(documentForm.BlueChannelsCalibratorForm.IsDisposed);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void AChannelsLimitsComeFromTheRangeSetDirectlyThroughTheGainOrFromAnotherChannel()
        {
            BlueChannel channel = new CDocument("walk").BlueChannels[0];
            (double, double) Limits(BlueChannel c)
            {
                double min = 0, max = 0;
                c.GetVoltageLimits(ref min, ref max);
                return (min, max);
            }
            // A range set as text sets the gain code, and a gain code set directly replaces the
            // range. SetupWith must carry that range to a channel built with a null argument.
            Assert.Equal((-8.5, 8.5), Limits(channel));
            channel.VoltageRange = "-2.9 +2.9";
            Assert.Equal((-2.9, 2.9), Limits(channel));
            Assert.Equal(3, channel.GainCode);
            channel.GainCode = 6;
            Assert.Equal((-1.0, 1.0), Limits(channel));
            Assert.Equal(6, channel.GainCode);
            var copy = new BlueChannel(null);
            copy.SetupWith(channel);
            Assert.Equal((-1.0, 1.0), Limits(copy));
        }

        [Fact]
        public void ACalibrationTakesTheMeanOfTheSamplesOfEachSelectedChannelOnceItHasEnough()
        {
            var channels = new CDocument("walk").BlueChannels;
            channels.UnselectFrom(1);
            // Only channel 0 stays selected, and the calibration is prepared for four samples per
            // channel.
            channels.PrepareToCalibrate(4);
            MBTAPI.MBTAcqData Datagram(params short[] samples) => new MBTAPI.MBTAcqData
            {
                Channels = { new MBTAPI.MBTAcqChannel { ChannelNum = 1, Samples = samples }, new MBTAPI.MBTAcqChannel { ChannelNum = 2, Samples = samples } },
            };
            Assert.False(channels.CumulCalibData(Datagram(10, 20)));
            // The second datagram brings each channel to four samples, so this call reports that
            // enough have been gathered.
            Assert.True(channels.CumulCalibData(Datagram(30, 41)));
            channels.ComputeCalibOffset();
            // Channel 0 gets the mean (10 + 20 + 30 + 41) / 4 = 25.25, stored as the short 25.
            // Channel 1 got the same samples but is unselected, so it stays 0.
            Assert.Equal(((short)25, (short)0), (channels[0].Calad, channels[1].Calad));
        }
    }
}
