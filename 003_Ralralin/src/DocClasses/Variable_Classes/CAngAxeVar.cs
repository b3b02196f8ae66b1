using System.Windows.Forms;
using Ralralin.Utility_classes;
using Ralralin.DocClasses.Plan_classes;
using System.Xml;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// Summary description for CAngAxeVar.
    /// </summary>
    public class CAngAxeVar : CAngleVar
	{
        /// <summary>
        /// Axis defaults to 3; it is not read from or written to XML here.
        /// </summary>
        public short Axis = 3;

        /// <summary>
        /// ID de sauvegarde pour la classe CAngAxeVar.
        /// </summary>
        public new const string XmlElem_CAngAxeVar = "CAngAxeVar";

		/// <summary>
		/// Copies the variable
		/// </summary>
		public override CVariable Copy()
		{
			CAngAxeVar newAngle = new CAngAxeVar();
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
			Axis = ((CAngAxeVar)aVariable).Axis;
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
		/// Implementation of the calculation.
		/// </summary>
        protected override bool CVECT_2( float[] V1, float[] V2, int index )
        {
            // The reference is the axis 1 (X), 2 (Y) or 3 (Z) of the laboratory.
            V2[0] = Axis == 1 ? 1 : 0;
            V2[1] = Axis == 2 ? 1 : 0;
            V2[2] = Axis == 3 ? 1 : 0;
            return Axis >= 1 && Axis <= 3;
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
			dictionary.AddKeys(new string[] { XmlElem_CAngAxeVar, "Axis" });
		}

		/// <summary>
		/// Populate variable and fetcht from from xml file.
		/// </summary>
        /// <param name="reader"></param>
        public override void LoadFromXml( XmlReader reader )
        {
            base.LoadFromXml( reader );
            reader.ReadToFollowing( XmlElem_CAngAxeVar );
            Axis = XmlConvert.ToInt16( reader.GetAttribute( "Axis" ) ?? "3" );
        }

		/// <summary>
		/// Save variable to xml file
		/// </summary>
        /// <param name="writer"></param>
        public override void PutTo( XmlWriter writer )
        {
            base.PutTo( writer );
            writer.WriteStartElement( XmlElem_CAngAxeVar );
            writer.WriteAttributeString( "Axis", XmlConvert.ToString( Axis ) );
            writer.WriteEndElement();
        }
        #endregion // Gestion fichier Xml
	}
}
