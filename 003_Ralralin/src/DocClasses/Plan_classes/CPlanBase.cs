using System;
using System.Xml;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Plan_classes
{
	/// <summary>
	/// An anatomical plane computed per image from markers: by default the plane through three
	/// markers (Marker1, Marker2, Marker3, numbers from 1). CalVect1 and CalVect2 give two vectors
	/// of the plane; their cross product is its normal.
	/// </summary>
	public class CPlan
	{
		public const string XmlElem_CPlan = "CPlan";
		const string XmlAttr_Name = "Name";
		const string XmlAttr_Markers = "Markers";
		const string XmlAttr_DimTest = "DimTest";
		const string XmlAttr_Source = "Source";

		public string Name = "";
		public short Source = -1;
		public short Marker1;
		public short Marker2;
		public short Marker3;
		public short Marker4;
		public short DimTest = 3;
		public double VectB;
		public CVariable BaseVar;
		public CVariable SavedVar;
		public CVariable ItsAngleVar;
		public short[] FilterT = new short[4];
		public CPlan LastValidPlan;
		public bool Used;
		protected IDocument document;

		public CPlan()
		{
		}

		public CPlan(IDocument doc)
		{
			document = doc;
		}

		public IDocument Document
		{
			get { return document; }
			set { document = value; }
		}

		#region Copy
		public virtual CPlan Copy()
		{
			CPlan plan = (CPlan)Activator.CreateInstance(GetType());
			plan.Copy(this);
			return plan;
		}

		/// <summary>
		/// A copy; keepLinks keeps the variables the plan is tied to.
		/// </summary>
		public CPlan Copy(bool keepLinks)
		{
			CPlan plan = Copy();
			if (!keepLinks)
			{
				plan.BaseVar = null;
				plan.SavedVar = null;
				plan.ItsAngleVar = null;
			}
			return plan;
		}

		public virtual void Copy(CPlan aPlan)
		{
			Name = aPlan.Name;
			Source = aPlan.Source;
			Marker1 = aPlan.Marker1;
			Marker2 = aPlan.Marker2;
			Marker3 = aPlan.Marker3;
			Marker4 = aPlan.Marker4;
			DimTest = aPlan.DimTest;
			VectB = aPlan.VectB;
			document = aPlan.document;
			BaseVar = aPlan.BaseVar;
			SavedVar = aPlan.SavedVar;
			ItsAngleVar = aPlan.ItsAngleVar;
		}

		public virtual bool IsPlansEqual(CPlan testPlan)
		{
			return testPlan != null && testPlan.GetType() == GetType() && testPlan.Marker1 == Marker1
				&& testPlan.Marker2 == Marker2 && testPlan.Marker3 == Marker3 && testPlan.Marker4 == Marker4;
		}

		/// <summary>
		/// The edited copy's definition goes into this plan, which keeps its links.
		/// </summary>
		public virtual void UpdatePlanWithAnEditedPlan(CPlan editedPlan)
		{
			CVariable baseVar = BaseVar, savedVar = SavedVar, angleVar = ItsAngleVar;
			Copy(editedPlan);
			BaseVar = baseVar;
			SavedVar = savedVar;
			ItsAngleVar = angleVar;
		}

		public virtual void DestroyPlan()
		{
			BaseVar = null;
			SavedVar = null;
			ItsAngleVar = null;
		}
		#endregion

		#region Computing
		public virtual void InitPlan()
		{
			LastValidPlan = null;
		}

		public virtual void SetUpUse(bool usage)
		{
			Used = usage;
		}

		/// <summary>
		/// This plan becomes the one the angle variables without a plan of their own use.
		/// </summary>
		public void SetPlanAsCurrentMasterPlan()
		{
			MasterPlan = this;
		}

		public static CPlan MasterPlan;

		/// <summary>
		/// The plan to use at image Im: this one when it can be computed there, else the last one
		/// that could (found tells which).
		/// </summary>
		public virtual CPlan FindValue(int Im, int marker, int dimTest, ref bool found)
		{
			double[] v = new double[3];
			found = CalVect1(Im, v) && CalVect2(Im, v);
			if (found)
			{
				LastValidPlan = this;
				return this;
			}
			return LastValidPlan;
		}

		protected bool GetMarker(int Im, int number, double[] p)
		{
			if (document == null || document.Data3DPath == null || number <= 0)
				return false;
			if (!document.Data3DPath.Get3DCoordinatesAtIm(Im, number - 1, out SPoint3D pt))
				return false;
			p[0] = pt.x;
			p[1] = pt.y;
			p[2] = pt.z;
			return true;
		}

		protected bool GetVector(int Im, int from, int to, double[] V)
		{
			double[] a = new double[3], b = new double[3];
			if (!GetMarker(Im, from, a) || !GetMarker(Im, to, b))
				return false;
			for (int k = 0; k < 3; k++)
				V[k] = b[k] - a[k];
			return true;
		}

		/// <summary>
		/// First vector of the plane at image i: Marker1 to Marker2.
		/// </summary>
		public virtual bool CalVect1(int i, double[] V)
		{
			return GetVector(i, Marker1, Marker2, V);
		}

		/// <summary>
		/// Second vector of the plane at image i: Marker1 to Marker3.
		/// </summary>
		public virtual bool CalVect2(int i, double[] V)
		{
			return GetVector(i, Marker1, Marker3, V);
		}

		/// <summary>
		/// Unit normal of the plane at image i.
		/// </summary>
		public bool GetNormal(int i, double[] N)
		{
			double[] v1 = new double[3], v2 = new double[3];
			if (!CalVect1(i, v1) || !CalVect2(i, v2))
				return false;
			N[0] = v1[1] * v2[2] - v1[2] * v2[1];
			N[1] = v1[2] * v2[0] - v1[0] * v2[2];
			N[2] = v1[0] * v2[1] - v1[1] * v2[0];
			double n = Math.Sqrt(N[0] * N[0] + N[1] * N[1] + N[2] * N[2]);
			if (n == 0.0)
				return false;
			for (int k = 0; k < 3; k++)
				N[k] /= n;
			return true;
		}
		#endregion

		#region Saving
		public virtual void GetFrom(CSagaFile stream)
		{
			Name = stream.ReadString((int)VarType.NAME_TYPE) ?? Name;
			stream.Read(out Marker1);
			stream.Read(out Marker2);
			stream.Read(out Marker3);
			stream.Read(out Marker4);
			stream.Read(out DimTest);
		}

		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			dictionary.AddKeys(new string[] { XmlElem_CPlan, XmlAttr_Name, XmlAttr_Markers, XmlAttr_DimTest, XmlAttr_Source });
		}

		public virtual void LoadFromXml(XmlReader reader)
		{
			reader.ReadToFollowing(XmlElem_CPlan);
			Name = reader.GetAttribute(XmlAttr_Name) ?? "";
			string[] m = (reader.GetAttribute(XmlAttr_Markers) ?? "0 0 0 0").Split(' ');
			Marker1 = XmlConvert.ToInt16(m[0]);
			Marker2 = XmlConvert.ToInt16(m[1]);
			Marker3 = XmlConvert.ToInt16(m[2]);
			Marker4 = XmlConvert.ToInt16(m[3]);
			DimTest = XmlConvert.ToInt16(reader.GetAttribute(XmlAttr_DimTest) ?? "3");
			Source = XmlConvert.ToInt16(reader.GetAttribute(XmlAttr_Source) ?? "-1");
		}

		public virtual void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement(XmlElem_CPlan);
			writer.WriteAttributeString(XmlAttr_Name, Name ?? "");
			writer.WriteAttributeString(XmlAttr_Markers, Marker1 + " " + Marker2 + " " + Marker3 + " " + Marker4);
			writer.WriteAttributeString(XmlAttr_DimTest, XmlConvert.ToString(DimTest));
			writer.WriteAttributeString(XmlAttr_Source, XmlConvert.ToString(Source));
			writer.WriteEndElement();
		}
		#endregion

		public override string ToString()
		{
			return Name;
		}
	}
}
