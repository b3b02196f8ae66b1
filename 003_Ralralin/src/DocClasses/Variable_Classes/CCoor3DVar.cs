namespace Ralralin.DocClasses.Variable_Classes
{
	using Ralralin.Utility_classes;

	public class CCoor3DVar : CMarkerVariable
	{
		public const string XmlElem_CCoor3DVar = "CCoor3DVar";

		public string	MarkerName;
		short			MarkerNum;
		float[]			P3;
		public short	Axis;

		public static string MakeVarName(Ralralin.DocClasses.Markers_Classes.Marker marker, int axis)
		{
			return marker.Text;
		}

		public override CVariable Copy()
		{
			CCoor3DVar newCoor = new CCoor3DVar();
			newCoor.Copy(this);
			return newCoor;
		}

		public override void Copy(CVariable aVariable)
		{
			CCoor3DVar var = (CCoor3DVar)aVariable;
			base.Copy(aVariable);

			MarkerName = var.MarkerName;
			MarkerNum = var.MarkerNum;
			Deriv = var.Deriv;
			Axis = var.Axis;
		}

		public void SetMarkerName(string aMarkerName)
		{
			MarkerName = aMarkerName;
		}


		public override void InitVar()
		{
			MarkerNum = GetMarkerNumber(MarkerName);
		}

		public override bool Calvar(int index, out double valeur)
		{
			// Axis 0, 1 or 2 gives x, y or z; Deriv gives the position, the speed or the
			// acceleration.
			return GetCoordinate(index, MarkerNum, Axis, Deriv, out valeur);
		}

		public override void GetFrom(Ralralin.Utility_classes.CSagaFile stream)
		{
			base.GetFrom(stream);
		}

		public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
		{
			CMarkerVariable.CompleteDictionary(dictionary);
			dictionary.AddKeys(new string[] { XmlElem_CCoor3DVar, "Marker", "Axis" });
		}

		public override void LoadFromXml(System.Xml.XmlReader reader)
		{
			base.LoadFromXml(reader);
			reader.ReadToFollowing(XmlElem_CCoor3DVar);
			MarkerName = reader.GetAttribute("Marker");
			Axis = System.Xml.XmlConvert.ToInt16(reader.GetAttribute("Axis") ?? "0");
		}

		public override void PutTo(System.Xml.XmlWriter writer)
		{
			base.PutTo(writer);
			writer.WriteStartElement(XmlElem_CCoor3DVar);
			writer.WriteAttributeString("Marker", MarkerName ?? "");
			writer.WriteAttributeString("Axis", System.Xml.XmlConvert.ToString(Axis));
			writer.WriteEndElement();
		}
	}
}
