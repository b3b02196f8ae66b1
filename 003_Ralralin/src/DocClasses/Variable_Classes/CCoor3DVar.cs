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

		/// <summary>
		/// Values used for a sample where the marker is missing, one per axis (x, y, z).
		/// </summary>
		protected double[] AxisDefaultValues = { double.NaN, double.NaN, double.NaN };

		public void SetXAxisDefaultValue(double value) { AxisDefaultValues[0] = value; }
		public void SetYAxisDefaultValue(double value) { AxisDefaultValues[1] = value; }
		public void SetZAxisDefaultValue(double value) { AxisDefaultValues[2] = value; }

		/// <summary>
		/// The displacement variable of the marker of the coordinates, and the first derivative of
		/// the coordinates (central differences at the document's frame rate; the first and last
		/// samples take the one-sided difference). The derivative is computed only for sampled
		/// coordinates (CCoor3DVarOrg); it is null otherwise.
		/// </summary>
		public static void GetDisplacementAndDerivatives(IDocument doc, CCoor3DVar coordinates, out CDisplacementVar displacement, out CCoor3DVar firstDerivative)
		{
			displacement = null;
			firstDerivative = null;
			if (coordinates == null)
				return;
			displacement = new CDisplacementVar { Document = doc };
			displacement.SetMarkerName(coordinates.MarkerName);
			if (!(coordinates is CCoor3DVarOrg org))
				return;
			int n = org.Count;
			var d = new double[3][];
			for (int axis = 0; axis < 3; axis++)
			{
				double[] v = org.Values[axis];
				d[axis] = new double[n];
				for (int i = 0; i < n; i++)
				{
					int i0 = System.Math.Max(i - 1, 0), i1 = System.Math.Min(i + 1, n - 1);
					d[axis][i] = i1 > i0 ? (v[i1] - v[i0]) * org.Rate / (i1 - i0) : 0.0;
				}
			}
			firstDerivative = new CCoor3DVarOrg(d[0], d[1], d[2], org.Rate) { MarkerName = org.MarkerName, Document = doc, Deriv = DerivationOrders.kVitesse };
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
