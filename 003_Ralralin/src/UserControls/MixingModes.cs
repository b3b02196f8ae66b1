/*
 * Lists video mixing modes; None is 0 and the default value.
 */
namespace Ralralin.UserControls
{
    public enum MixingModes { None, Verti1, Horiz1, Verti2, Horiz2, PIP, Blend }

}
