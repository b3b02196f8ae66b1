/*
 * Checks that the static list of inertial sensor calibrations survives a save and a load, field by
 * field, through the data folder set in DraleTix.Bio.BsDataDir. The list is cleared first because
 * it is shared static state, and the temporary folder is deleted once the list is loaded.
 */
using System.IO;
using Ralralin.B3D;
using Ralralin.WirelessSensor;
using VELDENOR;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class InertialCalibrationTests
    {
        [Fact]
        public void SavedCalibrationsLoadBackEqual()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            DraleTix.Bio.BsDataDir = dir;
            var list = WlInertialSensorSettings.WlInertialSensorSettingsList;
            list.Clear();
            // Sid is larger than 32 bits can hold, and the magnetometer is marked uncalibrated
            // while its bias and scale are set, so each value must be stored on its own.
            list.Add(new WlInertialSensorSettings
            {
                GenericName = "Wit 12", Sid = 12345678901UL, Number = 3,
                AcceleroCalibrated = true, AcceleroBias = new[] { 0.01, -0.02, 0.5 },
                GyroCalibrated = true, GyroBias = new[] { 1.5, -2.25, 0.125 },
                MagnetoCalibrated = false, MagnetoBias = new[] { 10.0, 20.0, -30.0 }, MagnetoScale = new[] { 1.1, 0.9, 1.05 },
                Vhi = new VectorD(0.5, 0.0, -0.866), Qref = new QuaternionD(0.9, 0.1, -0.3, 0.2), Qrepcal = new QuaternionD(0.6, -0.2, 0.5, 0.1), Model3DPart = (Model3DParts)2,
            });

            WlInertialSensorSettings.SaveSensorsCalibrations();
            // Clearing between save and load ensures the asserted entry comes from the file, not
            // from the earlier object.
            list.Clear();
            WlInertialSensorSettings.LoadSensorsCalibrations();
            Directory.Delete(dir, true);

            var c = Assert.Single(list);
            Assert.Equal(("Wit 12", 12345678901UL, 3), (c.GenericName, c.Sid, c.Number));
            Assert.Equal((true, true, false), (c.AcceleroCalibrated, c.GyroCalibrated, c.MagnetoCalibrated));
            Assert.Equal(new[] { 0.01, -0.02, 0.5 }, c.AcceleroBias);
            Assert.Equal(new[] { 1.5, -2.25, 0.125 }, c.GyroBias);
            Assert.Equal(new[] { 10.0, 20.0, -30.0 }, c.MagnetoBias);
            Assert.Equal(new[] { 1.1, 0.9, 1.05 }, c.MagnetoScale);
            Assert.Equal(new[] { 0.5, 0.0, -0.866 }, new[] { c.Vhi.X, c.Vhi.Y, c.Vhi.Z });
            Assert.Equal(new[] { 0.9, 0.1, -0.3, 0.2 }, new[] { c.Qref.W, c.Qref.X, c.Qref.Y, c.Qref.Z });
            Assert.Equal(new[] { 0.6, -0.2, 0.5, 0.1 }, new[] { c.Qrepcal.W, c.Qrepcal.X, c.Qrepcal.Y, c.Qrepcal.Z });
            Assert.Equal((Model3DParts)2, c.Model3DPart);
        }
    }
}
