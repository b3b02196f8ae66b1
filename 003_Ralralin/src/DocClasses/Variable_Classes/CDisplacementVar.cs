namespace Ralralin.DocClasses.Variable_Classes
{
	public class CDisplacementVar : CMarkerVariable
	{
		public const string XmlElem_CDisplacementVar = "CDisplacementVar";

		public string	MarkerName;
		short			MarkerNum;

		float[]			P3;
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

		}

		public override bool Calvar(int index, out double valeur)
		{
			var ctx = App.Current.Sys.EnCours[0];
			double temp;

			// MarkerNum is one-based here, hence the -1.
			temp = ctx.Spdc3[index, MarkerNum - 1];

			switch (displacementIn)
			{
				// In picture mode the value is relative to the cdext minus dmmin offset. Otherwise
				// it is converted through Fonc_dcors and then shifted by dmmin.
				case DisplacementIn.picture:
					valeur = temp - (ctx.cdext[ctx.cPictNum, MarkerNum - 1] - ctx.dmmin[ctx.cPictNum, MarkerNum - 1]);
					break;

				default:
					valeur = ctx.Fonc_dcors(ctx.cPictNum, MarkerNum - 1, temp) - ctx.dmmin[ctx.cPictNum, MarkerNum - 1];
					break;
			}

			return true;
		}

		public override void GetFrom(Ralralin.Utility_classes.CSagaFile stream)
		{
			base.GetFrom(stream);
		}

		public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
		{
		}

		/// <summary>
		/// Nothing is read or written, so displacementIn and the marker are not saved to XML.
		/// </summary>
		public override void LoadFromXml(System.Xml.XmlReader reader)
		{
		}

		public override void PutTo(System.Xml.XmlWriter writer)
		{
		}
	}
}
