/*
 * Marker shape choices (a 3D number or a sphere) and marker label text choices.
 */
namespace Ralralin.Document_Forms.Kine_Forms
{
    public enum MarkerShapes
    {
        Num3D,
        Sphere,
    }

    public enum MarkerTextTypes
    {
        Num2D,
        Name,
        ShortName,
    }
}
