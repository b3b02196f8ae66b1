using System.Collections.Generic;
using Ralralin.DocClasses.DataAccess;

namespace Ralralin.DocClasses.Gait
{
    public partial class GaitDataPreprocessor
    {
        /// <summary>The first image from start on, inside [first, end), where the marker is aligned with the travel; -1 when none.</summary>
        private int FindNextAlignedIndex(int start, List<Image3D> images, int first, int end, SPoint3D axis1, SPoint3D axis2, SPoint3D xAxis, SPoint3D yAxis)
        {
            for (int i = System.Math.Max(start, first); i < end && i < images.Count; i++)
                if (IsAlignedWithTravel(images, i, axis1, axis2, xAxis, yAxis))
                    return i;
            return -1;
        }
    }
}
