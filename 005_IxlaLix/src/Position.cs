/*
 * Names the four corners clockwise from topLeft, numbered 0 to 3.
 */
namespace IxlaLix
{
    public enum Position
    {
        topLeft = 0,
        topRight = 1,
        bottomRight = 2,
        bottomLeft = 3,
    };
}
