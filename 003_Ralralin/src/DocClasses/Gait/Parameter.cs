using System.Collections.Generic;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// One spatio-temporal parameter of a side's average support: its name, its place in the
    /// stored order and its values (at most 20 are stored).
    /// </summary>
    public class Parameter
    {
        public List<decimal?> data;
        public string parameterName;

        public Parameter(List<decimal?> data, DB.Side side, string parameterName, int index)
        {
            this.data = data;
            Side = side;
            this.parameterName = parameterName;
            Index = index;
        }

        public DB.Side Side { get; }

        /// <summary>
        /// The parameter's number in the stored order, from 1.
        /// </summary>
        public int Index { get; }
    }
}
