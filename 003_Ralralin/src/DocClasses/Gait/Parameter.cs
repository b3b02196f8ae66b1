using System.Collections.Generic;
using System.Linq;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// One gait parameter measured by the inertial sensors on one side: its value at each support, its name and
    /// its column among the side's parameters.
    /// </summary>
    public class Parameter
    {
        public List<decimal?> data;
        public DB.Side side;
        public string parameterName;
        public int column;

        public Parameter(List<decimal?> data, DB.Side side, string parameterName, int column)
        {
            this.data = data;
            this.side = side;
            this.parameterName = parameterName;
            this.column = column;
        }

        /// <summary>
        /// Mean of the values given (null when there is none).
        /// </summary>
        public decimal? Mean => data.Any(v => v.HasValue) ? data.Where(v => v.HasValue).Average() : null;
    }
}
