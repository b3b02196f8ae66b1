using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;

namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// A key event on the timeline
    /// </summary>
    public class TimeEvent
    {
        /// <summary>
        /// the category (MediaGroup) of the event
        /// when not spécified, it is the category name
        /// of the diffierent sub-categories of time event it belongs to
        /// </summary>
        public string name;
        /// <summary>
        /// the short name of the event
        /// </summary>
        public string shortName;
        /// <summary>
        /// Relative time of the event
        /// </summary>
        public float time;
        /// <summary>
        /// delay before and after event
        /// </summary>
        public float delayBefore;
        /// <summary>
        /// delay before and after event
        /// </summary>
        public float delayAfter;

        /// <summary>
        /// Relative time of the previous event
        /// </summary>
        public float previousTime;
        /// <summary>
        /// Relative time of the first event
        /// </summary>
        public float firstTime;

        /// <summary>
        /// Relative time of the last event
        /// </summary>
        public float lastTime;


        /// <summary>
        /// Sixteen camera image slots indexed by camera number. Unused slots hold null.
        /// </summary>
        private ArrayList alcam;
        // video marks
        private List<bool> updatedImages;
        private string category;
        internal TimeEvent()
        {
            // Pre-filled with 16 nulls so slots can be assigned by index. A plain capacity would
            // leave Count at 0 and every indexer would throw.
            this.alcam = new ArrayList(new object[16]);
            this.updatedImages = new List<bool>(new bool[16]);
        }

        /// <summary>
        /// construct one Time event with a time
        /// </summary>
        /// <param name="index">index of the event</param>
        /// <param name="aTime">relative time of the event</param>
        public TimeEvent(int index, float aTime) : this()
        {
            this.time = aTime;
        }

        /// <summary>
        /// construct one Time event with a time
        /// </summary>
        /// <param name="name">name of the event</param>
        /// <param name="shortName">short name of the event</param>
        /// <param name="aTime">relative time of the event</param>
        /// <param name="category">category of the event</param>
        public TimeEvent(string name, string shortName, float aTime, string category = null) : this()
        {
            this.name = name;
            this.shortName = shortName;
            this.time = aTime;
            // A null category is allowed and is the default.
            this.category = category;
        }
        /// <summary>
        /// contruct one time event with a time
        /// </summary>
        /// <param name="name">name of the event</param>
        /// <param name="shortName">short name of the event</param>
        /// <param name="color">color of the mark</param>
        /// <param name="aTime">relative time of the event</param>
        /// <param name="category">category of the event</param>
        public TimeEvent(string name, string shortName, Color color, float aTime, string category = null) : this(name, shortName, aTime, category)
        {
            // Without this the mark uses the shared default colour, markColor.
            this.color = color;
        }

        /// <summary>
        /// An event imported or read from a file: its shape, grey level, description, category and time.
        /// </summary>
        public TimeEvent(Shapes shape, Color color, string description, string category, float aTime) : this(null, null, color, aTime, category)
        {
            this.flag_Shape = shape;
            this.description = description;
        }

        /// <summary>
        /// Types of the data items shown with an event.
        /// </summary>
        public enum EventTypes { Image, Text, Percent, Markersets }

        /// <summary>
        /// How the time of the event is given.
        /// </summary>
        public enum TimeTypes { Relative, Absolute, Video }

        /// <summary>
        /// Camera positions, as indices into the event's images (Image1 is index 0).
        /// </summary>
        public enum CamType { RightCameraPos = 0, SagittalCameraPos = 2, CameraPos2, CameraPos3, CameraPos4, CameraPos5, CameraPos6, CameraPos7, CameraPos8 }

        /// <summary>
        /// Orders events by time.
        /// </summary>
        public class TimeEventComparer : IComparer<TimeEvent>
        {
            public int Compare(TimeEvent x, TimeEvent y) => x.time.CompareTo(y.time);
        }

        /// <summary>
        /// Element name of an event in XML.
        /// </summary>
        public const string XmlElementName = XmlElem_TimeEvent;

        /// <summary>
        /// Maximum number of video clips (one a camera) an event holds.
        /// </summary>
        public const int MaxClips = Ralralin.UI.PanelThumbNails.MaxThumbVideo;

        /// <summary>
        /// true until the event has been saved or imported
        /// </summary>
        public bool IsNew = true;
        /// <summary>
        /// user tags of the event
        /// </summary>
        public int[] Tag = new int[16];
        /// <summary>
        /// context the event was set in
        /// </summary>
        public string Context = "";
        public bool Deleted;
        /// <summary>
        /// numbers of the event (Number0 is the time in bytes of old files)
        /// </summary>
        public int Number0;
        public int Number1;
        /// <summary>
        /// time as measured by the device that set the event
        /// </summary>
        public float MeasuredTime;
        public TimeTypes TimeType;
        public int SubTimeType;
        /// <summary>
        /// kind of the event as text, e.g. "Left_FC"
        /// </summary>
        public string Type;
        /// <summary>
        /// offset of the event in samples
        /// </summary>
        public int Offset;
        /// <summary>
        /// time of the event in nanoseconds
        /// </summary>
        public long TimeNs;
        public bool Visible = true;
        /// <summary>
        /// channel the event belongs to
        /// </summary>
        public int channel;
        /// <summary>
        /// colour of the band drawn from the event
        /// </summary>
        public Color colorBand = Color.Empty;
        public short DelsysMarkersGroup;
        public string DelsysLabel = "";
        public uint ControllerID;
        /// <summary>
        /// label of the event in a C3D file
        /// </summary>
        public string c3dLabel = "";
        public int SignalRepeationTableIndex;
        /// <summary>
        /// the time of the event is a time of the video
        /// </summary>
        public bool VideoTime;
        /// <summary>
        /// the event is a stop
        /// </summary>
        public bool Stop1;
        /// <summary>
        /// the subject walks on freely after the event (no stop follows)
        /// </summary>
        public bool NoStop;
        /// <summary>
        /// times of the stops of the event
        /// </summary>
        public List<float> Stops = new List<float>();
        /// <summary>
        /// texts and images shown with the event
        /// </summary>
        public List<DataItem> DataItems = new List<DataItem>();
        /// <summary>
        /// one video clip a camera (null where the camera has none)
        /// </summary>
        public TimeEventClip[] Clips = new TimeEventClip[MaxClips];

        /// <summary>
        /// Adds count stops at time 0.
        /// </summary>
        public void AddStops(int count)
        {
            for (int i = 0; i < count; i++)
                Stops.Add(0f);
        }

        /// <summary>
        /// Drops the clips, so that they are taken again from the videos.
        /// </summary>
        public void ClipsToClear()
        {
            for (int i = 0; i < Clips.Length; i++)
                Clips[i] = null;
        }

        /// <summary>
        /// A copy sharing this event's lists and clips.
        /// </summary>
        public TimeEvent ShallowClone() => (TimeEvent)MemberwiseClone();

        /// <summary>
        /// Reads one data item (frame, type, position, size, text size and value); false for an unknown type.
        /// </summary>
        public static bool ReadDataItem(BinaryReader reader, out DataItem dataItem)
        {
            dataItem = new DataItem
            {
                Frame = reader.ReadInt32(),
                Type = (EventTypes)reader.ReadInt32(),
                X = reader.ReadInt32(),
                Y = reader.ReadInt32(),
                Width = reader.ReadInt32(),
                Height = reader.ReadInt32(),
                TextSize = reader.ReadInt32(),
                Value = reader.ReadString(),
            };
            return Enum.IsDefined(typeof(EventTypes), dataItem.Type);
        }

        /// <summary>
        /// the name of the event
        /// </summary>
        public string Name { get => this.name; set => this.name = value; }
        /// <summary>
        /// the short name of the event
        /// </summary>
        public string ShortName { get => this.shortName; set => this.shortName = value; }

        /// <summary>
        /// relative time 
        /// </summary>
        public float Time { get => this.time; set => this.time = value; }

        /// <summary>
        /// delay before event
        /// </summary>
        public float DelayBefore { get => this.delayBefore; set => this.delayBefore = value; }
        /// <summary>
        /// delay after event
        /// </summary>
        public float DelayAfter { get => this.delayAfter; set => this.delayAfter = value; }

        /// <summary>
        /// the cetegory of the event
        /// </summary>
        public string Category { get => this.category; set => this.category = value; }

        /// <summary>
        /// the measured time rounded to 1/10000 s to display
        /// </summary>
        public string TimeString => Utilities.FormatTime(this.Time, TimeEvent.TimeFormat);
        /// <summary>
        /// a standard time format to display
        /// </summary>
        static public Utilities.TimeFormat TimeFormat => Utilities.TimeFormat.Second4;

        /// <summary>
        /// get the travel time from the previous event
        /// </summary>
        public float TimeFromPreviousTime { get => this.time - this.previousTime; set => this.previousTime = this.time - value; }
        /// <summary>
        /// get the travel time from the first event
        /// </summary>
        public float TimeFromFirstTime { get => this.time - this.firstTime; set => this.firstTime = this.time - value; }

        /// <summary>
        /// get the travel time from the first event
        /// </summary>
        public float Tp100 { get => this.time - this.firstTime; }
        /// <summary>
        /// short name of the event
        /// </summary>
        public static int flag_ShortMark = 1;
        /// <summary>
        /// the shape of the mark on the TimeLine to display
        /// </summary>
        public enum Shapes { Standard, Dashed, Dotted, Verti, Squarre, Circle, TriangleDown, TriangleUp, Cross, Star, X1, Down, Up, Hexagon, MedioLat, Line, FootStrike, FootToFloor, VideoImage }
        TimeEvent.Shapes flag_Shape = TimeEvent.Shapes.Circle;
        /// <summary>
        /// set the shape of the mark to display
        /// </summary>
        public TimeEvent.Shapes Shape { get => this.flag_Shape; set => this.flag_Shape = value; }
        /// <summary>
        /// the type of the object (TimeEvent by default)
        /// </summary>
        public static Type TEtype = typeof(TimeEvent);

        static Color markColor = Color.MediumSeaGreen;
        /// <summary>
        /// Every new event starts with the shared default mark colour.
        /// </summary>
        private Color color = markColor;

        /// <summary>
        /// the color of the images mark to display 
        /// </summary>
        public Color Color { get => this.color; set => this.color = value; }

        private string description;
        /// <summary>
        /// to get a text describing the event (the given description, or its name and time)
        /// </summary>
        public string Description
        {
            get => this.description ?? string.Format("Event at {0}", (this.name + " : ") + Utilities.FormatTime((float)this.Time, TimeEvent.TimeFormat));
            set => this.description = value;
        }

        /// <summary>
        /// the image of the rigth camera of the event
        /// </summary>
        public Image Image1 => GetImage((int)CamType.RightCameraPos);
        /// <summary>
        /// the image of the left camera of the event
        /// </summary>
        public Image Image2 => null;
        /// <summary>
        /// the image of the Sagital camera of the event
        /// </summary>
        public Image Image3 => GetImage((int)CamType.SagittalCameraPos);
        /// <summary>
        /// the image of the camera 4 of the event
        /// </summary>
        public Image Image4 => GetImage((int)CamType.CameraPos2);
        /// <summary>
        /// the image of the camera 5 of the event
        /// </summary>
        public Image Image5 => GetImage((int)CamType.CameraPos3);
        /// <summary>
        /// the image of the camera 6 of the event
        /// </summary>
        public Image Image6 => GetImage((int)CamType.CameraPos4);
        /// <summary>
        /// the image of the camera 7 of the event
        /// </summary>
        public Image Image7 => GetImage((int)CamType.CameraPos5);
        /// <summary>
        /// the image of the camera 8 of the event
        /// </summary>
        public Image Image8 => GetImage((int)CamType.CameraPos6);
        /// <summary>
        /// the image of the camera 9 of the event
        /// </summary>
        public Image Image9 => GetImage((int)CamType.CameraPos7);
        /// <summary>
        /// the image of the camera 10 of the event
        /// </summary>
        public Image Image10 => GetImage((int)CamType.CameraPos8);


        /// <summary>
        /// list of Images updated
        /// </summary>
        /// <param name="updated">updated state to set</param>
        public void SetImagesUpdated(bool updated)
        {
        }

        /// <summary>
        /// check if the number of video is correct
        /// </summary>
        /// <param name="nbVideo">number of videos</param>
        public void VerifyImagesDataMembers(int nbVideo)
        {
        }

        /// <summary>
        /// check if all the videos were updated
        /// </summary>
        /// <returns> true if all the videos were updated</returns>
        public bool ImagesUpdated()
        {
            return false;
        }

        /// <summary>
        ///  check if the video of camera is  updated
        /// </summary>
        /// <param name="nuCamera">Number of camera</param>
        /// <returns> if the video of camera is  updated</returns>
        public bool ImageUpdated(int nuCamera)
        {
            return false;
        }
        /// <summary>
        /// get one image
        /// </summary>
        /// <param name="nuCamera">Number of camera</param>
        /// <returns>the image of the camera</returns>
        public Image GetImage(int nuCamera)
        {
            // Throws for a camera number outside 0–15. An empty slot returns null.
            return (Image)this.alcam[nuCamera];
        }
        /// <summary>
        /// insert an image in the Images of the event
        /// </summary>
        /// <param name="image">image to insert</param>
        public void PushImage(Image image)
        {
            if (image == null)
                return;
            // Fills only the first seven slots. When they are all occupied the image is dropped
            // without notice.
            for (int index = 0; index < 7; ++index)
            {
                if (this.alcam[index] == null)
                {
                    this.alcam[index] = image;
                    break;
                }
            }
        }
        /// <summary>
        /// insert  an image in the Images of the event
        /// </summary>
        /// <param name="nuCamera">Number of camera</param>
        /// <param name="image">image to insert</param>
        public void SetImage(int nuCamera, Image image)
        {
            this.alcam[nuCamera] = image;
        }
        /// <summary>
        /// remove all the images in the event
        /// </summary>
        public void ClearImages()
        {
            for (int index = 0; index < 16; ++index)
                this.alcam[index] = null;
        }
        /// <summary>
        /// from a binery formatter read binary format of th video in the input stream
        /// </summary>
        /// <param name="formatter">binary formatter</param>
        /// <param name="aStream">input stream</param>
        public void GetImagesFrom(BinaryFormatter formatter, Stream aStream)
        {
        }
        /// <summary>
        /// from a writer read binary format of th video 
        /// </summary>
        /// <param name="writer">binary writer</param>
        /// <param name="imageFormat">format of the images</param>
        public void PushImages(BinaryWriter writer, ImageFormat imageFormat)
        {
        }
        /// <summary>
        /// from a reader read binary format of th video in a file
        /// </summary>
        /// <param name="reader">binary reader</param>
        public void GetImagesFrom(BinaryReader reader)
        {
        }
        /// <summary>
        /// save th event Images to a files
        /// </summary>
        /// <param name="baseName">base name of the files</param>
        /// <param name="idx">index of the event</param>
        /// <param name="digit">number of digits of the index</param>
        /// <param name="scale">scale of the images</param>
        public void SaveImages(string baseName, int idx, int digit, float scale)
        {
        }
        /// <summary>
        /// Files the event's images were saved to.
        /// </summary>
        public List<System.IO.FileInfo> ImageFiles = new List<System.IO.FileInfo>();

        /// <summary>
        /// Gives another event this one's name, time, category, type, description, shape and colour.
        /// </summary>
        public void CopyTo(TimeEvent target)
        {
            target.name = name;
            target.shortName = shortName;
            target.time = time;
            target.Category = Category;
            target.Type = Type;
            target.description = description;
            target.Shape = Shape;
            target.Color = Color;
        }

        /// <summary>
        /// create and initialize a copy of the event
        /// </summary>
        /// <returns>Return the copy of of the event</returns>
        public TimeEvent Copy()
        {
            // The copy does not carry over the category, shape, delays, or previous, first and
            // last times.
            TimeEvent timeEvent = new TimeEvent(this.name, this.shortName, this.time);
            timeEvent.Color = this.Color;
            // Images and their update flags are copied only when ImagesUpdated is true. Otherwise
            // the copy starts with all 16 slots empty.
            if (this.ImagesUpdated())
            {
                timeEvent.updatedImages = new List<bool>(this.updatedImages);
                for (int index = 0; index < 16; ++index)
                {
                    // The image objects are shared by reference, so disposing one also affects the
                    // other event.
                    timeEvent.alcam[index] = this.alcam[index];
                    timeEvent.updatedImages[index] = this.updatedImages[index];
                }
            }
            return timeEvent;
        }
        /// <summary>
        /// the time of the event to display
        /// </summary>
        /// <returns>the formatted time</returns>
        public override string ToString() => Utilities.FormatTime(this.Time, TimeEvent.TimeFormat);

        /// <summary>
        /// to get the index of the event (time converted to travel index)
        /// </summary>
        public int TravelIndex
        {
            get
            {
                // Converts seconds to hundredths, rounded half up for positive times: 1.234 s
                // gives 123 and 1.235 s gives 124.
                return (int)(0.5 + this.Time * 100);
            }
        }

        /// <summary>
        /// is the time of event A less the time of event B
        /// </summary>
        /// <param name="teA">event A</param>
        /// <param name="teB">event B</param>
        public static bool operator <=(TimeEvent teA, TimeEvent teB) => teA.time <= teB.time;
        /// <summary>
        /// is the time of event A greater or equal the time of event B
        /// </summary>
        /// <param name="teA">event A</param>
        /// <param name="teB">event B</param>
        public static bool operator >=(TimeEvent teA, TimeEvent teB) => teA.time >= teB.time;
        /// <summary>
        /// is the time of event A lower the time of event B
        /// </summary>
        /// <param name="teA">event A</param>
        /// <param name="teB">event B</param>
        public static bool operator <(TimeEvent teA, TimeEvent teB) => teA.time < teB.time;
        /// <summary>
        /// is the time of event A greater the time of event B
        /// </summary>
        /// <param name="teA">event A</param>
        /// <param name="teB">event B</param>
        public static bool operator >(TimeEvent teA, TimeEvent teB) => teA.time > teB.time;
        /// <summary>
        /// the time between event A and event B
        /// </summary>
        /// <param name="teA">event A</param>
        /// <param name="teB">event B</param>
        public static float operator -(TimeEvent teA, TimeEvent teB) => teA.time - teB.time;

        /// <summary>
        /// the default name to address the xml setting
        /// </summary>
        public const string XmlElem_TimeEvent = "TimeEvent";

        /// <summary>
        /// completer le dictionnosire avec les nom des balise et des attribut
        /// pour accelerer le readet le writign xml
        /// </summary>
        /// <param name="dictionary">xml dictionary</param>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }
        /// <summary>
        /// build an inst from the contents of a xml reader
        /// </summary>
        /// <param name="reader">xml reader</param>
        public static TimeEvent GetFrom(XmlReader reader)
        {
            TimeEvent timeEvent = new TimeEvent();
            timeEvent.name = reader.GetAttribute("name");
            timeEvent.shortName = reader.GetAttribute("shortName");
            // Throws when "time" is missing or not a valid XML double. PutTo writes it in the
            // culture-invariant XML format.
            timeEvent.time = (float)reader.ValueAsDouble(reader.GetAttribute("time"));
            string a;
            if ((a = reader.GetAttribute("IsNew")) != null) timeEvent.IsNew = XmlConvert.ToBoolean(a);
            timeEvent.Context = reader.GetAttribute("Context") ?? "";
            timeEvent.description = reader.GetAttribute("Description");
            if ((a = reader.GetAttribute("Deleted")) != null) timeEvent.Deleted = XmlConvert.ToBoolean(a);
            if ((a = reader.GetAttribute("Number0")) != null) timeEvent.Number0 = XmlConvert.ToInt32(a);
            if ((a = reader.GetAttribute("Number1")) != null) timeEvent.Number1 = XmlConvert.ToInt32(a);
            if ((a = reader.GetAttribute("Shape")) != null) timeEvent.flag_Shape = (Shapes)Enum.Parse(typeof(Shapes), a);
            if ((a = reader.GetAttribute("Color")) != null) timeEvent.color = Color.FromArgb(XmlConvert.ToInt32(a));
            if ((a = reader.GetAttribute("MeasuredTime")) != null) timeEvent.MeasuredTime = XmlConvert.ToSingle(a);
            if ((a = reader.GetAttribute("TimeType")) != null) timeEvent.TimeType = (TimeTypes)Enum.Parse(typeof(TimeTypes), a);
            if ((a = reader.GetAttribute("SubTimeType")) != null) timeEvent.SubTimeType = XmlConvert.ToInt32(a);
            if ((a = reader.GetAttribute("Visible")) != null) timeEvent.Visible = XmlConvert.ToBoolean(a);
            if ((a = reader.GetAttribute("Channel")) != null) timeEvent.channel = XmlConvert.ToInt32(a);
            if ((a = reader.GetAttribute("ColorBand")) != null) timeEvent.colorBand = Color.FromArgb(XmlConvert.ToInt32(a));
            timeEvent.category = reader.GetAttribute("TimeEventCategory");
            if ((a = reader.GetAttribute("DelsysMarkerGroup")) != null) timeEvent.DelsysMarkersGroup = XmlConvert.ToInt16(a);
            timeEvent.DelsysLabel = reader.GetAttribute("BioDelsysLabel") ?? "";
            if ((a = reader.GetAttribute("ControllerID")) != null) timeEvent.ControllerID = XmlConvert.ToUInt32(a);
            timeEvent.c3dLabel = reader.GetAttribute("c3dLabel") ?? "";
            if ((a = reader.GetAttribute("SignalRepeationTableIndex")) != null) timeEvent.SignalRepeationTableIndex = XmlConvert.ToInt32(a);

            if (reader.IsEmptyElement)
            {
                reader.Read();
                return timeEvent;
            }
            reader.ReadStartElement(XmlElementName);
            if (reader.IsStartElement("Tags"))
            {
                bool empty = reader.IsEmptyElement;
                reader.ReadStartElement("Tags");
                for (int i = 0; reader.IsStartElement("Tag"); i++)
                {
                    int tag = XmlConvert.ToInt32(reader.GetAttribute("Tag"));
                    if (i < timeEvent.Tag.Length)
                        timeEvent.Tag[i] = tag;
                    reader.Skip();
                }
                if (!empty)
                    reader.ReadEndElement();
            }
            while (reader.IsStartElement("Stop"))
            {
                timeEvent.Stops.Add(XmlConvert.ToSingle(reader.GetAttribute("Time")));
                reader.Skip();
            }
            while (reader.IsStartElement() && Enum.IsDefined(typeof(EventTypes), reader.LocalName))
            {
                timeEvent.DataItems.Add(new DataItem
                {
                    Type = (EventTypes)Enum.Parse(typeof(EventTypes), reader.LocalName),
                    Frame = XmlConvert.ToInt32(reader.GetAttribute("Frame")),
                    X = XmlConvert.ToInt32(reader.GetAttribute("X")),
                    Y = XmlConvert.ToInt32(reader.GetAttribute("Y")),
                    Width = XmlConvert.ToInt32(reader.GetAttribute("Width")),
                    Height = XmlConvert.ToInt32(reader.GetAttribute("Height")),
                    TextSize = XmlConvert.ToInt32(reader.GetAttribute("TextSize")),
                    Value = reader.GetAttribute("Name"),
                });
                reader.Skip();
            }
            reader.ReadEndElement();
            return timeEvent;
        }

        /// <summary>
        /// write the event as one element
        /// </summary>
        /// <param name="writer">xml writer</param>
        public void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElementName);
            PutTo(writer, writer is XmlDictionaryWriter);
            writer.WriteAttributeString("IsNew", XmlConvert.ToString(IsNew));
            writer.WriteAttributeString("Context", Context ?? "");
            if (description != null)
                writer.WriteAttributeString("Description", description);
            writer.WriteAttributeString("Deleted", XmlConvert.ToString(Deleted));
            writer.WriteAttributeString("Number0", XmlConvert.ToString(Number0));
            writer.WriteAttributeString("Number1", XmlConvert.ToString(Number1));
            writer.WriteAttributeString("Shape", flag_Shape.ToString());
            writer.WriteAttributeString("Color", XmlConvert.ToString(color.ToArgb()));
            writer.WriteAttributeString("MeasuredTime", XmlConvert.ToString(MeasuredTime));
            writer.WriteAttributeString("TimeType", TimeType.ToString());
            writer.WriteAttributeString("SubTimeType", XmlConvert.ToString(SubTimeType));
            writer.WriteAttributeString("Visible", XmlConvert.ToString(Visible));
            writer.WriteAttributeString("Channel", XmlConvert.ToString(channel));
            writer.WriteAttributeString("ColorBand", XmlConvert.ToString(colorBand.ToArgb()));
            if (category != null)
                writer.WriteAttributeString("TimeEventCategory", category);
            writer.WriteAttributeString("DelsysMarkerGroup", XmlConvert.ToString(DelsysMarkersGroup));
            writer.WriteAttributeString("BioDelsysLabel", DelsysLabel ?? "");
            writer.WriteAttributeString("ControllerID", XmlConvert.ToString(ControllerID));
            writer.WriteAttributeString("c3dLabel", c3dLabel ?? "");
            writer.WriteAttributeString("SignalRepeationTableIndex", XmlConvert.ToString(SignalRepeationTableIndex));

            writer.WriteStartElement("Tags");
            foreach (int tag in Tag)
            {
                writer.WriteStartElement("Tag");
                writer.WriteAttributeString("Tag", XmlConvert.ToString(tag));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            foreach (float stop in Stops)
            {
                writer.WriteStartElement("Stop");
                writer.WriteAttributeString("Time", XmlConvert.ToString(stop));
                writer.WriteEndElement();
            }
            foreach (DataItem item in DataItems)
            {
                writer.WriteStartElement(item.Type.ToString());
                writer.WriteAttributeString("Frame", XmlConvert.ToString(item.Frame));
                writer.WriteAttributeString("X", XmlConvert.ToString(item.X));
                writer.WriteAttributeString("Y", XmlConvert.ToString(item.Y));
                writer.WriteAttributeString("Width", XmlConvert.ToString(item.Width));
                writer.WriteAttributeString("Height", XmlConvert.ToString(item.Height));
                writer.WriteAttributeString("TextSize", XmlConvert.ToString(item.TextSize));
                writer.WriteAttributeString("Name", item.Value ?? "");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// write the element content into a writer
        /// </summary>
        /// <param name="writer">xml writer</param>
        /// <param name="writerIsBinary">true when the writer is binary</param>
        public virtual void PutTo(XmlWriter writer, bool writerIsBinary)
        {
            // Writes attributes only. The caller must already have opened the element.
            writer.WriteAttributeString("name", this.name);
            writer.WriteAttributeString("shortName", this.shortName);
            writer.WriteAttributeString("time", XmlConvert.ToString(this.time));
        }
    }
}
