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
    }
}
