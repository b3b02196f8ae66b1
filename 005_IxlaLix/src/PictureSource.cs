/*
 * Lists picture sources, with none at zero, the value an unset field takes.
 */
namespace IxlaLix
{
    public enum PictureSource
    {
        none = 0,
        testPicture = 1,
        defaultPicture = 2,
        selectedPicture = 3,
    }
}
