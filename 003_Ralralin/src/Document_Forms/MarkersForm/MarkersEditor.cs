using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using System.Resources;
using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.MarkersForm
{
	/// <summary>
	/// Editor form for marker definitions, which loads and saves them from files or from the
	/// database.
	/// </summary>
	public class MarkersEditor : DocDependantTBForm
	{
		private CMarkers markers;
		private Marker CurrentRow;
		/// <summary>
		/// Lets handlers ignore events raised while the table is still being filled.
		/// </summary>
		private bool tableLoadCompleted = false;
		/// <summary>
		/// Starts at -1, meaning no marker parameter row is current yet.
		/// </summary>
		private int CurrentMarkerParamRow = -1;
		private int CurrentMarkerRowHeader;
		private int CurrentMarkerParamColHeader;
		private VisualStyleButtonColumnHeaderCell headerCell_Label;
		private VisualStyleButtonColumnHeaderCell headerCell_ParamName;

		IContainer components;
        private DataGridView table;
        private Button AddMarkerButton;
        private Button RemoveMarkerButton;

        #region Constructor
        public MarkersEditor()
		{
			this.InitializeComponent();
		}
        #endregion

        private void MarkersEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        #region Redefined functions from CDocDependantForm
        public override void RegisterDoc(CDocument aDoc)
		{
		}
        #endregion

        private void MarkersLoaded()
        {
        }

        #region Event Handlers

        private void CParamTable_SizeChanged(object sender, EventArgs e)
		{
		}

        private void table_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }

        private MarkerParam? GetMarkerParamRow(int rowIndex)
        {
            // The parameters table has one row a marker parameter, in the order of MarkerParam.
            return (MarkerParam)rowIndex;
        }

        private void table_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        #endregion

        private void TributaryParametersForm_Load(object sender, EventArgs e)
        {
        }

        private void AddMarkerButton_Click(object sender, EventArgs e)
        {
        }

        private void InitializeComponent()
        {
        }

        private void MarkersListChanged(object sender, BindingListChangeEventArgs e)
        {
        }

        private string SelectMarkersFile(string initialDirectory)
        {
            return null;
        }

        #region XML Persistency
        protected override string[] GetDBLoadableElementNames()
		{
            return null;
		}
		
        protected override void LoadFromDatabase(string elementName)
		{
		}
		
		/// <summary>
		/// Static, so it can be called without an open editor; here it always returns true.
		/// </summary>
		public static bool LoadSpecial(IDocument thisDoc)
		{
			
			return true;
		}
		
        protected override void LoadFromFile()
		{
		}

        /// <summary>
        /// Static helper that lets other forms pick a markers file without opening this editor;
        /// initialDirectory is optional and may be null.
        /// </summary>
        public static CMarkers ShowOpenMarkersDefDial(string initialDirectory = null)
        {
            return null;
        }

        /// <summary>
        /// Static loader that reads a marker definition from the given file name without needing an
        /// editor instance.
        /// </summary>
        public static CMarkers LoadMarkersDef(string markerFileName)
        {
            return null;
        }
	

		/// <summary>
		/// Saving is always allowed, whether to a file or to the database.
		/// </summary>
		protected override bool SaveEnabled
		{
			get
			{
				return true;
			}
		}
		
        protected override void SaveToDatabase(string referenceName)
		{
		}
		
		protected override string SaveDBQuestion
		{
			get
			{
				return null;
			}
		}
		
		protected override string SaveDBTitle
		{
			get
			{
				return null;
			}
		}
		

        protected override void SaveToFile()
        {
        }
        #endregion

        #region Print-related functions
        protected override void DoPreview()
		{
		}

        protected override void DoSendTo()
        {
        }
        
        /// <summary>
        /// Reports 0 pages, so the printing code gets no pages to lay out.
        /// </summary>
        public override int GetNbPages()
		{
			return 0;
		}
		
        public override void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
		{
		}

		private int DrawText(Graphics g, string txt, Font f, int[] gl, int vOffset)
		{
			return 0;
		}
        #endregion

        public override void DoOnClosing()
        {
        }

        private void cmdCancelMarkers_Click(object sender, EventArgs e)
        {
        }

        private void cmdOKButton_Click(object sender, EventArgs e)
        {
        }


        #region IDispose interface implementation
        protected override void Dispose(bool disposing)
		{
		}
		
		/// <summary>
		/// Hides the base Initialize with new instead of overriding it, so a call through a base
		/// reference runs the base version.
		/// </summary>
		private new void Initialize()
        {
        }
        #endregion
    }
}
