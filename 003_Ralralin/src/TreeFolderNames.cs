/*
 * Data tree folder identifiers with explicit values 0 to 35, grouped as session items, primary
 * data, and secondary data with definitions, with LAST = 36 one past the final member.
 */
namespace Ralralin
{
    namespace Application_classes
    {
        public enum TreeFolderNames
        {
            Sessions_Data = 0,
            DefaultDataTree = 1,
            SessionsList = 2,
            CommentsFiles = 3,
            QuickTimeMovie = 4,
            QuickTimeDVMovie = 5,
            Photo = 6,
            SubjectInfo = 7,
            GaitCalibation = 8,
            BodyModel = 9,
            TimeEvents = 10,
            Measures = 11,
            Footscan = 12,

            /// <summary>
            /// PrimaryData (13) and SecondaryData (19) head their groups, and the members after
            /// each follow consecutively.
            /// </summary>
            PrimaryData = 13,
            Coordinates3D = 14,
            Id2DCoordinates = 15,
            Org2DCoordinates = 16,
            AnalogData = 17,
            DigitalData = 18,

            SecondaryData = 19,
            VarToDataFile = 20,
            DataFileToVar = 21,
            Imported3DCoordinates = 22,
            Calibration = 23,
            CameraModels = 24,
            FPModels = 25,
            ConfigFiles = 26,
            Definitions = 27,
            PlansDefinitions = 28,
            VariablesDefinitions = 29,
            GraphsDefinitions = 30,
            MarkersDefinitions = 31,
            SticksDefinitions = 32,
            ReportsDefinitions = 33,
            ScriptsDefinitions = 34,
            DynMeasuresDeinitions = 35,

            /// <summary>
            /// LAST equals the member count, 36, so it can size an array indexed by these values or
            /// bound a loop from 0.
            /// </summary>
            LAST = 36
        }
    }
}
