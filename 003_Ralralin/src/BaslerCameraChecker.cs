/*
 * Exposes the cameras that pylon's CameraFinder currently finds, through one static property; the
 * private constructor keeps the class from being instantiated.
 */
using Basler.Pylon;
using BioGenICam;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Ralralin.Application_Forms;

namespace Ralralin
{
    /// <summary>
    /// Summary description for BaslerCameraChecker.
    /// </summary>
    public class BaslerCameraChecker
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BaslerCameraChecker()
        {
        }

        public static List<ICameraInfo> CameraInfoList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Nothing is cached here, so every read of the property runs the enumeration
                // again.
                return CameraFinder.Enumerate();
            }
        }
    }
}
