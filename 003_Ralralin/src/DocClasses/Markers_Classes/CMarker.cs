/*
 * Holds one stick (Baton) that links up to three markers, each by a number and a name, together
 * with display flags, a color and two scale values. Numbers and names are kept in step against a
 * CMarkers set by UpdateNamesFrom and UpdateNumbersFrom, with 0 meaning no marker. A stick is read
 * from an XML element by the static GetFrom, written by PutTo, or read field by field from a
 * binary stream. CompleteDictionary registers the XML names so binary XML readers and writers can
 * share them. The Changed flag records edits made through Visible and is cleared after an XML
 * load.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Diagnostics;

using Ralralin.DocClasses;

namespace Ralralin.DocClasses.Markers_Classes
{
    public partial class Baton
    {
        /// <summary>
        /// Label of the stick itself, e.g. "S5" from CSegments.GetNewBaton; getM1 puts it in front
        /// of the marker text and the binary GetFrom reads it, but the XML form neither writes nor
        /// reads it.
        /// </summary>
        string  _name;
        /// <summary>
        /// Marker numbers at the stick's ends; 0 means no marker, which getM1 shows as
        /// NotNumberedMarkerString and CSegments.Clean treats as a missing end for the first two.
        /// </summary>
        short   _number1, _number2, _number3;
        /// <summary>
        /// Marker names matching the numbers; the Marker setters fill them from text ending in four
        /// digits, and UpdateNamesFrom fills them from a CMarkers lookup.
        /// </summary>
        string  _name1, _name2, _name3;

        // flags related stuff
        bool    _visible;
        /// <summary>
        /// Bit set of kVisibleBaton, kOnly3DBaton and kMarkedBaton; only the constructors and the
        /// binary GetFrom keep the kVisibleBaton bit and _visible in agreement, since the Visible
        /// setter leaves _flags alone.
        /// </summary>
        uint    _flags;

        // marquage visuel
        System.Drawing.Color    _color;

        // Distances of the stick setting
        float                   _proxiScale, _distantScale;

        // flags
        public const uint   kVisibleBaton = 0x1;            // 0b_0000_0001
        public const uint   kOnly3DBaton = 0x2;             // 0b_0000_0010
        public const uint   kMarkedBaton = 0x4;             // 0b_0000_0100

        public const string XmlElem_Baton = "Baton";
        /// <summary>
        /// Set by the Visible setter and by CSegments.SetColor, copied by Copy and cleared by the
        /// XML GetFrom; the Color, Flags and scale setters do not touch it.
        /// </summary>
        bool    _changed;

        /// <summary>
        /// Text put in place of the four digits when the first number is 0, so such a stick still
        /// gets a readable label; it is a static field, not a constant, so it can be changed at run
        /// time.
        /// </summary>
        public static string    NotNumberedMarkerString = "??";

        // Constructors
        public Baton()
        {
        }

        /// <summary>
        /// Both filling constructors start the stick visible, with _visible true and _flags equal
        /// to kVisibleBaton so the two agree; the parameterless one leaves every field at its
        /// default for Copy or GetFrom to fill.
        /// </summary>
        public Baton(short number1, short number2, System.Drawing.Color color)
        {
            _number1 = number1;
            _number2 = number2;
            _color = color;
            _visible = true;
            _flags = kVisibleBaton;
        }

        public Baton(short number1, short number2, string name)
        {
            _number1 = number1;
            _number2 = number2;
            _name = name;
            _visible = true;
            _flags = kVisibleBaton;
        }

        /// <summary>
        /// Builds the stick-qualified label of the first end: Name "S3", _name1 "Knee" and Number1
        /// 7 give "S3_Knee0007", while Number1 0 gives "S3_Knee??".
        /// </summary>
        string getM1()
        {
            if (0 == Number1)
                // This is not really the number of the first marker, but the number of the
                // Not Numbered marker that was found tp define the first extremity of the stick.
                return (Name + '_' + _name1 + NotNumberedMarkerString);
            else
                return (Name + '_' + _name1 + Number1.ToString("0000"));
        }
        /// <summary>
        /// Goes through Marker1, so only _name1 changes: the four trailing characters are dropped
        /// and _number1 keeps its value.
        /// </summary>
        void setM1( string a )
        {
            Marker1 = a;
        }

        /// <summary>
        /// Virtual so a subclass can return its own type; the base version creates an empty stick
        /// and fills it through Copy(Baton).
        /// </summary>
        public virtual Baton Copy()
        {
            Baton baton = new Baton();
            baton.Copy(this);
            return( baton );
        }

        /// <summary>
        /// Copies Changed as well, so the copy reports the same edit state as the source; Color is
        /// a struct and is copied by value.
        /// </summary>
        public void Copy( Baton srcBaton )
        {
            _name = srcBaton._name;
            _number1 = srcBaton._number1;
            _number2 = srcBaton._number2;
            _number3 = srcBaton._number3;
            _name1 = srcBaton._name1;
            _name2 = srcBaton._name2;
            _name3 = srcBaton._name3;
            _visible = srcBaton._visible;
            _flags = srcBaton._flags;
            _color = srcBaton._color;
            _proxiScale = srcBaton._proxiScale;
            _distantScale = srcBaton._distantScale;
            _changed = srcBaton._changed;
        }

        // Properties
        public string Name
        {
            get { return (_name); }
            set { _name = value; }
        }
        public short Number1
        {
            get { return (_number1); }
            set { _number1 = value; }
        }
        public string Marker1
        {
            // Unlike getM1, this getter omits Name and pads zero to "0000" instead of using
            // NotNumberedMarkerString.
            get { return (_name1 + _number1.ToString("0000")); }
             // Treats the last four characters as the number and keeps only what comes before
             // them, e.g. "Knee0007" sets _name1 to "Knee"; the digits are not parsed, and a value
             // shorter than four characters makes Substring throw ArgumentOutOfRangeException.
             set
            {
                _name1 = value.Substring(0, value.Length - 4);
            }
        }
        public short Number2
        {
            get { return (_number2); }
            set { _number2 = value; }
        }
        public string Marker2
        {
            get { return (_name2 + _number2.ToString("0000")); }
            // Same rule as Marker1: only the part before the last four characters is stored.
            set
            {
                _name2 = value.Substring(0, value.Length - 4);
            }
        }
        public short Number3
        {
            get { return (_number3); }
            set { _number3 = value; }
        }
        public string Marker3
        {
            get { return (_name3 + _number3.ToString("0000")); }
            set
            {
                _name3 = value.Substring(0, value.Length - 4);
            }
        }
        public bool Visible
        {
            get { return (_visible); }
            // Changed is raised only on a real change, so setting the same value again, as
            // AllVisible may do across many sticks, marks nothing.
            set
            {
                    if (_visible != value)
                    {
                        _visible = value;
                        Changed = true;
                    }
            }
        }

        // Flags
        public uint Flags
        {
            get
            {
                return (_flags);
            }
            set
            {
                _flags = value;
            }
        }

        public System.Drawing.Color Color
        {
            get { return (_color); }
            set { _color = value; }
        }

        public float ProxiScale
        {
            get { return (_proxiScale); }
            set { _proxiScale = value; }
        }

        public float DistantScale
        {
            get { return (_distantScale); }
            set { _distantScale = value; }
        }

        public bool Changed
        {
            get { return (_changed); }
            set { _changed = value; }
        }

        /// <summary>
        /// Looks up each of the three numbers in markers; when no marker is returned for a number,
        /// the previous name is kept.
        /// </summary>
        public void UpdateNamesFrom(CMarkers markers)
        {
            Marker m;
            if ((m = markers.GetMarkerByNumber(_number1)) != null)
                _name1 = m.Name;
            if ((m = markers.GetMarkerByNumber(_number2)) != null)
                _name2 = m.Name;
            if ((m = markers.GetMarkerByNumber(_number3)) != null)
                _name3 = m.Name;
        }
        /// <summary>
        /// Reverse of UpdateNamesFrom: each name is looked up and a positive result becomes the
        /// number, cast to short, while a result of 0 or less sets the number to 0. If "Knee" now
        /// maps to 12 while Number1 is 7, the change is printed to the debug output and Number1
        /// becomes 12; a result of 0 lets CSegments.Clean drop the stick.
        /// </summary>
        public void UpdateNumbersFrom(CMarkers markers)
        {
            int markerNumber;

            if ((markerNumber = markers.GetNumberByName(_name1)) > 0)
            {
                if (markerNumber != Number1)
                    Debug.Print("Numéro du marqueur modifié de " + Number1 + " à " + markerNumber);
                Number1 = (short)markerNumber;
            }
            else
                Number1 = 0;

            if ((markerNumber = markers.GetNumberByName(_name2)) > 0)
            {
                if (markerNumber != Number2)
                    Debug.Print("Numéro du marqueur modifié de " + Number2 + " à " + markerNumber);
                Number2 = (short)markerNumber;
            }
            else
                Number2 = 0;

            if ((markerNumber = markers.GetNumberByName(_name3)) > 0)
            {
                if (markerNumber != Number3)
                    Debug.Print("Numéro du marqueur modifié de " + Number3 + " à " + markerNumber);
                Number3 = (short)markerNumber;
            }
            else
                Number3 = 0;
        }

        /// <summary>
        /// Adds the element name and the nine attribute names in a fixed order; binary XML keys
        /// only line up when the reader and writer dictionaries are built in the same order, which
        /// CSegments achieves by using one shared dictionary.
        /// </summary>
        public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
        {
            dictionary.Add(XmlElem_Baton);
            dictionary.Add(XmlAtt_em_Numero_1);
            dictionary.Add(XmlAtt_em_Numero_2);
            dictionary.Add(XmlAtt_em_Numero_3);
            dictionary.Add(XmlAtt_em_Nom_1);
            dictionary.Add(XmlAtt_em_Nom_2);
            dictionary.Add(XmlAtt_em_Nom_3);
            dictionary.Add(XmlAtt_em_Color);
            dictionary.Add(XmlAtt_em_CompressScale);
            dictionary.Add(XmlAtt_em_ExpandScale);
        }

        // Manipulation XML pour instances uniques
        public static Baton GetFrom(XmlReader reader)
        {
            // Returns null without moving the reader, leaving the caller to skip the unknown
            // element.
            if (reader.LocalName != XmlElem_Baton)
                return (null);

            Baton aBaton = new Baton();

            // A missing attribute gives null, which Convert turns into 0; text that is not a
            // number throws FormatException.
            aBaton._number1 = Convert.ToInt16(reader.GetAttribute(XmlAtt_em_Numero_1, XmlNS_Baton));
            aBaton._number2 = Convert.ToInt16(reader.GetAttribute(XmlAtt_em_Numero_2, XmlNS_Baton));
            aBaton._number3 = Convert.ToInt16(reader.GetAttribute(XmlAtt_em_Numero_3, XmlNS_Baton));
            aBaton._name1 = reader.GetAttribute(XmlAtt_em_Nom_1, XmlNS_Baton);
            aBaton._name2 = reader.GetAttribute(XmlAtt_em_Nom_2, XmlNS_Baton);
            aBaton._name3 = reader.GetAttribute(XmlAtt_em_Nom_3, XmlNS_Baton);
            // Color is stored as hexadecimal ARGB: "FFFFFFFF" parses to -1, which FromArgb turns
            // into opaque white, and a missing attribute gives 0, fully transparent black.
            int ARGB = Convert.ToInt32(reader.GetAttribute(XmlAtt_em_Color, XmlNS_Baton), 16);
            aBaton.Color = System.Drawing.Color.FromArgb(ARGB);
            // Both scales are parsed with the current culture, the same one PutTo formats with, so
            // a file must be read under a culture with the same decimal separator.
            aBaton._proxiScale = Convert.ToSingle(reader.GetAttribute(XmlAtt_em_CompressScale, XmlNS_Baton));
            aBaton._distantScale = Convert.ToSingle(reader.GetAttribute(XmlAtt_em_ExpandScale, XmlNS_Baton));
            // Name and flags are not part of the XML form, so a stick loaded here has no name,
            // Flags 0 and Visible false.
            aBaton.Changed = false;

            // Skip moves past the whole element and leaves the reader on the next node, which is
            // why loadFromXml does not read again after a successful GetFrom.
            reader.Skip();
            return( aBaton );
        }

        /// <summary>
        /// Writes every attribute in the XmlNS_Baton namespace, matching what GetFrom queries; the
        /// name, flags and Changed state are not written.
        /// </summary>
        public virtual void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_Baton, XmlNS_Baton);
            writer.WriteAttributeString(XmlAtt_em_Numero_1, XmlNS_Baton, _number1.ToString());
            writer.WriteAttributeString(XmlAtt_em_Numero_2, XmlNS_Baton, _number2.ToString());
            writer.WriteAttributeString(XmlAtt_em_Numero_3, XmlNS_Baton, _number3.ToString());
            writer.WriteAttributeString(XmlAtt_em_Nom_1, XmlNS_Baton, _name1);
            writer.WriteAttributeString(XmlAtt_em_Nom_2, XmlNS_Baton, _name2);
            writer.WriteAttributeString(XmlAtt_em_Nom_3, XmlNS_Baton, _name3);
            // ToArgb as uppercase hex with no padding, e.g. white gives "FFFFFFFF", which GetFrom
            // reads back with base 16.
            writer.WriteAttributeString(XmlAtt_em_Color, XmlNS_Baton, _color.ToArgb().ToString("X"));
            writer.WriteAttributeString(XmlAtt_em_CompressScale, XmlNS_Baton, _proxiScale.ToString());
            writer.WriteAttributeString(XmlAtt_em_ExpandScale, XmlNS_Baton, _distantScale.ToString());
            writer.WriteEndElement();
        }

        // Manipulation binaire pour instances uniques standalone
        public void GetFrom(BinaryReader bReader)
        {
            // Fields come in a fixed order: the name, three Int16 numbers, three names, UInt32
            // flags, an Int32 ARGB color and two singles, so the stream must have been written in
            // exactly that order; Changed is left untouched.
            _name = bReader.ReadString();
            _number1 = bReader.ReadInt16();
            _number2 = bReader.ReadInt16();
            _number3 = bReader.ReadInt16();
            _name1 = bReader.ReadString();
            _name2 = bReader.ReadString();
            _name3 = bReader.ReadString();
            _flags = bReader.ReadUInt32();
            // Visibility is not stored separately in this form but derived from the flag bit.
            _visible = (_flags & kVisibleBaton) != 0;
            _color = System.Drawing.Color.FromArgb(bReader.ReadInt32());
            _proxiScale = bReader.ReadSingle();
            _distantScale = bReader.ReadSingle();
        }
    }

    // flags
    public struct BatonFlags
    {
        /// <summary>
        /// Static fields rather than constants, carrying the same bit values as Baton's k constants
        /// under shorter names.
        /// </summary>
        public static uint  Visible = Baton.kVisibleBaton;
        public static uint  Only3D  = Baton.kOnly3DBaton;
        public static uint  Marked = Baton.kMarkedBaton;
    };
}
