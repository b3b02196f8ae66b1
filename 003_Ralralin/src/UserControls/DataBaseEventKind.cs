/*
 * The kinds are distinct bits 1, 2 and 4, so ORing them gives a mask.
 */
namespace Ralralin.UserControls
{
    public struct DataBaseEventKind
    {
        public const uint infoToDisplay = 1;
        public const uint testImported = 2;
        public const uint testsImportEnded = 4;
    }
}
