namespace Ralralin.DocClasses.Variable_Classes
{
	using Ralralin.DocClasses.Plan_classes;

	/// <summary>
	/// Summary description for CAngRefPlanVar.
	/// </summary>
	public class CAngRefPlanVar : CAngleVar
	{
		/// <summary>
		/// 0 selects the plan's Marker4Name; any other value selects Marker3Name.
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
			CAngRefPlanVar var = (CAngRefPlanVar)aVariable;
			base.Copy(aVariable);
			RefPlan = var.RefPlan;
		}

	
		public override bool CreateAutoPlan()
		{
			return false;	// Réaliser un plan auto n'a pas de soi dans ce cas
		}


		/// <summary>
		/// Applies the same Mestab row 4 minus row 5 offset as the base class. The second marker
		/// name is taken from the plan according to RefPlan.
		/// </summary>
		protected override bool CVECT_2(float[] V1, float[] V2, int index)
		{
			bool	aSuccess;
			var		ctx = App.Current.Sys.EnCours[0];

			// CVECT_2 calcul le vecteur perpendiculaire à V1 et V2.
			System.Diagnostics.Debug.WriteLine( "Appel de CVECT_2" );
			float	V3;
			CPlan	itsPlan = GetItsPlan(false);
			string	MarkerName;

			if ( RefPlan == 0 )
				MarkerName = itsPlan.Marker4Name;
			else
				MarkerName = itsPlan.Marker3Name;

			short n0 = ctx.CurrentNumPrivMarkerFromEx(Marker1Name);
			if ( n0 == -1) aSuccess = false;

			n0 = ctx.CurrentNumPrivMarkerFromEx(MarkerName);
			if (n0 == -1) aSuccess = false;
			aSuccess = true;

			V3 = ctx.Mestab[index, 4, 0] - ctx.Mestab[index, 5, 0];
			V2[0] = V2[0] - V1[0] + V3;

			V3 = ctx.Mestab[index, 4, 1] - ctx.Mestab[index, 5, 1];
			V2[1] = V2[1] - V1[1] + V3;

			V2[0] += V1[0];
			V2[1] += V1[1];

			return aSuccess;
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
