/*
 * Stands in as a variable with no data. Every timing and count query answers zero, and Calvar
 * reports success with a value of zero. Loading, saving and copying into it change nothing.
 */
using System.Xml;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    internal class CEmptyVariable : CVariable
    {
        public override CVariable Copy()
        {
            return null;
        }

        public override void Copy(CVariable aVariable)
        {
        }

        public override int GetMinFrequencyUsed()
        {
            return 0;
        }

        public override int NbEc2Im()
        {
            return 0;
        }

        public override double dNbEc2Im()
        {
            return 0;
        }

        public override int NuEchIm(int Im)
        {
            return 0;
        }

        public override int cTimEch(double temps)
        {
            return 0;
        }

        public override double cEchTim(double Ech)
        {
            return 0;
        }

        public override double GetRate()
        {
            return 0;
        }

        /// <summary>
        /// Returns true, so callers treat each index as a valid sample of zero rather than as a
        /// failed read.
        /// </summary>
        public override bool Calvar(int index, out double valeur)
        {
            valeur = 0;
            return true;
        }

        public override void GetFrom(CSagaFile stream)
        {
        }

        /// <summary>
        /// Adds no dictionary keys, matching PutTo and LoadFromXml, which write and read nothing.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        public override void LoadFromXml(XmlReader reader)
        {
        }

        public override void PutTo(XmlWriter writer)
        {
        }
    }
}
