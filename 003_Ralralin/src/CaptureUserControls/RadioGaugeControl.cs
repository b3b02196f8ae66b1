using Ralralin.DocClasses.Variable_Classes;
using Ralralin.CaptureUserControls.Scan_Test_Sequence_Classes;

namespace Ralralin.CaptureUserControls
{
    /// <summary>
    /// The radio gauge: its two horizontal envelope variables, EF1 and EF2, are shown as their difference.
    /// </summary>
    class RadioGaugeControl : GaugeControl
    {
        public static readonly CVariable varEnvHorizEF1 = new SubstituedVariable("EnvHorizEF1", SubstituedVariable.UnitKind.Unsigned, 0);
        public static readonly CVariable varEnvHorizEF2 = new SubstituedVariable("EnvHorizEF2", SubstituedVariable.UnitKind.Unsigned, 0);

        /// <summary>
        /// Sequences prepared but never filled are not kept.
        /// </summary>
        public static void OnEndScan(VariableSequences sequences) => sequences.RemoveEmptyTail();
    }

    /// <summary>
    /// A variable standing for one the capture does not define, holding a value set from outside.
    /// </summary>
    public class SubstituedVariable : CVariable
    {
        public new enum UnitKind { Unsigned, Signed }

        public SubstituedVariable(string name, UnitKind unitKind, double value)
        {
            Name = name;
            Kind = unitKind;
            Value = value;
        }

        public UnitKind Kind { get; }
    }
}
