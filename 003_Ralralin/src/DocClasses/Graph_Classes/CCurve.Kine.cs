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

		/// <summary>
		/// In its own window the curve draws the variables it was opened on, over the whole recording.
		/// </summary>
		public override void DrawGraph(Graphics aGraphics)
		{
			if (ParentVar is CVarArray variables && variables.Count > 0)
			{
				// A marker's collected coordinates are drawn as its x, y and z.
				List = new List<CVariable>();
				foreach (CVariable v in variables)
					if (v is CCoor3DVarOrg xyz)
						for (short axis = 0; axis < 3; axis++)
							List.Add(new CCoor3DVar { MarkerName = xyz.MarkerName, Axis = axis, Document = xyz.Document });
					else
						List.Add(v);
				List.ForEach(v => v.InitVar());
				Doc = Doc ?? List[0].Document;
			}
			if (Doc == null)
				return;
			currGraphics = aGraphics;
			TRAGRAPH(0, Math.Max(Doc.GetNbImage() - 1, 0));
			currGraphics = null;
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
			form.Paint += (s, e) => { graph.DrawingRect = Rectangle.Inflate(form.ClientRectangle, -10, -10); graph.DrawGraph(e.Graphics); };
			form.Resize += (s, e) => form.Invalidate();
			form.FormClosed += (s, e) => graph.FormGraphs.Remove(form);
			graph.FormGraphs.Add(form);
			form.Show();
			return form;
		}
	}
}
