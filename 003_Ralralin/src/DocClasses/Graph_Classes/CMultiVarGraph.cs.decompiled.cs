/*
 * Defines a graph that plots one variable against another on top of CCurveXY, adding per-axis
 * scale settings: range, graduation, an automatic flag, a crossing method and a crossing value.
 * These settings are copied between graphs, refreshed from the base class in UpdateGraphDef, and
 * read from a tagged stream in GetFrom. An automatic axis has its stored range replaced by 0 to 1
 * instead of keeping its values. Loading reads the base data, then varx, then vary, then this
 * class's own tags, and PutTo writes them in that same order inside a CVary_VarxGraph element.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BioGenICam;
using Ralralin.Document_Forms.GraphDefForms;
using Ralralin.Properties;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Graph_Classes
{
	public partial class CVary_VarxGraph : CCurveXY
	{
		/// <summary>
		/// GetFrom sets this to 0, 1 or 2, and only 2 keeps the YCrossXAt value that was read;
		/// XCrossMethod follows the same rule with XCrossYAt.
		/// </summary>
		public short YCrossMethod;

		public short XCrossMethod;

		public double YCrossXAt;

		public double XCrossYAt;

		public bool YAutomatic;

		public bool XAutomatic;

		public double XMinimum;

		public double XMaximum;

		public double XGraduation;

		public double YMinimum;

		public double YMaximum;

		public double YGraduation;

		public const string XmlElem_CVary_VarxGraph = "CVary_VarxGraph";

		public const string XmlElem_Variable_X = "Variable_X";

		public const string XmlElem_Variable_Y = "Variable_Y";

		public CVary_VarxGraph()
		{
			GraphType = GraphTypes.kVary_Varx;
		}

		public CVary_VarxGraph(IDocument aDoc)
			: this()
		{
			thisDoc = aDoc;
		}

		public override CGraph Copy()
		{
			// The new graph shares this graph's document, and Copy(CGraph) then fills in the rest
			// of its state.
			CVary_VarxGraph cVary_VarxGraph = new CVary_VarxGraph(thisDoc);
			cVary_VarxGraph.Copy(this);
			return cVary_VarxGraph;
		}

		public override void Copy(CGraph aGraph)
		{
			base.Copy(aGraph);
			// The cast throws InvalidCastException if aGraph is some other graph type; base state
			// is copied first, then varx, then this class's fields.
			CVary_VarxGraph cVary_VarxGraph = (CVary_VarxGraph)aGraph;
			varx.Copy(cVary_VarxGraph.varx);
			CopyOwnMembers(aGraph);
		}

		public override void CopyOwnMembers(CGraph theGraph)
		{
			CVary_VarxGraph cVary_VarxGraph = (CVary_VarxGraph)theGraph;
			base.CopyOwnMembers(theGraph);
			// For an automatic source axis the range becomes 0 to 1, not the source's values; the
			// automatic flag itself is copied further down.
			if (cVary_VarxGraph.YAutomatic)
			{
				YMinimum = 0.0;
				YMaximum = 1.0;
			}
			else
			{
				YMinimum = cVary_VarxGraph.YMinimum;
				YMaximum = cVary_VarxGraph.YMaximum;
			}
			if (cVary_VarxGraph.XAutomatic)
			{
				XMinimum = 0.0;
				XMaximum = 1.0;
			}
			else
			{
				XMinimum = cVary_VarxGraph.XMinimum;
				XMaximum = cVary_VarxGraph.XMaximum;
			}
			YCrossXAt = cVary_VarxGraph.YCrossXAt;
			XCrossYAt = cVary_VarxGraph.XCrossYAt;
			YCrossMethod = cVary_VarxGraph.YCrossMethod;
			XCrossMethod = cVary_VarxGraph.XCrossMethod;
			YAutomatic = cVary_VarxGraph.YAutomatic;
			XAutomatic = cVary_VarxGraph.XAutomatic;
			YGraduation = cVary_VarxGraph.YGraduation;
			XGraduation = cVary_VarxGraph.XGraduation;
		}

		protected override void DrawContent()
		{
			base.DrawContent();
		}

		public override void UpdateGraphDef()
		{
			base.UpdateGraphDef();
			if (YAutomatic)
			{
				YMinimum = 0.0;
				YMaximum = 1.0;
			}
			else
			{
				// After base.UpdateGraphDef has run, a manual axis takes its range from the base
				// class's lower-case fields.
				YMinimum = base.yMinimum;
				YMaximum = base.yMaximum;
			}
			if (XAutomatic)
			{
				XMinimum = 0.0;
				XMaximum = 1.0;
			}
			else
			{
				XMinimum = base.xMinimum;
				XMaximum = base.xMaximum;
			}
		}

		protected override void InitScales()
		{
			base.InitScales();
		}

		public override string[] GetVarNamesUsed()
		{
			return new string[2]
			{
				varx.displayName,
				vary.displayName
			};
		}

		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			// The base entries are registered first, then each tag this class reads or writes is
			// added under the CVary_VarxGraph element.
			CGraph.CompleteDictionary(dictionary);
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "NC", 321, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Xa", 59, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Ya", 60, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "ATY", 422, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "ATX", 423, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "YX", 424, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "XY", 425, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Y0", 426, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "X0", 427, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Y180", 428, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "X180", 429, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Ymi", 430, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Yma", 431, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Ygr", 432, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Xmi", 433, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Xma", 434, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Xgr", 435, "F");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "xy", 1181, "D");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Variable_X", 1182, "D");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "VarX", 74, "C");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "Variable_Y", 1183, "D");
			XmlDictionaryHelper.AddEntry(dictionary, "CVary_VarxGraph", "VarY", 73, "C");
		}

		public override void LoadFromXml(XmlReader reader)
		{
			// The order of reads must match the write order in PutTo, or tags would be taken from
			// the wrong part of the stream.
			CSagaTextFile file = new CSagaTextFile(reader);
			base.GetFrom(file);
			varx.GetFrom(file);
			vary.GetFrom(file);
			GetFrom(file);
		}

		public override void PutTo(XmlWriter writer)
		{
			// Start a new element.
			writer.WriteStartElement("CVary_VarxGraph");
			base.PutTo(writer);
			varx.PutTo(writer);
			vary.PutTo(writer);
			PutOwnMembers(writer);
			// Close the element.
			writer.WriteEndElement();
		}

		public override void GetFrom(CSagaFile stream)
		{
			time = stream.get_Tag("NC", 0);
			xAt = stream.get_Tag("Xa", 0f);
			yAt = stream.get_Tag("Ya", 0f);
			YAutomatic = stream.get_Tag("ATY", false);
			XAutomatic = stream.get_Tag("ATX", false);
			YCrossXAt = stream.get_Tag("YX", 0.0);
			XCrossYAt = stream.get_Tag("XY", 0.0);
			// A result of 0 gives method 0 and a result of 65535 gives method 1, and both clear
			// the crossing value. Any other result gives method 2 and keeps it, so a YX of 2.5
			// survives only in that case.
			switch (stream.get_Tag("Y0", 65536, 65535, 0))
			{
			case 0:
				YCrossMethod = 0;
				YCrossXAt = 0.0;
				break;
			case 65535:
				YCrossMethod = 1;
				YCrossXAt = 0.0;
				break;
			default:
				YCrossMethod = 2;
				break;
			}
			switch (stream.get_Tag("X0", 65536, 65535, 0))
			{
			case 0:
				XCrossMethod = 0;
				XCrossYAt = 0.0;
				break;
			case 65535:
				XCrossMethod = 1;
				XCrossYAt = 0.0;
				break;
			default:
				XCrossMethod = 2;
				break;
			}
			// When a tag is missing, the range defaults to 0 and the graduation defaults to 10.
			YMinimum = stream.get_Tag("Ymi", 0.0);
			YMaximum = stream.get_Tag("Yma", 0.0);
			YGraduation = stream.get_Tag("Ygr", 10.0);
			XMinimum = stream.get_Tag("Xmi", 0.0);
			XMaximum = stream.get_Tag("Xma", 0.0);
			XGraduation = stream.get_Tag("Xgr", 10.0);
			// Only the Y range is reset here, so an automatic X axis keeps the XMinimum and
			// XMaximum values read above.
			if (YAutomatic)
			{
				YMinimum = 0.0;
				YMaximum = 1.0;
			}
		}

		protected override GraphEditor CreateEditor()
		{
			// The editor's grid is locked: rows cannot be added, deleted or resized, columns
			// cannot be reordered or resized, and editing starts as soon as a cell is entered.
			var result = new CVary_VarxEditor(this);
			result.rows.AllowUserToAddRows = false;
			result.rows.AllowUserToDeleteRows = false;
			result.rows.AllowUserToOrderColumns = false;
			result.rows.AllowUserToResizeColumns = false;
			result.rows.AllowUserToResizeRows = false;
			result.rows.EditMode = DataGridViewEditMode.EditOnEnter;
			return result;
		}
	}
}
