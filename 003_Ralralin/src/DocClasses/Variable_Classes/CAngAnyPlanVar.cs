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
			// Returns null rather than a copy.
			return null;
		}

		/// <summary>
		/// Copies the variable.
		/// </summary>
		/// <param name="aVariable">Variable to copy</param>
		public override void Copy( CVariable aVariable )
		{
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
			// Both angles are returned as 0 with success reported.
			a = default;
			b = default;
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
		}

		/// <summary>
		/// Completes xml dictionary for speed fetching
		/// </summary>
		public new static void CompleteDictionary(XmlDictionary dictionary)
		{
			// Registers the element name for quick lookup while reading.
			dictionary.Add( XmlElem_CAngAnyPlanVar );
		}

		/// <summary>
		/// Populate variable and fetcht from from xml file.
		/// </summary>
        /// <param name="reader"></param>
        public override void LoadFromXml( XmlReader reader )
        {
            // The projection plan is not saved or restored; only base fields go through XML.
            base.LoadFromXml( reader );
        }

		/// <summary>
		/// Save variable to xml file
		/// </summary>
        /// <param name="writer"></param>
        public override void PutTo( XmlWriter writer )
        {
            base.PutTo( writer );
        }
		#endregion // Gestion fichier Xml

	}
}
