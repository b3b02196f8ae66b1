/*
 * Names parts of a box: NONE 0, four edges, four corners and INSIDE_BODY 9. The UPPER, CENTER and
 * LOWER names are aliases, so UPPER_LEFT equals TOPLEFT, 5.
 */
namespace Ralralin.Utility_classes
{
    public enum RESIZE_BOX
    {
        NONE,
        TOP,
        RIGHT,
        BOTTOM,
        LEFT,
        TOPLEFT,
        TOPRIGHT,
        BOTTOMRIGHT,
        BOTTOMLEFT,
        INSIDE_BODY,
        UPPER_LEFT = TOPLEFT,
        UPPER_CENTER = TOP,
        UPPER_RIGHT = TOPRIGHT,
        CENTER_LEFT = LEFT,
        LOWER_LEFT = BOTTOMLEFT,
        LOWER_CENTER = BOTTOM,
        LOWER_RIGHT = BOTTOMRIGHT
    }
}
