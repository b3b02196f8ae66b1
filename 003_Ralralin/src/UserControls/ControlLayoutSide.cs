/*
 * Sides are bits: adding fullHeightOrWidth 0x10 makes left 0x1 into leftFullHeight 0x11; ANDing
 * with notFullHeightOrWidthMask 0xEF clears it.
 */
namespace Ralralin.UserControls
{
    public enum ControlLayoutSide
    {
        nowhere = 0x0, left = 0x1, top = 0x2, right = 0x4, bottom = 0x8, fullHeightOrWidth = 0x10, leftFullHeight = 0x11, topFullWidth = 0x12,
        rightFullHeight = 0x14, bottomFullWidth = 0x18, inplace = 0x20, notFullHeightOrWidthMask = 0xEF,
        Left = left, Top = top, Right = right, Bottom = bottom, up = top, down = bottom
    }
}
