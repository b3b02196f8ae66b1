using System.Windows.Forms;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// Window of the tracked trajectories: the trimming of the inertial trajectories (time it applies from and
    /// transition time, s) and the scaling options it is drawn with.
    /// </summary>
    public class SmartTrackWindow : Form
    {
        public readonly TextBox tar_timeAppliedTxtBox = new TextBox { Left = 12, Top = 12, Width = 80 };
        public readonly TextBox tar_transitionTimeTxtBox = new TextBox { Left = 12, Top = 40, Width = 80 };
        /// <summary>Whether the trajectories are trimmed.</summary>
        public bool tar_trajTrimOn;
        public readonly TrajectoryScalingOptions opt3Scal = new TrajectoryScalingOptions();

        public SmartTrackWindow()
        {
            Text = "Trajectories";
            Controls.Add(tar_timeAppliedTxtBox);
            Controls.Add(tar_transitionTimeTxtBox);
        }

        /// <summary>The trimming times can be edited only while the trajectories are filtered.</summary>
        public void update_tarDynamicCtrls(bool filtered)
        {
            tar_timeAppliedTxtBox.Enabled = filtered;
            tar_transitionTimeTxtBox.Enabled = filtered;
        }

        public void setTarValues(string timeApplied, string transitionTime)
        {
            tar_timeAppliedTxtBox.Text = timeApplied ?? "";
            tar_transitionTimeTxtBox.Text = transitionTime ?? "";
        }
    }

    public class TrajectoryScalingOptions
    {
        public bool TrajTrimming { get; private set; }
        public void SetTrajTrimming(bool on) => TrajTrimming = on;
    }
}
