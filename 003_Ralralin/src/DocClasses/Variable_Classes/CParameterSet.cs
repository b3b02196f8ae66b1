using System.Collections.Generic;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// One of the four Euler parameters (e0 the scalar part, e1..e3 the parts along x, y and z),
    /// as an Euler variable offers it for choice.
    /// </summary>
    public class CParameterSet
    {
        public static readonly IList<CParameterSet> EulerParams = new[]
        {
            new CParameterSet("e0", kEulerParam.e0), new CParameterSet("e1", kEulerParam.e1),
            new CParameterSet("e2", kEulerParam.e2), new CParameterSet("e3", kEulerParam.e3)
        };

        public string Name { get; }
        public short Index { get; }

        private CParameterSet(string name, short index)
        {
            Name = name;
            Index = index;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
