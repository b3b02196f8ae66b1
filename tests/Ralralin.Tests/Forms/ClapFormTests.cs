using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DraleTix;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Measure;
using Ralralin.Document_Forms.ViewForms;
using Ralralin.Tests.Video;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Forms
{
    public class ClapFormTests
    {
        /// <summary>
        /// The video view the clap form works on: both videos in, with their arrows shown.
        /// </summary>
        private class VideoView : Control, IVideoForm
        {
            public int Applied;
            public int Changed;
            public Form HostForm => FindForm();
            public bool PlayingMode => false;
            public bool Playing => false;
            public MixingModes MixingMode => MixingModes.None;
            public uint CurrMainMode => 0;
            public int CurrPointedStream { get; set; }
            public int CurrNbStream => 2;
            public StaticMeasure.MeasureModes MeasureMode => default;
            public CMeasureArray Measures => null;
            public bool Mute { get; set; }
            public int[] Volumes { get; set; }
            public float GetVideoTime(float docTime) => docTime;
            public float CurrentVideoTime => 0;
            public float CurrentTime => 0;
            public float VideoTime => 0;
            public float RoundToVideoTime(float time) => time;
            public float GetVideoOffset(int nuVideo) => 0;
            public void SetMixingMode(MixingModes newMixingMode) { }
            public void GetMixingSubMode() { }
            public IDocument Document => null;
            public List<IVideoPanel> VideoPanels => null;
            public ProjectorCalibForm ProjectorCalibrationForm { get; set; }
            public bool EnterCalibPtsMode => false;
            public ToolTip ToolTip => null;
            public int NbVideo => 2;
            public int FillingVideoIdx => 0;
            public Image GetCurrentImage(int nuVideo) => null;
            public void TakePhotoFrom(int nuCamera) { }
            public void OnVideoPlayerDoubleClic(int nuVideo) { }
            public bool ShiftKeyDown => false;
            public bool CtrlKeyDown => false;
            public bool CtrlShiftKeysDown => false;
            public void CtrlShiftKeysClear() { }
            public bool UseAccurateTimer { get; set; }
            public void SetPlaybackRateWhenPush() { }
            public void RestorePlaybackRate() { }
            public event EventHandler<ClapEventArg> ClapSetForAll { add { } remove { } }
            public List<bool> FluxParcours { get; } = new List<bool> { true, true };
            public List<bool> FluxParcoursArrowsShownOn { get; } = new List<bool> { true, true };
            public List<double> ClapOffsets { get; set; } = new List<double>();
            public PilotVideoDlg OnVideoCheckChanged { get; set; }
            public void ClearFluxParcours() { }
            public void ApplyClap() => Applied++;
            public void ClapChanged() => Changed++;
        }

        /// <summary>
        /// Opens the clap form on two short videos of a document and moves the slider of the
        /// second video half a second.
        /// </summary>
        private static void Clap(Action<ClapForm, VideoView, CDocument> check)
        {
            string dir = Path.Combine(Path.GetTempPath(), "clap-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var frames = new List<IntPtr>();
            try
            {
                var document = new CDocument("walk") { SyncOffsets = new double[2] };
                using var host = new Form();
                var view = new VideoView();
                host.Controls.Add(view);
                host.CreateControl();
                var players = new List<VideoPlayer>();
                for (int n = 0; n < 2; n++)
                {
                    var player = new VideoPlayer(host, RendererTypes.VMR9, n);
                    player.AddSrcFileName(AviFileWriterTests.WriteFrames(Path.Combine(dir, n + ".avi"), 320, 240, 3, frames));
                    players.Add(player);
                }
                using var clapForm = new ClapForm(view, players, document.SyncOffsets, 0.04);
                clapForm.Init();
                clapForm.Show();
                var trackBar = clapForm.Controls.OfType<ClapTrackBar>().Single(t => t.NuVideo == 1);
                trackBar.Value = 1;
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(trackBar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                check(clapForm, view, document);
                players.ForEach(p => p.Dispose());
            }
            finally
            {
                frames.ForEach(System.Runtime.InteropServices.Marshal.FreeHGlobal);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void OkShiftsTheMovedVideoOfTheDocument()
        {
            Clap((clapForm, view, document) =>
            {
                clapForm.Controls.OfType<Button>().Single(b => b.Name == "OKButton").PerformClick();
                Assert.Equal(new[] { 0.0, 0.5 }, document.SyncOffsets);
                Assert.Equal(new[] { 0.0, 0.5 }, view.ClapOffsets);
                Assert.Equal(1, view.Applied);
                Assert.Equal(1, view.Changed);
                Assert.False(clapForm.Visible);
            });
        }

        [Fact]
        public void CancelLeavesTheVideosUnshifted()
        {
            Clap((clapForm, view, document) =>
            {
                clapForm.Controls.OfType<Button>().Single(b => b.Name == "CancelButton").PerformClick();
                Assert.Empty(view.ClapOffsets);
                Assert.Equal(1, view.Applied);
            });
        }
    }
}
