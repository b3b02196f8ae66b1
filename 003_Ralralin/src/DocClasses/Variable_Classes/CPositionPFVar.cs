/*
 * The centre of pressure of a force plate along one axis, read sample by sample. Calvar takes the
 * plate's X, Y or Z position by Axis, in the global or local frame set by inGlobalCoordSystem. The
 * plate, its number and the axis live in CForcePlateVar, which also maps images and times to plate
 * samples. MakeVarName names the variable, and the XML methods write an empty element of this type
 * after the base class's content.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// CPositionPFVar: Variable calculante
    /// </summary>
    public class CPositionPFVar : CForcePlateVar
    {
        /// <summary>
        /// Xml representation of a [CPositionPFVar]
        /// </summary>
        public const string XmlElem_CPositionPFVar = "CPositionPFVar";

        #region Construction et destruction
        /// <summary>
        /// The frame letter is taken from the plate itself: a local plate named A, number 3, with
        /// kXAxis gives "Center of pressure.A.Lx.Fp3". An axis outside 0..2 leaves two dots in a
        /// row.
        /// </summary>
        public static string MakeVarName(CForcePlate fp, int axis)
        {
            string VarName = "Center of pressure." + fp.fp_Name + ".";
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
        /// new [CPositionPFVar] instance
        /// </returns>
        public override CVariable Copy()
        {
            CPositionPFVar hisVar  = new CPositionPFVar();
            hisVar.Copy(this);
            return hisVar;
        }
        #region Calculs

        /// <summary>
        /// itsForcePlate has to be set first, by GetFrom, LoadFromXml or SetNumberOfFP. An Axis
        /// outside 0..2 asserts in debug builds and returns false, leaving the value at 0.
        /// </summary>
        public override bool Calvar(int index, out double valeur)
        {
            valeur = 0;
            bool retval = true;
            switch (Axis)
            {
                case kXAxis:
                    valeur = itsForcePlate.PosX(index, inGlobalCoordSystem);
                    break;
                case kYAxis:
                    valeur = itsForcePlate.PosY(index, inGlobalCoordSystem);
                    break;
                case kZAxis:
                    valeur = itsForcePlate.PosZ(index, inGlobalCoordSystem);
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
                XmlElem_CPositionPFVar
            });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
        }


        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);

            // The element has no attributes; it only marks the type after the base class's
            // settings.
            writer.WriteStartElement(XmlElem_CPositionPFVar);
            writer.WriteEndElement(); //XmlElem_CPositionPFVar
        }
        #endregion
    }
}
