using System.Xml;

namespace Ralralin.DocClasses
{
    /// <summary>
    /// A document an operation works on.
    /// </summary>
    public interface Operation
    {
    }

    /// <summary>
    /// The document of the front window.
    /// </summary>
    public static class DataDocument
    {
        public static Operation CurrentDocument { get; set; }
    }

    /// <summary>
    /// Video images of a document, one a frame.
    /// </summary>
    public interface IVideoImages
    {
        /// <summary>
        /// Index of the image shown at a time (s).
        /// </summary>
        int GetCurrentImageIndex(float time);
    }

    /// <summary>
    /// A document with videos, whose time events are checked against its recording.
    /// </summary>
    public interface DocForm3 : IDocument, Operation
    {
        IVideoImages m_VideoImages1 { get; }

        /// <summary>
        /// The time an event may take (the asked time, or the nearest one allowed).
        /// </summary>
        float ValidateTimeEventTime(TimeEventClasses.TimeEvent timeEvent, float time);
    }

    /// <summary>
    /// A calibration recording.
    /// </summary>
    public interface CalibrationDoc : IDocument, Operation
    {
    }

    /// <summary>
    /// Settings shared by every document.
    /// </summary>
    public static class PublicSettings
    {
        public class OpenGLSettings
        {
            /// <summary>
            /// Frames a second of the 3D view and of the animations made from it.
            /// </summary>
            public float FrameRate { get; set; } = 25f;
        }

        public static OpenGLSettings OpenGL_Settings { get; } = new OpenGLSettings();
    }

    /// <summary>
    /// Metadata lists (key and value pairs) saved with the documents.
    /// </summary>
    public static class MetaList
    {
        public const string XmlElem_MetaList = "MetaList";
        public const string XmlElem_Meta = "Meta";
        public const string XmlElem_Key = "Key";
        public const string XmlElem_Value = "Value";

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.Add(XmlElem_MetaList);
            dictionary.Add(XmlElem_Meta);
            dictionary.Add(XmlElem_Key);
            dictionary.Add(XmlElem_Value);
        }
    }

    /// <summary>
    /// Recognises the encoded images stored in the documents.
    /// </summary>
    public static class ReadData
    {
        /// <summary>
        /// The first four bytes (little-endian) are those of a JPEG, PNG, GIF, BMP or TIFF image.
        /// </summary>
        public static bool IsMagicNumberVerified(uint magicNumber)
        {
            return (magicNumber & 0x00FFFFFF) == 0x00FFD8FF   // JPEG
                || magicNumber == 0x474E5089                // PNG
                || magicNumber == 0x38464947                // GIF8
                || (magicNumber & 0xFFFF) == 0x4D42         // BM
                || magicNumber == 0x002A4949 || magicNumber == 0x2A004D4D; // TIFF
        }
    }

    /// <summary>
    /// Times of a document that its event list measures from: the first event that is not a
    /// stimulation, the end of the recording, the start of the sequence.
    /// </summary>
    public class DocEventsTimes
    {
        private readonly IDocument doc;

        public DocEventsTimes(IDocument doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// Time (s) of the earliest shown event that is not a stimulation (drawn as a line), -1
        /// when there is none.
        /// </summary>
        public float FirstNonStimTime
        {
            get
            {
                float first = -1;
                if (doc.TimeEvents != null)
                    foreach (TimeEventClasses.TimeEvent te in doc.TimeEvents)
                        if (te.Visible && te.Time >= 0 && te.Shape != TimeEventClasses.TimeEvent.Shapes.Line && (first < 0 || te.Time < first))
                            first = te.Time;
                return first;
            }
        }

        /// <summary>
        /// End of the recording (s).
        /// </summary>
        public float FinalTime { get { return (float)doc.Duration; } }

        /// <summary>
        /// Start of the sequence, in hundredths of a second.
        /// </summary>
        public float Time0 { get { return doc.GetDBTime() / 10f; } }
    }
}

namespace Ralralin.UI
{
    /// <summary>
    /// The thumbnails of the event images.
    /// </summary>
    public static class PanelThumbNails
    {
        /// <summary>
        /// Videos (cameras) an event keeps an image of.
        /// </summary>
        public const int MaxThumbVideo = 16;
    }
}
