/*
 * Static lookups over channel kinds. VarPairsByType gives the group a reading belongs to: the X, Y
 * and Z axes of acceleration or magnetic flux, or the psi, theta and phi Euler angles.
 * BridgeElectronicsType gives the sensor channel type that delivers a kind. Neither keeps state,
 * and both return any kind they do not list unchanged, so they can be called in any order.
 */
namespace Ralralin.WirelessSensor
{
    public partial class WlSensor
    {
        /// <summary>
        /// The channel kinds measured together with this one: the three axes of one measure,
        /// or the kind alone.
        /// </summary>
        public static WlChannelTypes[] VarPairsByType(WlChannelTypes type)
        {
            // Any member of a group gives the whole group in fixed order, as a new array on each
            // call: wcAccelerometricY gives X, Y, Z. wcMagneticFlux has no axis, so it falls to
            // default and comes back alone.
            switch (type)
            {
                case WlChannelTypes.wcAccelerometricX:
                case WlChannelTypes.wcAccelerometricY:
                case WlChannelTypes.wcAccelerometricZ:
                    return new[] { WlChannelTypes.wcAccelerometricX, WlChannelTypes.wcAccelerometricY, WlChannelTypes.wcAccelerometricZ };
                case WlChannelTypes.wcMagneticFluxX:
                case WlChannelTypes.wcMagneticFluxY:
                case WlChannelTypes.wcMagneticFluxZ:
                    return new[] { WlChannelTypes.wcMagneticFluxX, WlChannelTypes.wcMagneticFluxY, WlChannelTypes.wcMagneticFluxZ };
                case WlChannelTypes.wcAngleEulerPsi:
                case WlChannelTypes.wcAngleEulerTheta:
                case WlChannelTypes.wcAngleEulerPhi:
                    return new[] { WlChannelTypes.wcAngleEulerPsi, WlChannelTypes.wcAngleEulerTheta, WlChannelTypes.wcAngleEulerPhi };
                default:
                    return new[] { type };
            }
        }

        /// <summary>
        /// The sensor channel type whose electronics deliver a channel kind.
        /// </summary>
        public static WlChannelTypes BridgeElectronicsType(WlChannelTypes type)
        {
            // Sensor types themselves reach default and map to themselves, so ACC gives ACC and a
            // result can be passed in again without change.
            switch (type)
            {
                case WlChannelTypes.wcAccelerometricX:
                case WlChannelTypes.wcAccelerometricY:
                case WlChannelTypes.wcAccelerometricZ:
                    return WlChannelTypes.ACC;
                case WlChannelTypes.wcElectric:
                    return WlChannelTypes.EMG;
                case WlChannelTypes.wcAngleEulerPsi:
                case WlChannelTypes.wcAngleEulerTheta:
                case WlChannelTypes.wcAngleEulerPhi:
                    return WlChannelTypes.ORIENTATION;
                case WlChannelTypes.wcAngularRate:
                case WlChannelTypes.wcGyroscopic:
                    return WlChannelTypes.GYRO;
                case WlChannelTypes.wcMagneticFlux:
                case WlChannelTypes.wcMagneticFluxX:
                case WlChannelTypes.wcMagneticFluxY:
                case WlChannelTypes.wcMagneticFluxZ:
                    return WlChannelTypes.MAGN;
                default:
                    return type;
            }
        }
    }
}
