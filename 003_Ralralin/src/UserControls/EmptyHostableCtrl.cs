/*
 * Shows an empty placeholder panel for a host: a label with a numbered title and a button whose
 * click raises Closing, so the host can remove the panel. The constructor picks the title number
 * by asking SubWindowIdAccesor for the first free title with suffixes 1 to 9. PutTo writes
 * nothing, and LoadFrom only moves the reader by one node, so the panel saves and restores no
 * content.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses;
using Ralralin.Localisation;

namespace Ralralin.UserControls
{
    public partial class EmptyHostableCtrl : UserControl, IHostableControl
    {
        event EventHandler closing;
        /// <summary>
        /// Raised in close method
        /// </summary>
        public event EventHandler Closing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                closing += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                closing -= value;
            }
        }

        /// <summary>
        /// Shared by all instances. If all nine titles are taken, the loop does not change it, so
        /// the new panel reuses the previous number.
        /// </summary>
        static int titleIndex = 1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmptyHostableCtrl()
        {
            InitializeComponent();

            // Example: if the titles ending in -1 and -2 are taken, conta 3 is free, and the label
            // gets the empty label text followed by -3.
            for (int conta = 1; conta < 10; conta++)
            {
                if (!SubWindowIdAccesor.TitleIsTaken(Strings.hstCtlKindEmptyLabel + "-" + conta))
                {
                    titleIndex = conta;
                    break;
                }
            }
            label1.Text = Strings.hstCtlKindEmptyLabel + "-" + titleIndex.ToString();
        }

        IDocument document;
        public IDocument Document
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return document;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                    document = value;
            }
        }

        /// <summary>
        /// The host sees the label's numbered text as the panel's name.
        /// </summary>
        string IHostableControl.Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return label1.Text;
            }
        }

        ControlKind kind;
        public ControlKind Kind
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return kind;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                kind = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PutTo(XmlWriter writer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadFrom(XmlReader reader, List<(string, object)> additionalParameters)
        {
            // Reads a single node from the reader and builds no control from it.
            reader.Read();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EmptyHostableCtrl_Load(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImageButton1_Click(object sender, EventArgs e)
        {
            // Raises Closing with the panel as sender; if no one has subscribed, nothing happens.
            closing?.Invoke(this, new EventArgs());
        }
    }
}
