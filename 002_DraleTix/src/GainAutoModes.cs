namespace Ralralin
{
    /// <summary>
    /// Continous is spelled this way on purpose, because renaming a member breaks any code that
    /// uses the name.
    /// </summary>
    public enum GainAutoModes
    {
        Off,        // The camera does not adjust the Gain.
        Once,       // When GainAuto is set to Once, the camera adjusts Gain once until the target for the average pixel value is reached. After the adjustment, GainAuto is automatically set to Off.
        Continous   // When GainAuto is set to Continuously, the camera continuously adjusts the Gain to reach the target that is set for the average pixel value.
    }
}
