/*
 * Lets the user shift the start of each of several videos by a small step so they line up. One
 * check box and one track bar are built per video, sized to the window width. A track-bar release
 * writes the offset into the shared offset array, and OK pushes the offsets to the parent video
 * form and applies them. Cancel, an outside close or disposal of the parent copies the backed-up
 * offsets back and clears the parent's clap state. While UpdateFromParent copies the parent's
 * state into the controls, the modifying flag keeps the handlers from writing it back.
 */
using DraleTix;
using Ralralin.DocClasses;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.ViewForms
{
    /// <summary>
    /// Allowng to manually synchronize drifting videos
    /// </summary>
    public class ClapForm : System.Windows.Forms.Form
    {
        #region private members variables
        private System.ComponentModel.IContainer components=null;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.RadioButton IndividuallyRadio;
        private System.Windows.Forms.RadioButton SameRadio;
        private System.Windows.Forms.RadioButton SameForRadio;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Entry n of each list belongs to video n; both controls carry n in NuVideo so handlers
        /// can index the arrays.
        /// </summary>
        private List<ClapCheckBox> videoCheckBoxes;
        private List<ClapTrackBar> videoTrackBars;
        private int nbVideos;
        private double maxVideoTime;
        /// <summary>
        /// The same array object the caller passed in, so writes here change the caller's offsets
        /// directly.
        /// </summary>
        private double[] cumSyncOffsets;
        private double[] curVideoTimes;
        private double[] curClapOffsets;
        private double[] backupVideoTimes;
        /// <summary>
        /// Snapshot of the offsets at construction or at the last OK; Cancel copies it back into
        /// cumSyncOffsets.
        /// </summary>
        private double[] backupSyncOffsets;
        /// <summary>
        /// True while UpdateFromParent sets the controls, so check-box and track-bar handlers
        /// ignore those changes.
        /// </summary>
        private bool modifying;

        /// <summary>
        /// The inverse of framePeriod: a period of 0.04 gives 25.
        /// </summary>
        private double mf_sec;
        private CDocument document;
        private IVideoForm parentClapControl;
        private docChangeDlg docChgDlg;
        /// <summary>
        /// Set by NotifyModified and cleared by OK, Cancel and Init; OK and Cancel touch the parent
        /// only when it is set.
        /// </summary>
        bool mModified; // private flag for pending changes
        #endregion
        #region constructor and disposing
        public ClapForm(IVideoForm videoMixControl, List<VideoPlayer> videoPlayers, double[] SyncOffsets,
			double framePeriod)
		{
			// At least one player is required, because nbVideos is a divisor when the control
			// widths are computed below.
			nbVideos = videoPlayers.Count;
            cumSyncOffsets = SyncOffsets;
            // A clone, so later edits to cumSyncOffsets leave the backup intact.
            backupSyncOffsets = (double[])SyncOffsets.Clone();
			curVideoTimes = new double[nbVideos];
			maxVideoTime = 0;
            curClapOffsets = new double[nbVideos];
			for (int n = 0; n < nbVideos; n++)
			{
				curVideoTimes[n] = curClapOffsets[n]=0;
				double dur= videoPlayers[n].VideoDuration;
                if (maxVideoTime < dur)
                    maxVideoTime = dur;
			}
			backupVideoTimes = new double[nbVideos];
			modifying = false;
			mf_sec = 1.0 / framePeriod;

			InitializeComponent();

			// Width per video column: with the 360-pixel client area and 3 videos, (360 - 24 - 60
			// - 24) / 3 = 84.
			int labelW0 = (ClientSize.Width - 24 - 60 - (8 * nbVideos)) / nbVideos;
			videoTrackBars = new List<ClapTrackBar>(nbVideos);
			SuspendLayout();

			videoCheckBoxes = new List<ClapCheckBox>(nbVideos);
			for (int n = 0; n < nbVideos; n++)
			{
				// Columns are labelW0 + 8 apart: for 84-pixel columns the controls start at x =
				// 25, 117 and 209.
				int labelX = n * (labelW0 + 8);
				ClapTrackBar newTrackBar = new ClapTrackBar();
				newTrackBar.Location = new System.Drawing.Point(25 + labelX, 55);
				newTrackBar.Name = "Video" + n.ToString() + "TrackBar";
				newTrackBar.NuVideo = n;
				newTrackBar.Size = new System.Drawing.Size(labelW0, 45);
				// MouseUp rather than ValueChanged, so an offset is taken only when the user
				// releases the bar.
				newTrackBar.MouseUp +=
					new System.Windows.Forms.MouseEventHandler(TrackBar_MouseUp);
                videoTrackBars.Add(newTrackBar);

				ClapCheckBox newCheckBox = new ClapCheckBox();
				newCheckBox.Location = new System.Drawing.Point(25 + labelX, 37);
				newCheckBox.Name = "Video" + n.ToString() + "CheckBox";
				newCheckBox.NuVideo = n;
				newCheckBox.Size = new System.Drawing.Size(labelW0, 16);
				newCheckBox.Text = "Video " + (n+1).ToString();
				newCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				
				newCheckBox.CheckedChanged += new System.EventHandler(this.VideoCheckBox_CheckedChanged);

				videoCheckBoxes.Add(newCheckBox);
				Controls.Add(videoTrackBars[n]);
				Controls.Add(videoCheckBoxes[n]);

			}
			ResumeLayout(false);

            parentClapControl = videoMixControl;
            ((Control)parentClapControl).Disposed += ParentBecomingHidden;
            parentClapControl.ClapSetForAll += ParentClapSetForAllHandler;

        }

        /// <summary>
        /// Register a CDocument, and eventually its sub-elements
        /// Can be repeated for each sub-element (laps...)
        /// </summary>
        /// <param name="doc"></param>
        public void RegisterDoc(CDocument doc)
        {
            // Registering the same document twice is ignored.
            if (document == doc)
                return;

            // Only a document whose container's video mixer is this form's parent is adopted and
            // listened to; others are ignored.
            if (doc.DocumentContainer?.VideoMixer != null && doc.DocumentContainer.VideoMixer == parentClapControl)
            {
                document = doc;
                document.AddDocChangeDlg(DocChangeHandler);
            }
        }

        protected override void OnClosed(System.EventArgs e)
        {
            // We have been closed from the outside: cancel our state
            CancelButton_Click(this, e);
            // Closing from outside discards unconfirmed offsets through the Cancel path before the
            // base close runs.
            base.OnClosed(e);
        }
        /// <summary>
        /// mus be called after instantiation, in order not to store display changes
        /// due to parenting.
        /// </summary>
        public void Init()
        {
            UpdateFromParent();
            mModified=false;
        }
        private void DocChangeHandler(kDocChgReasons a, object b)
        {
            // Re-syncs the controls only while the registered document is still attached to the
            // parent video form.
            DocClasses.CDocument currDoc = document;
            if (currDoc.DocumentContainer?.VideoMixer != null && currDoc.DocumentContainer.VideoMixer == parentClapControl)
                UpdateFromParent();
        }
        /// <summary>
        /// Adapts the check boxes and track bars to the state of the parent video form
        /// </summary>
        private void UpdateFromParent()
        {
            modifying = true;
            for (int n = 0; n < nbVideos; n++)
            {
                ClapCheckBox ccb = videoCheckBoxes[n];

                // Ensure synchronization through the registered videos
                bool fluxIn = parentClapControl.FluxParcours[n];
                ccb.Enabled = fluxIn;

                bool checkIt = parentClapControl.FluxParcoursArrowsShownOn[n];
                // Setting Checked fires VideoCheckBox_CheckedChanged, which returns early because
                // modifying is true.
                ccb.Checked = checkIt;

                ClapTrackBar ctb = videoTrackBars[n];
                // Bar positions are half steps: an offset of 0.7 gives (int)1.4 = 1, read back
                // later as 0.5. The result is clamped to the bar range of -2 to 2.
                int t = (int)(2 * cumSyncOffsets[n]);
                if (t < ctb.Minimum)
                    t = ctb.Minimum;
                else if (t > ctb.Maximum)
                    t = ctb.Maximum;
                ctb.Value = t;
            }
            modifying = false;
        }
        private void ParentBecomingHidden(object sender, System.EventArgs e)
        {
            // The forest window is becoming Hidden, and we are not prepared: close autonomously
            CancelButton_Click(this, null);
        }
        private void ParentClapSetForAllHandler(object sender, ClapEventArg e)
        {
            // A clap-for-all request from the parent opens this dialog modally unless it is
            // already shown.
            if (!Visible)
                ShowDialog();
        }
		#endregion
        #region Event Handling, e.g. wrt. clicks on buttons ...
        private void IndividuallyRadio_Click(object sender, System.EventArgs e)
		{
			for (int v = 0; v < nbVideos; v++)
			{
				ClapCheckBox ccb = videoCheckBoxes[v];
				ClapTrackBar atb = videoTrackBars[v];
				bool isEnabled = ccb.Enabled;
				// Both branches give Popup, so the style does not change here.
				ccb.FlatStyle = (isEnabled? FlatStyle.Popup : FlatStyle.Popup);
				// Each video's box is checked and its bar enabled exactly when the box is enabled.
				ccb.Checked =
				atb.Enabled = isEnabled;
			}
		}

		private void SameRadio_Click(object sender, System.EventArgs e)
		{
			// Starts outside the -2 to 2 bar range, so the first enabled bar sets both bounds.
			int minV = 3;
			int maxV = -3;
			for (int v = 0; v < nbVideos; v++)
			{
				ClapTrackBar atb = videoTrackBars[v];
				if (videoCheckBoxes[v].Enabled)
				{
					atb.Enabled = true;
					int valv = atb.Value;
					if (valv > maxV)
						maxV = valv;
					if (valv < minV)
						minV = valv;
				}
				else
					atb.Enabled = false;
			}
            // Shows the midpoint of the enabled bar values: values -1 and 2 give 0.5; with no
            // enabled box, (-3 + 3) / 2 shows 0.
            timeLabel.Text = ((double)(maxV + minV) / 2.0).ToString();
		}

		private void VideoCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
            if (modifying)
                return;
            ClapCheckBox ccb = (ClapCheckBox)sender;
			// The user's choice goes straight to the parent's arrow flags; changes made by
			// UpdateFromParent are skipped above.
			parentClapControl.FluxParcoursArrowsShownOn[ccb.NuVideo] = ccb.Checked;
		}

        /// <summary>
        /// Responds to a mouse release on any of the video displacement track bars
        /// </summary>
        /// <param name="sender">The track bar whose value has just been set</param>
        /// <param name="e"></param>
        private void TrackBar_MouseUp(object sender, System.EventArgs e)
		{
            if (modifying)
                return;
            ClapTrackBar aTrackBar = (ClapTrackBar)sender;
            int videoNumInt = aTrackBar.NuVideo;
            // A disabled video's box is unchecked; an enabled but unchecked one leaves the offsets
            // unchanged.
            if (videoCheckBoxes[videoNumInt].Enabled)
            {
                if (videoCheckBoxes[videoNumInt].Checked)
                {
                    for (int v = 0; v < nbVideos; v++)
                    {
                        // The moved video always gets the new offset; with Same for All Videos
                        // selected, every enabled video gets it too. Example: a bar at -1 sets
                        // -0.5.
                        if (v == videoNumInt || (SameForRadio.Checked && videoCheckBoxes[v].Enabled))
                            cumSyncOffsets[v] = aTrackBar.Value / 2.0;
                    }
                    NotifyModified();
                }
            }
            else
                videoCheckBoxes[videoNumInt].Checked = false;
		}

        /// <summary>
        /// Flags pending changes and lets the documents know
        /// </summary>
        private void NotifyModified()
        {
            mModified = true;
            // The flag is raised even with no registered document; only the broadcast is skipped.
            if (document == null)
                return;
            document.BroadcastDocChanged(kDocChgReasons.modified, (object)parentClapControl);
        }

        /// <summary>
        /// Attached to the parent as OnVideoCheckChanged after OK or Cancel has reset the parent.
        /// </summary>
        public event PilotVideoDlg OnVideoClapChanged;

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            if (mModified)
            {
                // Disable the video clap changed handler... we are violently resetting the model
                mModified = false;
                // The parent's handler is detached while its model is reset, and
                // OnVideoClapChanged is set in its place afterwards.
                parentClapControl.OnVideoCheckChanged = null;

                parentClapControl.ClearFluxParcours();

                // Set our result apart
                parentClapControl.ClapOffsets = new List<double>(cumSyncOffsets);
                // Moves the backup forward, so a later Cancel returns to these confirmed offsets
                // rather than the original ones.
                backupSyncOffsets = (double[])cumSyncOffsets.Clone();

                // Apply them now
                parentClapControl.ApplyClap();

                // Get notice
                parentClapControl.OnVideoCheckChanged = OnVideoClapChanged;

                // Let the video force know....
                parentClapControl.ClapChanged();
            }
			this.Hide();
        }

        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            if (mModified)
            {
                // Copies the values into the shared array, so the caller's offsets revert as well.
                System.Array.Copy(backupSyncOffsets, cumSyncOffsets, nbVideos);
                parentClapControl.ClearFluxParcours();

                // Disable the video clap changed handler... we are violently resetting the model
                mModified = false;
                parentClapControl.OnVideoCheckChanged = null;

                // Reset our ClapOffsets model
                parentClapControl.ClapOffsets = new List<double>();

                // Eliminate visble effects of clapping
                parentClapControl.ApplyClap();

                // Get notice
                parentClapControl.OnVideoCheckChanged = OnVideoClapChanged;

                // Let the video force know....
                parentClapControl.ClapChanged();
                // Brings the check boxes and bars back in line with the restored offsets and the
                // parent's flags.
                UpdateFromParent();
            }
			this.Hide();
		}
        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                // Detaches the same handlers that the constructor attached, so the parent keeps no
                // reference to this disposed dialog.
                if (parentClapControl!=null)
                {
                    parentClapControl.ClapSetForAll -= ParentClapSetForAllHandler;
                    ((Control) parentClapControl).Disposed -= ParentBecomingHidden;
                }
                components?.Dispose();
            }

			base.Dispose( disposing );
		}

        #region Designer generated UI stuff
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.timeLabel = new System.Windows.Forms.Label();
            this.IndividuallyRadio = new System.Windows.Forms.RadioButton();
            this.SameRadio = new System.Windows.Forms.RadioButton();
            this.SameForRadio = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OKButton.Location = new System.Drawing.Point(12, 248);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(64, 24);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CancelButton.Location = new System.Drawing.Point(284, 248);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(64, 24);
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Cancel";
            this.toolTip.SetToolTip(this.CancelButton, "Cancel");
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // timeLabel
            // 
            this.timeLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this.timeLabel.Location = new System.Drawing.Point(300, 48);
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.Size = new System.Drawing.Size(48, 24);
            this.timeLabel.TabIndex = 4;
            this.timeLabel.Text = "Reset";
            this.timeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // IndividuallyRadio
            // 
            this.IndividuallyRadio.Checked = true;
            this.IndividuallyRadio.Location = new System.Drawing.Point(47, 160);
            this.IndividuallyRadio.Name = "IndividuallyRadio";
            this.IndividuallyRadio.Size = new System.Drawing.Size(179, 16);
            this.IndividuallyRadio.TabIndex = 0;
            this.IndividuallyRadio.TabStop = true;
            this.IndividuallyRadio.Text = "One Video Only";
            this.IndividuallyRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.IndividuallyRadio.Click += new System.EventHandler(this.IndividuallyRadio_Click);
            // 
            // SameRadio
            // 
            this.SameRadio.Location = new System.Drawing.Point(47, 180);
            this.SameRadio.Name = "SameRadio";
            this.SameRadio.Size = new System.Drawing.Size(179, 16);
            this.SameRadio.TabIndex = 1;
            this.SameRadio.Text = "All Videos Synchronized";
            this.SameRadio.Click += new System.EventHandler(this.SameRadio_Click);
            // 
            // SameForRadio
            // 
            this.SameForRadio.Location = new System.Drawing.Point(47, 200);
            this.SameForRadio.Name = "SameForRadio";
            this.SameForRadio.Size = new System.Drawing.Size(179, 16);
            this.SameForRadio.TabIndex = 5;
            this.SameForRadio.Text = "Same for All Videos";
            // 
            // ClapForm
            // 
            this.ClientSize = new System.Drawing.Size(360, 280);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.SameForRadio);
            this.Controls.Add(this.SameRadio);
            this.Controls.Add(this.IndividuallyRadio);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(368, 314);
            this.Name = "ClapForm";
            this.Text = "Video Synchronization: Clapping";
            this.ResumeLayout(false);

        }
        #endregion
    }
    #region ClapTrackBar derived class
    public class ClapTrackBar : System.Windows.Forms.TrackBar
    {
        int nuVideoV;

        public int NuVideo
        { get { return nuVideoV; } set { nuVideoV = value; } }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A BioMouseEventArgs with a null mouseViewInfo is dropped, so no MouseUp is raised
            // and TrackBar_MouseUp does not run; every other mouse-up passes through.
            if (!(e is BioMouseEventArgs) || ((BioMouseEventArgs)e).mouseViewInfo != null)
                base.OnMouseUp(e);
        }

        public ClapTrackBar()
        {
            // Five positions, -2 to 2, which map to offsets of -1 to 1 in steps of 0.5.
            Minimum = -2;
            Maximum = 2;
            LargeChange = 1;
        }
    }

    #endregion
    #region ClapCheckBox derived class
    public class ClapCheckBox : System.Windows.Forms.CheckBox
    {
        int nuVideoV;
        #region attribute property
        public int NuVideo
        { get { return nuVideoV; } set { nuVideoV = value; } }
        #endregion
    }
    #endregion
    #region ClapEventArg derived class
    /// <summary>
    /// Read-only pair of a video number and a time, fixed at construction.
    /// </summary>
    public class ClapEventArg : System.EventArgs
    {
        private readonly int nuVideoV;
        private readonly double timeV;

        public ClapEventArg(int nuVideo, double time)
        {
            nuVideoV = nuVideo;
            timeV = time;
        }
        public int NuVideo { get { return nuVideoV; } }
        public double Time { get { return timeV; } }
    }
    #endregion
}
