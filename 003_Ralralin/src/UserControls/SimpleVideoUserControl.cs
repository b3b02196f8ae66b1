/*
 * Shows one video view bound to a document. The constructor sizes the control to the document's
 * drawing area and registers a change handler, so time and sync changes redraw the current frame.
 * InitMovie must run next: it sets colours and tooltips and then opens the video. The buttons send
 * numeric commands through Send, and PutTo writes the view's state as XML attributes. Dispose
 * reverses the registration and waits for any holder of the prediction mutex before disposing the
 * player.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Ralralin.DocClasses;
using System.Xml;
using Ralralin.UserControls;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using IxlaLix;

namespace Ralralin.UserControls
{
    public partial class SimpleVideoUserControl : UserControl, IHostableControl
    {

        public event EventHandler Closing;

        IDocument itsDocument;

        protected docChangeDlg itsDocChangeDlg;

        private System.ComponentModel.IContainer components;
        private Panel panel1;

        protected int vue;
        protected Size videoSize;
        private bool playing_;
        private bool aRependre_ = false;

        private TimeAndSample prevTime_ = new TimeAndSample();
        double frameRate_;
        System.Threading.Mutex bacteMutex_;
        System.Threading.Mutex qPredictionMutex_;
        bool showPrediction_ = false;
        bool mute_ = false;
        bool useAccurateTimer_ = false;
        ControlKind kind_ = ControlKind.kind_sagittal;
        System.Threading.Thread predThread_;
        bool quitter_ = false;
        bool ingazge_ = false;
        System.Windows.Forms.ToolTip toolTipOnContextMenu;
        private Button gotoRefButton;
        private Button pauseVideoButton;
        private Button resumeVideoButton;
    

        /// <summary>
        /// Builds only the child controls; the members that use the document need the two-argument
        /// constructor.
        /// </summary>
        public SimpleVideoUserControl()
        {
            InitializeComponent();
        }

        public SimpleVideoUserControl(int vue, IDocument doc)
        {
            InitializeComponent();
            this.vue = vue;
            itsDocument = doc;

            // The chained assignment sets panel1.Size first and then copies the same size into the
            // control and videoSize.
            videoSize = Size = panel1.Size = itsDocument.DrawingArea.Size;

            itsDocChangeDlg = new docChangeDlg(DocChangeHandler);
            itsDocument.AddDocChangeDlg(itsDocChangeDlg);

            // The rate starts at 60 here; InitMovie falls back to 30 only when the rate is 0.
            frameRate_ = 60;
            prevTime_.MsTime = DateTime.Now;
            prevTime_.FrameNo = 0;
            showPrediction_ = false;
            bacteMutex_ = new System.Threading.Mutex();
        }

        /// <summary>
        /// Cleanup runs only when disposing and components exists. Deletion is broadcast while this
        /// control's handler is still registered, but DocChangeHandler ignores that reason. The
        /// handler is then removed so the document no longer calls into a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (itsDocChangeDlg != null)
                {
                    itsDocument.BroadcastDocChanged(kDocChgReasons.kDocDeleted, null);
                    itsDocument.RemoveDocChangeDlg(itsDocChangeDlg);
                    itsDocChangeDlg = null;
                }

                // The quit flag is raised before the mutex wait. WaitOne blocks until whoever
                // holds the prediction mutex releases it, and ReleaseMutex then frees it at once.
                quitter_ = true;

                if (predThread_ != null)
                {
                    if (qPredictionMutex_ != null)
                    {
                        qPredictionMutex_.WaitOne();
                        qPredictionMutex_.ReleaseMutex();
                    }
                }
                player?.Dispose();
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        public void InitMovie()
        {
            panel1.BackColor = System.Drawing.Color.Black;

            if (frameRate_ == 0)
                frameRate_ = 30;

            {
                // The tooltip is registered in components, so Dispose disposes it with the rest.
                toolTipOnContextMenu = new ToolTip(components);
                toolTipOnContextMenu.ToolTipTitle = "Information";
                toolTipOnContextMenu.RemoveAll();
                toolTipOnContextMenu.SetToolTip(this.gotoRefButton, "Go to reference image");
                toolTipOnContextMenu.SetToolTip(this.pauseVideoButton, "Pause the video in all views");
                toolTipOnContextMenu.SetToolTip(this.resumeVideoButton, "Resume the video in all views");
            }

            CDocument itsVideoDoc = itsDocument as CDocument;
            if(itsVideoDoc != null)
            {
                // A CDocument shown as a group video gets a white background and any other
                // CDocument gets light grey. A document of another type keeps the current colour.
                if(itsVideoDoc.VisibleByUserAsGroupVideo == false)
                {
                    this.BackgroundColor = System.Drawing.Color.LightGray;
                }
                else
                {
                    this.BackgroundColor = System.Drawing.Color.White;
                }
            }
            // The video opens only after the background and tooltips are set.
            OpenVideo();
        }

        /// <summary>
        /// The UID lookup result is cast with as, so an entry that is not an IDocument becomes
        /// null. Command 99 carries the pair of that document and the base's main document.
        /// </summary>
        void gotoSecondaryDoc(string docUID)
        {
            IDocument doc = itsDocument.Base.UidList[docUID] as IDocument;
            IDocument mainDoc = itsDocument.Base.MainDocument;

            Send(99, new object[] { doc, mainDoc });
        }

        /// <summary>
        /// The endless loop is used as a breakable block. It tries RefDoc, then CompareDoc, then
        /// GroupDoc, and goes to the first one that is not null. For example, if RefDoc is null and
        /// CompareDoc returns X, the view goes to X and GroupDoc is never queried. Nothing happens
        /// when none is found or when the document is not a CDocument.
        /// </summary>
        void gotoRef()
        {
            CDocument vdRef = itsDocument as CDocument;
            IDocument referenceDoc = null;
            for (; ; )
            {
                if (vdRef==null)
                {
                    break;
                }

                referenceDoc = vdRef.RefDoc();
                if (referenceDoc != null)
                {
                    gotoSecondaryDoc(referenceDoc.Unique);
                    break;
                }
                referenceDoc = vdRef.CompareDoc();
                if (referenceDoc != null)
                {
                    gotoSecondaryDoc(referenceDoc.Unique);
                    break;
                }
                referenceDoc = vdRef.GroupDoc();
                if (referenceDoc != null)
                {
                    gotoSecondaryDoc(referenceDoc.Unique);
                    break;
                }
                break;
            }
        }

        public IDocument Document { get { return itsDocument; } }

        public ControlKind Kind { get { return kind_; } set { kind_ = value; } }

        public bool Mute { get { return mute_; } set { mute_ = value; } }

        public bool UseAccurateTimer { get { return useAccurateTimer_; } set { useAccurateTimer_ = value; } }

        string IHostableControl.Name { get { return Text; } }

        /// <summary>
        /// Write-only; it just sets BackColor.
        /// </summary>
        public Color BackgroundColor { set { BackColor = value; } }

        /// <summary>
        /// A null dictionary is ignored.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            if (dictionary != null)
            {
                Ralralin.DocClasses.CDocument.CompleteDictionary(dictionary);
            }
        }
        
        /// <summary>
        /// Writes attributes only, so the caller must have an element open. The background colour
        /// and the document's own data are written only when the document is not a group-video
        /// CDocument. PLAYING and WIN_STYLE are always written. WmpFileName is written only for a
        /// group-video CDocument.
        /// </summary>
        public virtual void PutTo(XmlWriter writer)
        {
            if (writer != null)
            {
                CDocument vdRef = itsDocument as CDocument;
                if (vdRef == null || !vdRef.VisibleByUserAsGroupVideo)
                {
                    writer.WriteAttributeString("BACKGROUND_COLOR", this.BackColor.Name);
                    itsDocument.PutTo(writer);
                }

                writer.WriteAttributeString("PLAYING", playing_ ? "Yes" : "No");
                writer.WriteAttributeString("WIN_STYLE", ((int)(kind_)).ToString());
                
                if (vdRef != null)
                {
                    if (vdRef.VisibleByUserAsGroupVideo)
                    {
                        String wmpFileName = itsDocument.FileName;

                        writer.WriteAttributeString("WmpFileName", wmpFileName);
                    }
                }
            }
        }
      
        public void ShowCurrTime()
        {
            ShowVideoAtCurrentTime();
        }

        /// <summary>
        /// Only these three reasons redraw; every other reason is ignored.
        /// </summary>
        protected void DocChangeHandler(kDocChgReasons reason, object info)
        {
            if (reason == kDocChgReasons.NewCurrentTime || reason == kDocChgReasons.NewVideoTime || reason == kDocChgReasons.NewVideoSyncOffset)
                ShowCurrTime();
        }

        /// <summary>
        /// Pausing here only redraws the frame at the current time.
        /// </summary>
        public void PauseVideoLocally()
        {
            ShowCurrTime();
        }

        /// <summary>
        /// Nothing happens while the control has no parent.
        /// </summary>
        private void gotoRefButton_Click(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                gotoRef();
            }
        }

        /// <summary>
        /// Returns null for a document that is not a CDocument, for a group video, or when there is
        /// no player.
        /// </summary>
        public Image GetCurrImage()
        {
            Image res = null;
            CDocument itsVideoDoc = itsDocument as CDocument;
            if (itsVideoDoc == null)
            {
                return null;
            }
            if (itsVideoDoc.VisibleByUserAsGroupVideo)
            {
                return null;
            }
            res = player?.GetCurrentImage();
            return res;
        }

        /// <summary>
        /// The button's tooltip describes pausing the video in all views; command 196 below is the
        /// matching resume.
        /// </summary>
        private void pauseVideoButton_Click(object sender, EventArgs e)
        {
            Send(197, null);
        }

        private void resumeVideoButton_Click(object sender, EventArgs e)
        {
            Send(196, null);
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);

            // The panel is put back at the origin after every move of the control.
            panel1.Location = new Point(0, 0);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Answering the hit test with -1 (HTTRANSPARENT) lets mouse input fall through to
                // the window underneath.
                case 0x0084: //WM_NCHITTEST
                    m.Result = new IntPtr(-1);
                    return;
                default:
                    break;
            }

            base.WndProc(ref m);
            

        }

        /// <summary>
        /// Returning true marks every command key as handled, so none reaches the base processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return true;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gotoRefButton = new System.Windows.Forms.Button();
            this.pauseVideoButton = new System.Windows.Forms.Button();
            this.resumeVideoButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 0;
            // 
            // gotoRefButton
            // 
            this.gotoRefButton.Name = "gotoRefButton";
            this.gotoRefButton.TabIndex = 1;
            this.gotoRefButton.UseVisualStyleBackColor = true;
            this.gotoRefButton.Click += new System.EventHandler(this.gotoRefButton_Click);
            // 
            // pauseVideoButton
            // 
            this.pauseVideoButton.Name = "pauseVideoButton";
            this.pauseVideoButton.TabIndex = 2;
            this.pauseVideoButton.UseVisualStyleBackColor = true;
            this.pauseVideoButton.Click += new System.EventHandler(this.pauseVideoButton_Click);
            // 
            // resumeVideoButton
            // 
            this.resumeVideoButton.Name = "resumeVideoButton";
            this.resumeVideoButton.TabIndex = 3;
            this.resumeVideoButton.UseVisualStyleBackColor = true;
            this.resumeVideoButton.Click += new System.EventHandler(this.resumeVideoButton_Click);
            // 
            // SimpleVideoUserControl
            // 
            this.Controls.Add(this.resumeVideoButton);
            this.Controls.Add(this.pauseVideoButton);
            this.Controls.Add(this.gotoRefButton);
            this.Controls.Add(this.panel1);
            this.Name = "SimpleVideoUserControl";
            this.ResumeLayout(false);
        }
    }
}
