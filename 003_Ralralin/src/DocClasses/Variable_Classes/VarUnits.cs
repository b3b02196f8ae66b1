using System;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// Angle units offered by the editors, in the order of AngleTypes.
    /// </summary>
    public enum AngleUnitType
    {
        degree,
        radian,
        grad,
    }

    /// <summary>
    /// Angular velocity units offered by the editors.
    /// </summary>
    public enum AngVelocityUnitType
    {
        degree_per_frame,
        degree_per_second,
        radian_per_second,
        grad_per_second,
    }

    /// <summary>
    /// A variable keeps its unit under the name its unit base names use ("Dg", "Rd/sec"...); the
    /// editors show the unit's text ("°", "rad/s"...). Both lists are indexed by the unit enums.
    /// </summary>
    public static class VarUnits
    {
        public static readonly string[] AngleUnitNames = { "Dg", "Rd", "Grad" };
        public static readonly string[] AngVelocityUnitNames = { "Dg/frame", "Dg/sec", "Rd/sec", "Grad/sec" };
        private static readonly string[] AngleUnitTexts = { "°", "rad", "grad" };
        private static readonly string[] AngVelocityUnitTexts = { "°/frame", "°/s", "rad/s", "grad/s" };

        /// <summary>
        /// The unit names of a unit enum, indexed by its values.
        /// </summary>
        public static string[] UnitNames(Type unitType)
        {
            return unitType == typeof(AngleUnitType) ? AngleUnitNames : AngVelocityUnitNames;
        }

        /// <summary>
        /// The text shown for a variable's unit; a unit of no list is shown as it is.
        /// </summary>
        public static string ToVarUnitString(this string unit)
        {
            int i = Array.IndexOf(AngleUnitNames, unit);
            if (i >= 0)
                return AngleUnitTexts[i];
            i = Array.IndexOf(AngVelocityUnitNames, unit);
            return i >= 0 ? AngVelocityUnitTexts[i] : unit;
        }

        /// <summary>
        /// In offset mode the speed is counted from its value at the start, in the same units.
        /// </summary>
        public static string ToVarUnitStringDegreesExtraZero(this string unit)
        {
            return unit.ToVarUnitString();
        }

        /// <summary>
        /// The angle unit name of a shown text; degrees when the text is none of them.
        /// </summary>
        public static string VarUnitToAngleUnit(this string text)
        {
            return AngleUnitNames[Math.Max(0, Array.IndexOf(AngleUnitTexts, text))];
        }

        /// <summary>
        /// The angular velocity unit name of a shown text; degrees a second when the text is none
        /// of them.
        /// </summary>
        public static string VarUnitToAngVelocityUnit(this string text)
        {
            int i = Array.IndexOf(AngVelocityUnitTexts, text);
            return AngVelocityUnitNames[i >= 0 ? i : (int)AngVelocityUnitType.degree_per_second];
        }

        public static string VarUnitToAngVelocityUnitDegreesExtraZero(this string text)
        {
            return text.VarUnitToAngVelocityUnit();
        }

        /// <summary>
        /// The AngleUnit (AngleTypes) of an angle or angular velocity unit name, or -1.
        /// </summary>
        public static short AngleTypeOf(string unit)
        {
            int i = Array.IndexOf(AngleUnitNames, unit);
            if (i < 0)
            {
                i = Array.IndexOf(AngVelocityUnitNames, unit);
                // Degrees a frame and degrees a second are both in degrees.
                if (i >= 0)
                    i = Math.Max(0, i - 1);
            }
            return (short)i;
        }
    }
}
