/*
 * Enums for markers give the dynamic measure kinds, the drawing modes of 2D markers and of markers
 * in general, and which marker property is meant.
 */
namespace Ralralin.DocClasses.Markers_Classes
{
    public enum DynMeasureTypes
    {
        Angle3Pts,
        AngleVerti,
        AngleHori,
    }

    public enum Marker2DDisplayModes
    {
        Graphic,
        Num,
        Name,
        ShortName,
    }

    public enum MarkerParam
    {
        /// <summary>
        /// Unknown is -1, so Number starts at 0.
        /// </summary>
        Unknown = -1,
        Number,
        Name,
        ShortName,
        MarkerVisible,
        Visible,
        Color,
        Radius,
        Interpolable,
    }

    public enum MarkersDisplayModes
    {
        None,
        Cross,
        Squarre,
        Circle,
        FilledSquarre,
        FilledCircle,
        Number,
    }

    /// <summary>
    /// Holds four of the seven MarkersDisplayModes names but at other values (Number is 3 here and
    /// 6 there), so convert between the two by name, not by number.
    /// </summary>
    public enum MarkersDisplayShapes
    {
        Cross,
        Squarre,
        Circle,
        Number,
    }
}
