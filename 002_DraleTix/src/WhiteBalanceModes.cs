namespace Ralralin
{
    /// <summary>
    /// The modes are ordered Off, Once, Continous, the same order as GainAutoModes.
    /// </summary>
    public enum WhiteBalanceModes
    {
        Off,        // The camera does not adjust the White Balance. There is no regulation that has to reach a target value.
        Once,       // When BalanceWhiteAuto is set to Once, the camera adjusts the White Balance once until a target for the average pixel value is reached and then it set to Off.
        Continous   // When BalanceWhiteAuto is set to Continuously, the camera continuously adjusts the White Balance to reach the target that is set for the average pixel value.
    }
}
