using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DraleTix;
using Ralralin.Application_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Measure;
using Ralralin.UserControls;

namespace Ralralin.Document_Forms.ViewForms
{
    /// <summary>
    /// The video view of a document: one player per video of the document, each in its own panel,
    /// laid out by the mixing mode and kept on the document's current time shifted by each
    /// video's sync offset. The players are only positioned, never run.
    /// </summary>
    public class VideoMixerForm : Form, IVideoForm
    {
        private readonly CDocument document;
        private readonly List<Panel> panels = new List<Panel>();
        private readonly List<VideoPlayer> players = new List<VideoPlayer>();
        private readonly ToolTip toolTip = new ToolTip();
        private MixingModes mixingMode = MixingModes.None;
        private uint currMainMode;
        private uint currSubMode;
        private float videoTime;
        private double[] appliedOffsets;
        private bool mute;
        private bool shiftKeyDown, ctrlKeyDown;

        public VideoMixerForm(CDocument document)
        {
            this.document = document;
            Text = "Videos - " + document.Name;
            Size = new Size(640, 360);
            BackColor = Color.Black;
            KeyPreview = true;
            for (int nuVideo = 0; nuVideo < document.NbVideo; nuVideo++)
            {
                Panel panel = new Panel { BackColor = Color.Black };
                Controls.Add(panel);
                VideoPlayer videoPlayer = new VideoPlayer(panel, Preferences.Video.PlayRendererType, nuVideo);
                videoPlayer.AddSrcFileName(document.GetVideoFileName(nuVideo));
                int n = nuVideo;
                panel.DoubleClick += (s, e) => OnVideoPlayerDoubleClic(n);
                panels.Add(panel);
                players.Add(videoPlayer);
            }
            Volumes = new int[players.Count];
            ClearFluxParcours();
            appliedOffsets = (double[])document.SyncOffsets.Clone();
            document.AddDocChangeDlg(OnDocChanged);
            SetMixingMode(MixingModes.None);
        }

        private void OnDocChanged(kDocChgReasons reason, object info)
        {
            if (reason == kDocChgReasons.NewVideoSyncOffset)
                appliedOffsets = (double[])document.SyncOffsets.Clone();
            if (reason == kDocChgReasons.NewCurrentTime || reason == kDocChgReasons.NewVideoTime || reason == kDocChgReasons.NewVideoSyncOffset)
                PositionPlayers();
        }

        /// <summary>
        /// Shows on each video the image of the document's current time plus the video's offset.
        /// </summary>
        private void PositionPlayers()
        {
            videoTime = GetVideoTime(CurrentTime);
            for (int nuVideo = 0; nuVideo < players.Count; nuVideo++)
                players[nuVideo].SetPosition(Math.Max(0.0, RoundToVideoTime(CurrentTime + GetVideoOffset(nuVideo))), true);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutPanels();
        }

