namespace Ralralin.DocClasses.Variable_Classes
{
	using System;
	using Ralralin.DocClasses.Markers_Classes;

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
		/// Produces "start-end" from the baton's two marker texts.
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

		}

		public override bool Calvar(int index, out double valeur)
		{
			float[] pos1, pos2;
			var ctx = App.Current.Sys.EnCours[0];

			pos1 = ctx.GetPosOfPrivateMarker(index, Marker1Num - 1);

			// A Marker2Num of 0 measures to PC row 5 of the current picture instead of to a second
			// marker.
			pos2 = (Marker2Num != 0) ? ctx.GetPosOfPrivateMarker(index, Marker2Num - 1) : ctx.PC[ctx.cPictNum, 5];

			// Planar Euclidean distance, for example (0,0) to (3,4) gives 5. The result is
			// narrowed to float precision.
			valeur = (float)Math.Sqrt(Avz.CarreDist2D(pos1, pos2));
			return true;
		}

		public override void GetFrom(Ralralin.Utility_classes.CSagaFile stream)
		{
			base.GetFrom(stream);
		}

		public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
		{
		}

		public override void LoadFromXml(System.Xml.XmlReader reader)
		{
			base.LoadFromXml(reader);
		}

		public override void PutTo(System.Xml.XmlWriter writer)
		{
			base.PutTo(writer);
		}
	}
}
