/*
 * Measures how far a marker has moved from its position at the first image of the working
 * sequence, as a straight-line distance that can be limited to one coordinate plane. InitVar
 * resolves the marker number and clears the cached start point. The first Calvar after InitVar
 * therefore fetches the start position again, and later calls reuse it. displacementIn chooses
 * which axis is dropped. It is saved to XML with the marker name as the In and Marker attributes.
 */
namespace Ralralin.DocClasses.Variable_Classes
{
	using Ralralin.Utility_classes;

	public class CDisplacementVar : CMarkerVariable
	{
		public const string XmlElem_CDisplacementVar = "CDisplacementVar";

		public string	MarkerName;
		short			MarkerNum;

		float[]			P3;
		/// <summary>
		/// Start position cached by Calvar; it stays null until the start image has been read
		/// successfully.
		/// </summary>
		float[]			P1;

		public DisplacementIn displacementIn;

		public static string MakeVarName(Ralralin.DocClasses.Markers_Classes.Marker marker, DisplacementIn displacementIn)
		{
			return marker.Text;
		}

		public override CVariable Copy()
		{
			CDisplacementVar newDisp = new CDisplacementVar();
			newDisp.Copy(this);
			return newDisp;
		}

		public override void Copy(CVariable aVariable)
		{
			CDisplacementVar var = (CDisplacementVar)aVariable;
			base.Copy(aVariable);

			MarkerName = var.MarkerName;
			MarkerNum = var.MarkerNum;
			displacementIn = var.displacementIn;
		}

		public void SetMarkerName(string aMarkerName)
		{
			MarkerName = aMarkerName;
		}


		public override void InitVar()
		{
			MarkerNum = GetMarkerNumber(MarkerName);
			P1 = null;
		}

		public override bool Calvar(int index, out double valeur)
		{
			float[] p = new float[3];
			valeur = 0;

			// The displacement is measured from the marker's position at the first image of the
			// working sequence.
			if (P1 == null)
			{
				float[] start = new float[3];
				// If the marker is missing at the start image, P1 stays null and every later call
				// tries again.
				if (!GetPoint(NuEchIm(document.DBImag), MarkerNum, start))
					return false;
				P1 = start;
			}
			if (!GetPoint(index, MarkerNum, p))
				return false;

			double dx = p[0] - P1[0], dy = p[1] - P1[1], dz = p[2] - P1[2];
			// Each plane drops the axis normal to it. For example, in XOY a move from (0,0,0) to
			// (3,4,5) gives 5 rather than about 7.07. Other values keep all three axes.
			switch (displacementIn)
			{
				case DisplacementIn.XOY_plan: dz = 0; break;
				case DisplacementIn.XOZ_plan: dy = 0; break;
				case DisplacementIn.YOZ_plan: dx = 0; break;
			}
			valeur = System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
			return true;
		}

		public override void GetFrom(Ralralin.Utility_classes.CSagaFile stream)
		{
			base.GetFrom(stream);
		}

		public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
		{
			CMarkerVariable.CompleteDictionary(dictionary);
			dictionary.AddKeys(new string[] { XmlElem_CDisplacementVar, "Marker", "In" });
		}

		public override void LoadFromXml(System.Xml.XmlReader reader)
		{
			base.LoadFromXml(reader);
			reader.ReadToFollowing(XmlElem_CDisplacementVar);
			MarkerName = reader.GetAttribute("Marker");
			// The enum is stored as its integer value, and an absent attribute reads as 0.
			displacementIn = (DisplacementIn)System.Xml.XmlConvert.ToInt32(reader.GetAttribute("In") ?? "0");
		}

		public override void PutTo(System.Xml.XmlWriter writer)
		{
			base.PutTo(writer);
			writer.WriteStartElement(XmlElem_CDisplacementVar);
			writer.WriteAttributeString("Marker", MarkerName ?? "");
			writer.WriteAttributeString("In", System.Xml.XmlConvert.ToString((int)displacementIn));
			writer.WriteEndElement();
		}
	}
}