        /// <summary>
        /// Divide: the videos side by side (Vertical) or one above the other (Horizontal), the
        /// first left out in the second sub mode; PIP: the pointed video on the whole area, the
        /// others small in its lower right corner; Mix: every video on the whole area.
        /// </summary>
        private void LayoutPanels()
        {
            Size area = ClientSize;
            int first = currMainMode == MIXER_MODE.Divide && (mixingMode == MixingModes.Verti2 || mixingMode == MixingModes.Horiz2) && panels.Count > 1 ? 1 : 0;
            int nbShown = panels.Count - first, nuSmall = 0;
            for (int nuVideo = 0; nuVideo < panels.Count; nuVideo++)
            {
                Panel panel = panels[nuVideo];
                panel.Visible = nuVideo >= first;
                int k = nuVideo - first;
                if (currMainMode == MIXER_MODE.PIP && nuVideo != CurrPointedStream)
                {
                    nuSmall++;
                    panel.Bounds = new Rectangle(area.Width - area.Width / 4, area.Height - nuSmall * area.Height / 4, area.Width / 4, area.Height / 4);
                    panel.BringToFront();
                }
                else if (currMainMode == MIXER_MODE.PIP || currMainMode == MIXER_MODE.Mix)
                    panel.Bounds = new Rectangle(Point.Empty, area);
                else if (currSubMode == MIXER_MODE.Horizontal)
                    panel.Bounds = new Rectangle(0, k * area.Height / nbShown, area.Width, area.Height / nbShown);
                else
                    panel.Bounds = new Rectangle(k * area.Width / nbShown, 0, area.Width / nbShown, area.Height);
                players[nuVideo].FitToContainer(panel);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            shiftKeyDown = e.Shift;
            ctrlKeyDown = e.Control;
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            shiftKeyDown = e.Shift;
            ctrlKeyDown = e.Control;
            base.OnKeyUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                document.RemoveDocChangeDlg(OnDocChanged);
                players.ForEach(p => p.Dispose());
                players.Clear();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        public Form HostForm => this;
        public bool PlayingMode => false;
        public bool Playing => false;
        public MixingModes MixingMode => mixingMode;
        public uint CurrMainMode => currMainMode;
        public int CurrPointedStream { get; set; }
        public int CurrNbStream => players.Count;
        public StaticMeasure.MeasureModes MeasureMode => StaticMeasure.MeasureModes.None;
        public CMeasureArray Measures => document.StaticMeasures;

        public bool Mute
        {
            get => mute;
            set
            {
                mute = value;
                for (int nuVideo = 0; nuVideo < players.Count; nuVideo++)
                    players[nuVideo].SetMute(0, value);
            }
        }

        public int[] Volumes { get; set; }

        public float GetVideoTime(float docTime) => RoundToVideoTime(docTime + GetVideoOffset(CurrPointedStream));
        public float CurrentVideoTime => GetVideoTime(CurrentTime);
        public float CurrentTime => (float)document.GetCurrentTime();
        public float VideoTime => videoTime;

        public float RoundToVideoTime(float time)
        {
            double period = document.VideoFramePeriod;
            return (float)(Math.Round(time / period) * period);
        }

        public float GetVideoOffset(int nuVideo)
        {
            double[] offsets = document.SyncOffsets;
            return offsets != null && nuVideo >= 0 && nuVideo < offsets.Length ? (float)offsets[nuVideo] : 0f;
        }

        public void SetMixingMode(MixingModes newMixingMode)
        {
            mixingMode = newMixingMode;
            GetMixingSubMode();
            LayoutPanels();
            PositionPlayers();
        }

        /// <summary>
        /// Reads the main mixing mode (MIXER_MODE Divide, PIP or Mix) and its sub mode (Vertical
        /// or Horizontal) out of the mixing mode.
        /// </summary>
        public void GetMixingSubMode()
        {
            switch (mixingMode)
            {
                case MixingModes.Verti1:
                case MixingModes.Verti2:
                    currMainMode = MIXER_MODE.Divide;
                    currSubMode = MIXER_MODE.Vertical;
                    break;
                case MixingModes.Horiz1:
                case MixingModes.Horiz2:
                    currMainMode = MIXER_MODE.Divide;
                    currSubMode = MIXER_MODE.Horizontal;
                    break;
                case MixingModes.PIP:
                    currMainMode = MIXER_MODE.PIP;
                    currSubMode = 0;
                    break;
                case MixingModes.Blend:
                    currMainMode = MIXER_MODE.Mix;
                    currSubMode = 0;
                    break;
                default:
                    currMainMode = 0;
                    currSubMode = MIXER_MODE.Vertical;
                    break;
            }
        }

        public IDocument Document => document;
        public List<IVideoPanel> VideoPanels { get; } = new List<IVideoPanel>();
        public ProjectorCalibForm ProjectorCalibrationForm { get; set; }
        public bool EnterCalibPtsMode => ProjectorCalibrationForm != null && ProjectorCalibrationForm.Visible;
        public ToolTip ToolTip => toolTip;
        public int NbVideo => players.Count;
        public int FillingVideoIdx => currMainMode == MIXER_MODE.PIP || currMainMode == MIXER_MODE.Mix ? CurrPointedStream : -1;

        public Image GetCurrentImage(int nuVideo) => players[nuVideo].GetCurrentImage();

        public void TakePhotoFrom(int nuCamera)
        {
            Image image = GetCurrentImage(nuCamera);
            if (image != null)
                document.SetPhoto(image);
        }

        /// <summary>
        /// The double-clicked video becomes the pointed one (the large one in PIP).
        /// </summary>
        public void OnVideoPlayerDoubleClic(int nuVideo)
        {
            CurrPointedStream = nuVideo;
            LayoutPanels();
        }

        public bool ShiftKeyDown => shiftKeyDown;
        public bool CtrlKeyDown => ctrlKeyDown;
        public bool CtrlShiftKeysDown => shiftKeyDown && ctrlKeyDown;

        public void CtrlShiftKeysClear()
        {
            shiftKeyDown = ctrlKeyDown = false;
        }

        public bool UseAccurateTimer { get; set; }

        // The players are not run, so there is no playback rate to change.
        public void SetPlaybackRateWhenPush() { }
        public void RestorePlaybackRate() { }

        public event EventHandler<ClapEventArg> ClapSetForAll;
        public List<bool> FluxParcours { get; } = new List<bool>();
        public List<bool> FluxParcoursArrowsShownOn { get; } = new List<bool>();
        public List<double> ClapOffsets { get; set; } = new List<double>();
        public PilotVideoDlg OnVideoCheckChanged { get; set; }

        /// <summary>
        /// Every video whose file could be read is in the flux, with its arrow shown.
        /// </summary>
        public void ClearFluxParcours()
        {
            FluxParcours.Clear();
            FluxParcoursArrowsShownOn.Clear();
            foreach (VideoPlayer videoPlayer in players)
            {
                FluxParcours.Add(videoPlayer.CountOfSources > 0);
                FluxParcoursArrowsShownOn.Add(videoPlayer.CountOfSources > 0);
            }
        }

        /// <summary>
        /// Writes the clap offsets into the document's sync offsets and tells the views; without
        /// clap offsets, the offsets applied before the clap are written back. The array is kept:
        /// the clap form writes into it.
        /// </summary>
        public void ApplyClap()
        {
            if (ClapOffsets.Count > 0)
                appliedOffsets = ClapOffsets.ToArray();
            double[] offsets = document.SyncOffsets;
            for (int nuVideo = 0; nuVideo < appliedOffsets.Length && nuVideo < offsets.Length; nuVideo++)
                offsets[nuVideo] = appliedOffsets[nuVideo];
            document.SyncOffsets = offsets;
        }

        /// <summary>
        /// The videos are shown again on their offsets.
        /// </summary>
        public void ClapChanged() => PositionPlayers();
    }
}
