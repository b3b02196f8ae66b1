/*
 * Links a SmartTrackWindow to the inertial sensors settings form and unchecks the inertial filter
 * radio button. It checks that trajectory trimming is off in both places and that the time box is
 * disabled but keeps the text it had.
 */
using System.Windows.Forms;
using Ralralin.WirelessSensor;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class InertialSettingsFormTests
    {
        [Fact]
        public void LeavingTheTrajectoryFilterTurnsTheTrimmingOff()
        {
            using (var form = new InertialSensorsSettingsForm())
            using (var track = new SmartTrackWindow())
            {
                form.Window_SmartTrack = track;
                track.setTarValues("1.5", "0.2");
                // The form is shown before the radio button changes, so its controls are created
                // when the change takes effect.
                form.Show();

                ((RadioButton)form.Controls.Find("DoInertialFilterRadBtn", true)[0]).Checked = false;

                Assert.False(track.tar_trajTrimOn);
                Assert.False(track.opt3Scal.TrajTrimming);
                Assert.False(track.tar_timeAppliedTxtBox.Enabled);
                // The first value passed to setTarValues is the text the time box keeps while it
                // is disabled.
                Assert.Equal("1.5", track.tar_timeAppliedTxtBox.Text);
            }
        }
    }
}
