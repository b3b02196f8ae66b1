using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;

namespace Ralralin.UserControls
{
	/// <summary>
	/// Helpers of the hosted views: parameters, number formatting and printed tables.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// Fonts of printed tables.
		/// </summary>
		public static class AppFonts
		{
			public static readonly Font PrintingHeadersFont = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
			public static readonly Font PrintingContentsFont = new Font(FontFamily.GenericSansSerif, 9f);
		}

		/// <summary>
		/// The additional parameters of a view by name; a later value replaces an earlier one.
		/// </summary>
		public static Dictionary<string, object> ParseParams(List<(string, object)> parameters)
		{
			var result = new Dictionary<string, object>();
			if (parameters != null)
				foreach (var (name, value) in parameters)
					result[name] = value;
			return result;
		}

		/// <summary>
		/// The shortest text of a value with at most three decimals: 2.5 gives "2.5", 3 gives "3".
		/// </summary>
		public static string FormatOptimStringSingleDouble(double value)
		{
			return value.ToString("0.###", CultureInfo.CurrentCulture);
		}

		public static T min<T>(T a, T b) where T : IComparable<T>
		{
			return a.CompareTo(b) <= 0 ? a : b;
		}

		/// <summary>
		/// Height of a table once printed: each row is as high as its highest cell, a cell being as
		/// wide as its column's count of characters; a row that is not a list of cells takes the
		/// page width, which grows to the widest row.
		/// </summary>
		public static int TabStringHeightIfPrinted(Graphics g, List<object> table, Font font, int[] colsSizes, ref int pageWidth)
		{
			float charWidth = g.MeasureString("W", font).Width;
			float height = 0;
			foreach (object row in table)
			{
				if (row is IList cells)
				{
					float rowHeight = 0, rowWidth = 0;
					for (int i = 0; i < cells.Count; i++)
					{
						float width = charWidth * colsSizes[Math.Min(i, colsSizes.Length - 1)];
						rowWidth += width;
						rowHeight = Math.Max(rowHeight, g.MeasureString(Convert.ToString(cells[i]), font, (int)width).Height);
					}
					pageWidth = Math.Max(pageWidth, (int)rowWidth);
					height += rowHeight;
				}
				else
					height += g.MeasureString(Convert.ToString(row), font, pageWidth).Height;
			}
			return (int)Math.Ceiling(height);
		}

		/// <summary>
		/// Widths in characters of a document's printed columns: the first fits the longest marker
		/// name, the others a number.
		/// </summary>
		public static int[] PrintColsSize(this IDocument doc)
		{
			int nameWidth = Math.Max(12, doc.MarkersDef.Select(m => (m.Name ?? "").Length).DefaultIfEmpty(0).Max() + 2);
			return new[] { nameWidth }.Concat(Enumerable.Repeat(12, 9)).ToArray();
		}

		/// <summary>
		/// A drawing surface in memory of the given size, for measuring what a print would take.
		/// </summary>
		public static Graphics GraphicsFromMemoryBtn(this ToolStripItem item, int width, int height)
		{
			return Graphics.FromImage(new Bitmap(Math.Max(1, width), Math.Max(1, height)));
		}
	}

	/// <summary>
	/// Printing sizes.
	/// </summary>
	public static class EventArgsExt
	{
		/// <summary>
		/// The drawable part of an A4 page at 100 dots per inch, less half-inch margins.
		/// </summary>
		public static readonly Size PrintPageSizeToDraw = new Size(827 - 100, 1169 - 100);
	}

	/// <summary>
	/// Runs work on a control's thread and tells the user.
	/// </summary>
	public static class BGStandard
	{
		public static void PerformInUIThread(Control control, MethodInvoker action)
		{
			if (control.InvokeRequired)
				control.Invoke(action);
			else
				action();
		}

		public static void ShowMessage(string message)
		{
			MessageBox.Show(message);
		}
	}
}
