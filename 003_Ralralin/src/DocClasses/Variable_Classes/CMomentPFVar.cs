/*
 * One component of a force plate's moment, read sample by sample. Calvar asks the plate for its X,
 * Y or Z moment by Axis, global or local according to inGlobalCoordSystem. CForcePlateVar holds
 * the plate, its number and the axis, and gives the sample counts and rate. MakeVarName builds the
 * matching "Moments." name, and the XML methods add an empty element of this type after the base
 * class's content.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// CForce: Variable calculante
    /// </summary>
    public class CMomentPFVar : CForcePlateVar
    {
        /// <summary>
        /// Xml representation of a [CMomentPFVar]
        /// </summary>
        public const string XmlElem_CMomentPFVar = "CMomentPFVar";

        #region Construction et destruction
        /// <summary>
        /// The L or G letter comes from the plate's inLocalCoordinateSystem: a global plate named
        /// A, number 1, with kZAxis gives "Moments.A.Gz.Fp1". Any other axis adds nothing between
        /// the dots.
        /// </summary>
        public static string MakeVarName(CForcePlate fp, int axis)
        {
            string VarName = "Moments." + fp.fp_Name + ".";
            switch (axis)
            {
                case kXAxis:
                    VarName = VarName + (fp.inLocalCoordinateSystem ? "Lx" : "Gx");
                    break;
                case kYAxis:
					VarName = VarName + (fp.inLocalCoordinateSystem ? "Ly" : "Gy");
                    break;
                case kZAxis:
					VarName = VarName + (fp.inLocalCoordinateSystem ? "Lz" : "Gz");
                    break;
            }

            VarName = VarName + ".Fp" + fp.GetNumberOfFP();
            return VarName;
        }


        #endregion Construction et destruction

        /// <summary>
        /// Make a deep copy of the current instance
        /// </summary>
        /// <returns>
        /// new [CMomentPFVar] instance
        /// </returns>
        public override CVariable Copy()
        {
            CMomentPFVar hisVar  = new CMomentPFVar();
            hisVar.Copy(this);
            return hisVar;
        }
        #region Calculs

        /// <summary>
        /// The plate must be resolved beforehand, as Calvar reads itsForcePlate directly. An
        /// unknown Axis asserts in debug builds and yields false with a value of 0.
        /// </summary>
        public override bool Calvar(int index, out double valeur)
        {
            valeur = 0;
            bool retval = true;
            switch (Axis)
            {
                case kXAxis:
                    valeur = itsForcePlate.MomentX(index, inGlobalCoordSystem);
                    break;
                case kYAxis:
                    valeur = itsForcePlate.MomentY(index, inGlobalCoordSystem);
                    break;
                case kZAxis:
                    valeur = itsForcePlate.MomentZ(index, inGlobalCoordSystem);
                    break;
                default:
                    Debug.Assert(false);
                    retval = false;
                    break;
            }

            return retval;
        }

        #endregion 
        #region XML-functions
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            CForcePlateVar.CompleteDictionary(dictionary);

            dictionary.AddKeys(new string[]
            {
                XmlElem_CMomentPFVar
            });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            // The base reads up to and through the CForcePlateVar element; this type's empty
            // element carries no data, so nothing more is read here.
            base.LoadFromXml(reader);
        }


        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);

            // Written only to mark the type; it has no attributes.
            writer.WriteStartElement(XmlElem_CMomentPFVar);
            writer.WriteEndElement(); //XmlElem_CMomentPFVar
        }
        #endregion
    }
}
