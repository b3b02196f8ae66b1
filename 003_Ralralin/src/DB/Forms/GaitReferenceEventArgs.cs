using System;

namespace Ralralin.DB.Forms
{
    /// <summary>
    /// Tells that a gait reference was built, changed or linked to a test.
    /// </summary>
    public class GaitReferenceEventArgs : EventArgs
    {
        public GaitReferenceEventArgs(GaitReference gaitReference)
        {
            GaitReference = gaitReference;
        }

        public GaitReference GaitReference { get; }
    }
}
