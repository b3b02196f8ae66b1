/*
 * Both enums start at unknown, 0; the Gait names alias initial and final.
 */
namespace Ralralin.UserControls
{
    public enum PSTsContactPhases { unknown, initial, final, GaitInitialContactPhase = initial, GaitEndContactPhase = final }

    public enum PSTsMarkerTypes { unknown, LeftHeel, LeftToe, RightHeel, RightToe }
}
