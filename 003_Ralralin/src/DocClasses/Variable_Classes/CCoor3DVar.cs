namespace Ralralin.DocClasses.Variable_Classes
{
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
		}

		public override bool Calvar(int index, out double valeur)
		{
			var		ctx = App.Current.Sys.EnCours[0];
			double	temp;

			temp = ctx.Sequence[index, MarkerNum, Axis, (int)Deriv];
			// Linear rescale from dcors to dmaxis. With dcors 0..100, dmaxis 0..2 and temp 50, the
			// value is 1. Equal dcors bounds give infinity or NaN.
			valeur = ctx.dcors[ctx.cPictNum, Axis, 0] + (temp - ctx.dcors[ctx.cPictNum, Axis, 0]) / (ctx.dcors[ctx.cPictNum, Axis, 1] - ctx.dcors[ctx.cPictNum, Axis, 0]) * (ctx.dmaxis[ctx.cPictNum, Axis, 1] - ctx.dmaxis[ctx.cPictNum, Axis, 0]);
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
