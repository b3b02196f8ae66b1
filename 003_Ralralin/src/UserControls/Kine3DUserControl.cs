using Ralralin.DocClasses;
using Ralralin.DocClasses.Kine_Class;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ralralin.Document_Forms.Kine_Forms;
using System.Drawing;
using SlimDX;
using System.Xml;
using System.Drawing.Printing;
using static Ralralin.DocClasses.Kine_Class._3DWorld;

namespace Ralralin.UserControls
{
    /// <summary>
    /// UserControl for Kine3D - mostly forwarding reason+info into Viewport3D container
    /// </summary>
    public partial class Kine3DUserControl : KineUserControl
    {
        /// <summary>
        /// Shared by every instance of this control, not reset per view.
        /// </summary>
        private static int count = 1;

        public Kine3DUserControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Optional parameters default to null, so callers with nothing saved can omit them.
        /// </summary>
        public void InitView(Kinegram3D kine3d,
            List<(string Name, object Val)> additionalParameters = null)
        {
            kine = kine3d;
            kineContainer = new Kine3DContainer(this, kine3d, ClientRectangle) { Dock = DockStyle.Fill };
        }

        /// <summary>Shows the document in 3D, through a 3D kinegram of the document.</summary>
        protected override void InitView(Kinegram kine)
        {
            InitView(kine as Kinegram3D ?? new Kinegram3D(thisDoc));
        }


        private Bitmap last = null;

        protected override void KineUserControl_Disposed(object sender, EventArgs e)
        {
            base.KineUserControl_Disposed(sender, e);
            last?.Dispose();
        }

        public Kine3DContainer KineContainer
        {
            get
            {
                // Null until InitView, so callers must handle a missing container.
                return kineContainer as Kine3DContainer;
            }
        }

        /// <summary>The scene is built again when the document's plates or data change.</summary>
        protected override void DocChangeHandler(kDocChgReasons reason, object info)
        {
            base.DocChangeHandler(reason, info);
            if (reason == kDocChgReasons.FPChanged || reason == kDocChgReasons.AllDataChanged)
                KineContainer?.RebuildKinegram(false);
        }

        /// <summary>The picture printed is the view as it shows.</summary>
        protected override void PrepareToPrint()
        {
            last?.Dispose();
            last = null;
            if (KineContainer == null || KineContainer.Width == 0 || KineContainer.Height == 0)
                return;
            last = new Bitmap(KineContainer.Width, KineContainer.Height);
            KineContainer.DrawToBitmap(last, new Rectangle(Point.Empty, last.Size));
        }

        public override void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {
            if (last != null)
                g.DrawImage(last, new Rectangle(e.MarginBounds.Left, e.MarginBounds.Top - vOffset, e.MarginBounds.Width, e.MarginBounds.Width * last.Height / last.Width));
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }


        public override void PutTo(XmlWriter writer)
        {
        }

        /// <summary>
        /// Same scan pattern as MediaOrganization.LoadFrom: skips to the Kine3DUserControl element
        /// and stops on its end tag (or on the element itself when it is self-closing), leaving the
        /// reader there.
        /// </summary>
        public static void LoadFrom(XmlReader reader,
            List<(string Name, object Val)> additionalParameters)
        {
            bool inKineControl = false;

            while (!reader.EOF)
            {
                if (inKineControl)
                {
                     // Stops at the first matching end tag even if same-named elements are nested
                     // inside.
                     if (reader.NodeType == XmlNodeType.EndElement && reader.Name == XmlElem_Kine3DUserControl)
                    {
                        break;
                    }

                }
                else
                {
                    if(reader.NodeType == XmlNodeType.Element && reader.Name == XmlElem_Kine3DUserControl) inKineControl = true;
                    if (inKineControl)
                    {
                        if (reader.IsEmptyElement) break;
                        // Steps past the opening tag so scanning continues with its children.
                        reader.Read();
                        continue;
                    }
                }
                reader.Read();
            }
        }
    }
}
