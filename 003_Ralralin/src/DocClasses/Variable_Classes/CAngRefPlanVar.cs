/*
 * Measures the angle of a marker segment against a vector taken from the variable's own plan,
 * instead of the fixed X axis that CAngleVar uses. ANG_SG1 calls the overridden CVECT_2, which
 * asks the plan for one of its vectors, and RefPlan chooses which one. RefPlan is copied with the
 * variable and written as an XML attribute after the base angle data. With no plan the reference
 * cannot be built, so the angle fails.
 */
namespace Ralralin.DocClasses.Variable_Classes
{
	using Ralralin.DocClasses.Plan_classes;

	/// <summary>
	/// Summary description for CAngRefPlanVar.
	/// </summary>
	public class CAngRefPlanVar : CAngleVar
	{
		/// <summary>
		/// Read from XML with XmlConvert.ToInt16, so an absent attribute gives 0.
		/// </summary>
		public short		RefPlan;

		public const string XmlElem_CAngRefPlanVar = "CAngRefPlanVar";

		public override CVariable Copy()
		{
			CAngRefPlanVar newAngle = new CAngRefPlanVar();
			newAngle.Copy(this);
			return newAngle;
		}

		public override void Copy(CVariable aVariable)
		{
			// The cast comes before base.Copy, so a variable of another type throws
			// InvalidCastException before anything is copied.
			CAngRefPlanVar var = (CAngRefPlanVar)aVariable;
			base.Copy(aVariable);
			RefPlan = var.RefPlan;
		}

	
		public override bool CreateAutoPlan()
		{
			return false;	// Réaliser un plan auto n'a pas de soi dans ce cas
		}


		protected override bool CVECT_2(float[] V1, float[] V2, int index)
		{
			// The reference is one of the plan's vectors: the second (to its Marker3) when RefPlan
			// is 0, else the first.
			CPlan	itsPlan = GetItsPlan(false);
			double[] V = new double[3];

			// A null plan makes CVECT_2 return false, so ANG_SG1 and therefore Calvar fail for
			// this sample.
			if ( itsPlan == null )
				return false;
			bool aSuccess = RefPlan == 0 ? itsPlan.CalVect2(index, V) : itsPlan.CalVect1(index, V);
			// V2 is filled even when the plan call failed; ANG_SG1 stops on the false result
			// before it reads V2.
			for (int k = 0; k < 3; k++)
				V2[k] = (float)V[k];
			return aSuccess;
		}


		public override void GetFrom(Ralralin.Utility_classes.CSagaFile stream)
		{
			base.GetFrom(stream);
		}

		public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
		{
			CAngleVar.CompleteDictionary(dictionary);
			Ralralin.Utility_classes.XmlDictionaryExtensions.AddKeys(dictionary, new string[] { XmlElem_CAngRefPlanVar, "RefPlan" });
		}

		public override void LoadFromXml(System.Xml.XmlReader reader)
		{
			base.LoadFromXml(reader);
			// ReadToFollowing skips ahead to this class's own element, so the base data must be
			// read first, in the same order PutTo writes it.
			reader.ReadToFollowing(XmlElem_CAngRefPlanVar);
			RefPlan = System.Xml.XmlConvert.ToInt16(reader.GetAttribute("RefPlan") ?? "0");
		}

		public override void PutTo(System.Xml.XmlWriter writer)
		{
			base.PutTo(writer);
			writer.WriteStartElement(XmlElem_CAngRefPlanVar);
			writer.WriteAttributeString("RefPlan", System.Xml.XmlConvert.ToString(RefPlan));
			writer.WriteEndElement();
		}
	}
}
