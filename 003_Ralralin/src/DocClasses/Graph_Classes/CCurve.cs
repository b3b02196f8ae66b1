/*
 * Draws each variable in List as a polyline over the image window Debut..Fin, whose times
 * tDebut..tFin CALGRA takes from the document. TimeToPosition and PositionToAbsoluteTime map times
 * in that window onto DrawingRect, and both drawing and mark hit tests and placement go through
 * them. The two marks live in markTimes and markShown, which the cursor properties of the partial
 * class also write. Replacing a variable moves the change handler to the new one and dirties the
 * graph. PutTo writes the base content and then a CCurve element, and LoadFromXml reads them back
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Graph_Classes
{
	/// <summary>
	/// A graph of curves against time: the variables it shows (List), the drawing rectangle, the
	/// two marks and the reticle (the current time) that the user moves on it.
	/// </summary>
	public partial class CCurve : CGraph
	{
		public const string XmlElem_CCurve = "CCurve";
		const string XmlAttr_Template = "Template";

		public enum TemplateOption
		{
			None,
			ShowIntervals,
		}

		public TemplateOption Template;
		public List<CVariable> List = new List<CVariable>();
		public Rectangle DrawingRect;
		public Color CurveColor = Color.Blue;

		/// <summary>
		/// The two marks' times (seconds), NaN when hidden, and the reticle's time.
		/// </summary>
		protected double[] markTimes = { double.NaN, double.NaN };
		/// <summary>
		/// Visibility of each mark, kept apart from its time: HideMark clears it but leaves the
		/// time, while the cursor setters derive it from whether the time is NaN.
		/// </summary>
		protected bool[] markShown = new bool[2];
		protected int currentMark;
		protected double reticTime;
		protected bool reticShown;
		/// <summary>
		/// Pixels either side of a mark or the reticle that still count as a hit.
		/// </summary>
		protected const int PickTolerance = 3;

		public CCurve() : base()
		{
		}

		public CCurve(IDocument aDoc) : base(aDoc)
		{
		}

		public override void CopyOwnMembers(CGraph theGraph)
		{
			base.CopyOwnMembers(theGraph);
			if (theGraph is CCurve curve)
			{
				// A new list, so adding or removing variables on one graph leaves the other alone,
				// though both hold the same variable objects.
				List = new List<CVariable>(curve.List);
				Template = curve.Template;
				CurveColor = curve.CurveColor;
			}
		}

		#region Content
		public virtual string[] GetVarNamesUsed()
		{
			var names = new string[List.Count];
			for (int i = 0; i < List.Count; i++)
				names[i] = List[i].VarName;
			return names;
		}

		public virtual void UpdateGraphDef()
		{
			Dirty(true);
		}

		protected virtual void DefineVariables()
		{
		}

		protected virtual void InitScales()
		{
		}

		public override void UpdateOnVarDefChanges(CVariable oldVar, CVariable modifiedVar)
		{
			ReplaceVariable(oldVar, modifiedVar);
		}

		public override void ReplaceVariable(CVariable oldVar, CVariable newVar)
		{
			// Only the first occurrence is replaced; when oldVar is absent, no handler is moved
			// and the graph stays clean.
			int i = List.IndexOf(oldVar);
			if (i < 0)
				return;
			// Unsubscribing first stops the replaced variable from dirtying this graph; the new
			// one takes over.
			oldVar.VariableChanged -= Variable_VariableChanged;
			List[i] = newVar;
			newVar.VariableChanged += Variable_VariableChanged;
			Dirty(true);
		}

		protected virtual void Variable_VariableChanged(object sender, VariableChangeEventArg e)
		{
			Dirty(true);
		}

		protected virtual void OnColorChanged(Color color, object info)
		{
			CurveColor = color;
			Dirty(true);
		}

		public void Dirty(bool isDirty)
		{
			SetChanged(isDirty);
		}

		public void DoCmd(UndoCommand cmd)
		{
			// The command is recorded for undo only in a CDocument, but it runs in every case.
			if (Doc is CDocument doc)
				doc.UndoMan.AddUndoCommand(cmd);
			cmd.Do();
		}
		#endregion

		#region Time to position
		/// <summary>
		/// x of a time (seconds from the window's start) in the drawing rectangle.
		/// </summary>
		public int TimeToPosition(double time)
		{
			// With tDebut 2, tFin 4 and a width of 400, time 0.5 gives Left + 100. A zero or
			// negative span returns the left edge instead of dividing by zero.
			double span = tFin - tDebut;
			if (span <= 0.0)
				return DrawingRect.Left;
			return DrawingRect.Left + (int)Math.Round(time * DrawingRect.Width / span);
		}

		/// <summary>
		/// x of an absolute time (seconds from the recording's start).
		/// </summary>
		public int AbsoluteTimeToPosition(double time)
		{
			return TimeToPosition(time - tDebut);
		}

		public double PositionToAbsoluteTime(int x)
		{
			// An empty rectangle gives the window start instead of dividing by zero; otherwise it
			// inverts TimeToPosition: Left + 100 gives 2 + 100 * 2 / 400 = 2.5.
			if (DrawingRect.Width <= 0)
				return tDebut;
			return tDebut + (x - DrawingRect.Left) * (tFin - tDebut) / DrawingRect.Width;
		}
		#endregion

		#region Drawing
		/// <summary>
		/// Computes and draws the window of images P..D.
		/// </summary>
		public virtual void TRAGRAPH(int P, int D)
		{
			// CALGRA must come first, because DrawContent reads Debut, Fin and the time span it
			// sets.
			CALGRA(P, D);
			DrawContent();
		}

		public override void CALGRA(int P, int D)
		{
			Debut = P;
			Fin = D;
			// Without a document, only the image range changes and tDebut and tFin keep their
			// earlier values.
			if (Doc != null)
			{
				tDebut = Doc.cImTime(P);
				tFin = Doc.cImTime(D);
			}
		}

		/// <summary>
		/// Draws each variable as a polyline scaled between its minimum and maximum.
		/// </summary>
		protected virtual void DrawContent()
		{
			// currGraphics is set only by the callers during a draw, so outside one, or with an
			// empty rectangle, nothing is drawn.
			if (currGraphics == null || DrawingRect.Width <= 0 || DrawingRect.Height <= 0)
				return;
			foreach (CVariable v in List)
			{
				var points = new List<PointF>();
				var values = new List<double>();
				var xs = new List<float>();
				// Samples for which Calvar fails are skipped, so the line joins the valid samples
				// on either side of them.
				for (int im = Debut; im <= Fin; im++)
					if (v.Calvar(v.NuEchIm(im), out double value))
					{
						values.Add(value);
						xs.Add(AbsoluteTimeToPosition(Doc.cImTime(im)));
					}
				// DrawLines needs two points, so a variable with fewer valid samples draws
				// nothing.
				if (values.Count < 2)
					continue;
				double min = double.MaxValue, max = double.MinValue;
				foreach (double value in values)
				{
					min = Math.Min(min, value);
					max = Math.Max(max, value);
				}
				// A flat variable uses a range of 1, which puts every point on the bottom edge.
				// With min 10, max 20 and a height of 200, the value 15 sits at Bottom - 100.
				double range = max > min ? max - min : 1.0;
				for (int i = 0; i < values.Count; i++)
					points.Add(new PointF(xs[i], (float)(DrawingRect.Bottom - (values[i] - min) * DrawingRect.Height / range)));
				using (Pen pen = new Pen(CurveColor))
					currGraphics.DrawLines(pen, points.ToArray());
			}
		}
		#endregion

		#region Marks and reticle
		public virtual void NewMark()
		{
			// Mark 0 is used while it is hidden, otherwise mark 1, so once both are shown each
			// call moves mark 1.
			currentMark = markShown[0] ? 1 : 0;
			markTimes[currentMark] = reticTime;
			ShowMark(currentMark);
		}

		protected virtual void ShowMark(int MarkNumber)
		{
			markShown[MarkNumber] = true;
		}

		protected virtual void HideMark(int MarkNumber)
		{
			markShown[MarkNumber] = false;
		}

		protected virtual void SetMarkPos(Point where)
		{
			// Moves the mark last chosen by NewMark.
			markTimes[currentMark] = PositionToAbsoluteTime(where.X);
		}

		protected virtual void SetMarkEndPos(Point where)
		{
			SetMarkPos(where);
		}

		/// <summary>
		/// Number of the mark under the point, -1 when none.
		/// </summary>
		protected virtual int IsPointOnMark(Point where)
		{
			// Mark 0 is tested first, so it wins when both marks are within the tolerance.
			for (int i = 0; i < 2; i++)
				if (markShown[i] && Math.Abs(AbsoluteTimeToPosition(markTimes[i]) - where.X) <= PickTolerance)
					return i;
			return -1;
		}

		public virtual bool GetMarkerTime(int MarkNumber, out double time)
		{
			// The time is given even for a hidden mark; the return value says whether it is shown.
			time = markTimes[MarkNumber];
			return markShown[MarkNumber];
		}

		public virtual int GetMarkIm(int MarkNumber)
		{
			return Doc != null ? Doc.cTimeIm(markTimes[MarkNumber]) : 0;
		}

		public virtual int GetMarkIndex(int MarkNumber)
		{
			// Sample index in the first variable's own sampling, or the image number when List is
			// empty.
			return List.Count > 0 ? List[0].cTimEch(markTimes[MarkNumber]) : GetMarkIm(MarkNumber);
		}

		protected virtual void ShowRetic()
		{
			reticShown = true;
		}

		protected override void HideRetic()
		{
			reticShown = false;
		}

		protected virtual void SetReticPos(Point where)
		{
			reticTime = PositionToAbsoluteTime(where.X);
		}

		protected virtual bool IsPointOnRetic(Point where)
		{
			return reticShown && Math.Abs(AbsoluteTimeToPosition(reticTime) - where.X) <= PickTolerance;
		}

		public override double GetReticTime()
		{
			return reticTime;
		}

		public override void SetReticTime(double time)
		{
			reticTime = time;
		}
		#endregion

		#region Saving
		public new static void CompleteDictionary(XmlDictionary dictionary)
		{
			CGraph.CompleteDictionary(dictionary);
			dictionary.AddKeys(new string[] { XmlElem_CCurve, XmlAttr_Template });
		}

		public override void LoadFromXml(XmlReader reader)
		{
			base.LoadFromXml(reader);
			// A missing Template attribute reads as 0, which is None.
			reader.ReadToFollowing(XmlElem_CCurve);
			Template = (TemplateOption)XmlConvert.ToInt32(reader.GetAttribute(XmlAttr_Template) ?? "0");
		}

		public override void PutTo(XmlWriter writer)
		{
			base.PutTo(writer);
			writer.WriteStartElement(XmlElem_CCurve);
			writer.WriteAttributeString(XmlAttr_Template, XmlConvert.ToString((int)Template));
			writer.WriteEndElement();
		}
		#endregion
	}
}
