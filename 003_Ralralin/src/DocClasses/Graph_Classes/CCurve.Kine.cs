using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.DocClasses.Graph_Classes
{
	/// <summary>
	/// What a curve is drawn from when a view opens it (a variable array): it knows the curve that shows it and the
	/// document root it belongs to.
	/// </summary>
	public interface IGraphParent
	{
		CCurve OwnerGraph { get; set; }
		object RootElement { get; }
	}

	public partial class CCurve
	{
		bool normalized = true;

		public IGraphParent ParentVar { get; set; }

		/// <summary>True when the curve follows the image number rather than the time.</summary>
		public bool SynchroImageNum { get; set; }

		/// <summary>The forms showing this curve; one closes, it leaves the list.</summary>
		public List<Form> FormGraphs { get; } = new List<Form>();

		public bool Normalized => normalized;

		public void SetNotNormalized()
		{
			normalized = false;
		}
	}

	/// <summary>A curve of variables against time.</summary>
	public class CCurveTimeCurve : CCurve
	{
		public CCurveTimeCurve(string name)
		{
			Name = name;
		}
	}

	/// <summary>A curve of variables against the image number (the trajectory graph).</summary>
	public class CCurveStraight : CCurve
	{
		public CCurveStraight(string name)
		{
			Name = name;
			SynchroImageNum = true;
		}
	}

	/// <summary>Shows a curve in its own window.</summary>
	public static class CDialogVisualGraph
	{
		public static Form ShowGraph(CCurve graph)
		{
			var form = new Form { Text = graph.Name, ClientSize = new Size(480, 320) };
			form.Paint += (s, e) => graph.DrawGraph(e.Graphics);
			form.Resize += (s, e) => form.Invalidate();
			form.FormClosed += (s, e) => graph.FormGraphs.Remove(form);
			graph.FormGraphs.Add(form);
			form.Show();
			return form;
		}
	}
}
