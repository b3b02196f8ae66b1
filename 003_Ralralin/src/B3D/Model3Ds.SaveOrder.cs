using System.Linq;

namespace Ralralin.B3D
{
    public partial class Model3Ds
    {
        /// <summary>
        /// Puts the entries in the order of their ids, the order LoadHumanParts builds them in.
        /// </summary>
        private void PrepareSave()
        {
            var ordered = this.OrderBy(m => m.Model3DId).ToList();
            Clear();
            AddRange(ordered);
        }
    }
}
