/*
 * Trigger sources with implicit values: Software 0, Line1 to Line8 as 1 to 8, CC1 to CC4 as 9 to
 * 12, then 13 to 20.
 */
namespace Ralralin
{
    public enum TriggerSources
    {
        Software,
        Line1,
        Line2,
        Line3,
        Line4,
        Line5,
        Line6,
        Line7,
        Line8,
        CC1,
        CC2,
        CC3,
        CC4,
        ShaftEncoderModuleOut,
        FrequencyConverter,
        Timer1Start,
        Timer1End,
        Counter1Start,
        Counter1End,
        UserOutput1,
        UserOutput2
    }
}
