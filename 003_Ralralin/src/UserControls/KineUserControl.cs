using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.Document_Forms.Kine_Forms;
using Ralralin.Utility_classes;
using IxlaLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO.Compression;
using System.Timers;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Trace panel for one kinegram. It implements IHostableControl so a host can embed it, and
    /// IPrintableContents so print code can ask its size and page count and have it draw itself.
    /// </summary>
    public partial class KineUserControl : UserControl, IHostableControl, IPrintableContents
    {
        
        public event EventHandler Closing;

        /// <summary>
        /// This event is static, so the class holds every subscriber rather than an instance. A
        /// handler stays referenced after its control is disposed until it is removed explicitly.
        /// </summary>
        public static event EventHandler<ScreenVideoEventArgs> ScreenVideoEvent;
                
        protected IDocument thisDoc;

        private docChangeDlg dChangeDlg;

        protected KineContainer kineContainer;

        protected Kinegram kine;

        protected Rectangle kineArea;

        private NumberFormatInfo nfi;

        private TimeAndSample taf;

        private bool BlockKineUpdate = false;

        protected bool delimitorMove = false;

        private int lastHorizontalValue;

        private bool doNotChangeKineArea;

        /// <summary>
        /// The field is readonly, so every lock on it uses the same object for the life of the
        /// control.
        /// </summary>
        private readonly object lockerTimeSpinner = new object();

        private bool isRegenerateActif;

        private float lastZoomLevel;

        private ControlKind kind;

        private bool IsInsertMode = false;

        private double pendingSearchTimeTrigerringPopUpSearchFrame;

        protected SendTo whereToSend;
        private System.ComponentModel.IContainer components;
        protected ToolTip toolTip1;
        protected ToolStrip toolStrip1;
        private ToolStripButton bdtnBasStartIcon;
        private ToolStripSplitButton btnPrintPreview;
        private ToolStripSeparator endSeparator;
        private ToolStripLabel currTimeLabel;
        private ToolStripLabel currTimeLabel2;
        private ToolStripButton btnPlayInOutDelimitor;
        private ToolStripButton btnPlayInOutZone;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem cacherLaBarreDeDéroulementToolStripMenuItem;
        private ToolStripMenuItem cacherLesNomsDeLaZoneToolStripMenuItem;
        private ToolStripMenuItem afficherLesNoteurs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnPoseVideo;
        private ToolStripDropDownButton ddbZoom;
        private ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.Timer playTimer;

        /// <summary>
        /// InitializeComponent must run before any child control or toolstrip item is read, since
        /// it is where they are created.
        /// </summary>
        public KineUserControl()
        {
            this.InitializeComponent();      
            nfi = CultureInfo.InvariantCulture.NumberFormat;
            lastZoomLevel = 1f;
        }
                
        /// <summary>
        /// Zooming out and back to 100 % are offered only while the view is zoomed in.
        /// </summary>
        private void zoom_dropDownOpening()
        {
            foreach (ToolStripItem item in ddbZoom.DropDownItems)
                item.Enabled = item.Name == "zoomInMenuItem" || lastZoomLevel > 1f;
        }

        private string formatCounter(string counter)
        {
            return "Im " + counter;
        }

        /// <summary>
        /// Hook for derived panels. The base control reports no extra toolstrip width, so a
        /// subclass that adds items must override this.
        /// </summary>
        protected virtual int GetAdditionnalToolSripItemsWidth()
        {
            return 0;
        }

        /// <summary>
        /// Modification des libelle en fonction du kind de KineControl
        /// </summary>
        protected virtual void InitView(Kinegram kine)
        {
            this.kine = kine;
            kineContainer = new KineContainer(this, kine, ClientRectangle) { Dock = DockStyle.Fill };
        }

        /// <summary>
        /// The view lets go of its document.
        /// </summary>
        protected virtual void KineUserControl_Disposed(object sender, EventArgs e)
        {
            if (thisDoc != null && dChangeDlg != null)
                thisDoc.DocChangeDlg -= dChangeDlg;
        }

        public ControlKind Kind
        {
            get
            {
                return kind;
            }
            set
            {
                kind = value;
            }
        }

        public IDocument Document
        {
            get
            {
                return thisDoc;
            }
            set
            {
                if (thisDoc != null && dChangeDlg != null)
                    thisDoc.DocChangeDlg -= dChangeDlg;
                thisDoc = value;
                if (thisDoc == null)
                    return;
                thisDoc.DocChangeDlg += dChangeDlg = DocChangeHandler;
                if (thisDoc is CDocument document)
                    document.SagaDocumentContainer = this;
                if (kine == null)
                {
                    InitView(thisDoc.Kinegram);
                    // the kinegram fills the room the toolbar leaves
                    kineContainer?.BringToFront();
                    kineContainer?.Init();
                }
                ShowCurrTime(this);
            }
        }

        protected virtual void DocChangeHandler(kDocChgReasons reason, object info)
        {            
            switch (reason)
            {
                case kDocChgReasons.NewCurrentTime:
                case kDocChgReasons.NewCurrentIm:
                case kDocChgReasons.NewVideoTime:
                    ShowCurrTime(info);
                    kineContainer?.UpdateCurrentTime();
                    break;
                default:
                    Repaint();
                    break;
            }
        }

        private void Kine_DrawingAreaRedraw(int v1, int v2)
        {
        }

        protected virtual void OnNewDataCollected()
        {
        }

        private int GetFrequency()
        {
            return thisDoc == null ? 0 : (int)Math.Round(thisDoc.VideoFrameRate);
        }

        /// <summary>
        /// Lays the kinegram out at the zoom level: beyond 100 % it is drawn larger than the view, which then scrolls.
        /// </summary>
        private void RegenerateFullImage()
        {
            ddbZoom.Text = (lastZoomLevel * 100).ToString("0", nfi) + " %";
            if (kineContainer == null)
                return;
            kineContainer.AutoScroll = lastZoomLevel > 1f;
            kineContainer.AutoScrollMinSize = lastZoomLevel > 1f
                ? new Size((int)(kineContainer.Width * lastZoomLevel), (int)(kineContainer.Height * lastZoomLevel)) : Size.Empty;
            kineContainer.Invalidate();
        }

        /// <summary>
        /// A time in milliseconds, shown in seconds.
        /// </summary>
        private string formatTime(long time)
        {
            return (time / 1000.0).ToString("0.000", nfi) + " s";
        }

        private void AfficherLePositionVideoEnCours()
        {
        }

        private float GetYInternalEuler()
        {
            return 0;
        }

        private float GetYInternalGyroscope()
        {
            return 0;
        }

        public int LeftDelimitorValue
        {
            get
            {
                return thisDoc?.DBImag ?? 0;
            }
        }

        public int RightDelimitorValue
        {
            get
            {
                return thisDoc?.FNImag ?? 0;
            }
        }

        public double LeftDelimitorTime
        {
            get
            {
                return thisDoc?.cImTime(LeftDelimitorValue) ?? 0;
            }
        }

        public double RightDelimitorTime
        {
            get
            {
                return thisDoc?.cImTime(RightDelimitorValue) ?? 0;
            }
        }

        /// <summary>
        /// The time counter: the document's current time and image.
        /// </summary>
        protected virtual void ShowCurrTime(object timeSrcObj)
        {
            if (thisDoc == null)
                return;
            currTimeLabel.Text = formatTime((long)Math.Round(thisDoc.GetCurrentTime() * 1000));
            ShowCurrTime2(timeSrcObj);
        }

        protected void ShowCurrTime2(object timeSrcObj)
        {
            currTimeLabel2.Text = formatCounter(thisDoc.GetCurrentImage().ToString(nfi));
        }

        protected void ShowCurrSearchTime(object timeSrcObj)
        {
        }

        private void kine_drawingAreaChange(long n)
        {
        }

        protected virtual void UpdateToCurrTime(double timeValue, object sender)
        {
        }

        private void Kine_BrowsePlaceChangeRequested(long n, object o)
        {
        }

        private void Kine_VectorLineSearching(object sender, CursorEventArgs e)
        {
        }

        private void Kine_CursorSearch(object sender, CursorEventArgs e)
        {
        }

        private void Kine_CursorMoved(object sender, CursorEventArgs e)
        {
        }

        /// <summary>
        /// Rechrche les bornes des zones courantes pour reconstruire la chaine de délimitatin
        /// </summary>
        protected virtual void RebuildDelimitorsSequence()
        {
        }

        private void Kine_CursorSelected(int n, object o)
        {

        }

        /// <summary>
        /// The keys the view doesn't use go on to the focused child and the window's menus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }
        
        private void bdtnBasStartIcon_Click(object sender, EventArgs e)
        {
            thisDoc?.SetCurrentImage(LeftDelimitorValue);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            DoSendTo();
        }

        private void btnPrintPreview_ButtonClick(object sender, EventArgs e)
        {
            DoPreview();
        }

        private void btnPrintOptions_Click(object sender, EventArgs e)
        {
            Program.MainApplication?.DoPageSetup();
        }

        /// <summary>
        /// Effectuer à l'affichage de la boite de dialogue d'impression
        /// </summary>
        protected virtual void DoPreview()
        {
            PrepareToPrint();
            whereToSend = SendTo.PrintPreview;
            Program.MainApplication?.DoPreview(this, FindForm());
        }

        public SendTo WhereToSend
        {
            get
            {
                return whereToSend;
            }
        }

        private void btnSendTo_ButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Effectuer à l'affichage de la boite de dialogue d'export
        /// </summary>
        protected virtual void DoSendTo()
        {
            PrepareToPrint();
            whereToSend = SendTo.printer;
            Program.MainApplication?.DoPrint(this, whereToSend, FindForm());
        }

        private void btnSendToTo_ButtonClick(object sender, EventArgs e)
        {
        }

        private void SendWithMail_Click(object sender, EventArgs e)
        {
        }

        private void SendWithPrinter_Click(object sender, EventArgs e)
        {
        }

        private void SendWithTo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Préparation de l'image à imprimer
        /// </summary>        
        protected virtual void PrepareToPrint()
        {
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            lastZoomLevel *= 2f;
            RegenerateFullImage();
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            lastZoomLevel = Math.Max(1f, lastZoomLevel / 2f);
            RegenerateFullImage();
        }

        private void ResetZoom()
        {
            lastZoomLevel = 1f;
            RegenerateFullImage();
        }

        private void KineUserControl_Load(object sender, EventArgs e)
        {
        }

        private void OrientationTools()
        {
        }

        private void NotifyDocChange(kDocChgReasons reason)
        {
        }
                
        /// <summary>
        /// Moves the nearer bound of the play zone (the document's sequence) to the current image.
        /// </summary>
        private void btnPlayInOutDelimitor_Click(object sender, EventArgs e)
        {
            if (thisDoc == null)
                return;
            int im = thisDoc.GetCurrentImage();
            if (im - LeftDelimitorValue <= RightDelimitorValue - im)
                thisDoc.FixSequenceStart(im);
            else
                thisDoc.FixSequenceEnd(im);
        }

        /// <summary>
        /// Plays the zone over and over, an image a frame period, until the button is released.
        /// </summary>
        private void btnPlayInOutZone_Click(object sender, EventArgs e)
        {
            playTimer.Interval = Math.Max(1, 1000 / Math.Max(1, GetFrequency()));
            playTimer.Enabled = btnPlayInOutZone.Checked && thisDoc != null;
        }
               
        private void btnRayPlus_Click(object sender, EventArgs e)
        {
        }

        private void btnRayMoins_Click(object sender, EventArgs e)
        {
        }

        private void btnPoseVideo_Click(object sender, EventArgs e)
        {
        }
                        
        private void ShowInstrumentation(ScreenVideoMode videoScreenMode)
        {
        }

        private void DisplayVideoScreen(ScreenVideoMode videoScreenMode)
        {
        }

        /// <summary>
        /// Rectangle.Empty is all zeros, so callers get a zero-sized area at the origin.
        /// </summary>
        public Rectangle VideoScreenBounds
        {
            get
            {
                return Rectangle.Empty;
            }

        }
        /// <summary>
        /// GetWidth, GetHeight, PrintContents and GetNbPages are virtual so derived panels can
        /// supply their own print layout through IPrintableContents.
        /// </summary>
        public virtual int GetWidth()
        {
            return kineContainer?.Width ?? 0;
        }

        public virtual int GetHeight()
        {
            return kineContainer?.Height ?? 0;
        }

        /// <summary>
        /// Draws the kinegram at the current image across the page, in the proportions of the view.
        /// </summary>
        public virtual void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {
            if (kine == null || thisDoc == null || GetWidth() == 0)
                return;
            Rectangle page = e.MarginBounds;
            kine.Draw(g, new Rectangle(page.Left, page.Top - vOffset, page.Width, page.Width * GetHeight() / GetWidth()), thisDoc.GetCurrentImage());
            // the view's hit tests follow its own drawing again
            kineContainer.Invalidate();
        }

        public virtual int GetNbPages()
        {
            return 1;
        }

        /// <summary>
        /// Static, so it can be called without an instance before any control exists.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        public virtual void PutTo(XmlWriter writer)
        {
        }

        /// <summary>
        /// Static counterpart of PutTo. Extra name/value pairs are passed in through
        /// additionalParameters.
        /// </summary>
        public static void LoadFrom(XmlReader reader, List<ValueTuple<string, object>> additionalParameters)
        {
        }

        private void KineUserControl_ScreenVideoEvent(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            toolStrip1 = new ToolStrip();
            bdtnBasStartIcon = new ToolStripButton();
            ddbZoom = new ToolStripDropDownButton();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripLabel1 = new ToolStripLabel();
            currTimeLabel = new ToolStripLabel();
            currTimeLabel2 = new ToolStripLabel();
            btnPlayInOutDelimitor = new ToolStripButton();
            btnPlayInOutZone = new ToolStripButton();
            endSeparator = new ToolStripSeparator();
            btnPrintPreview = new ToolStripSplitButton();
            playTimer = new System.Windows.Forms.Timer(components);
            SuspendLayout();

            bdtnBasStartIcon.Name = "bdtnBasStartIcon";
            bdtnBasStartIcon.Text = "|<";
            bdtnBasStartIcon.ToolTipText = "Start of the play zone";
            bdtnBasStartIcon.Click += bdtnBasStartIcon_Click;
            ddbZoom.Name = "ddbZoom";
            ddbZoom.Text = "100 %";
            ddbZoom.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Zoom in", null, btnZoomIn_Click) { Name = "zoomInMenuItem" },
                new ToolStripMenuItem("Zoom out", null, btnZoomOut_Click) { Name = "zoomOutMenuItem" },
                new ToolStripMenuItem("100 %", null, (s, e) => ResetZoom()) { Name = "resetZoomMenuItem" } });
            ddbZoom.DropDownOpening += (s, e) => zoom_dropDownOpening();
            toolStripLabel1.Text = "Time";
            currTimeLabel.Name = "currTimeLabel";
            currTimeLabel2.Name = "currTimeLabel2";
            btnPlayInOutDelimitor.Name = "btnPlayInOutDelimitor";
            btnPlayInOutDelimitor.Text = "In/Out";
            btnPlayInOutDelimitor.ToolTipText = "Moves the nearer bound of the play zone to the current image";
            btnPlayInOutDelimitor.Click += btnPlayInOutDelimitor_Click;
            btnPlayInOutZone.Name = "btnPlayInOutZone";
            btnPlayInOutZone.Text = "Play zone";
            btnPlayInOutZone.CheckOnClick = true;
            btnPlayInOutZone.Click += btnPlayInOutZone_Click;
            playTimer.Tick += (s, e) =>
            {
                int im = thisDoc.GetCurrentImage() + 1;
                thisDoc.SetCurrentImage(im < LeftDelimitorValue || im > RightDelimitorValue ? LeftDelimitorValue : im);
            };
            btnPrintPreview.Name = "btnPrintPreview";
            btnPrintPreview.Text = "Print preview";
            btnPrintPreview.ButtonClick += btnPrintPreview_ButtonClick;
            btnPrintPreview.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Print...", null, btnPrint_Click) { Name = "printMenuItem" },
                new ToolStripMenuItem("Page setup...", null, btnPrintOptions_Click) { Name = "pageSetupMenuItem" } });
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Dock = DockStyle.Top;
            toolStrip1.Items.AddRange(new ToolStripItem[] { bdtnBasStartIcon, ddbZoom, toolStripSeparator1, toolStripLabel1, currTimeLabel,
                currTimeLabel2, btnPlayInOutDelimitor, btnPlayInOutZone, endSeparator, btnPrintPreview });

            Controls.Add(toolStrip1);
            Name = "KineUserControl";
            Disposed += KineUserControl_Disposed;
            Size = new Size(600, 400);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Explicit interface implementation: this Name is reached only through IHostableControl
        /// and does not hide Control.Name.
        /// </summary>
        string IHostableControl.Name => null;
    }
}
