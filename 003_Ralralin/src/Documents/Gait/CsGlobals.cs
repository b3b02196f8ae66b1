namespace Ralralin.Documents.Gait
{
    /// <summary>
    /// Names of the sensor variables of a document; a sensor's own variable is named "name(sensor)".
    /// </summary>
    public static class CsGlobals
    {
        /// <summary>Euler angles of a sensor (its yaw, the heading).</summary>
        public const string sCWlPoseComponents_EA = "Euler angles";
        /// <summary>Inertial measurement of a foot sensor (its pitch).</summary>
        public const string sCWlInertiaMeasurement = "Inertial measurement";
        public const string sCWlAcceleration_GCS = "Acceleration GCS";
        public const string sCWlAcceleration_SCS = "Acceleration SCS";
    }
}
