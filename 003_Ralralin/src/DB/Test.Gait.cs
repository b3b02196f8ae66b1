using System.ComponentModel.DataAnnotations.Schema;

namespace Ralralin.DB
{
    public partial class Test
    {
        /// <summary>
        /// Length of the recording (its duration), the latest time a support may start at.
        /// </summary>
        [NotMapped]
        public double Length => Duration;

        /// <summary>Frame of the walkway, when the test gives it (null otherwise).</summary>
        [NotMapped]
        public GaitCoordinates GaitCoordinates { get; set; }
    }
}
