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
            CAng2vVar newAngle = new CAng2vVar();
            newAngle.Copy(this);
            return newAngle;
        }

        /// <summary>
        /// Copies the variable.
        /// </summary>
        /// <param name="aVariable">Variable to copy</param>
        public override void Copy(CVariable aVariable)
        {
            CAng2vVar var = (CAng2vVar)aVariable;
            base.Copy(aVariable);
            Marker3Name = var.Marker3Name;
            Marker4Name = var.Marker4Name;
            Marker3Index = var.Marker3Index;
            Marker4Index = var.Marker4Index;
        }

		/// <summary>
		/// Fixe le nom de marqueur n°3.
		/// </summary>
		/// <param name="aMarkerName">Nom du marqueur.</param>
		public void SetMarker3Name(string aMarkerName)
		{
			Marker3Name = aMarkerName;
		}

		/// <summary>
		/// Fixe le nom de marqueur n°4.
		/// </summary>
		/// <param name="aMarkerName">Nom du marqueur.</param>
		public void SetMarker4Name(string aMarkerName)
		{
			Marker4Name = aMarkerName;
		}

		/// <summary>
		/// Initializes the variable
		/// </summary>
		public override void InitVar()
        {
			base.InitVar();
			Marker3Index = GetMarkerNumber(Marker3Name);
			Marker4Index = GetMarkerNumber(Marker4Name);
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
            // The second vector: Marker3 -> Marker4.
            return GetSegment(index, Marker3Index, Marker4Index, V2);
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
			base.GetFrom(stream);
		}

		/// <summary>
		/// Completes xml dictionary for speed fetching
		/// </summary>
		public new static void CompleteDictionary(XmlDictionary dictionary)
		{
			CAngleVar.CompleteDictionary(dictionary);
			dictionary.AddKeys(new string[] { XmlElem_CAng2vVar, "Marker3", "Marker4" });
		}

		/// <summary>
		/// Populate variable and fetcht from from xml file.
		/// </summary>
        /// <param name="reader"></param>
        public override void LoadFromXml( XmlReader reader )
        {
            base.LoadFromXml( reader );
            reader.ReadToFollowing( XmlElem_CAng2vVar );
            Marker3Name = reader.GetAttribute( "Marker3" ) ?? "";
            Marker4Name = reader.GetAttribute( "Marker4" ) ?? "";
        }

		/// <summary>
		/// Save variable to xml file
		/// </summary>
        /// <param name="writer"></param>
        public override void PutTo( XmlWriter writer )
        {
            base.PutTo( writer );
            writer.WriteStartElement( XmlElem_CAng2vVar );
            writer.WriteAttributeString( "Marker3", Marker3Name ?? "" );
            writer.WriteAttributeString( "Marker4", Marker4Name ?? "" );
            writer.WriteEndElement();
        }
		#endregion // Gestion fichier Xml
	}
}
