/*
 * Gives one image coordinate, x or y, of a marker as seen by one camera. The marker number comes
 * either from BuildCoord2DVar or from SetMarkerName followed by InitVar. Calvar maps the sample
 * index to an image with cEchIm and reads the 2D point from that camera's channel in
 * document.Voies. Only the base class's data goes through files and XML. MarkerName, nucam and
 * AbsOrOrd are not written, and the dictionary gets no keys.
 */
namespace Ralralin.DocClasses.Variable_Classes
{
	public class CCoor2DVar : CMarkerVariable
	{
		public const string XmlElem_CCoor2DVar = "CCoor2DVar";

		public string	MarkerName;
		short			MarkerNum;
		public short	nucam;
		public short	AbsOrOrd;

		public static string MakeVarName(Ralralin.DocClasses.Markers_Classes.Marker marker, int nucam, int axis)
		{
			// Returns only the marker's text; nucam and axis do not change the name.
			return marker.Text;
		}

		public override CVariable Copy()
		{
			CCoor2DVar newCoor = new CCoor2DVar();
			newCoor.Copy(this);
			return newCoor;
		}

		public override void Copy(CVariable aVariable)
		{
			CCoor2DVar var = (CCoor2DVar)aVariable;
			base.Copy(aVariable);

			MarkerName = var.MarkerName;
			MarkerNum = var.MarkerNum;
			nucam = var.nucam;
			Deriv = var.Deriv;
			AbsOrOrd = var.AbsOrOrd;
		}

		public void SetMarkerName(string aMarkerName)
		{
			MarkerName = aMarkerName;
		}

		public void BuildCoord2DVar(int camera, int MarkerNum, int axis, DerivationOrders deriv)
		{
			this.MarkerNum = (short)MarkerNum;
			// camera counts from 1 while nucam indexes document.Voies from 0, so camera 1 gives
			// nucam 0.
			this.nucam = (short)(camera - 1);
			this.Deriv = deriv;
			this.AbsOrOrd = (short)axis;
		}


		public override void InitVar()
		{
			// Replaces any number BuildCoord2DVar set with the one looked up from MarkerName.
			MarkerNum = GetMarkerNumber(MarkerName);
		}

		public override bool Calvar(int index, out double valeur)
		{
			// The image point of the marker MarkerNum (from 1; the image points are numbered from 0)
			// seen by the camera nucam; AbsOrOrd 0 gives x, 1 gives y.
			valeur = 0;
			// A negative nucam, or one at or past the channel count, returns false instead of
			// throwing.
			if (document == null || document.Voies == null || nucam < 0 || nucam >= document.Voies.Count)
				return false;
			Ralralin.DocClasses.DataAccess.SPoint2D pt;
			if (!document.Voies[nucam].Data2D.Get2DCoordinatesAtIm(cEchIm(index), MarkerNum - 1, out pt))
				return false;
			// Any AbsOrOrd other than 0 gives y.
			valeur = AbsOrOrd == 0 ? pt.x : pt.y;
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
