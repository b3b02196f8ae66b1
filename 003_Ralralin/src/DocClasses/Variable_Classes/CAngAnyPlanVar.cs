using System.Windows.Forms;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.Utility_classes;
using System.Xml;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// AngAnyPlan var
	/// </summary>
	/// <remarks>
	///  Pour la variable CAngAnyVarPlan, il fallait qu'elle ait un plan, un comme préselectionné pour la projection ==> Calcul des angles.
	/// Il y a la possibilité que l'utilisateur choisisse un autre plan dans le menu pop-up
	/// </remarks>
	public class CAngAnyPlanVar : CAngleVar
    {
        // Le Plan Utilisé pour projeter les 2 points
        private CPlan vect2ProjPlan;

		/// <summary>
		/// ID de sauvegarde pour la classe CAngAnyPlanVar.
		/// </summary>
		public new const string XmlElem_CAngAnyPlanVar = "CAngAnyPlanVar";

		/// <summary>
		/// Copies the variable
		/// </summary>
		public override CVariable Copy()
		{
			CAngAnyPlanVar newAngle = new CAngAnyPlanVar();
			newAngle.Copy(this);
			return newAngle;
		}

		/// <summary>
		/// Copies the variable.
		/// </summary>
		/// <param name="aVariable">Variable to copy</param>
		public override void Copy( CVariable aVariable )
		{
			base.Copy(aVariable);
			vect2ProjPlan = ((CAngAnyPlanVar)aVariable).vect2ProjPlan;
		}

		/// <summary>
		/// Retourne le plan utilisé pour la construction du vecteur projeté.
		/// </summary>
		public CPlan GetVect2ProjPlan()
		{
			return this.vect2ProjPlan;
		}

		/// <summary>
		/// Fixe le plan utilisé pour la construction du vecteur projeté.
		/// </summary>
		/// <param name="aPlan"></param>
		public void SetVect2ProjPlan( CPlan aPlan )
		{
			// The plan is kept by reference, not copied; null means no projection plan.
			this.vect2ProjPlan = aPlan;
		}


		/// <summary>
		/// Fixe l'utilisation de la variable.
		/// </summary>
		/// <param name="usage"></param>
		public override void SetUpUse( bool usage )
		{
            base.SetUpUse( usage );
        }

		/// <summary>
		/// Auto creates angle plan; this may be changed in derivated classes.
		/// </summary>
		public override bool CreateAutoPlan()
		{
			// Clears any chosen projection plan instead of creating one, so a later chosen plan
			// must be set again.
			this.vect2ProjPlan = null;
			return true;
		}


		/// <summary>
		/// Calcul de l'angle d'une vairable de type CAngAnyPlanVar.
		/// </summary>
        protected override bool ANG_SG1( int index, out double a, out double b )
        {
			// The angle between the segment Marker1 -> Marker2 and the projection plan: 0 when
			// the segment lies in it, positive on the side its normal points to.
			float[] V1 = new float[3];
			double[] n = new double[3];
			a = default;
			b = default;
			if ( vect2ProjPlan == null || !GetSegment( index, Marker1, Marker2, V1 ) || !vect2ProjPlan.GetNormal( index, n ) )
				return false;
			double[] v = { V1[0], V1[1], V1[2] };
			double len = System.Math.Sqrt( Dot( v, v ) );
			if ( len == 0.0 )
				return false;
			double rad = System.Math.Asin( System.Math.Max( -1.0, System.Math.Min( 1.0, Dot( v, n ) / len ) ) );
			a = decide( rad, AccordToUnit( rad ) );
			return true;
        }

		#region Gestion fichier Xml

		/// <summary>
		/// Chargement binaire de la variable
		/// </summary>
		/// <param name="stream"></param>
		/// <remarks>Important, avant de lire cette méthode, il faut avoir déjà lu le fourCC
		/// de la variable.</remarks>
		public override void GetFrom(CSagaFile stream)
		{
			base.GetFrom(stream);
		}

		/// <summary>
		/// Completes xml dictionary for speed fetching
		/// </summary>
		public new static void CompleteDictionary(XmlDictionary dictionary)
		{
			CAngleVar.CompleteDictionary(dictionary);
			dictionary.AddKeys(new string[] { XmlElem_CAngAnyPlanVar, "ProjPlan" });
		}

		/// <summary>
		/// Populate variable and fetcht from from xml file.
		/// </summary>
        /// <param name="reader"></param>
        public override void LoadFromXml( XmlReader reader )
        {
            base.LoadFromXml( reader );
            reader.ReadToFollowing( XmlElem_CAngAnyPlanVar );
            string planName = reader.GetAttribute( "ProjPlan" );
            if ( !string.IsNullOrEmpty( planName ) && document != null )
                vect2ProjPlan = document.Plans.GetPlanByName( planName );
        }

		/// <summary>
		/// Save variable to xml file
		/// </summary>
        /// <param name="writer"></param>
        public override void PutTo( XmlWriter writer )
        {
            base.PutTo( writer );
            writer.WriteStartElement( XmlElem_CAngAnyPlanVar );
            writer.WriteAttributeString( "ProjPlan", vect2ProjPlan?.Name ?? "" );
            writer.WriteEndElement();
        }
		#endregion // Gestion fichier Xml

	}
}
