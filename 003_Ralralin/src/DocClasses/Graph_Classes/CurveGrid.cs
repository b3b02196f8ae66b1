namespace Ralralin.DocClasses.Graph_Classes
{
    /// <summary>
    /// Grid that the axis drawers of CCurveXY may lay their graduations on; they take it as an
    /// optional argument and draw without one.
    /// </summary>
    public class CurveGrid
    {
    }
}
