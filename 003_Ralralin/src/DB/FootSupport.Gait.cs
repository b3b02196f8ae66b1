using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Ralralin.DB
{
    /// <summary>
    /// Conversion between the stored foot supports and the gait analysis ones.
    /// </summary>
    public partial class FootSupport
    {
        #region RecordFootSupports

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RecordFootSupports(Test test, List<DocClasses.Gait.FootSupport> srcFootSupports)
        {
        }

        #endregion

        #region GetFootSupport

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocClasses.Gait.FootSupport GetFootSupport()
        {
            return null;
        }

        #endregion
    }
}
