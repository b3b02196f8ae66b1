using System.Collections.Generic;
using System.Windows.Forms;

using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Computer3D;
using DraleTix;

namespace PostTracking
{
    // Utilitaire dont on se sert pour sélectionner une image si ses coordonnées résiduelles sont bonnes
    class PostTrack2D
    {
        /// <summary>
        /// The trailing comment describes Key as the image number times 1000000, plus the inner
        /// index within the couple times 1000, plus the couple index divided by 1000;
        /// StoreMaxResidual decodes it.
        /// </summary>
        public int
			Key,               // numero image * 1000000 + (index interne dans couple * 1000) + index couple / 1000
            Value1,
            Value2,
            Value3,
            Value4;

        public void Copy(PostTrack2D postTrack2D)
        {
            Value1 = postTrack2D.Value1;
            Value2 = postTrack2D.Value2;
            Value3 = postTrack2D.Value3;
            Value4 = postTrack2D.Value4;
            Key = postTrack2D.Key;
        }
    }
}

namespace PostTrackingList
{
    using PostTracking;

    class PostTrack2DList : List<PostTrack2D>
    {
        protected CData2DAccess data2DAccess;
        private int
			     newValue1, // new values recorded
                 newValue2,
                 newValue3,
                 newValue4,

                 previousValue1,  // previous values recorded
                 previousValue2;

        private int[,] maxResiduals;	    // résiduel maximal sur le triple couple  2D-3D -2D
        private int[,] maxResidualRanks;		// rang du triple couple correspondant au résiduel maximal

        public void Initialize() { }
        public void Record(int coupleIndex, int key) { StoreMaxResidual(key, coupleIndex); }
        private void Clear() { }
        private void Flush() { }

        public PostTrack2DList(CData2DAccess data2DAccess) { this.data2DAccess = data2DAccess; }

        private void StoreMaxResidual(int key, int coupleIndex)
        {
            // c and d are read back from the key and then used as array indices, so any key that
            // does not follow the layout gives indices outside the arrays.
            int c = (key - coupleIndex) / 1000;
            int d = key - 1000000 * c - 1000 * (coupleIndex - 1000 * c);

            maxResiduals[coupleIndex, d / 1000] = newValue1;
            maxResiduals[c, d / 1000] = newValue2;
            maxResiduals[coupleIndex, d / 1000 + 3] = newValue3;
            maxResiduals[c, d / 1000 + 3] = newValue4;

            maxResidualRanks[coupleIndex, d / 1000] = key;
            maxResidualRanks[c, d / 1000] = key;
            maxResidualRanks[coupleIndex, d / 1000 + 3] = previousValue2;
            maxResidualRanks[c, d / 1000 + 3] = previousValue1;
        }
    }

}
