/*
 * Special folder identifiers 0 to 7; CameraModels and FPModels differ from TreeFolderNames' same
 * names (24, 25).
 */
namespace Ralralin
{
    namespace Application_classes
    {
        public enum SpecialFolderNames
        {
            FPModels = 0,
            CameraModels = 1,
            DecorFiles = 2,
            LinearizationFiles = 3,
            FBPages = 4,
            ImageFiles = 5,
            Addon = 6,
            BGAPI = 7
        }
    }
}
