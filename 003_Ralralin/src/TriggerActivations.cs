/*
 * Trigger activation conditions: three edge kinds, then two levels, implicit 0–4.
 */
namespace Ralralin
{
    public enum TriggerActivations
    {
        RisingEdge,
        FallingEdge,
        AnyEdge,
        LevelHigh,
        LevelLow
    }
}
