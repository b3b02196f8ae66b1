/*
 * Measures the straight-line distance between two markers at a sample, or from one marker to the
 * origin when no second marker is named. MakeVarName builds a display name from a baton's start
 * and end location texts. InitVar turns the stored marker names into the numbers that Calvar uses,
 * so it must run before Calvar. The names travel through Copy and XML. The numbers are copied too,
 * but InitVar resolves them again.
 */
namespace Ralralin.DocClasses.Variable_Classes
{
	using System;
	using Ralralin.DocClasses.Markers_Classes;
	using Ralralin.Utility_classes;

	public class CDistanceVar : CMarkerVariable
	{
		public const string XmlElem_CDistanceVar = "CDistanceVar";

		public string	Marker1Name;
		public string	Marker2Name;
		short			Marker1Num;
		short			Marker2Num;

		float[]			P3;
		float[]			P1;

		/// <summary>
		/// For a baton whose start location text is A and end location text is B, the name is A-B.
		/// </summary>
		public static string MakeVarName(Baton baton)
		{
			string itsName;

			var start = baton.GetLocation(Marker.LocationStart);
			itsName = start.Text;

			var end = baton.GetLocation(Marker.LocationEnd);
			itsName += "-" + end.Text;
			return itsName;
		}

		public override CVariable Copy()
		{
			CDistanceVar newDist = new CDistanceVar();
			newDist.Copy(this);
			return newDist;
		}

		public override void Copy(CVariable aVariable)
		{
			CDistanceVar var = (CDistanceVar)aVariable;
			base.Copy(aVariable);

			Marker1Name = var.Marker1Name;
			Marker2Name = var.Marker2Name;
			Marker1Num = var.Marker1Num;
			Marker2Num = var.Marker2Num;
		}

		public void SetMarker1Name(string aMarkerName)
		{
			Marker1Name = aMarkerName;
		}

		public void SetMarker2Name(string aMarkerName)
		{
			Marker2Name = aMarkerName;
		}


		public override void InitVar()
		{
			Marker1Num = GetMarkerNumber(Marker1Name);
			// A null Marker2Name skips the lookup and sets 0.
			Marker2Num = Marker2Name == null ? (short)0 : GetMarkerNumber(Marker2Name);
		}

		public override bool Calvar(int index, out double valeur)
		{
			// pos2 starts as zeros, and that is the origin used when there is no second marker.
			float[] pos1 = new float[3], pos2 = new float[3];
			valeur = 0;

			// If either marker cannot be read, the sample fails and valeur is left at 0.
			if (!GetPoint(index, Marker1Num, pos1))
				return false;

			// A Marker2Num of 0 measures to the origin instead of to a second marker.
			if (Marker2Num != 0 && !GetPoint(index, Marker2Num, pos2))
				return false;

			// Euclidean distance, for example (0,0,0) to (3,4,0) gives 5.
			double dx = pos2[0] - pos1[0], dy = pos2[1] - pos1[1], dz = pos2[2] - pos1[2];
			valeur = Math.Sqrt(dx * dx + dy * dy + dz * dz);
			return true;
		}

		public override void GetFrom(Ralralin.Utility_classes.CSagaFile stream)
		{
			base.GetFrom(stream);
		}

		public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
		{
			CMarkerVariable.CompleteDictionary(dictionary);
			dictionary.AddKeys(new string[] { XmlElem_CDistanceVar, "Marker1", "Marker2" });
		}

		public override void LoadFromXml(System.Xml.XmlReader reader)
		{
			base.LoadFromXml(reader);
			// This read follows base.LoadFromXml, matching the order in which PutTo writes the
			// elements.
			reader.ReadToFollowing(XmlElem_CDistanceVar);
			Marker1Name = reader.GetAttribute("Marker1");
			Marker2Name = reader.GetAttribute("Marker2");
		}

		public override void PutTo(System.Xml.XmlWriter writer)
		{
			base.PutTo(writer);
			writer.WriteStartElement(XmlElem_CDistanceVar);
			writer.WriteAttributeString("Marker1", Marker1Name ?? "");
			// A null name is written as an empty string, so after reading it back Marker2Name is
			// no longer null and InitVar's null test does not apply.
			writer.WriteAttributeString("Marker2", Marker2Name ?? "");
			writer.WriteEndElement();
		}
	}
}
