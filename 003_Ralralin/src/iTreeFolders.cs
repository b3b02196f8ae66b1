/*
 * Tree folders as uint bit flags, none 0 and one bit each from 1 to 512, so sets combine by OR,
 * e.g. Coordinates3D | Calibration = 132.
 */
namespace Ralralin
{
    namespace Application_classes
    {
        public enum iTreeFolders : uint
        {
            none = 0,
            Org2DCoordinates = 1,
            Id2DCoordinates = 2,
            Coordinates3D = 4,
            MarkersDefinitions = 8,
            SticksDefinitions = 16,
            BodyModel = 32,
            Imported3DCoordinates = 64,
            Calibration = 128,
            CameraModels = 256,
            PlansDefinitions = 512
        };
    }
}
