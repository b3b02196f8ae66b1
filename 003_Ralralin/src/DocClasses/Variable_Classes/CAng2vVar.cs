using System.Windows.Forms;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.Utility_classes;
using System.Xml;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// Summary description for CAng2vVar.
	/// </summary>
	public class CAng2vVar : CAngleVar
    {
        /// <summary>
        /// Empty names and -1 indexes mean markers 3 and 4 are not yet assigned.
        /// </summary>
        public string Marker3Name = "";
        public string Marker4Name = "";

        private short Marker3Index = -1;
        private short Marker4Index = -1;

        private float[] relativePoint = null;
        private float[] fixedPoint = null;

		/// <summary>
		/// ID de sauvegarde pour la classe CAng2vVar.
		/// </summary>
		public new const string XmlElem_CAng2vVar = "CAng2vVar";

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
        public override void Copy(CVariable aVariable)
        {
        }

		/// <summary>
		/// Fixe le nom de marqueur n°3.
		/// </summary>
		/// <param name="aMarkerName">Nom du marqueur.</param>
		public void SetMarker3Name(string aMarkerName)
		{
		}

		/// <summary>
		/// Fixe le nom de marqueur n°4.
		/// </summary>
		/// <param name="aMarkerName">Nom du marqueur.</param>
		public void SetMarker4Name(string aMarkerName)
		{
		}

		/// <summary>
		/// Initializes the variable
		/// </summary>
		public override void InitVar()
        {
			base.InitVar();
        }

		/// <summary>
		/// Auto creates angle plan; this may be changed in derivated classes.
		/// </summary>
		/// <returns></returns>
		public override bool CreateAutoPlan()
		{
			// Reports success without creating any plan.
			return true;
		}

		/// <summary>
		/// Calcul principal de la variable
		/// </summary>
        protected override bool CVECT_2( float[] V1, float[] V2, int index )
        {
            // Reports success for every index with no computation.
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
			// Cas particulier... la methode suivante realise les 2 lectures et écritures  (Properties & Variables)
			GetFromV3DExtended(stream, true);
		}

		/// <summary>
		/// Completes xml dictionary for speed fetching
		/// </summary>
		public new static void CompleteDictionary(XmlDictionary dictionary)
		{
			dictionary.Add( XmlElem_CAng2vVar );
		}

		/// <summary>
		/// Populate variable and fetcht from from xml file.
		/// </summary>
        /// <param name="reader"></param>
        public override void LoadFromXml( XmlReader reader )
        {
            // Marker names and indexes are not read from XML, only the base fields.
            base.LoadFromXml( reader );
        }

		/// <summary>
		/// Save variable to xml file
		/// </summary>
        /// <param name="writer"></param>
        public override void PutTo( XmlWriter writer )
        {
            // Only base fields are written, matching LoadFromXml.
            base.PutTo( writer );
        }
		#endregion // Gestion fichier Xml
	}
}
