/*
 * Extends Kinegram3D with a current image index, a 3D data accessor and an array of 2D path
 * accessors, each exposed through a get/set property with no checks. Renaming a marker also
 * re-syncs the document's dynamic measures. The two context-menu tests return fixed answers
 * without touching the menu.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Measure;

namespace Ralralin.DocClasses.Kine_Class
{
	public partial class Kinegram3DRT : Kinegram3D
	{
		public Kinegram3DRT(IDocument aDoc) : base(aDoc)
		{
		}

		public int CurrentIm
		{
			get
			{
                return this.currentIm;
			}
			set
			{
                this.currentIm = value;
			}
		}

		public CData3DAccess Data3D
		{
			get
			{
                return this.data3D;
			}
			set
			{
                this.data3D = value;
			}
		}

		public CData2DAccess[] Data2DPaths
		{
			get
			{
                return this.data2DPaths;
			}
			set
			{
                this.data2DPaths = value;
			}
		}

		/// <summary>
		/// Renaming a marker must also update the dynamic measures that refer to its number, or they
		/// would point to the old number.
		/// </summary>
		public override void SetMarkerNumber(Marker markerToRename, Marker marker)
		{
            // The base rename runs first, so MarkersDef already holds the new number when the
            // dynamic measures copy numbers from it.
            base.SetMarkerNumber(markerToRename, marker);
			thisDoc.DynMeasures.UpdateNumbersFrom(thisDoc.MarkersDef);
		}

		/// <summary>
		/// Always true here, and the foot-contact test below is always false, whatever the cursor
		/// position.
		/// </summary>
		protected override bool TestAndBuildWlSensorMenu(ContextMenuStrip menu, Point cursorPosition)
		{
			return true;
		}

		protected override bool TestAndBuildFootContactMenu(ContextMenuStrip menu, Point cursorPosition)
		{
            return false;
		}

		private int currentIm;

		private int previousIm;

		private CData2DAccess[] data2DPaths;

		private CData3DAccess data3D;
	}
}
