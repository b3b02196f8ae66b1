/*
 * Saves a graph's settings as XML elements: its count, positions, automatic flags, axis crossings,
 * axis ranges and graduations, and the two variable names that feed its axes. CGraphVarRef holds
 * one axis variable's name. Each axis has its own CGraphVarRef, so names are copied, read and
 * written one axis at a time.
 */
using System.Xml;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Graph_Classes
{
	/// <summary>
	/// Name of the variable read on one axis of a graph, saved as its own element.
	/// </summary>
	public class CGraphVarRef
	{
		/// <summary>
		/// Element that wraps the name when written, fixed at construction.
		/// </summary>
		readonly string element;
		/// <summary>
		/// Tag holding the name, used both when reading and when writing.
		/// </summary>
		readonly string tag;
		public string displayName = "";

		public CGraphVarRef(string element, string tag)
		{
			this.element = element;
			this.tag = tag;
		}

		/// <summary>
		/// Copies only the name, so the target keeps its own element and tag.
		/// </summary>
		public void Copy(CGraphVarRef src)
		{
			displayName = src.displayName;
		}

		/// <summary>
		/// Reads only the inner tag and passes the current name to get_Tag along with it.
		/// </summary>
		public void GetFrom(CSagaFile file)
		{
			displayName = file.get_Tag(tag, displayName);
		}

		/// <summary>
		/// Writes the name nested one level deep, as element, then tag, then the name.
		/// </summary>
		public void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement(element);
			writer.WriteElementString(tag, displayName);
			writer.WriteEndElement();
		}
	}

	public partial class CVary_VarxGraph
	{
		protected int time;
		protected float xAt;
		protected float yAt;
		/// <summary>
		/// The two axes use different wrapping elements and tags, so their names are saved apart.
		/// </summary>
		protected CGraphVarRef varx = new CGraphVarRef(XmlElem_Variable_X, "VarX");
		protected CGraphVarRef vary = new CGraphVarRef(XmlElem_Variable_Y, "VarY");

		/// <summary>
		/// Writes the tags GetFrom reads; a crossing method is stored as 0, 65535 or, for a given
		/// crossing value, 1.
		/// </summary>
		protected void PutOwnMembers(XmlWriter writer)
		{
			writer.WriteElementString("NC", XmlConvert.ToString(time));
			writer.WriteElementString("Xa", XmlConvert.ToString(xAt));
			writer.WriteElementString("Ya", XmlConvert.ToString(yAt));
			writer.WriteElementString("ATY", XmlConvert.ToString(YAutomatic));
			writer.WriteElementString("ATX", XmlConvert.ToString(XAutomatic));
			writer.WriteElementString("YX", XmlConvert.ToString(YCrossXAt));
			writer.WriteElementString("XY", XmlConvert.ToString(XCrossYAt));
			// Method 0 is written as 0, method 1 as 65535, and any other value as 1; for example,
			// a YCrossMethod of 2 writes "1".
			writer.WriteElementString("Y0", XmlConvert.ToString(YCrossMethod == 0 ? 0 : YCrossMethod == 1 ? 65535 : 1));
			writer.WriteElementString("X0", XmlConvert.ToString(XCrossMethod == 0 ? 0 : XCrossMethod == 1 ? 65535 : 1));
			writer.WriteElementString("Ymi", XmlConvert.ToString(YMinimum));
			writer.WriteElementString("Yma", XmlConvert.ToString(YMaximum));
			writer.WriteElementString("Ygr", XmlConvert.ToString(YGraduation));
			writer.WriteElementString("Xmi", XmlConvert.ToString(XMinimum));
			writer.WriteElementString("Xma", XmlConvert.ToString(XMaximum));
			writer.WriteElementString("Xgr", XmlConvert.ToString(XGraduation));
		}
	}
}
