using System.Linq;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// Indicates the type of data stored in the channel.
    /// </summary>
    public enum WlChannelTypes
    {
        /// <summary>
        /// Channels of type EMG are sampled at 2000 Hz and band-pass filtered from  20 to 850 Hz
        /// </summary>
        EMG,

        /// <summary>
        /// Channels of type accelerometer can come from an Accelerometer stream or a
        /// built in accelerometer streamed by a sensor with Orientation.
        /// </summary>
        ACC,

        /// <summary>
        /// Channels of type Gyroscope contain the angular velocity of a Gyroscope stream or a
        /// built in Gyroscope streamed by a sensor with Orientation.
        /// </summary>
        GYRO,

        /// <summary>
        /// Channels of type Magnetometer contain the Magnetic fields of a Gyroscope strem or a
        /// built in Magnetometer streamed by a sensor with Orientation.
        /// </summary>
        MAGN,

        /// <summary>
        /// Channels of type FSR contain pressure values from a Force Sensing Resistors.
        /// </summary>
        FSR,

        /// <summary>
        /// Channels of type Euler contain PitchRollYaw values reported by a sensor. The angle values are
        /// calculated based on accelerometer, gyroscope and magnetometer data.
        /// </summary>
        ORIENTATION,

        /// <summary>
        /// If a sensor is capable of Streaming orientation data, ORIENTATION_ACCURACY may be used for
        /// streaming an accuracy estimation of the orientation data reported from the sensor.
        /// Not all sensors will stream this data. If not streamed this data will be marked as UNKNOWN
        /// in the aggregator data files (.acc, .mag, .gyro,. euler)
        /// </summary>
        ORIENTATION_ACCURACY,

        /// <summary>
        /// If streaming for GeneralData is enabled, a sensor will stream a channel 
        /// of this type that is not common to all supported sensors, and will be saved
        /// to file with a GENERAL label.
        /// </summary>
        GENERAL,

        /// <summary>
        /// Channel type added for xsens angle values. 2, 5, 8, 11...: range -120 to 220°; otherwise: -180 : 180° range
        /// </summary>
        ANGLE,

        /// <summary>
        /// WitMotion temperature channel type
        /// </summary>
        TEMP,
        /// <summary>
        /// TIME carries no doc comment.
        /// </summary>
        TIME,

        /// <summary>
        /// Names the channel classes of each sensor family use for the same streams.
        /// </summary>
        NONE, Accelero, Gyro, Magneto, Simu, DelsysFSR, DelsysOrient, DelsysOrientAccuracy, Pressure, RigidBody, GenericService,
        ACQUI_TIME_COARSE, ACQUI_TIME_FINE,
        acceleroChannelType, gyroChannelType, magnetoChannelType, quaternionChannelType,
        kAccelerometers, kGyroscope, kMagnetometers, kQuaternions, kRotationMatrix, kTemperature, kEulerAngles, kRssi,
        kLinearAcceleration, kFreeAcceleration, kTimestamp,
        sensorAccelero, sensorGyro, sensorMagneto, sensorAngle, sensorQuaternion,
        wcAccelerometricX, wcAccelerometricY, wcAccelerometricZ, wcElectric, wcAngleEulerPsi, wcAngleEulerTheta, wcAngleEulerPhi,
        wcAngularRate, wcMagneticFlux, wcMagneticFluxX, wcMagneticFluxY, wcMagneticFluxZ, wcGyroscopic
    }
}
