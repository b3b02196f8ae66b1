/*
 * Enums for graphs give the reason a graph changed, the kind of graph and how time events are
 * displayed on it.
 */
namespace Ralralin.DocClasses.Graph_Classes
{
    public enum GraphChangeReasons
    {
        /// <summary>
        /// unkown is -1, so defChanged starts at 0 and the named reasons run from 0 to 3.
        /// </summary>
        unkown = -1,
        defChanged,
        markRemoved,
        colorChanged,
        thicknessChanged,
    }

    public enum GraphTypes
    {
        /// <summary>
        /// kUndefined is 0, the default value of an unset field of this type.
        /// </summary>
        kUndefined,
        k1KineXYZ,
        kKinesXYZ,
        kAnimKineXYZ,
        k1Kine2D,
        kKines2D,
        kAnimKine2D,
        k1Kine3D,
        kKines3D,
        kAnimKine3D,
        kMonoVar,
        kMultiVar,
        kVary_Varx,
        kFPForce,
        kFPForcePosition,
        kIdentifier2D,
        k1KineXYZIdent,
        k1Kine3DIdent,
    }

    public enum TEsdisplayedMode
    {
        None,
        All,
        ByCategories,
    }
}
