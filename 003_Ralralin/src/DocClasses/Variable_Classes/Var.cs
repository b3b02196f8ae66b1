using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// State shared by the variables' computations: the coefficients of the last fit on each axis and the
    /// error it left.
    /// </summary>
    public static class Var
    {
        /// <summary>Slope of the last fit of each component (x, y, z, w).</summary>
        public class VarComputingStruct
        {
            public double Vx, Vy, Vz, Vw;
        }

        /// <summary>Error left by the last computation: Errno 0 when it succeeded, negative otherwise.</summary>
        public class VarError
        {
            /// <summary>-9: too few known samples for the least-squares fit.</summary>
            public int Errno;
            /// <summary>Name of the variable the error concerns.</summary>
            public string Errelem;

            /// <summary>Shows the error under the given title code, naming the element concerned.</summary>
            public void Message_DisplayT(string code, string elem, uint flags)
            {
                MessageUtilities.ShowError(code, code, elem);
            }
        }

        public static VarComputingStruct varComputingStruct = new VarComputingStruct();
        public static VarError Err = new VarError();
    }

    /// <summary>Kinds of variables a document lists.</summary>
    public enum EType { Line }

    /// <summary>
    /// Creates a document's variables from the properties they show.
    /// </summary>
    public static class OnePropertiesRepository
    {
        /// <summary>
        /// A line variable of a wireless sensor's pose component (properties: WirelessLineProperties), named,
        /// in the document; the caller lists it.
        /// </summary>
        public static CVariable AddVar(IDocument doc, EType type, string name, object properties)
        {
            return new CWlInertialVar { Document = doc, Name = name, One_Properties = properties };
        }
    }
}
