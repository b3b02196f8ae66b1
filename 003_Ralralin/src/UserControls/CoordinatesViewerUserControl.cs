/*
 * Shows a document's 2D and 3D points as rows of a five-column grid, and turns the document's
 * first trajectory into rows of printable header data. Init must run first: it stores the document
 * that Document, PutTo, the info button, the page count and the print data all read, and it
 * refills the grid from the document's point lists. Each print menu handler records a destination
 * in WhereToSend, asks GetNbPages how many pages the data takes, then calls PrintContents once per
 * page with a growing vertical offset. GetNbPages measures the rows that BuildPrintDatas returns,
 * and InitializeComponent builds the tool strip, status strip, grid and track bar in code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;

using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Variable_Classes;
using System.Drawing;

using System.Xml;

namespace Ralralin.UserControls
{
	public class CoordinatesViewerUsrCtrl : UserControl, IHostableControl, IPrintableContents
	{
		#region Declarations

		IDocument _Doc;

		int _CurrSelectedPicIndex = -1;
		int _CurrSelectedBottomParamIndex = -1;
		bool _MinMaxChanging = false;
		ControlKind _Kind = ControlKind.OrthogonalViewer;

		ToolStripMenuItem SaveImageAsToolStripMenuItem;

		bool _FirstAnwser = false;
		int _CurrSelectedBottomParamIndexA = -1;

		/// <summary>
		/// Destination for the next print run; it starts as ToPrinter, and each PrintTo...Click
		/// handler overwrites it before paging.
		/// </summary>
		SendTo _WhereToSend = SendTo.ToPrinter;

		private IContainer components;
		private ToolStripContainer toolStripContainer1;
		private ToolTip toolTip1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStrip toolStrip1;
		private ToolStripButton GoToChartsBtn;
		private ToolStripSplitButton SaveBtn;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton HelpBtn;
		private ToolStripDropDownButton PrintBtn;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem ReorderToolStripMenuItem;
		private ToolStripButton DocInfobtn;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel ElastictyCommentToolStripStatusLabel2;
		private ToolStripStatusLabel toolStripStatusLabel4;
		private ToolStripStatusLabel ScaleXtoolStripStatusLabel9;
		private ToolStripStatusLabel toolStripStatusLabel8;
		private ToolStripStatusLabel ScaleYtoolStripStatusLabel5;
		private ToolStripStatusLabel EventPositionlabel6;
		private ToolStripStatusLabel toolStripStatusLabel3;
		private ToolStripStatusLabel TotalPixCounttoolStripStatusLabel2;
		private DataGridView MarkerCoordDataGrid;
		private TrackBar elapsedTimeTrackBar;
		private DataGridViewTextBoxColumn NumberDataGridViewColumn;
		private DataGridViewTextBoxColumn NameDataGridViewColumn2;
		private DataGridViewTextBoxColumn XDataGridViewColumn;
		private DataGridViewTextBoxColumn YDataGridViewColumn;
		private DataGridViewTextBoxColumn ZorSizeDataGridViewColumn;

		#endregion

		#region events

		public event EventHandler Closing;

		#endregion

		#region Constructeur

		public CoordinatesViewerUsrCtrl()
		{
			InitializeComponent();
		}

		#endregion Constructeur

		#region methods

		/// <summary>
		/// Returns its input unchanged, so the title built from it is the document name as is.
		/// </summary>
		string FormatTitle(string title)
		{
			string retval = title;
			return retval;
		}

		/// <summary>
		/// Rebuilds the grid from scratch: old rows are cleared, then 2D points are added, then 3D
		/// points sorted by tag name. Whenever there are 3D points, the document must implement
		/// IOrthogonalViewer and hold at least one trajectory, because each 3D row reads
		/// Trajectories[0] through an as-cast that yields null otherwise.
		/// </summary>
		public void Init(IDocument doc, List<(string, object)> additionalParameters = null)
		{
			MarkerCoordDataGrid.Rows.Clear();

			_Doc = doc;
			var prms = Utils.ParseParams(additionalParameters);


			MarkerCoordRow mcr;
			VELDENOR.VectorD v;
			var Pts2D = Document.GetAllPoints2DAsList;
			var Pts3D = Document.GetAllPoints3DAsList;

			// A null list is skipped by the ?. call. Pairs where both points are tagged are
			// ordered by name with string.CompareTo; a point without a tag compares equal to every
			// other point, so its place after sorting is not set by any name.
			Pts3D?.Sort((ptA, ptB) => {
					if (ptA.Tag == null || ptB.Tag == null) return 0;
					else  return ptA.Tag.Name.CompareTo(ptB.Tag.Name); 
				}
			);
			if (Pts2D != null)
			{
				for (int i = 0; i < Pts2D.Count; i += 1)
				{
					String name;
					// Untagged points get a zero-based fallback name while the row number is
					// one-based: if the third point has no tag, its row shows "3" and the name
					// "Point 2D #2".
					if (Pts2D[i].Tag != null)
						name = Pts2D[i].Tag.Name;
					else
						name = "Point 2D #"+i.ToString();

					mcr = new MarkerCoordRow(name, Pts2D[i]);
					// A 2D row supplies only four values, so its Z or Size cell stays empty.
					MarkerCoordDataGrid.Rows.Add(new object[] {(i+1).ToString(), mcr.Name, Utils.FormatOptimStringSingleDouble(Pts2D[i].X),Utils.FormatOptimStringSingleDouble(Pts2D[i].Y)});
				}
			}
			if (Pts3D != null)
			{
				for (int i = 0; i < Pts3D.Count; i += 1)
				{
					String name;
					if (Pts3D[i].Tag != null)
						name = Pts3D[i].Tag.Name;
					else
						name = "Point 3D #"+i.ToString();
				
					v = Pts3D[i].ToVectorD();
					// The struct's number is shifted by the trajectory's NumberOfMarkersFromIA, so
					// with 4 such markers the first 3D point gets 5; only mcr.Name is copied into
					// the grid.
					mcr = new MarkerCoordRow((Document as IOrthogonalViewer).Trajectories[0].NumberOfMarkersFromIA + i + 1, name, Pts3D[i]);

					// Size is the tag's radius doubled, so a radius of 1.5 gives 3; a point
					// without a tag gets "0".
					String size;
					if (Pts3D[i].Tag != null)
						size = Utils.FormatOptimStringSingleDouble(Pts3D[i].Tag.Radius * 2);
					else
						size = "0";
					// The grid's first column restarts at 1 for the 3D points, so 2D and 3D rows
					// can share numbers; the size finds no column of its own and is left out.
					MarkerCoordDataGrid.Rows.Add(new object[] {(i+1).ToString(),mcr.Name, Utils.FormatOptimStringSingleDouble(Pts3D[i].X), Utils.FormatOptimStringSingleDouble(Pts3D[i].Y), Utils.FormatOptimStringSingleDouble(Pts3D[i].Z), size }.Take(MarkerCoordDataGrid.ColumnCount).ToArray());
				}
			}
		}

		public IDocument Document => _Doc;

		public ControlKind Kind { get => _Kind; set => _Kind = value; }


		#region Sauvegarde et chargement d'un CoordinatesViewerUsrCtrl

		/// <summary>
		/// Writes one CoordinatesViewerUsrCtrl element whose only content is the document name in
		/// DocName, then flushes the writer; Init must have set the document first.
		/// </summary>
		public virtual void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement("CoordinatesViewerUsrCtrl");
			writer.WriteAttributeString("DocName", Document.Name);

			writer.WriteEndElement();   //fin de balise du CoordinatesViewerUsrCtrl
			writer.Flush();
		}

		public static void LoadFrom(XmlReader reader, List<(string, object)> additionalParameters)
		{
		}

		#endregion

		void CoordinatesViewerUsrCtrl_Load(object sender, EventArgs e)
		{
		}

		public SendTo WhereToSend { get => _WhereToSend; set => _WhereToSend = value; }

		/// <summary>
		/// Pages are laid out top to bottom: page i is drawn with vOffset equal to i times the page
		/// height, so with a height of 1000 the offsets are 0, 1000 and 2000. Each page's graphics
		/// is requested from the first drop-down item of PrintBtn at the size in
		/// EventArgsExt.PrintPageSizeToDraw.
		/// </summary>
		void PrintToPrinterMenuItem_Click(object sender, EventArgs e)
		{
			WhereToSend = SendTo.ToPrinter;
			int sum = 0; int vOffset = 0;
			int pageNb = GetNbPages();
			for (int i = 0; i < pageNb; i++)
			{
				PrintContents(null, PrintBtn.DropDownItems[0].GraphicsFromMemoryBtn(EventArgsExt.PrintPageSizeToDraw.Width, EventArgsExt.PrintPageSizeToDraw.Height), vOffset);
				vOffset += EventArgsExt.PrintPageSizeToDraw.Height;
			}
		}

		/// <summary>
		/// Pages exactly as the printer handler does; only the destination stored in WhereToSend
		/// differs, and the same holds for the clipboard and e-mail handlers below.
		/// </summary>
		void PrintToFileMenuItem_Click(object sender, EventArgs e)
		{
			WhereToSend = SendTo.ToFile;
			int sum = 0; int vOffset = 0;
			int pageNb = GetNbPages();
			for (int i = 0; i < pageNb; i++)
			{
				PrintContents(null, PrintBtn.DropDownItems[0].GraphicsFromMemoryBtn(EventArgsExt.PrintPageSizeToDraw.Width, EventArgsExt.PrintPageSizeToDraw.Height), vOffset);
				vOffset += EventArgsExt.PrintPageSizeToDraw.Height;
			}
		}

		void PrintToClipboardMenuItem_Click(object sender, EventArgs e)
		{
			WhereToSend = SendTo.ToClipBoard;
			int sum = 0; int vOffset = 0;
			int pageNb = GetNbPages();
			for (int i = 0; i < pageNb; i++)
			{
				PrintContents(null, PrintBtn.DropDownItems[0].GraphicsFromMemoryBtn(EventArgsExt.PrintPageSizeToDraw.Width, EventArgsExt.PrintPageSizeToDraw.Height), vOffset);
				vOffset += EventArgsExt.PrintPageSizeToDraw.Height;
			}
		}

		void PrintToEMailMenuItem_Click(object sender, EventArgs e)
		{
			WhereToSend = SendTo.ToEMail;
			int sum = 0; int vOffset = 0;
			int pageNb = GetNbPages();
			for (int i = 0; i < pageNb; i++)
			{
				PrintContents(null, PrintBtn.DropDownItems[0].GraphicsFromMemoryBtn(EventArgsExt.PrintPageSizeToDraw.Width, EventArgsExt.PrintPageSizeToDraw.Height), vOffset);
				vOffset += EventArgsExt.PrintPageSizeToDraw.Height;
			}
		}

		/// <summary>
		/// Shows the TrajectoryInfo text of the first trajectory through BGStandard.ShowMessage,
		/// run via BGStandard.PerformInUIThread for this control; the document must be an
		/// IOrthogonalViewer with at least one trajectory.
		/// </summary>
		void DocInfobtn_Click(object sender, EventArgs e)
		{
			BGStandard.PerformInUIThread(this, delegate ()
			{
				BGStandard.ShowMessage((Document as IOrthogonalViewer).Trajectories[0].TrajectoryInfo);
			});
		}




		/// <summary>
		/// The returned list holds the document name as a title string, then one ten-cell
		/// List&lt;object&gt; per acquisition detail, with the label in cell 0 and the value in
		/// cell 1.
		/// </summary>
		List<object> BuildPrintDatas()
		{
			var retval = new List<object>();
			int cpt = 0;


			var markerFields = new List<object>();
			var row1 = new List<object>();
			while (row1.Count < 2)
				row1.Add("");
				
			
			var header = new List<object>();
			foreach (DataGridViewColumn col in MarkerCoordDataGrid.Columns)
			{
					row1[0] = col.HeaderText;
				header.Add(row1.ToList());
			}

			markerFields.Add(header);
			row1.Clear();
			cpt = 1;
			foreach (DataGridViewRow row in MarkerCoordDataGrid.Rows)
			{
				foreach (DataGridViewCell col in row.Cells)
					row1.Add(col.Value);
				markerFields.Add(row1.ToList());
				row1.Clear();
				cpt++;
			}

			retval.AddRange(markerFields);



			retval.Clear();
			cpt = 0;
			retval.Add(string.IsNullOrWhiteSpace(FormatTitle(Document.Name)) ? Document.Name : FormatTitle(Document.Name));
			cpt++;



			// Nine fixed detail rows follow; all but the acquisition number come from
			// Trajectories[0].TimingInfo, and the three values formatted by
			// FormatOptimStringSingleDouble get the units sec, Hz and deg.
			var headersinfo = new List<object>();
			var row2 = new List<object>();
			row2.Add("");
			while (row2.Count < 10)
				row2.Add("");

			row2[0] = "Acquisition number: ";
			row2[1] = (Document as IOrthogonalViewer).Trajectories[0].FrequentationNumber;
			headersinfo.Add(row2.ToList());
			// Each detail row starts again from ten empty cells.
			row2 = Enumerable.Repeat<object>("", 10).ToList();

			row2[0] = "Acquisition start date: ";
			row2[1] = (Document as IOrthogonalViewer).Trajectories[0].TimingInfo.StartDate.ToString();
			headersinfo.Add(row2.ToList());
			row2 = Enumerable.Repeat<object>("", 10).ToList();

			row2[0] = "Acquisition duration: ";
			row2[1] = Utils.FormatOptimStringSingleDouble((Document as IOrthogonalViewer).Trajectories[0].TimingInfo.Duration) + " sec";
			headersinfo.Add(row2.ToList());
			row2 = Enumerable.Repeat<object>("", 10).ToList();

			row2[0] = "Image count: ";
			row2[1] = (Document as IOrthogonalViewer).Trajectories[0].TimingInfo.ImageCount;
			headersinfo.Add(row2.ToList());
			row2 = Enumerable.Repeat<object>("", 10).ToList();

			row2[0] = "Images per second: ";
			row2[1] = Utils.FormatOptimStringSingleDouble((Document as IOrthogonalViewer).Trajectories[0].TimingInfo.ImagesPerSecond) + " Hz";
			headersinfo.Add(row2.ToList());
			row2 = Enumerable.Repeat<object>("", 10).ToList();

			row2[0] = "Camera type: ";
			row2[1] = (Document as IOrthogonalViewer).Trajectories[0].TimingInfo.CameraType;
			headersinfo.Add(row2.ToList());
			row2 = Enumerable.Repeat<object>("", 10).ToList();

			row2[0] = "Camera hardware trigger: ";
			row2[1] = (Document as IOrthogonalViewer).Trajectories[0].TimingInfo.CameraHardwareTrigName;
			headersinfo.Add(row2.ToList());
			row2 = Enumerable.Repeat<object>("", 10).ToList();

			row2[0] = "Camera rotative angle: ";
			row2[1] = Utils.FormatOptimStringSingleDouble((Document as IOrthogonalViewer).Trajectories[0].TimingInfo.CameraRotativeAngle) + " deg";
			headersinfo.Add(row2.ToList());
			row2 = Enumerable.Repeat<object>("", 10).ToList();

			row2[0] = "Recording device: ";
			row2[1] = (Document as IOrthogonalViewer).Trajectories[0].TimingInfo.RecordingDevice;
			headersinfo.Add(row2.ToList());
			row2 = Enumerable.Repeat<object>("", 10).ToList();

			// One more row per DevicesRelated entry, so the list holds 10 entries plus one per
			// related device: with 2 devices it holds 12.
			foreach (var subInfo in (Document as IOrthogonalViewer).Trajectories[0].TimingInfo.DevicesRelated)
			{
				row2[0] = subInfo.Title;
				row2[1] = subInfo.Content;
				headersinfo.Add(row2.ToList());
				row2 = Enumerable.Repeat<object>("", 10).ToList();
			}

			retval.AddRange(headersinfo);



			return retval;
		}

		/// <summary>
		/// Counts pages by measuring BuildPrintDatas rows with Utils.TabStringHeightIfPrinted
		/// against the size in EventArgsExt.PrintPageSizeToDraw. The whole list is measured with
		/// the headers font to get the header height; then slices of up to six entries, starting at
		/// nbPages * 6, are measured with the contents font. With 12 entries the first slice is
		/// GetRange(6, 6), and with 10 entries it is GetRange(6, 4).
		/// </summary>
		public int GetNbPages()
		{
			int idx = 6;
			int pageWidth = EventArgsExt.PrintPageSizeToDraw.Width, imageHeight = 0;
			int lgth = idx;
			int nbPages = 1;
			int headerHeight;

			var g = PrintBtn.GraphicsFromMemoryBtn(EventArgsExt.PrintPageSizeToDraw.Width, EventArgsExt.PrintPageSizeToDraw.Height);
			headerHeight = Utils.TabStringHeightIfPrinted(g, BuildPrintDatas(), Utils.AppFonts.PrintingHeadersFont, Document.PrintColsSize(), ref pageWidth);

			imageHeight = 284 + 14 + headerHeight;
			// lgth equals idx, so the test reads (nbPages - 1) < 1: the loop repeats while nbPages
			// is 1 and stops once it reaches 2.
			while ((nbPages - 1) < lgth / idx)
			{
				imageHeight += Utils.TabStringHeightIfPrinted(g, BuildPrintDatas().GetRange(nbPages * idx, Math.Min(idx, BuildPrintDatas().Count - (nbPages * idx))),
				  Utils.AppFonts.PrintingContentsFont, Document.PrintColsSize(), ref pageWidth);

				// Reaching the page height less 20 starts a new page; for nbPages 1 the test 6 < 6
				// is false, so imageHeight is not reset on that step, while a pass that stays
				// under the limit adds 3 more.
				if (imageHeight >= EventArgsExt.PrintPageSizeToDraw.Height - 20)
				{
					if (nbPages * idx < lgth)
						imageHeight = 0;
					nbPages += 1;
				}
				else if ((nbPages - 1) * idx < lgth)
					imageHeight += 3;
			}
			if (nbPages == 0) nbPages = 1;
			return nbPages;
		}

		public virtual int GetWidth()
		{
			return -1;
		}

		public virtual int GetHeight()
		{
			return -1;
		}

		public void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
		{
		}

		/// <summary>
		/// Returns the part of a dot-separated source to use next, 0 for the first segment and 1
		/// for the second. If no characters fit, the result is part + 1. For part 0, the result is
		/// 1 when the first segment is longer than the fitted count or indexes[1] is not below that
		/// count; otherwise it is 1 if Utils.min of indexes[1] plus the segment length and
		/// indexes[0] - 2 reaches the fitted count, and 0 if not. For part 1, the result stays 1
		/// while the second segment is longer than the fitted count and is 0 otherwise; any other
		/// part value comes back as is.
		/// </summary>
		int CutTextToFit(Graphics g, string source, Font font, int[] indexes, int part)
		{
			SizeF sizeF;
			string text;
			string text2 = "";
			g.MeasureString(source, font, sizeF = new SizeF(), new StringFormat(), out int charactersFitted, out int linesFilled);
			if (charactersFitted == 0)
			{
				text2 = "\"W\".\"H\" ENV";
				part += 1;
			}
			else
			{
				// Reading array[1] needs at least one dot in source; without one, the branches
				// that use it throw IndexOutOfRangeException.
				string[] array = source.Split('.');
				if (part == 0)
				{
					text = array[0];
					if (text.Length <= charactersFitted && indexes[1] < charactersFitted)
						if (Utils.min<int>(indexes[1] + text.Length, indexes[0] - 2) >= charactersFitted)
						{
							text2 = text + "." + array[1];
							part += 1;
						}
						else
						{
							if (indexes[1] < array[0].Length - 1)
								text2 = text.Substring(indexes[1], Math.Min(text.Length - indexes[1], charactersFitted - 1)) + "..";
							part = 0;
						}
					else
					{
						if (text.Length > charactersFitted)
							text2 += text.Substring(0, charactersFitted - 1) + "...";
						part += 1;
					}
				}
				else if (part == 1)
				{
					text = array[1];
					if (text.Length > charactersFitted)
						if (indexes[1] < charactersFitted)
							text2 += string.Concat(new string[]
							{
							text.Substring(0, Document.PrintColsSize()[0] - 1),
							"\"W\".\"H\"",
							text.Substring(Document.PrintColsSize()[0], charactersFitted - Document.PrintColsSize()[0]),
							"..."
							});
						else
							text2 = text.Substring(indexes[1], Math.Min(text.Length - indexes[1], charactersFitted - 1)) + "..";
					else
					{
						if (indexes[1] < text.Length - 1)
							text2 = text.Substring(indexes[1], Math.Min(text.Length - indexes[1], charactersFitted - 1)) + "..";
						part = 0;
					}
				}
			}
			return part;
		}

		#endregion

		/// <summary>
		/// The designer container owns the tooltip and the context menu, which were created with
		/// it, so disposing it releases them before the base control is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Puts the tool strip in the container's top panel, the status strip in its bottom panel,
		/// and the grid (filling) and the track bar (docked at the bottom) in its content panel.
		/// The grid gets five text columns, Number, Name, X, Y and Z or Size, and Init trims each
		/// 3D row to that column count. Menu and button texts come from Language.Value.Translate,
		/// which is given a key and a default string. Layout stays suspended while children are
		/// added and resumes at the end.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new Container();

			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(CoordinatesViewerUsrCtrl));
			toolStripContainer1 = new ToolStripContainer();
			statusStrip1 = new StatusStrip();
			ElastictyCommentToolStripStatusLabel2 = new ToolStripStatusLabel();
			toolStripStatusLabel4 = new ToolStripStatusLabel();
			ScaleXtoolStripStatusLabel9 = new ToolStripStatusLabel();
			toolStripStatusLabel8 = new ToolStripStatusLabel();
			ScaleYtoolStripStatusLabel5 = new ToolStripStatusLabel();
			EventPositionlabel6 = new ToolStripStatusLabel();
			toolStripStatusLabel3 = new ToolStripStatusLabel();
			TotalPixCounttoolStripStatusLabel2 = new ToolStripStatusLabel();
			MarkerCoordDataGrid = new DataGridView();
			NumberDataGridViewColumn = new DataGridViewTextBoxColumn();
			NameDataGridViewColumn2 = new DataGridViewTextBoxColumn();
			XDataGridViewColumn = new DataGridViewTextBoxColumn();
			YDataGridViewColumn = new DataGridViewTextBoxColumn();
			ZorSizeDataGridViewColumn = new DataGridViewTextBoxColumn();
			elapsedTimeTrackBar = new TrackBar();
			toolTip1 = new ToolTip(components);
			contextMenuStrip1 = new ContextMenuStrip(components);
			copyToolStripMenuItem = new ToolStripMenuItem(Language.Value.Translate("DelsysAnalogScrollViewerUsrCtrl.contextMenuStrip1.copyToolStripMenuItem.Text", "Copy"));
			saveToolStripMenuItem = new ToolStripMenuItem((Language.Value.Translate("DelsysAnalogScrollViewerUsrCtrl.contextMenuStrip1.saveToolStripMenuItem.Text", "Add chart to Report")));
			SaveImageAsToolStripMenuItem = new ToolStripMenuItem(Language.Value.Translate("DelsysAnalogScrollViewerUsrCtrl.contextMenuStrip1.SaveToolStripMenuItem.Text", "Save data As..."));
			toolStripMenuItem2 = new ToolStripMenuItem(Language.Value.Translate("DelsysAnalogScrollViewerUsrCtrl.contextMenuStrip1.toolStripMenuItem2.Text", "Reorder"));
			ReorderToolStripMenuItem = new ToolStripMenuItem(Language.Value.Translate("DelsysAnalogScrollViewerUsrCtrl.contextMenuStrip1.ReorderToolStripMenuItem.Text", "Normal View"));
			toolStrip1 = new ToolStrip();
			GoToChartsBtn = new ToolStripButton();
			DocInfobtn = new ToolStripButton();
			GoToChartsBtn.Image = ((Image)Properties.Resources.ResourceManager.GetObject("DataList_24x24.Image"));
			GoToChartsBtn.ImageTransparentColor = Color.Magenta;
			DocInfobtn.Image = ((Image)Properties.Resources.ResourceManager.GetObject("InfoDoc_24x24.Image"));
			GoToChartsBtn.Name = "GoToChartsBtn";
			GoToChartsBtn.Size = new Size(23, 22);
			GoToChartsBtn.Text = Language.Value.Translate("DelsysAnalogScrollViewerUsrCtrl.toolStrip1.GoToChartsBtn.Text", "Go To charts");
			GoToChartsBtn.RightToLeft = RightToLeft.No;
			SaveBtn = new ToolStripSplitButton();
			SaveBtn.Image = ((Image)Properties.Resources.ResourceManager.GetObject("Save_16x16.Image"));
			SaveBtn.ImageTransparentColor = Color.Magenta;
			SaveBtn.Name = "SaveBtn";
			SaveBtn.Size = new Size(67, 22);
			SaveBtn.Text = Language.Value.Translate("DelsysAnalogScrollViewerUsrCtrl.toolStrip1.SaveBtn.Text", "Save");
			toolStripSeparator2 = new ToolStripSeparator();
			toolStripSeparator1 = new ToolStripSeparator();
			HelpBtn = new ToolStripButton();
			HelpBtn.Image = ((Image)Properties.Resources.ResourceManager.GetObject("Help_16x16.Image"));
			HelpBtn.ImageTransparentColor = Color.Magenta;
			HelpBtn.Name = "HelpBtn";
			HelpBtn.Size = new Size(76, 22);
			HelpBtn.Text = Language.Value.Translate("DelsysAnalogScrollViewerUsrCtrl.toolStrip1.HelpBtn.Text", "Help");
			PrintBtn = new ToolStripDropDownButton();
			PrintBtn.Image = ((Image)Properties.Resources.ResourceManager.GetObject("Print_16x16.Image"));
			PrintBtn.ImageTransparentColor = Color.Magenta;
			PrintBtn.Name = "PrintBtn";
			PrintBtn.ShowDropDownArrow = false;
			PrintBtn.Size = new Size(29, 22);
			PrintBtn.Text = Language.Value.Translate("DelsysAnalogScrollViewerUsrCtrl.toolStrip1.PrintBtn.Text", "Print this document");
			toolStripSeparator8 = new ToolStripSeparator();
			toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			toolStripContainer1.TopToolStripPanel.SuspendLayout();
			toolStripContainer1.SuspendLayout();
			statusStrip1.SuspendLayout();
			((ISupportInitialize)this.MarkerCoordDataGrid).BeginInit();
			contextMenuStrip1.SuspendLayout();
			toolStrip1.SuspendLayout();
			((ISupportInitialize)this.elapsedTimeTrackBar).BeginInit();
			base.SuspendLayout();
			toolStripContainer1.BackColor = Color.White;
			toolStripContainer1.BottomToolStripPanel.Controls.Add(statusStrip1);
			toolStripContainer1.ContentPanel.Controls.Add(MarkerCoordDataGrid);
			toolStripContainer1.ContentPanel.Controls.Add(elapsedTimeTrackBar);
			toolStripContainer1.ContentPanel.Size = new Size(568, 313);
			toolStripContainer1.Dock = DockStyle.Fill;
			toolStripContainer1.Location = new Point(0, 0);
			toolStripContainer1.Name = "toolStripContainer1";
			toolStripContainer1.Size = new Size(568, 363);
			toolStripContainer1.TabIndex = 11;
			toolStripContainer1.Text = "toolStripContainer1";
			toolStripContainer1.TopToolStripPanel.Controls.Add(toolStrip1);
			statusStrip1.Dock = DockStyle.None;
			ToolStripItemCollection items = statusStrip1.Items;
			ToolStripItem[] items2 = new ToolStripItem[]
			{
			ElastictyCommentToolStripStatusLabel2,
			toolStripStatusLabel4,
			ScaleXtoolStripStatusLabel9,
			toolStripStatusLabel8,
			ScaleYtoolStripStatusLabel5,
			EventPositionlabel6,
			toolStripStatusLabel3,
			TotalPixCounttoolStripStatusLabel2
			};
			items.AddRange(items2);
			statusStrip1.Location = new Point(0, 0);
			statusStrip1.Name = "statusStrip1";
			statusStrip1.Size = new Size(568, 22);
			statusStrip1.TabIndex = 3;
			statusStrip1.Text = "statusStrip1";
			ElastictyCommentToolStripStatusLabel2.ForeColor = Color.Blue;
			ElastictyCommentToolStripStatusLabel2.IsLink = true;
			ElastictyCommentToolStripStatusLabel2.Name = "ElastictyCommentToolStripStatusLabel2";
			ElastictyCommentToolStripStatusLabel2.Size = new Size(179, 17);
			ElastictyCommentToolStripStatusLabel2.Text = "lg_Instructions_Elasticity_comment0";
			toolStripStatusLabel4.BorderSides = ToolStripStatusLabelBorderSides.Right;
			toolStripStatusLabel4.Name = "toolStripStatusLabel4";
			toolStripStatusLabel4.Size = new Size(8, 17);
			ScaleXtoolStripStatusLabel9.Name = "ScaleXtoolStripStatusLabel9";
			ScaleXtoolStripStatusLabel9.Size = new Size(10, 17);
			ScaleXtoolStripStatusLabel9.Text = "1";
			toolStripStatusLabel8.BorderSides = ToolStripStatusLabelBorderSides.Right;
			toolStripStatusLabel8.Name = "toolStripStatusLabel8";
			toolStripStatusLabel8.Size = new Size(8, 17);
			ScaleYtoolStripStatusLabel5.Name = "ScaleYtoolStripStatusLabel5";
			ScaleYtoolStripStatusLabel5.Size = new Size(38, 17);
			ScaleYtoolStripStatusLabel5.Text = "2.268";
			EventPositionlabel6.BorderSides = ToolStripStatusLabelBorderSides.Right;
			EventPositionlabel6.Name = "EventPositionlabel6";
			EventPositionlabel6.Size = new Size(8, 17);
			toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			toolStripStatusLabel3.Size = new Size(224, 17);
			toolStripStatusLabel3.Text = "| Pix. count normalized (% of size):";
			toolStripStatusLabel3.Visible = false;
			TotalPixCounttoolStripStatusLabel2.Name = "TotalPixCounttoolStripStatusLabel2";
			TotalPixCounttoolStripStatusLabel2.Size = new Size(64, 17);
			TotalPixCounttoolStripStatusLabel2.Text = "-";
			TotalPixCounttoolStripStatusLabel2.Visible = false;
			MarkerCoordDataGrid.Columns.AddRange(new DataGridViewColumn[]
			{
			NumberDataGridViewColumn,
			NameDataGridViewColumn2,
			XDataGridViewColumn,
			YDataGridViewColumn,
			ZorSizeDataGridViewColumn
			});
			MarkerCoordDataGrid.Dock = DockStyle.Fill;
			MarkerCoordDataGrid.Name = "MarkerCoordDataGrid";
			NumberDataGridViewColumn.HeaderText = "Number";
			NumberDataGridViewColumn.Name = "NumberDataGridViewColumn";
			NameDataGridViewColumn2.HeaderText = "Name";
			NameDataGridViewColumn2.Name = "NameDataGridViewColumn2";
			XDataGridViewColumn.HeaderText = "X";
			XDataGridViewColumn.Name = "XDataGridViewColumn";
			YDataGridViewColumn.HeaderText = "Y";
			YDataGridViewColumn.Name = "YDataGridViewColumn";
			ZorSizeDataGridViewColumn.HeaderText = "Z or Size";
			ZorSizeDataGridViewColumn.Name = "ZorSizeDataGridViewColumn";
			elapsedTimeTrackBar.Dock = DockStyle.Bottom;
			elapsedTimeTrackBar.Name = "elapsedTimeTrackBar";
			toolTip1.BackColor = Color.White;
			contextMenuStrip1.Items.AddRange(new ToolStripItem[]
			{
			copyToolStripMenuItem,
			saveToolStripMenuItem,
			SaveImageAsToolStripMenuItem,
			toolStripMenuItem2
			});
			contextMenuStrip1.Name = "contextMenuStrip1";
			contextMenuStrip1.Size = new Size(158, 92);
			copyToolStripMenuItem.ImageTransparentColor = Color.Magenta;
			copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			copyToolStripMenuItem.Size = new Size(157, 22);
			copyToolStripMenuItem.Text = "Copy";
			saveToolStripMenuItem.ImageTransparentColor = Color.Magenta;
			saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			saveToolStripMenuItem.Size = new Size(15, 0);
			saveToolStripMenuItem.Text = "Save";
			SaveImageAsToolStripMenuItem.Name = "SaveImageAsToolStripMenuItem";
			SaveImageAsToolStripMenuItem.Size = new Size(157, 22);
			ToolStripItemCollection items3 = toolStripMenuItem2.DropDownItems;
			items2 = new ToolStripItem[]
			{
			ReorderToolStripMenuItem
			};
			items3.AddRange(items2);
			toolStripMenuItem2.Name = "toolStripMenuItem2";
			toolStripMenuItem2.Size = new Size(157, 22);
			ReorderToolStripMenuItem.DoubleClickEnabled = true;
			ReorderToolStripMenuItem.Name = "ReorderToolStripMenuItem";
			ReorderToolStripMenuItem.Size = new Size(159, 22);
			ReorderToolStripMenuItem.Text = "Normal View";
			toolStrip1.Dock = DockStyle.None;
			toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			items = toolStrip1.Items;
			items2 = new ToolStripItem[]
			{
			GoToChartsBtn,
			SaveBtn,
			toolStripSeparator2,
			toolStripSeparator1,
			HelpBtn,
			PrintBtn,
			toolStripSeparator8,
			DocInfobtn
			};
			items.AddRange(items2);

			toolStrip1.Location = new Point(0, 0);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new Size(568, 25);
			toolStrip1.TabIndex = 0;
			toolStrip1.Text = "toolStrip1";
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new Size(6, 25);
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(6, 25);
			toolStripSeparator8.Name = "toolStripSeparator8";
			toolStripSeparator8.Size = new Size(6, 25);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.BackColor = Color.White;
			base.Controls.Add(toolStripContainer1);
			base.Margin = new Padding(0);
			base.Name = "CombinedStickReportUsrCtrl";
			base.Size = new Size(568, 363);
			base.Load += new EventHandler(CoordinatesViewerUsrCtrl_Load);
			toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
			toolStripContainer1.BottomToolStripPanel.PerformLayout();
			toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			toolStripContainer1.TopToolStripPanel.PerformLayout();
			toolStripContainer1.ResumeLayout(false);
			toolStripContainer1.PerformLayout();
			statusStrip1.ResumeLayout(false);
			statusStrip1.PerformLayout();
			((ISupportInitialize)this.MarkerCoordDataGrid).EndInit();
			contextMenuStrip1.ResumeLayout(false);
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			((ISupportInitialize)this.elapsedTimeTrackBar).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Both branches of the test return Document.Name, so this needs Init to have set a
		/// document.
		/// </summary>
		string IHostableControl.Name => string.IsNullOrWhiteSpace(Document.Name) ? Document.Name : Document.Name;

	}

	/// <summary>
	/// Holds one grid row as strings; Init builds one per point, but only its Name reaches the
	/// grid.
	/// </summary>
	public struct MarkerCoordRow
	{
		public string Number;
		public string Name;
		public string X;
		public string Y;
		public string ZorSize;

		/// <summary>
		/// Fills only Name; Number, X, Y and ZorSize are set to empty strings.
		/// </summary>
		public MarkerCoordRow(string name, SPoint2D pt2d)
		{
			Number = "";
			Name = name;
			X = "";
			Y = "";
			ZorSize = "";
		}

		/// <summary>
		/// Copies the number and the point's X, Y and Z with plain ToString, while the grid formats
		/// coordinates through Utils.FormatOptimStringSingleDouble.
		/// </summary>
		public MarkerCoordRow(int number, string name, SPoint3D pt3d)
		{
			Number = number.ToString();
			Name = name;
			X = pt3d.X.ToString();
			Y = pt3d.Y.ToString();
			ZorSize = pt3d.Z.ToString();
		}

		/// <summary>
		/// Row for a marker without coordinates: X, Y and ZorSize each show a dash.
		/// </summary>
		public MarkerCoordRow(int number, string name)
		{
			Number = number.ToString();
			Name = name;
			X = "-";
			Y = "-";
			ZorSize = "-";
		}
	}

	/// <summary>
	/// Menu item that carries an integer given at construction and readable or writable through
	/// NuVoie.
	/// </summary>
	public class Coord2DMenuItem : ToolStripMenuItem
	{
		int _nuVoie;
		public Coord2DMenuItem(int nuVoie)
		{
			_nuVoie = nuVoie;
		}

		public int NuVoie { get => _nuVoie; set => _nuVoie = value; }
	}
}
