using Ralralin.DocClasses.DataAccess;

namespace Ralralin.Document_Forms.AcquisitionForms
{
    public partial class MarkersCaptureReply
    {
        /// <summary>
        /// The reply's parameters: the object count of the camera ID of the last frame at
        /// CData2DAccess.Const.nbObjectsInter + ID.
        /// </summary>
        public int[] Params
        {
            get
            {
                int[] parameters = new int[CData2DAccess.Const.nbObjectsInter + camerNumber + 1];
                parameters[CData2DAccess.Const.nbObjectsInter + camerNumber] = framesCaptured > 0 ? targetsCounts[framesCaptured - 1] : 0;
                return parameters;
            }
        }
    }
}
