namespace Ralralin.Utility_classes
{
    /// <summary>
    /// NONE is 0, meaning no edge or corner is grabbed.
    /// </summary>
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
        BOTTOMLEFT
    }
}
