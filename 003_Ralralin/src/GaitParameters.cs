/*
 * Gait parameters grouped as phases, phase percentages, lengths, frequencies and speeds, and one
 * angle, with implicit values 0 to 18.
 */
namespace Ralralin
{
    namespace DB
    {
		public enum GaitParameters
		{
			// Phases
			Stance,
			Swing,
			SingleSupport,
			DoubleSupport,
			TerminalStance,

			// Phases % values
			StancePc,
			/// <summary>
			/// Each percentage sits five places after its phase, e.g. Swing 1 and SwingPc 6.
			/// </summary>
			SwingPc,
			SingleSupportPc,
			DoubleSupportPc,
			TerminalStancePc,

			// Lenghts
			StepLength,
			StrideLength,

			// Frequencies and speeds
			Step,
			StepFreq,
			StepSpeed,
			Stride,
			StrideFreq,
			StrideSpeed,

			// Angles
			OpenFootAngle

		}
	}
}
