/*
 * Builds two CameraInfo entries of the same model with different serials. It checks the list's
 * lookups and exchange, and that CreateSettingsList gives the first camera an AOI covering its
 * whole sensor size.
 */
using System.Drawing;
using Ralralin.Application_classes;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class CameraInfoTests
    {
        [Fact]
        public void InfoListFindsSameModelsAndBuildsFullSensorSettings()
        {
            var front = new CameraInfo("front", "acA1300-30gm", "1", "1.0", "Basler", "BaslerGigE");
            var side = new CameraInfo("side", "acA1300-30gm", "2", "1.0", "Basler", "BaslerGigE");
            side.AOI.MaxSize = new Size(1296, 966);
            var list = new CameraInfoList { front, side };

            // The answer is 0, the front entry, which shares only the model with side.
            Assert.Equal(0, list.FindSameModel(side));
            Assert.Equal(1, list.FindMatch("side"));
            Assert.True(list.Exchange(front, side));
            CameraSettingsList settings = list.CreateSettingsList();
            // After the exchange, side is first, so settings[0] belongs to it, and its AOI is the
            // 1296 by 966 MaxSize set above, placed at the origin.
            Assert.Same(side, settings[0].cameraInfo);
            Assert.Equal(new Rectangle(0, 0, 1296, 966), settings[0].AOI);
        }
    }
}
