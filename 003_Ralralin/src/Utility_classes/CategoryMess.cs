/*
 * Message categories: Unknown is -1 and ErrorMess starts at 1, so Saga3rt is 10 and 0 has no name.
 */
namespace Ralralin.Utility_classes
{
    public enum CategoryMess
    {
        Unknown = -1,
        ErrorMess = 1,
        PVG,
        Error,
        Warning,
        Divers,
        Info,
        InfoDoc,
        SpecialFiles,
        MobiEmgWLErr,
        Saga3rt
    }
}
