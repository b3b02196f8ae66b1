using System;
using VELDENOR;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>How the variables save their Euler settings: element names, and the sequence as its name.</summary>
    public static class SaveEulerCsts
    {
        public const string XmlElem_NomEulerSequence = "EulerSequence";
        public const string XmlElem_EulerCL = "EulerCL";

        public static string StringFromEulerSeqs(EulerSequences sequence) => sequence.ToString();

        public static EulerSequences EulerSeqsFromString(string name) => (EulerSequences)Enum.Parse(typeof(EulerSequences), name);
    }
}
