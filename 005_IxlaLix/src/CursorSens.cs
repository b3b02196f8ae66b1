/*
 * Encodes a cursor direction as a signed value: -1 for backward, +1 for forward.
 */
namespace IxlaLix
{
    public enum CursorSens
    {
        backward = -1,
        forward = 1,
    };
}
