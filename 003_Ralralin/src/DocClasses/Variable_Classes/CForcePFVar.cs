/*
 * One component of a force plate's force, read sample by sample. Calvar picks the plate's X, Y or
 * Z force by Axis, in the frame chosen by inGlobalCoordSystem. The plate, its number and the axis
 * are held by CForcePlateVar, which also does the sample and rate conversions. MakeVarName builds
 * the display name for a plate and axis. The XML methods add an empty element of this type after
 * the base class's content.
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
    public class CForcePFVar : CForcePlateVar
    {
        /// <summary>
        /// Xml representation of a [CForcePFVar]
        /// </summary>
        public const string XmlElem_CForcePFVar = "CForcePFVar";

        #region Construction et destruction
        /// <summary>
        /// The L or G letter follows the plate's own inLocalCoordinateSystem, not this variable's
        /// frame: a local plate named A, number 2, with kYAxis gives "Forces.A.Ly.Fp2". An axis
        /// outside 0..2 adds no letters, giving "Forces.A..Fp2".
        /// </summary>
        public static string MakeVarName(CForcePlate fp, int axis)
        {
            string VarName = "Forces." + fp.fp_Name + ".";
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
        /// new [CForcePFVar] instance
        /// </returns>
        public override CVariable Copy()
        {
            CForcePFVar hisVar  = new CForcePFVar();
            hisVar.Copy(this);
            return hisVar;
        }
        
        #region Calculs

        /// <summary>
        /// itsForcePlate must already be set by GetFrom, LoadFromXml or SetNumberOfFP. An Axis
        /// outside 0..2 trips the assert in debug builds and returns false with 0.
        /// </summary>
        public override bool Calvar(int index, out double valeur)
        {
            valeur = 0;
            bool retval = true;
            switch (Axis)
            {
                case kXAxis:
                    valeur = itsForcePlate.ForceX(index, inGlobalCoordSystem);
                    break;
                case kYAxis:
                    valeur = itsForcePlate.ForceY(index, inGlobalCoordSystem);
                    break;
                case kZAxis:
                    valeur = itsForcePlate.ForceZ(index, inGlobalCoordSystem);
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
                XmlElem_CForcePFVar
            });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
        }


        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);

            // The empty element only marks the type; every setting is written in the base class's
            // element.
            writer.WriteStartElement(XmlElem_CForcePFVar);
            writer.WriteEndElement(); //XmlElem_CForcePFVar
        }
        #endregion
    }
}
