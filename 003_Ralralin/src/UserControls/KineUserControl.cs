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

        /// <summary>
        /// InitializeComponent must run before any child control or toolstrip item is read, since
        /// it is where they are created.
        /// </summary>
        public KineUserControl()
        {
            this.InitializeComponent();      
        }
                
        private void zoom_dropDownOpening()
        {
        }

        private string formatCounter(string counter)
        {
            return null;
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

        protected virtual void KineUserControl_Disposed(object sender, EventArgs e)
        {
        }

        public ControlKind Kind
        {
            get
            {
                return default(ControlKind);
            }
            set
            {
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
                    InitView(thisDoc.Kinegram);
            }
        }

        protected virtual void DocChangeHandler(kDocChgReasons reason, object info)
        {            
            Repaint();
        }

        private void Kine_DrawingAreaRedraw(int v1, int v2)
        {
        }

        protected virtual void OnNewDataCollected()
        {
        }

        private int GetFrequency()
        {
            return 0;
        }

        private void RegenerateFullImage()
        {
        }

        private string formatTime(long time)
        {
            return null;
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
                return 0;
            }
        }

        public int RightDelimitorValue
        {
            get
            {
                return 0;
            }
        }

        public double LeftDelimitorTime
        {
            get
            {
                return 0;
            }
        }

        public double RightDelimitorTime
        {
            get
            {
                return 0;
            }
        }

        protected virtual void ShowCurrTime(object timeSrcObj)
        {
        }

        protected void ShowCurrTime2(object timeSrcObj)
        {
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
        /// Returning true tells Windows Forms the key was handled. Base processing and the focused
        /// child then never see it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return true;
        }
        
        private void bdtnBasStartIcon_Click(object sender, EventArgs e)
        {
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
        }

        private void btnPrintPreview_ButtonClick(object sender, EventArgs e)
        {
        }

        private void btnPrintOptions_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Effectuer à l'affichage de la boite de dialogue d'impression
        /// </summary>
        protected virtual void DoPreview()
        {
        }

        public SendTo WhereToSend
        {
            get
            {
                return default(SendTo);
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
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
        }

        private void ResetZoom()
        {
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
                
        private void btnPlayInOutDelimitor_Click(object sender, EventArgs e)
        {
        }

        private void btnPlayInOutZone_Click(object sender, EventArgs e)
        {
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
            return 0;
        }

        public virtual int GetHeight()
        {
            return 0;
        }

        public virtual void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {
        }

        public virtual int GetNbPages()
        {
            return 0;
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
            if (disposing && thisDoc != null && dChangeDlg != null)
                thisDoc.DocChangeDlg -= dChangeDlg;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Explicit interface implementation: this Name is reached only through IHostableControl
        /// and does not hide Control.Name.
        /// </summary>
        string IHostableControl.Name => null;
    }
}
