/*
 * Pose component ids: q0 to q3 are 0 to 3 and other is 25. None is 26, so a default value is q0,
 * not None.
 */
namespace Ralralin.WirelessSensor
{
    public enum WlPoseComponents
    {
        q0, q1, q2, q3, roll, pitch, yaw, X, Y, Z, VX, VY, VZ, AccX, AccY, AccZ, acc,
        FilAccX, FilAccY,FilAccZ,FilAcc,accXVar,accYVar,accZVar,accVar,other,
        None, All, Quaternion, QW, QX, QY, QZ, Roll, Pitch, Yaw, Tilt, Twist, Pan, AX, AY, AZ, EulerXYZ, EulerZYZ, YawWx, YawWxInP, YawWxInR, YawWxInY
    }
}
