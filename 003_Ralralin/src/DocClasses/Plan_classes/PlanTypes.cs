/*
 * Ways of defining a plane, from points or markers, axes or a reference plan; kUndefined is 0.
 */
namespace Ralralin.DocClasses.Plan_classes
{
    public enum PlanTypes
    {
        kUndefined,
        k3Points,
        k3Markers,
        kTrajAndAxis,
        k2PointsAndAxis,
        k2MarkersAndAxis,
        kRefPlan,
        k2MarkersAndProj,
        kPerpendToAxis,
    }
}
