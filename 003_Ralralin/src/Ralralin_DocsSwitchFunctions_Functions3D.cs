/*
 * Camera model and lens distortion type codes; both enums use -1 for the uncalibrated or
 * no-distortion case.
 */
using System.Windows.Forms;
using Ralralin.Application_classes;
using Ralralin.Application_Forms;
using Ralralin.Document_Forms;
using Ralralin.DocClasses;

namespace Ralralin
{
  namespace DocClasses
  {
    public enum CameraModelTye
    {
      NotCalibrated = -1,
      Original = 0,
      CALH2 = 1,
      ACALH2 = 2,
    }

    public enum DistorsionTypes
    {
      None = -1,
      RadialEpw = 0,
      RadialOEpw = 1,
      RadialEpw_Tangential = 2,
      RadialOEpw_Tangential = 3,
      /// <summary>
      /// NoDist is an alias of None, so both are -1; numbering then continues at 4 after
      /// RadialOEpw_Tangential 3.
      /// </summary>
      NoDist = None,
      Radial_Order2 = 4,
      Radial_Quadra = 5,
      Tangential = 6,
      Std = 7,
      Exp_1 = 8,
      Exp_2 = 9,
      Exp_3 = 10,
    }
  }
}
