/*
 * Five 3D matching levels, from VeryHigh at 0 to VeryLow at 4.
 */
namespace Ralralin.DocClasses.Computer3D
{
    public enum Matching3DLevel
    {
        VeryHigh,
        High,
        Normal,
        Low,
        VeryLow,
    }
}
