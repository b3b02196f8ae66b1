/*
 * Keeps the element names of the test record's XML and loads them into an XmlDictionary, which
 * gives each added string the next integer key. GetXmlDictionary creates a dictionary when given
 * null, fills it through CompleteDictionary and returns it, so the keys depend on the order of the
 * Add calls below.
 */
using System.Xml;
using Ralralin.DB;

namespace Ralralin.DocClasses
{
    public class XmlDocElements
    {
        /// <summary>
        /// The XML uses these returned strings, and some differ from the property names, such as
        /// "FileRecord" here and "CommonMovieStartTime" for CommonMoviesStartTime.
        /// </summary>
        public static string DocRecord => "FileRecord";
        public static string Name => "Name";
        public static string TestNumber => "TestNumber";
        public static string CaptureDate => "CaptureDate";
        public static string ImageRateBase => "ImageRateBase";
        public static string ImageCount => "ImageCount";
        public static string ImageStep => "ImageStep";
        public static string TriggerOffset => "TriggerOffset";
        public static string MarkerCaptureCameraCount => "MarkerCaptureCameraCount";
        public static string RealMarkersCount => "RealMarkersCount";
        public static string VirtualMarkersCount => "VirtualMarkersCount";
        public static string ADConfigurationFile => "ADConfigurationFile";
        public static string ADDataFile => "ADDataFile";
        public static string MobiEmgBTFile => "MobiEmgBTFile";
        public static string MicroStrainFile => "MicroStrainFile";
        public static string Data3DFile => "Data3DFile";
        public static string TimeEventsFile => "TimeEventsFile";
        public static string MeasuresFile => "MeasuresFile";
        public static string FootscanFile => "FootscanFile";
        public static string PhotoFile => "PhotoFile";
        public static string CommentFile => "CommentFile";
        public static string MarkersDefinitionFile => "MarkersDefinitionFile";
        public static string SegmentsDefinitionFile => "SegmentsDefinitionFile";
        public static string BodyModelFile => "BodyModelFile";
        public static string VariablesDefinitionFile => "VariablesDefinitionFile";
        public static string PlansDefinitionFile => "PlansDefinitionFile";
        public static string GraphicsDefinitionFile => "GraphicsDefinitionFile";
        public static string DecorFile => "DecorFile";
        public static string InformationFile => "InformationFile";
        public static string GaitFile => "GaitFile";
        public static string MoviesFile => "MoviesFile";
        public static string CommonMoviesStartTime => "CommonMovieStartTime";
        public static string CommonMoviesOffset => "CommonMovieOffset";
        public static string VideoOffsets => "VideoOffsets";
        public static string VideoOffsetValues => "VideoOffsetValue";
        public static string VideoFrameRate => "FrameRate";

        /// <summary>
        /// The keys follow the order of the Add calls. On an empty dictionary RealMarkersCount gets
        /// key 9, but when readOld inserts the older "MarkerDefinitionFile" name after
        /// MarkerCaptureCameraCount, it gets 10 and every later name moves up by one.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary, bool readOld)
        {
            dictionary.Add(DocRecord);
            dictionary.Add(Name);
            dictionary.Add(TestNumber);
            dictionary.Add(CaptureDate);
            dictionary.Add(ImageRateBase);
            dictionary.Add(ImageCount);
            dictionary.Add(ImageStep);
            dictionary.Add(TriggerOffset);
            dictionary.Add(MarkerCaptureCameraCount);
            if (readOld)
                dictionary.Add("MarkerDefinitionFile");
            dictionary.Add(RealMarkersCount);
            dictionary.Add(VirtualMarkersCount);
            dictionary.Add(ADConfigurationFile);
            dictionary.Add(ADDataFile);
            dictionary.Add(MobiEmgBTFile);
            dictionary.Add(MicroStrainFile);
            dictionary.Add(Data3DFile);
            dictionary.Add(TimeEventsFile);
            dictionary.Add(MeasuresFile);
            dictionary.Add(FootscanFile);
            dictionary.Add(PhotoFile);
            dictionary.Add(CommentFile);
            dictionary.Add(MarkersDefinitionFile);
            dictionary.Add(SegmentsDefinitionFile);
            dictionary.Add(BodyModelFile);
            dictionary.Add(VariablesDefinitionFile);
            dictionary.Add(PlansDefinitionFile);
            dictionary.Add(GraphicsDefinitionFile);
            dictionary.Add(DecorFile);
            dictionary.Add(InformationFile);
            dictionary.Add(GaitFile);
            dictionary.Add(MoviesFile);
            dictionary.Add(CommonMoviesStartTime);
            dictionary.Add(CommonMoviesOffset);
            dictionary.Add(VideoOffsets);
            dictionary.Add(VideoOffsetValues);
            dictionary.Add(VideoFrameRate);
        }

        /// <summary>
        /// A dictionary passed in keeps its own entries, and these names are added after them, so
        /// their keys start at its current count.
        /// </summary>
        public static XmlDictionary GetXmlDictionary(XmlDictionary dictionary, bool readOld)
        {
            if (dictionary == null)
                dictionary = new XmlDictionary();

            XmlDocElements.CompleteDictionary(dictionary, readOld);

            return dictionary;
        }

    }
}
