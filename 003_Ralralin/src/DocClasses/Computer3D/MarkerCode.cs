/*
 * Declares an internal class that has no members or behaviour.
 */
namespace Ralralin.DocClasses.Computer3D
{
    internal class MarkerCode
    {
    }
}
