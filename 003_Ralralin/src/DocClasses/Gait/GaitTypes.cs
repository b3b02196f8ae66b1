namespace Ralralin.DocClasses.Gait
{
    public enum GaitAnalysisTechnics
    {
        IMU,
        FSR,
        Markers3D,
        PKMAS,
    }

    /// <summary>
    /// Which signal of an inertial sensor marks the foot contacts: the acceleration peak of the impact, or the
    /// stillness of the gyroscope while the foot is flat.
    /// </summary>
    public enum GaitContactType
    {
        MaxAccTBBC,
        GyrZeroVelocityContactTBBC,
    }

    /// <summary>
    /// Bit mask, so it can be combined with other flags in a uint.
    /// </summary>
    public struct GaitFlags
    {
        public const uint Backward = 1u;
    }

    /// <summary>
    /// Powers of two, so several gait traits can be OR-ed into one value; autre (0) means no trait
    /// is set.
    /// </summary>
    public enum GaitType
    {
        autre = 0,
        pointe = 1,
        plat = 2,
        talon = 4,
        fauchage = 8,
        rotIntTalon = 16,
        highSpeed = 32,
        normalSpeed = 64,
        lowSpeed = 128,
        jerky = 256,
    }

    public enum Side
    {
        Left,
        Right,
        Both,
        Missing,
    }

    /// <summary>
    /// ParamsCount is last, so its value (23) is the number of parameters and can size arrays; add
    /// new parameters before it.
    /// </summary>
    public enum SupportParameters
    {
        Stance,
        Swing,
        SingleSupport,
        DoubleSupport,
        TerminalStance,
        StancePc,
        SwingPc,
        SingleSupportPc,
        DoubleSupportPc,
        TerminalStancePc,
        StepLength,
        StepLengthN,
        StrideLength,
        StrideLengthN,
        Step,
        StepFreq,
        StepSpeed,
        StepSpeedN,
        Stride,
        StrideFreq,
        StrideSpeed,
        StrideSpeedN,
        OpenFootAngle,
        ParamsCount,
    }
}
