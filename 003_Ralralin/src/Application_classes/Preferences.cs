/*
 * Keeps the program's settings as one shared static instance per category, and saves them to and
 * loads them from a single XML file with one element per category. Most categories write their
 * writable public properties by reflection and their text-convertible public fields through
 * PutFields. They read them back in a loop that offers each element first to GetField, then to a
 * property of the same name parsed through that type's static Parse, and otherwise logs it and
 * steps over one node. The static GetPreferences creates the nested acquisition categories, hands
 * each category element to its reader through ReadCategories, and makes sure the keyboard category
 * has an entry for every function; PutPreferences writes the categories in a fixed order. Several
 * categories also offer reflection-based Copy and Equals, VideoPref and B3DViewPref record in bit
 * flags which groups of settings differ, and Get<T> finds a setting by name across the categories.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.Application_classes
{
    /// <summary>
    /// Everything below is static or nested. The readers set property values on the shared static
    /// instance named in their code, while GetField and PutFields work on the instance the method
    /// is called on; the two coincide when these methods run on the shared instances, as the static
    /// GetPreferences and PutPreferences call them.
    /// </summary>
    public class Preferences
    {
        /// <summary>
        /// Only Culture and DateTimeFormat have setters here; every other setting is a public
        /// field, which PutFields and GetField carry. A new field of a text type is therefore saved
        /// and loaded with no further code.
        /// </summary>
        public class GeneralitiesPref
        {
            /// <summary>
            /// As a public int field it is a text value, so PutFields also writes it, under the
            /// name culture, after the Culture element written from the property. On load both set
            /// this same field, and the later culture element gives the final value.
            /// </summary>
            public int culture;
            public int Culture { get => culture; set => culture = value; }   // Language (cf Application_classes.Preferences.Language) ou +
            public bool paletteOnRightClick;

            /// <summary>
            /// Read by GetDefaultPhoto; a null, empty or absent path falls back to the embedded
            /// empty image.
            /// </summary>
            public string defaultImageFile;      // image du profil utilisateur qui apparait dans la fiche "nouveau patient" quand pas d'photo (choisi par l'utilisateur parmi les photos ajoutées),

            public HelpLanguage helpCulture;    // langue des bulles d'aide
            /// <summary>
            /// The setter is private, yet PropertyInfo.CanWrite is true for it, so Copy, Equals and
            /// PutPreferences all visit it like Culture.
            /// </summary>
            public string DateTimeFormat { get; private set; } // format date/heure : imposé par la langue d'affichage choisie, permet de lire les CSV et C3D avec dates au format français

            // Debug mode
            public bool DebugMode;
            /// <summary>
            /// Enums are saved by member name, so renaming a member of LogFileFolderModes makes an
            /// older file fail on this element, and that failure stops the rest of the file from
            /// loading.
            /// </summary>
            public LogFileFolderModes LogFileFolderMode;
            public string LogFileFolder;
            public int LogMaxFileSize;  // taille max du fichier de log, ie nb de caractères affichés

            // headerFot: police de caractères des entêtes
            public System.Drawing.FontStyle HeaderFontstyle;
            // headerColors : couleurs des entêtes
            public System.Drawing.Color HeaderBackColor;
            /// <summary>
            /// Colors are value types with a converter from text, so PutFields stores them through
            /// ColorConverter's invariant string and GetField converts that string back. The
            /// FontStyle above is an enum: a combination is written as a comma list such as Bold,
            /// Italic, which EnumConverter reads back.
            /// </summary>
            public System.Drawing.Color HeaderForeColor;

            public bool AddAddedDocAsLink;  // pour les formulaires, quand on ajoute un document : true= alors affichage du doc en lien, false = doc en .../html


            /// <summary>
            /// Has no setter, so the reflection loops in Copy, Equals and PutPreferences pass over
            /// it; it is computed again on each read from the installed UI culture and the culture
            /// number.
            /// </summary>
            public CultureInfo CultureInfoInUse => Localization.GetCultureInfo(CultureInfo.InstalledUICulture, culture);

            /// <summary>
            /// Keeps the machine's culture for names and dates, with the dot as decimal separator,
            /// so that the numbers the program's files hold read the same on every machine.
            /// </summary>
            public static void FixMachineCulture()
            {
                // CurrentCulture can be read-only; the clone is writable, which the separator
                // changes below need.
                CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                culture.NumberFormat.NumberDecimalSeparator = ".";
                // Keeps the two separators apart: a culture that groups with dots and writes
                // decimals with a comma, as de-DE does, turns 1.234,5 into 1,234.5.
                if (culture.NumberFormat.NumberGroupSeparator == ".")
                    culture.NumberFormat.NumberGroupSeparator = ",";
                // Setting both the current thread and the default for new threads makes threads
                // started later parse and print numbers the same way; threads already running keep
                // the culture they had.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }


            /// <summary>
            /// Copies by reflection each public property that has a setter, taking values from this
            /// instance and setting them on a new one; reference values end up shared by the two
            /// objects.
            /// </summary>
            public GeneralitiesPref Copy()
            {
                GeneralitiesPref copy = new GeneralitiesPref();
                System.Reflection.PropertyInfo[] properties = typeof(GeneralitiesPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var propertyInfo in properties.Where(p => p.CanWrite))
                {
                    var value = propertyInfo.GetValue(this, null);
                    propertyInfo.SetValue(copy, value, null);
                }
                return copy;
            }

            /// <summary>
            /// Compares the properties that have a setter and stops at the first pair that differs.
            /// Screen values are the one exception: two Screen objects that name the same device
            /// count as equal even when Equals says otherwise.
            /// </summary>
            public bool Equals(GeneralitiesPref pref)
            {
                System.Reflection.PropertyInfo[] properties = typeof(GeneralitiesPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var p in properties.Where(p => p.CanWrite))
                {
                    var v1 = p.GetValue(this, null);
                    var v2 = p.GetValue(pref, null);
                    if (!v1.Equals(v2))
                    {
                        if (v1 is System.Windows.Forms.Screen)
                        {
                            bool same = (v1 as System.Windows.Forms.Screen).DeviceName == (v2 as System.Windows.Forms.Screen).DeviceName;
                            if (same)
                                continue;
                        }
                        return false;
                    }
                }
                return true;
            }

            public string CategoryName => "Generalities";

            /// <summary>
            /// Runs with the reader on the first node inside GeneralitiesPref and returns with it
            /// on that element's end tag, which it leaves for ReadCategories to step past.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(GeneralitiesPref).GetProperties();
                // The only exit is this category's end tag: GetField and
                // ReadElementContentAsString move past each element they consume, and every other
                // node is stepped over one at a time below.
                while (!(reader.LocalName.Equals("GeneralitiesPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    // Fields are tried before properties, so if a field and a property shared an
                    // element name the property would never be read.
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        //  recherche du nom de l'élément du fichier de préférence
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        // String.Equals compares ordinally, so element names must match property
                        // names exactly, case included.
                        if (reader.Name.Equals(propertyInfo.Name))
                        {   //  mise à jour de sa valeur
                            // Looks up a public static Parse(string) on the property's own type
                            // and calls it by reflection, so every property named here needs a
                            // type with such a method. The raw element text is passed in. A type
                            // without Parse, or text that Parse rejects, throws out of this
                            // method.
                            // Text is taken as it is (string has no Parse), as PutPreferences writes it.
                            if (propertyInfo.PropertyType == typeof(string))
                                propertyInfo.SetValue(Preferences.Generalities, reader.ReadElementContentAsString(), null);
                            else
                            propertyInfo.SetValue(Preferences.Generalities, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);

                            break;
                        }
                        // Reached only when the last property did not match either. An unknown
                        // element holding text therefore produces three log lines, one each for
                        // its start tag, its text node (whose name is empty) and its end tag,
                        // before the loop reaches the next known element.
                        if (i == properties.Length - 1)
                        {   //  Si nom d'élément non trouvé dans liste des propriété : message et on skip la ligne 
                            Utilities.LogMessage("Warning", "Unknown element in preferences file generalities # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the writable properties first, taken from the shared
            /// Preferences.Generalities, then the public fields of this instance through PutFields,
            /// all inside one GeneralitiesPref element; the reader accepts them in any order.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {

                writer.WriteStartElement("GeneralitiesPref");

                System.Reflection.PropertyInfo[] properties = typeof(GeneralitiesPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        // Strings go in as they are; other values go through ToString, and the
                        // matching Parse method reads that text back on load.
                        if (propertyInfo.PropertyType == typeof(string))
                            writer.WriteElementString(propertyInfo.Name, (propertyInfo.GetValue(Preferences.Generalities, null) as string));
                        else
                            writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Generalities, null).ToString());
                    }
                }

                PutFields(writer, this);
                // WriteFullEndElement always writes a separate end tag, even with no content.
                // ReadCategories skips a self-closing element, so an empty category still gets an
                // end tag for its reader to stop on.
                writer.WriteFullEndElement();
            }

            /// <summary>
            /// Returns the user's chosen image when its file exists, otherwise the embedded empty
            /// image. File.Exists is false for a null or empty path, so an unset preference also
            /// falls back.
            /// </summary>
            public Image GetDefaultPhoto()
            {
                // Image.FromFile keeps the file locked while the image lives. The MemoryStream is
                // left open because Image.FromStream needs its stream for the image's whole life.
                if (File.Exists(defaultImageFile))
                    return Image.FromFile(defaultImageFile);
                else
                    return Image.FromStream(new System.IO.MemoryStream(Ralralin.Properties.Resources.empty));
            }
        }

        /// <summary>
        /// Four flags, all public fields, so GetField and PutFields carry them. The property path
        /// of the reader sees only CategoryName, which has no setter.
        /// </summary>
        public class PrintingPref
        {
            public bool printInfo;
            public bool printPhoto;
            public bool printComment;
            public bool printBorder;

            public string CategoryName => "Printing";

            /// <summary>
            /// Same reading loop as the general category: fields first, then a property of that
            /// name, then log and step one node. The difference is that bool properties go through
            /// TryParse instead of Parse.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(PrintingPref).GetProperties();
                while (!(reader.LocalName.Equals("PrintingPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            string s = reader.ReadElementContentAsString();
                            // bool.TryParse accepts True or False in any case, with surrounding
                            // whitespace. Text it rejects leaves the property as it was instead of
                            // throwing out of the load.
                            if (propertyInfo.PropertyType == typeof(bool))
                            {
                                if (bool.TryParse(s, out bool res))
                                    propertyInfo.SetValue(Preferences.Printing, res);
                            }
                            else
                                propertyInfo.SetValue(Preferences.Printing, propertyInfo.PropertyType.InvokeMember("Parse",
                                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                    null, null, new string[] { s }), null);

                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            // Logged as an error here but as a warning in the general category;
                            // the handling is the same.
                            Utilities.LogMessage("Error", "Unknown element in preferences file printing # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Property values come from the shared Preferences.Printing and field values from this
            /// instance, each as an element named after its member.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("PrintingPref");

                System.Reflection.PropertyInfo[] properties = typeof(PrintingPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Printing, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Layout choices for views, all public fields; the enum-typed DefaultTEsLocation is stored
        /// by member name.
        /// </summary>
        public class ViewsPref
        {
            // Page de contrôle mode Analyse et Capture si la page appelante ne l'impose pas (tests par exemple)     : il s'agit selon le mode des contrôles
            public enum DefaultCtrlLocationOnView
            {
                askToUser, // Demander à l'utilisateur #
                nowhere, // ne rien faire
                clmAddLeft, // Ajouter à gauche de la vue #
                clmAddTop, // Ajouter au-dessus de la vue #
                clmAddRight, // Ajouter à droite de la vue #
                clmAddBottom // Ajouter en dessous de la vue  #
            };
            public int MaxAutoGraphCount;       // For the 'Analyze/Automatic' method, maximum number of graphs displayed
            public bool PlaceComparisonsAlongVerticalAxisFirst;        // For the 'Analyze/Automatic' method, CLM-SD analysis, Place tests & varaiables comparisons along Vertical Axis first
            public bool ThreeTestsCompInRowCol;             // window size preference for 3 tests comparisons : 2 rows/1 col or 2 cols/1 row
            public bool ThreeVideoInRowCol;             // window size preference for 3 videos : 2 rows/1 col or 2 cols/1 row

            /// <summary>
            /// Read through EnumConverter: a name that is not a member of DefaultCtrlLocationOnView
            /// throws and stops the rest of the file from loading.
            /// </summary>
            public DefaultCtrlLocationOnView DefaultTEsLocation;
            public string CategoryName => "Views";

            /// <summary>
            /// Reads up to the ViewsPref end tag but not past it. bool properties use TryParse; any
            /// other property type must offer a public static Parse.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(ViewsPref).GetProperties();
                while (!(reader.LocalName.Equals("ViewsPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            string s = reader.ReadElementContentAsString();
                            if (propertyInfo.PropertyType == typeof(bool))
                            {
                                if (bool.TryParse(s, out bool res))
                                    propertyInfo.SetValue(Preferences.Views, res);
                            }
                            else
                                propertyInfo.SetValue(Preferences.Views, propertyInfo.PropertyType.InvokeMember("Parse",
                                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                    null, null, new string[] { s }), null);

                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            Utilities.LogMessage("Error", "Unknown element in preferences file Views # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Skips setter-less properties with continue instead of wrapping the write in an if;
            /// the elements written are the same as in the other categories.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("ViewsPref");

                System.Reflection.PropertyInfo[] properties = typeof(ViewsPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (!propertyInfo.CanWrite)
                        continue;

                    writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Views, null).ToString());
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Video capture, playback and screen-recording settings. Both properties and fields are
        /// stored under element names ending in Elm, so only this class's GetPreferences, which
        /// adds the same suffix, reads them back.
        /// </summary>
        public class VideoPref
        {
            public bool Activate;

            public bool DirectShowUsedToCapture;

            public int NumOfCam;

            public bool UseDefaultTempFolderForTempAvi;
            /// <summary>
            /// A List is not a text value, so PutFields does not write it and GetField cannot fill
            /// it.
            /// </summary>
            public List<string> TempAviStorageFolders;
            public bool MjpegCompatible;   //  Flag MJPEG dans l'index de l'avi (0) + paramètre dans l'entête Odml

            //  Multi Camera Cap Driver pour les webcams
            public bool PlaceCapturersAlongVerticalAxisFirst;        // Layout selection when 2 or 3 video type controls are shown in view

            public DraleTix.RendererTypes CaptureRendererType;
            public int CaptureMode;  // mode de capture choisi pour toutes les caméra DSHOW
            public int VideoOffset;
            public float FrameRate; // cadence de capture imposée pour toutes les caméra DSHOW
            public DraleTix.BinningFactor BinningFactor;
            public bool UsePixelClockMax;    // true if max pixel clock has to be used

            //  AOI
            public bool AOI_used;
            public int AOI_width;
            public int AOI_height;

            // Image format imposé pour toutes
            public bool ImageFormatUsed;
            public string ImageFormatName;

            // Compresseur
            public bool SameCompressorForAllCameras;
            public string CompressorName;
            public int CompressionQuality;
            /// <summary>
            /// Indexed by camera number minus one in GetCompressor, unless
            /// SameCompressorForAllCameras makes every camera use entry 0. Like the other lists
            /// here, it is left out of PutFields.
            /// </summary>
            public List<string> CompressorsNames;
            public List<int> CompressionsQualities;
            public bool DirectShowPreviewInCapture;
            public int RefreshPeriod;      // Preview refresh period in milisec

            public bool CorrectVideoFramerate;        //imposer une cadence vidéo autre que celle réellement échantillonnée
            public double FramerateMultiplier;        // si imposée, multiplicator appliqué

            public CameraModels DefaultCameraModel;

            //  genicam globaux de caméra
            public bool GenICamAllowSameModel;
            public bool GenICamRawSensorData;
            public bool GenICamProcessImagInNewThread;
            public DraleTix.BinningFactor GenICamBinningFactor;
            public bool GenICamEgalizeAOI;
            public bool GenICamAOIused;
            public int GenICamAOIwidth;
            public int GenICamAOIheight;
            public bool GenICamImageFormatUsed;     // Image format imposé pour toutes
            public string GenICamImageFormatName;
            public float GenIGamFrameRate; // cadence de capture imposée pour toutes les caméra GEnICam
            public CompressMode GenICamCompressMode;

            //  compression temps réel étape 1 zip
            public bool GenICamSameRTCompressorForAllCameras;
            public BioGenICam.BayerCompressors GenICamCompressorType;
            public int GenICamRTCompQuality;
            public List<BioGenICam.BayerCompressors> GenICamRTCompressorsTypes;
            public List<int> GenICamRTCompressionsQualities;

            //  compresseur temps réel étape 2 ffmpeg, ou final
            public bool GenICamSameCompressorForAllCameras;
            public string GenICamCompressorName;
            public int GenICamCompQuality;
            public List<string> GenICamCompressorsNames;
            public List<int> GenICamCompressionsQualities;


            //  génération du déclencheur pour sync multi-cam (équip. un périph.->recréation app exe, inutile si Dll direct)
            public bool GenIcamTriggerExtern;  // génère le trigger des autres, sinon il est généré en externe par un device
            public TriggerActivations GenIcamTriggerActivation;
            public int GenIcamMasterCam; //1-based index of the master cam, 0 if trigger gen. is external

            //  params de capture
            public int GenICamVideoOffset;
            public int GenICamRefreshPeriod;      // Preview refresh period in milisec

            //  fonctionnement en // des threads dans le Dll DShowCapture    récup de l'image
            public bool GenICamOpenMP;      // true si OpenMP activé

            /// <summary>
            /// The name goes through XmlConvert.EncodeLocalName both when written and when matched
            /// on load, so whatever encoding the µ needs is the same both ways.
            /// </summary>
            public long GenICamInterPacketDelay_µs;  // << délai entre images arrivant d'affilée en µs

            //  Playing
            public DraleTix.RendererTypes PlayRendererType;
            public bool AspectRatioAdjust;
            public bool YuvRendering;
            public DeinterlaceModes DeinterlaceMode;
            public bool UpperFieldFirst;

            // Stereo videos
            public bool PlaceAlongVerticalAxisFirst;         // Layout selection for stereo videos

            // Overlays
            public float OverlayTransparency;
            public int OverlayType;     // screen video overlay: 0 none, 1 time and frame rate, 2 time, frame rate, pictures and texts

            public bool VideosPlayThemselves;  // Autoplay at opening
            public int MaxSimulAutoPlayVideo;
            public int DelayAfterTimeEventPositionning; // in ms

            public Utilities.TimeFormat TimeFormat;  // default time format to adopt at start up

            public bool UseBicxDecoderForMjpeg;    // false : utilise opencv, action public?

            //  Frame rate réglé à l'import et pour certains exports  -  si la vidéo n'est pas chargée elle contient toujours les réglages
            //  Après import d'une vidéo il est nécessaire de l'enregistrer pour que cette information soit mise à jour dans les fichiers associés
            public bool DivideVideoFramerate;
            public double FramerateDivider;
            /// <summary>
            /// Size has a converter from text, so it is saved through SizeConverter's invariant
            /// string and converted back on load.
            /// </summary>
            public Size VideoThumbnailMaxSize;

            //cf Mixed video control
            public int ZoomFactorStep;
            /// <summary>
            /// Also reachable as VideoScreenSizeMultIdx, and both are written: the property first,
            /// then this field. On load the field's element comes later and gives the final value.
            /// </summary>
            public int VideoScreenSizeMult;
            /// <summary>
            /// Only its low 10 bits select the ratio, as GetSizeFactor and VideoScreenSizeMultBits
            /// mask with 0x3FF; GetMixingPref places it from bit 10 up.
            /// </summary>
            public SizeRatios VideoScreenSize;
            /// <summary>
            /// Packs the screen size choice into one uint. One to one sets bit 30, puts the ratio
            /// from bit 10 up and the multiplier index in the low 10 bits, so index 2 gives
            /// 0x40000000 + (OneToOne &lt;&lt; 10) + 2. Any other ratio sets bit 31 instead; (1
            /// &lt;&lt; 31) is int.MinValue, but the unchecked add and the uint cast still give
            /// 0x80000000 plus the shifted ratio, with zero in the low bits.
            /// </summary>
            public uint GetMixingPref()
            {
                return VideoScreenSize == SizeRatios.OneToOne ? (uint)((1 << 30) + ((int)SizeRatios.OneToOne << 10) + VideoScreenSizeMult)
                    : (uint)((1 << 31) + ((int)((int)VideoScreenSize << 10)));
            }
            public bool UseExternalAviTool;
            public string ExternalAviTool;

            // Décélération des vidéos  [1 ; 20]
            public float SlowMotionFactor;

            // for screen video capture and export
            public bool ScreenAviStreamEnabled;

            /// <summary>
            /// While null, VideoScreenExportFolder falls back to the front document's folder.
            /// PutFields writes nothing for a null field, so the fallback survives a save and a
            /// reload.
            /// </summary>
            public string videoScreenExportFolder;
            public string VideoScreenCompressorName;
            /// <summary>
            /// Indexed by VideoScreenSizeMultIdx in GetDimMultipleOf. An array is not a text value,
            /// so PutFields does not save it.
            /// </summary>
            public int[] VideoScreenSizePixelsMultiples;

            /// <summary>
            /// Has a setter, so reflection copies, compares and writes it. VideoPref.Equals flags a
            /// change to it as ScreenVideo because its name holds VideoScreen.
            /// </summary>
            public int VideoScreenSizeMultIdx { get => VideoScreenSizeMult; set => VideoScreenSizeMult = value; }
            /// <summary>
            /// Keeps the ratio bits of VideoScreenSize and clears everything from bit 10 up; having
            /// no setter, it is never saved.
            /// </summary>
            public int VideoScreenSizeMultBits => (int)VideoScreenSize & 0x3FF;
            /// <summary>
            /// Rounds dim up to the next multiple of the pixel step chosen by
            /// VideoScreenSizeMultIdx: with a step of 16, 1001 gives 63 × 16 = 1008, and 1008 stays
            /// 1008. Integer division truncates toward zero, so a dim of 0 gives one full step, 16,
            /// and a step of 0 throws DivideByZeroException.
            /// </summary>
            public int GetDimMultipleOf(int dim, int sizeMultBits)
            {
                var f = VideoScreenSizePixelsMultiples[VideoScreenSizeMultIdx];
                return (1 + (dim - 1) / f) * f;
            }
            /// <summary>
            /// Falls back to the folder of the front document (the working folder with none) while no folder has been set.
            /// </summary>
            public string VideoScreenExportFolder => videoScreenExportFolder == null ? (Program.MainApplication?.FrontDoc?.GetDefaultExportFolder() ?? System.Environment.CurrentDirectory) : videoScreenExportFolder;

            /// <summary>
            /// Looks only at the low 10 ratio bits of scaleMode, so a value carrying flags above
            /// bit 9 maps like the bare ratio. NineToSixteen gives 9/16 = 0.5625; 0 and any
            /// unlisted ratio give 1.
            /// </summary>
            public float GetSizeFactor(SizeRatios scaleMode)
            {
                switch (scaleMode & (SizeRatios)0x3FF)
                {
                    case 0:
                    case SizeRatios.OneToOne: return 1;
                    case SizeRatios.TwoToThree: return 2.0f / 3;
                    case SizeRatios.ThreeToFour: return 3.0f / 4;
                    case SizeRatios.ThreeToFive: return 3.0f / 5;
                    case SizeRatios.NineToTwelve: return 9.0f / 12;
                    case SizeRatios.NineToFourteen: return 9.0f / 14;
                    case SizeRatios.NineToSixteen: return 9.0f / 16;
                    case SizeRatios.TenToFifteen: return 10.0f / 15;
                    default: return 1;
                }
            }

            /// <summary>
            /// Written inside its own overlay element by PutPreferences when not null, and restored
            /// by GetPreferences according to the overlay's number.
            /// </summary>
            public Ralralin.Application_Forms.PictureOverlay PictureOverlay1;
            public Ralralin.Application_Forms.PictureOverlay PictureOverlay2; // multiple précison
            public Ralralin.Application_Forms.TestInfoMode OverlayTestInfo;
            /// <summary>
            /// Font is accepted as a text value, so it is saved through FontConverter's invariant
            /// string and rebuilt from it on load.
            /// </summary>
            public System.Drawing.Font OverlayTestInfoFont;
            public HorizontalAlignment OverlayTestInfoHAlignment;
            public Color OverlayTestInfoColor;
            public IxlaLix.Position OverlayTestInfoPosition;

            public Ralralin.Application_Forms.CommentMode OverlayCommentMode;
            public System.Drawing.Font OverlayCommentFont;
            public HorizontalAlignment OverlayCommentHAlignment;
            public Color OverlayCommentColor;
            public bool OverlayCommentBottom;   // comment en bas ou en haut de la vue

            /// <summary>
            /// Camera numbers start at 1: with separate compressors, camera 3 reads entry 2 of
            /// CompressorsNames and CompressionsQualities, while one shared compressor sends every
            /// camera to entry 0. A list shorter than the chosen index throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public string GetCompressor(int videoNum, out int quality)
            {
                int ind = SameCompressorForAllCameras ? 0 : videoNum - 1;
                quality = CompressionsQualities[ind];
                return CompressorsNames[ind];
            }

            /// <summary>
            /// Same selection for the final GenICam stage, from GenICamCompressorsNames and
            /// GenICamCompressionsQualities, with GenICamSameCompressorForAllCameras choosing
            /// between entry 0 and camera number minus one.
            /// </summary>
            public string GetGenICamCompressor(int videoNum, out int quality)
            {
                int ind = GenICamSameCompressorForAllCameras ? 0 : videoNum - 1;
                quality = GenICamCompressionsQualities[ind];
                return GenICamCompressorsNames[ind];
            }

            /// <summary>
            /// Chooses its index with the final-stage flag, then takes the quality from the
            /// real-time list GenICamRTCompressionsQualities and the name from the final-stage list
            /// GenICamCompressorsNames.
            /// </summary>
            public string GetGenICamCompressor2(int videoNum, out int quality)
            {
                int ind = GenICamSameCompressorForAllCameras ? 0 : videoNum - 1;
                quality = GenICamRTCompressionsQualities[ind];
                return GenICamCompressorsNames[ind];
            }

            /// <summary>
            /// Real-time stage: GenICamSameRTCompressorForAllCameras picks entry 0 or camera number
            /// minus one, and that index is used in both real-time lists.
            /// </summary>
            public BioGenICam.BayerCompressors GetGenICamRTCompressor(int videoNum, out int quality)
            {
                int ind = GenICamSameRTCompressorForAllCameras ? 0 : videoNum - 1;
                quality = GenICamRTCompressionsQualities[ind];
                return GenICamRTCompressorsTypes[ind];
            }

            /// <summary>
            /// Bit values, ORed together into VideoPreferenceCategoriesChanged by Equals, so one
            /// result can name several groups: a screen and a playing change together give 0x18.
            /// </summary>
            public enum VideoPrefSubCategories : uint { GeneralCapture = 1, DirectShowCapture = 2, GenICamCapture = 4, VideoPlaying = 8, ScreenVideo = 0x10 }

            /// <summary>
            /// Among VideoPref's properties, only VideoScreenSizeMultIdx and
            /// VideoPreferenceCategoriesChanged have setters; this loop copies those from this
            /// instance onto a new one.
            /// </summary>
            public VideoPref Copy()
            {
                VideoPref copy = new VideoPref();
                System.Reflection.PropertyInfo[] properties = typeof(VideoPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var propertyInfo in properties.Where(p => p.CanWrite))
                {
                    var value = propertyInfo.GetValue(this, null);
                    propertyInfo.SetValue(copy, value, null);
                }
                return copy;
            }

            /// <summary>
            /// Set by Equals on the instance it is called on: the OR of the VideoPrefSubCategories
            /// bits of the properties found to differ, or 0 when none was flagged.
            /// </summary>
            public uint VideoPreferenceCategoriesChanged { get; private set; }

            /// <summary>
            /// Does not stop at the first difference. It goes through every property with a setter
            /// so that all changed groups are flagged before it returns.
            /// </summary>
            public bool Equals(VideoPref pref)
            {
                // Cleared first, so the flags describe only this comparison and not an earlier
                // one.
                VideoPreferenceCategoriesChanged = 0;
                bool differs = false;

                System.Reflection.PropertyInfo[] properties = typeof(VideoPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var p in properties.Where(p => p.CanWrite))
                {
                    var v1 = p.GetValue(this, null);
                    var v2 = p.GetValue(pref, null);
                    if (!v1.Equals(v2))
                    {
                        if (v1 is System.Windows.Forms.Screen)
                        {
                            bool same = (v1 as System.Windows.Forms.Screen).DeviceName == (v2 as System.Windows.Forms.Screen).DeviceName;
                            if (same)
                                continue;
                        }
                        else if (p.Name.Contains("VideoScreen"))
                        {
                            // Tested before the Video branch below: every name that holds
                            // VideoScreen also holds Video and would otherwise be flagged as
                            // VideoPlaying. A change to VideoScreenSizeMultIdx sets 0x10.
                            VideoPreferenceCategoriesChanged |= (uint)VideoPrefSubCategories.ScreenVideo;
                            continue;
                        }
                        else if (p.Name.Contains("Video"))
                        {
                            // Any other name that holds Video, such as
                            // VideoPreferenceCategoriesChanged itself, sets 8.
                            VideoPreferenceCategoriesChanged |= (uint)VideoPrefSubCategories.VideoPlaying;
                            continue;
                        }

                        // Differences in properties that match neither name pattern set no flag
                        // but still make the objects differ.
                        differs = true;
                        continue;
                    }
                }

                // Returns true only when no property differs, flagged or not.
                return !differs && VideoPreferenceCategoriesChanged == 0;
            }

            public string CategoryName => "Video";

            /// <summary>
            /// Expects the suffixed names that PutPreferences writes: the field FrameRate is found
            /// as FrameRateElm and the property VideoScreenSizeMultIdx as
            /// VideoScreenSizeMultIdxElm. An element without the suffix is logged as unknown and
            /// skipped.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(VideoPref).GetProperties();
                while (!(reader.LocalName.Equals("VideoPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this, "Elm"))
                        continue;
                    // An overlay element is handed, start tag and all, to PictureOverlay.GetFrom,
                    // which builds the overlay from it.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == Ralralin.Application_Forms.PictureOverlay.XmlElm_PictureOverlay)
                    {
                        Ralralin.Application_Forms.PictureOverlay pictureOverlay = Ralralin.Application_Forms.PictureOverlay.GetFrom(reader);
                        // Number 2 fills PictureOverlay2 and any other number fills
                        // PictureOverlay1, so two overlays that share a number leave only the one
                        // read later.
                        if (pictureOverlay.number == 2)
                            PictureOverlay2 = pictureOverlay;
                        else
                            PictureOverlay1 = pictureOverlay;
                        continue;
                    }
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        //  recherche du nom de l'élément du fichier de préférence
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        // Properties are matched on their name plus Elm, the same suffix passed to
                        // GetField above.
                        if (reader.Name.Equals(propertyInfo.Name + "Elm"))
                        {   //  mise à jour de sa valeur
                            if (propertyInfo.PropertyType == typeof(string))
                            {
                                string s = reader.ReadElementContentAsString();
                                propertyInfo.SetValue(Preferences.Video, s, null);
                            }
                            else
                                propertyInfo.SetValue(Preferences.Video, propertyInfo.PropertyType.InvokeMember("Parse",
                                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                    null, null, new string[] { reader.ReadElementContentAsString() }), null);

                            break;
                        }
                        if (i == properties.Length - 1)
                        {   //  Si nom d'élément non trouvé dans liste des propriété : message et on skip la ligne 
                            Utilities.LogMessage("Error", "Unknown element in preferences file video # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the properties with the Elm suffix from this instance, then the fields with
            /// the same suffix, then each overlay that is not null in its own element. The reader
            /// dispatches each element by name, so the order of these groups does not matter.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("VideoPref");

                System.Reflection.PropertyInfo[] properties = typeof(VideoPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        var value = propertyInfo.GetValue(this, null);
                        if (value is string stringValue)
                            writer.WriteElementString(propertyInfo.Name + "Elm", stringValue);
                        else
                            writer.WriteElementString(propertyInfo.Name + "Elm", value.ToString());
                    }
                }

                PutFields(writer, this, "Elm");
                // A null overlay writes nothing, and on reload that field keeps whatever value it
                // holds.
                foreach (Ralralin.Application_Forms.PictureOverlay pictureOverlay in new[] { PictureOverlay1, PictureOverlay2 }.Where(o => o != null))
                {
                    writer.WriteStartElement(Ralralin.Application_Forms.PictureOverlay.XmlElm_PictureOverlay);
                    pictureOverlay.PutTo(writer);
                    writer.WriteEndElement();
                }
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Settings for the wireless EMG sensor, held in public fields carried by PutFields and
        /// GetField. DefaultSDCardPath is derived from defaultSDCardDrive and, having no setter, is
        /// never written.
        /// </summary>
        public class MobiEmgBTPref
        {
            public bool UseMobiEmgBT;
            /// <summary>
            /// Builds the root path from the drive letter: E gives E:\.
            /// </summary>
            public string DefaultSDCardPath
            {
                get { return defaultSDCardDrive.ToString() + @":\"; }
            }
            public bool AutomaticRecovery;  // Quand le capteur détecte des oscillations, il bascule en mode mémoire (pas de livestream) puis après quelques secondes en mode live. 
                                            // Dans un premier temps, le paramètre est activé (plus simple pour tester les changements de mode). 
                                            // On le désactivera par la suite on pourra ainsi ajouter le bouton "Récupérer" (ou "Rafraîchir") dans l'écran Examen pour télécharger les données (SDCARD →table Emg/IMU).
            public bool AlwaysUseStopAndGo;     // requirement in 5.1.1.15 and on the capture interface
            public bool OptimizeSdCardSpace;    // requirement in Informations for eventually saving free space on sdcard
            public bool SynchronizeOnStart;     // requirement 158

            public RecoveryMethods RecoveryMethod; // Il est possible de lancer manuellement la récupération des Emg à partir de la SD card depuis l'onglet Examen (bouton "..."). 
                                                   //La récupération est nécessaire si l'utilisateur souhaite (avec l'onglet Configuration) sélectionner d'autres capteurs que les 6 par défaut.

            public char defaultSDCardDrive;      // lettre du lecteur SDcard par défaut : changement interface bouton Informations + le fichier de stockage des sensor data read in the capture_form has to be loaded
                                                 // première lettre donnée par getLogicalDrives() dans la boucle : ‘A’
            public int StartDelay;
            public int MaxStopDelay;
            public int MaxSDCardFillRatio;
            public bool UniqueGain;
            public ushort GainCode;             // requirement 373 : gain codé pour la commande WRITE ALL SENSORS
            public IxlaLix.MuscleSelector.ColorModes MuscleSelectorColorMode;
            /// <summary>
            /// Copies by reflection each property that has a setter from this instance onto a new
            /// one.
            /// </summary>
            public MobiEmgBTPref Copy()
            {
                MobiEmgBTPref copy = new MobiEmgBTPref();
                System.Reflection.PropertyInfo[] properties = typeof(MobiEmgBTPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var propertyInfo in properties.Where(p => p.CanWrite))
                {
                    var value = propertyInfo.GetValue(this, null);
                    propertyInfo.SetValue(copy, value, null);
                }
                return copy;
            }

            /// <summary>
            /// Stops at the first differing property. There is no Screen case here, so only Equals
            /// on the values decides.
            /// </summary>
            public bool Equals(MobiEmgBTPref pref)
            {
                System.Reflection.PropertyInfo[] properties = typeof(MobiEmgBTPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var p in properties.Where(p => p.CanWrite))
                {
                    if (!p.GetValue(this, null).Equals(p.GetValue(pref, null)))
                    {
                        return false;
                    }
                }
                return true;
            }

            public string CategoryName => "MobiEmgBT";

            /// <summary>
            /// Reads the MobiEmgBTPref element up to its end tag, then settles the SD card drive
            /// letter.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(MobiEmgBTPref).GetProperties();
                while (!(reader.LocalName.Equals("MobiEmgBTPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        //  recherche du nom de l'élément du fichier de préférence
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {   //  mise à jour de sa valeur
                            if(propertyInfo.Name != "GainCode")
                            {
                                propertyInfo.SetValue(Preferences.MobiEmgBT, propertyInfo.PropertyType.InvokeMember("Parse",
                                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                    null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            } else
                            {
                                try
                                {
                                    propertyInfo.SetValue(Preferences.MobiEmgBT, ushort.Parse(reader.ReadElementContentAsString()));
                                }
                                catch
                                {
                                    Utilities.LogMessage("Error", "Wrong element in preferences file MobiEmgBT # " + propertyInfo.Name);
                                    propertyInfo.SetValue(Preferences.MobiEmgBT, (ushort)0x0000);
                                }
                            }

                            break;
                        }
                        if (i == properties.Length - 1)
                        {   //  Si nom d'élément non trouvé dans liste des propriété : message et on skip la ligne 
                            Utilities.LogMessage("Error", "Unknown element in preferences file MobiEmgBT # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }

                // A drive letter of A after loading is replaced by the first removable drive's
                // letter, taken from its root name such as E:\, or by D when no removable drive is
                // present. A field never loaded holds '\0', not 'A', and is left alone.
                if (defaultSDCardDrive == 'A')
                    defaultSDCardDrive = System.IO.DriveInfo.GetDrives().FirstOrDefault(d => d.DriveType == DriveType.Removable)?.Name?.First() ?? 'D';

            }

            /// <summary>
            /// Only CategoryName and DefaultSDCardPath are properties here, and neither has a
            /// setter, so the data is carried by the fields written through PutFields.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {

                writer.WriteStartElement("MobiEmgBTPref");

                System.Reflection.PropertyInfo[] properties = typeof(MobiEmgBTPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        var value = propertyInfo.GetValue(this, null);
                        if (value is string stringValue)
                            writer.WriteElementString(propertyInfo.Name, stringValue);
                        else
                            writer.WriteElementString(propertyInfo.Name, value.ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// The always-on switches are properties with empty setters, which read true whatever is
        /// assigned; the remaining settings are public fields.
        /// </summary>
        public class WirelessSensorsPref
        {

            public Ralralin.WirelessSensor.WlVarArrangementsOnGraph WirelessVarArrangementOnGraph;

            /// <summary>
            /// The empty setter makes CanWrite true, so Copy, Equals and PutPreferences all visit
            /// it. The value written is always True, and on load bool.Parse still runs on the text
            /// before the setter drops the result, so text it rejects throws.
            /// </summary>
            public bool ExpertMode { get => true; set { } }

            /// <summary>
            /// Same pattern as ExpertMode: always true, written as True, and a loaded value is
            /// parsed and then dropped.
            /// </summary>
            public bool EnableDelsysSensors { get => true; set { } }
            public bool EnableYostSensors { get => true; set { } }
            public bool EnableQSenseSensors { get => true; set { } }
            public bool EnableMovellaDotSensors { get => true; set { } }
            public bool EnableWitSensors { get => true; set { } }

            public bool DisplaySensorsAtFixedPos { get => true; set { } }

            /// <summary>
            /// A list of tuples is not a text value, so PutFields neither writes it nor lets
            /// GetField fill it.
            /// </summary>
            public List<ValueTuple<string, int>> DelsysPreferedSampleModes;
            public bool DelsysUseSkinChannels;
            public int DelsysSensorDelay;
            public int DelsysFrameThroughput;
            public int DelsysFsrCellsDefCount;

            public List<ValueTuple<string, int>> YostPreferedSampleModes;
            public float YostPreferedSampleRate;

            public int XsDotPreferedSampleMode;
            public int XsDotPreferedProfile;
            public float XsDotPreferedOuputRate;
            public bool XsDotUseXsSync;
            public bool XsDotDontDisconnectAfterSetup;
            public int XsDotMaxSensorCount;

            public int QSenseMaxSensorCount;
            /// <summary>
            /// Converted through UInt16Converter on load, so text outside 0 to 65535 throws and
            /// stops the rest of the file from loading.
            /// </summary>
            public UInt16 QSenseSamplingRate;
            public Ralralin.WirelessSensor.QSense.WlQSenseSensor.AccRanges QSenseAccRange;
            public Ralralin.WirelessSensor.QSense.WlQSenseSensor.GyroRanges QSenseGyroRange;
            public QSenseInterfaces.CoreInterfaceParser.DataModes QSenseDataMode;
            public bool QSenseSyncEnabled;
            /// <summary>
            /// Likewise limited to 0 to 255 when converted back from the file.
            /// </summary>
            public byte QSenseBufferSize;
            public bool QSenseDoNotDisconnectAfterSetup;
            public bool QSenseGyroscopeAutoCalibration;

            /// <summary>
            /// Copies the properties that have setters, here the always-true switches, whose
            /// setters ignore the value given.
            /// </summary>
            public Preferences.WirelessSensorsPref Copy()
            {
                Preferences.WirelessSensorsPref copy = new Preferences.WirelessSensorsPref();
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.WirelessSensorsPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var propertyInfo in properties.Where(p => p.CanWrite))
                {
                    var value = propertyInfo.GetValue(this, null);
                    propertyInfo.SetValue(copy, value, null);
                }
                return copy;
            }

            /// <summary>
            /// The five per-sensor checks run first and the first false ends the comparison; the
            /// reflection loop then compares the writable properties.
            /// </summary>
            public bool Equals(Preferences.WirelessSensorsPref pref)
            {   // Compare 1 par 1 toutes les variables de tous les capteurs de 'pref' et de 'this' : faux si une ou plusieurs diffèrent

                if (!EqualsDelsysPref(pref))
                    return false;

                if (!EqualsYostPref(pref))
                    return false;

                if (!EqualsMovellaPref(pref))
                    return false;

                if (!EqualsQSensePref(pref))
                    return false;

                if (!EqualsWitPref(pref))
                    return false;

                System.Reflection.PropertyInfo[] properties = typeof(Preferences.WirelessSensorsPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var p in properties.Where(p => p.CanWrite))
                {
                    if (!p.GetValue(this, null).Equals(p.GetValue(pref, null)))
                    {
                        return false;
                    }
                }
                return true;
            }

            public string CategoryName => "WirelessSensors";
            /// <summary>
            /// Gives every matching property to its type's Parse, with no string or bool special
            /// case, so the bool switches go through bool.Parse.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {

                System.Reflection.PropertyInfo[] properties = typeof(Preferences.WirelessSensorsPref).GetProperties();
                while (!(reader.LocalName.Equals("WirelessSensorsPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; i++)
                    {
                        //  recherche du nom de l'élément du fichier de préférence
                        System.Reflection.PropertyInfo propertyInfo = properties[i];

                        if (reader.Name.Equals(propertyInfo.Name))
                        {   //  mise à jour de sa valeur

                            propertyInfo.SetValue(Preferences.WirelessSensors, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);

                            break;
                        }


                        if (i == properties.Length - 1)
                        {   //  Si nom d'élément non trouvé dans liste des propriété : message et on skip la ligne 
                            Utilities.LogMessage("Error", "Unknown element in preferences file WirelessSensorsPref # " + reader.Name);
                            reader.Read();
                            break;
                        }

                    }
                }

            }
            /// <summary>
            /// Serialize pref. into file
            /// </summary>
            /// <param name="writer"></param>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                // Writes every writable property that does not hold a string, then the fields. All
                // the writable properties here are bool, so none is left out.
                writer.WriteStartElement("WirelessSensorsPref");
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.WirelessSensorsPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {

                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        if (!(propertyInfo.GetValue(this, null) is string))
                            writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(this, null).ToString());
                    }
                }
                PutFields(writer, this);
                writer.WriteFullEndElement();
            }

            private void Delsys_Copy(Preferences.WirelessSensorsPref a)
            {
            }


            public bool EqualsDelsysPref(Preferences.WirelessSensorsPref pref)
            {
                return true;
            }

            private void Delsys_GetPreferences(System.Xml.XmlReader reader)
            {

            }


            private void Delsys_PutPreferences(System.Xml.XmlWriter writer)
            {

            }

            private void Delsys_Enable(Preferences.WirelessSensorsPref a)
            {

            }


            public bool EqualsYostPref(Preferences.WirelessSensorsPref pref)
            {

                return true;
            }

            private void Yost_GetPreferences(System.Xml.XmlReader reader)
            {

            }


            private void Yost_PutPreferences(System.Xml.XmlWriter writer)
            {

            }

            private void Yost_Enable(Preferences.WirelessSensorsPref a)
            {

            }



            public bool EqualsMovellaPref(Preferences.WirelessSensorsPref pref)
            {

                return true;
            }

            private void Movella_GetPreferences(System.Xml.XmlReader reader)
            {

            }


            private void Movella_PutPreferences(System.Xml.XmlWriter writer)
            {

            }

            private void Movella_Enable(Preferences.WirelessSensorsPref a)
            {

            }



            public bool EqualsQSensePref(Preferences.WirelessSensorsPref pref)
            {

                return true;
            }

            private void QSense_GetPreferences(System.Xml.XmlReader reader)
            {
            }


            private void QSense_PutPreferences(System.Xml.XmlWriter writer)
            {
            }

            private void QSense_Enable(Preferences.WirelessSensorsPref a)
            {

            }


            public bool EqualsWitPref(Preferences.WirelessSensorsPref pref)
            {
                return true;
            }

            private void Wit_GetPreferences(System.Xml.XmlReader reader)
            {

            }


            private void Wit_PutPreferences(System.Xml.XmlWriter writer)
            {

            }
        }

        /// <summary>
        /// Camera settings in public fields. MaxNumOfCameras and UndistordOnCamera have
        /// initializers, which hold until a loaded file gives other values.
        /// </summary>
        public class SagaCamerasPref
        {

            public int FrameRate;
            /// <summary>
            /// The initializer gives the value until the preferences file gives another.
            /// </summary>
            public int MaxNumOfCameras = 3;

            public int NumOfViewers;
            public int JpegQuality;
            public int MarkerSizeMini;
            public int MarkerSizeMaxi;
            public bool UseSameSubnetIpAsHost;
            /// <summary>
            /// An array is not a text value, so PutFields does not store it in the file.
            /// </summary>
            public byte[] SubnetIPAddress;

            public string CategoryName => "SagaCameras";

            /// <summary>
            /// Reads up to the SagaCamerasPref end tag and leaves that tag for ReadCategories to
            /// pass.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(SagaCamerasPref).GetProperties();
                while (!(reader.LocalName.Equals("SagaCamerasPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        //  recherche du nom de l'élément du fichier de préférence
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {   //  mise à jour de sa valeur
                            // Parse is looked up on the property type; public fields such as
                            // FrameRate are read by GetField above.
                            propertyInfo.SetValue(Preferences.SagaCameras, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {   //  Si nom d'élément non trouvé dans liste des propriété : message et on skip la ligne 
                            Utilities.LogMessage("Error", "Unknown element in preferences file Saga # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// String properties are written from this instance and others from the shared
            /// Preferences.SagaCameras; the one property here, CategoryName, has no setter, so only
            /// the fields reach the file.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("SagaCamerasPref");

                System.Reflection.PropertyInfo[] properties = typeof(SagaCamerasPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        var value = propertyInfo.GetValue(this, null);
                        if (value is string stringValue)
                            writer.WriteElementString(propertyInfo.Name, stringValue);
                        else
                            writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.SagaCameras, null).ToString());
                    }
                }
                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
            /// <summary>
            /// Declared after the methods but still a public int field, so PutFields writes it and
            /// GetField reads it like the others.
            /// </summary>
            public int videoLiveShutter;
            /// <summary>
            /// Starts true; GetField replaces it only when the file has a matching element.
            /// </summary>
            public bool UndistordOnCamera = true;
        }

        /// <summary>
        /// Wand and origin settings in public fields. The floats are saved through
        /// SingleConverter's invariant string, so the decimal separator is a dot whatever the
        /// machine culture.
        /// </summary>
        public class CalibrationPref
        {

            public float WandLendth;             // Wand length for interactive calibration
            public bool ThreeMarkersWand;            // Two or three markers wand to do the interactive calibration
            public bool UseBA;                     // use BA calibration for Gib cams
            public float XLocOrigin;
            public float YLocOrigin;
            public float ZLocOrigin;
            public string CategoryName => "Calibration";

            /// <summary>
            /// Reads up to the CalibrationPref end tag; an element naming neither a field nor a
            /// property is logged and skipped.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(CalibrationPref).GetProperties();
                while (!(reader.LocalName.Equals("CalibrationPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            propertyInfo.SetValue(Preferences.Calibration, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            Utilities.LogMessage("Error", "Unknown element in preferences file calibration # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the category into one CalibrationPref element, properties from the shared
            /// Preferences.Calibration and fields from this instance.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("CalibrationPref");

                System.Reflection.PropertyInfo[] properties = typeof(CalibrationPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Calibration, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Groups four nested categories, each with its own element inside AcquisPref, plus
        /// MarkerDisplayMode as a field. The nested ones start null and are created by
        /// Preferences.GetPreferences.
        /// </summary>
        public class AcquisPref
        {

            /// <summary>
            /// The only text value in this class: the nested category fields hold classes, so
            /// GetField and PutFields handle MarkerDisplayMode alone.
            /// </summary>
            public Ralralin.DocClasses.Markers_Classes.MarkersDisplayModes MarkerDisplayMode;
            public AcquisGeneralPref General;
            public OscillogramPref Oscillogram;
            public TriggerPref Trigger;
            public AcquisGenerateVarPref GenerateVar;

            public string CategoryName => "Acquisition";

            /// <summary>
            /// Reads with the reader inside AcquisPref. Each nested element is passed, start tag
            /// included, to that category's reader, which returns on its own end tag.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                while (!(reader.LocalName.Equals("AcquisPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    // The end tags that nested readers leave behind land here; stepping over them
                    // moves on to the next sibling.
                    if (reader.NodeType.Equals(XmlNodeType.EndElement))
                        reader.Read();
                    else if (reader.Name.Equals(AcquisGeneralPref.CategoryName))
                        General.GetPreferences(reader);
                    else if (reader.Name.Equals(OscillogramPref.CategoryName))
                        Oscillogram.GetPreferences(reader);
                    else if (reader.Name.Equals(TriggerPref.CategoryName))
                        Trigger.GetPreferences(reader);
                    else if (reader.Name.Equals(AcquisGenerateVarPref.CategoryName))
                        GenerateVar.GetPreferences(reader);
                    else
                    {
                        System.Reflection.PropertyInfo[] properties = typeof(AcquisPref).GetProperties();
                        System.Reflection.PropertyInfo propertyInfo = properties[0];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {   //  mise à jour de sa valeur
                            propertyInfo.SetValue(Preferences.Acquis, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        // Anything not matched above is logged and stepped over one node at a
                        // time.
                        Utilities.LogMessage("Error", "Unknown element in preferences file Aquis # " + reader.Name);
                        reader.Read();
                    }
                }
            }

            /// <summary>
            /// Writes the nested categories first, each from its shared instance under
            /// Preferences.Acquis, then the writable properties and the fields. The nested fields
            /// must not be null, which Preferences.GetPreferences ensures.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("AcquisPref");

                General.PutPreferences(writer);
                Oscillogram.PutPreferences(writer);
                Trigger.PutPreferences(writer);
                GenerateVar.PutPreferences(writer);
                System.Reflection.PropertyInfo[] properties = typeof(AcquisPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Acquis, null).ToString());
                    }
                }
                PutFields(writer, this);
                writer.WriteFullEndElement();

            }

            /// <summary>
            /// Its static CategoryName, General, is at once the element name it writes, the end tag
            /// its reader stops at and the name AcquisPref dispatches on.
            /// </summary>
            public class AcquisGeneralPref
            {
                public bool delayStart;                 // true if start is delayed, false if capture starts immediatly when start button is pressed
                public int delay;                       // in milliseconds
                public int defDuration;                 // default duration (unit: second)

                public static string CategoryName => "General";
                /// <summary>
                /// Called with the reader on its own start tag. Matching properties are set on the
                /// shared Preferences.Acquis.General and matching fields on this instance.
                /// </summary>
                public void GetPreferences(System.Xml.XmlReader reader)
                {
                    System.Reflection.PropertyInfo[] properties = typeof(AcquisGeneralPref).GetProperties();
                    while (!(reader.LocalName.Equals(CategoryName) && reader.NodeType.Equals(XmlNodeType.EndElement)))
                    {
                        if (GetField(reader, this))
                            continue;
                        for (int i = 0; i < properties.Length; ++i)
                        {
                            System.Reflection.PropertyInfo propertyInfo = properties[i];
                            if (reader.Name.Equals(propertyInfo.Name))
                            {
                                propertyInfo.SetValue(Preferences.Acquis.General, propertyInfo.PropertyType.InvokeMember("Parse",
                                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                    null, null, new string[] { reader.ReadElementContentAsString() }), null);
                                break;
                            }
                            if (i == properties.Length - 1)
                            {
                                Utilities.LogMessage("Error", "Unknown element in preferences file AFULa # " + reader.Name);
                                reader.Read();
                                break;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes a General element holding the writable properties of the shared instance
                /// and then the fields of this one.
                /// </summary>
                public void PutPreferences(System.Xml.XmlWriter writer)
                {
                    writer.WriteStartElement(CategoryName);
                    System.Reflection.PropertyInfo[] properties = typeof(AcquisGeneralPref).GetProperties();
                    foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                    {
                        if (propertyInfo.CanWrite)
                        {
                            writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Acquis.General, null).ToString());
                        }
                    }
                    PutFields(writer, this);
                    writer.WriteFullEndElement();
                }
            }

            /// <summary>
            /// Oscillogram display settings in public fields. The Color fields go through
            /// ColorConverter and the double CrossAtValue through the invariant culture.
            /// </summary>
            public class OscillogramPref
            {
                public Ralralin.CaptureUserControls.BorderTypes BorderType;
                public Color ForeColor;
                public Color BackColor;
                public Color CurveColor;
                public int MaxControlCountByColumn;
                public int CurveThickness;
                public bool SameBackColorAsForm;
                public bool ShowGraduations;
                public bool ShowVGrid;
                public bool ShowHGrid;
                public Ralralin.CaptureUserControls.CrossAt CrossMethod;
                public double CrossAtValue;
                public int DisplayedTime;
                public Ralralin.CaptureUserControls.ScreenTypes ScreenType;
                public int StationaryPointCount;
                public string OscillogramFontName;

                /// <summary>
                /// Static, so it can be used as the element name without an instance, both here and
                /// in AcquisPref's dispatch.
                /// </summary>
                public static string CategoryName => "Oscillogram";
                /// <summary>
                /// Reads up to the Oscillogram end tag. A converter or Parse that rejects a value
                /// throws out of the whole load.
                /// </summary>
                public void GetPreferences(System.Xml.XmlReader reader)
                {
                    System.Reflection.PropertyInfo[] properties = typeof(OscillogramPref).GetProperties();
                    while (!(reader.LocalName.Equals(CategoryName) && reader.NodeType.Equals(XmlNodeType.EndElement)))
                    {
                        if (GetField(reader, this))
                            continue;
                        for (int i = 0; i < properties.Length; ++i)
                        {
                            System.Reflection.PropertyInfo propertyInfo = properties[i];
                            if (reader.Name.Equals(propertyInfo.Name))
                            {
                                propertyInfo.SetValue(Preferences.Acquis.Oscillogram, propertyInfo.PropertyType.InvokeMember("Parse",
                                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                    null, null, new string[] { reader.ReadElementContentAsString() }), null);
                                break;
                            }
                            if (i == properties.Length - 1)
                            {
                                Utilities.LogMessage("Error", "Unknown element in preferences file BFWa # " + reader.Name);
                                reader.Read();
                                break;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes an Oscillogram element holding properties of the shared instance and the
                /// fields of this one.
                /// </summary>
                public void PutPreferences(System.Xml.XmlWriter writer)
                {
                    writer.WriteStartElement(CategoryName);
                    System.Reflection.PropertyInfo[] properties = typeof(OscillogramPref).GetProperties();
                    foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                    {
                        if (propertyInfo.CanWrite)
                        {
                            writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Acquis.Oscillogram, null).ToString());
                        }
                    }
                    PutFields(writer, this);
                    writer.WriteFullEndElement();
                }
            }

            /// <summary>
            /// Trigger device settings. The two enum fields are saved by member name, so renaming a
            /// member of TriggerInModes or TriggerOutModes breaks the loading of older files.
            /// </summary>
            public class TriggerPref
            {
                public enum TriggerInModes { Inactive, ActiveHigh, ActiveLow, startHighStopLow, startLowStopHigh };
                public enum TriggerOutModes { Inactive, ActiveHigh, ActiveLow }
                public bool TriggerOnFirstDevFound;
                /// <summary>
                /// A null port writes no element, and on load the field keeps its value.
                /// </summary>
                public string TriggerDevPort;
                public TriggerInModes TriggerInMode;
                public TriggerOutModes TriggerOutMode;

                public static string CategoryName => "Trigger";

                /// <summary>
                /// Reads up to the Trigger end tag and leaves it for AcquisPref's loop to pass.
                /// </summary>
                public void GetPreferences(System.Xml.XmlReader reader)
                {
                    System.Reflection.PropertyInfo[] properties = typeof(TriggerPref).GetProperties();
                    while (!(reader.LocalName.Equals(CategoryName) && reader.NodeType.Equals(XmlNodeType.EndElement)))
                    {
                        if (GetField(reader, this))
                            continue;
                        for (int i = 0; i < properties.Length; ++i)
                        {
                            System.Reflection.PropertyInfo propertyInfo = properties[i];
                            if (reader.Name.Equals(propertyInfo.Name))
                            {
                                propertyInfo.SetValue(Preferences.Acquis.Trigger, propertyInfo.PropertyType.InvokeMember("Parse",
                                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                    null, null, new string[] { reader.ReadElementContentAsString() }), null);
                                break;
                            }
                            if (i == properties.Length - 1)
                            {
                                Utilities.LogMessage("Error", "Unknown element in preferences file trigger # " + reader.Name);
                                reader.Read();
                                break;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes a Trigger element from the shared Preferences.Acquis.Trigger and this
                /// instance's fields.
                /// </summary>
                public void PutPreferences(System.Xml.XmlWriter writer)
                {
                    writer.WriteStartElement(CategoryName);
                    System.Reflection.PropertyInfo[] properties = typeof(TriggerPref).GetProperties();
                    foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                    {
                        if (propertyInfo.CanWrite)
                        {
                            writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Acquis.Trigger, null).ToString());
                        }
                    }
                    PutFields(writer, this);
                    writer.WriteFullEndElement();
                }
            }

            /// <summary>
            /// Settings for the generated EMG envelope variable; the double cut-off frequency is
            /// saved through the invariant culture like the other numbers.
            /// </summary>
            public class AcquisGenerateVarPref
            {
                public bool GenerateEmgEnv;
                public bool UpperEmgEnv;
                public int EmgEnvThickness;
                public double EmgEnvCutFreq;
                public bool EmgEnvReverseColors;
                public bool EmgEnvCreateGraph;

                public static string CategoryName => "GenerateVar";
                /// <summary>
                /// Reads up to the GenerateVar end tag; unknown elements are logged and stepped
                /// over.
                /// </summary>
                public void GetPreferences(System.Xml.XmlReader reader)
                {
                    System.Reflection.PropertyInfo[] properties = typeof(AcquisGenerateVarPref).GetProperties();
                    while (!(reader.LocalName.Equals(CategoryName) && reader.NodeType.Equals(XmlNodeType.EndElement)))
                    {
                        if (GetField(reader, this))
                            continue;
                        for (int i = 0; i < properties.Length; ++i)
                        {
                            System.Reflection.PropertyInfo propertyInfo = properties[i];
                            if (reader.Name.Equals(propertyInfo.Name))
                            {
                                propertyInfo.SetValue(Preferences.Acquis.GenerateVar, propertyInfo.PropertyType.InvokeMember("Parse",
                                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                    null, null, new string[] { reader.ReadElementContentAsString() }), null);
                                break;
                            }
                            if (i == properties.Length - 1)
                            {
                                Utilities.LogMessage("Error", "Unknown element in preferences file GVar # " + reader.Name);
                                reader.Read();
                                break;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes a GenerateVar element with the writable properties and then the fields.
                /// </summary>
                public void PutPreferences(System.Xml.XmlWriter writer)
                {
                    writer.WriteStartElement(CategoryName);
                    System.Reflection.PropertyInfo[] properties = typeof(AcquisGenerateVarPref).GetProperties();
                    foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                    {
                        if (propertyInfo.CanWrite)
                        {
                            writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Acquis.GenerateVar, null).ToString());
                        }
                    }
                    PutFields(writer, this);
                    writer.WriteFullEndElement();
                }
            }
        }

        /// <summary>
        /// 3D tracking settings in public fields; the four Matching3DLevel values are stored by
        /// member name.
        /// </summary>
        public class Tracking3DPref
        {
            public bool AnimateDuringTracking;
            public bool TrackWithBodyModel;
            public bool StopAfterFindingBodyModel;
            public bool GiveUnusedNumToUnknoxnMarker;
            public bool StopOnGivingUnusedNumToUnknownMarker;

            public Ralralin.DocClasses.Computer3D.Matching3DLevel DisparityLevel;                // Level of matching 3D tolerance for disparity (stereo only in aqcuis, 3D only in examination)
            public Ralralin.DocClasses.Computer3D.Matching3DLevel GroupFusionLevel;              // Level of matching 3D tolerance in the group markers same marker : different marker really close
            public Ralralin.DocClasses.Computer3D.Matching3DLevel TrackingTolerance;             //  Level of matching 3D tolerance in the trackimg process (3D only)
            public Ralralin.DocClasses.Computer3D.Matching3DLevel StickLengthVariability;        // Unvariability tolerance of a stick's length

            public int Mini3DPointsByMarker;

            public string CategoryName => "Tracking3D";

            /// <summary>
            /// Reads up to the Tracking3DPref end tag. Each element names a field, which GetField
            /// converts, or a property, which its type's Parse converts.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(Tracking3DPref).GetProperties();
                while (!(reader.LocalName.Equals("Tracking3DPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            propertyInfo.SetValue(Preferences.Tracking3D, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            Utilities.LogMessage("Error", "Unknown element in preferences file Tracking3D # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a Tracking3DPref element, properties from the shared Preferences.Tracking3D
            /// and fields from this instance.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("Tracking3DPref");

                System.Reflection.PropertyInfo[] properties = typeof(Tracking3DPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Tracking3D, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Time-event settings: three floats saved with a dot as decimal separator and one flag.
        /// </summary>
        public class TimeEventsPref
        {
            public float TimeBefore;
            public float TimeAfter;
            public float WaitingTime;
            public bool ClearEventsAfterCapture;

            public string CategoryName => "TimeEvents";

            /// <summary>
            /// Reads up to the TimeEventsPref end tag and leaves it for ReadCategories.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(TimeEventsPref).GetProperties();
                while (!(reader.LocalName.Equals("TimeEventsPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            propertyInfo.SetValue(Preferences.TimeEvents, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            Utilities.LogMessage("Error", "Unknown element in preferences file time event # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a TimeEventsPref element holding the writable properties and then the fields.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("TimeEventsPref");

                System.Reflection.PropertyInfo[] properties = typeof(TimeEventsPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.TimeEvents, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Variable and graph display settings in public fields; ForeColor is derived from
        /// BackColor and is not stored.
        /// </summary>
        public class VariablesPref
        {

            public int gSmoothDegrePref;    // cf RalralinConst
            public int gSmoothWidthPref;    // cf RalralinConst
            public int gAngleUnitPref;
            public System.Drawing.Color DefColor;    //  pour affichage ou non des évènements sur le graphe
            public bool AutoScaleFull;
            public bool gShowValuesMultiGraph;
            public bool gShowValuesVaryxGraph;
            public bool gShowValuesForcesGraph;
            public bool gShowValuesTravelGraph;
            public bool gAddToExistingVar;
            public bool gAddToExistingGraph;
            public ExportVariablesBaseFrom gExportVariablesBaseFrom;    // range the variables are exported on
            // Time Reference display
            public Utilities.TimeFormat TimeFormat;
            public Ralralin.DocClasses.Graph_Classes.TEsdisplayedMode TimeEventsDisplayedMode;

            //  Graph
            public int Thickness;
            public bool AntiAlias;
            public string GraphFontName;
            public bool SameBackColorAsForm;
            /// <summary>
            /// ForeColor inverts each RGB channel of this color and keeps its alpha, so a back
            /// color of (255, 30, 30, 30) gives (255, 225, 225, 225). Having no setter, ForeColor
            /// is never saved.
            /// </summary>
            public Color BackColor;
            // couleur des curseur : calculée automatiquement
            public Color ForeColor => Color.FromArgb(BackColor.A, 255 - BackColor.R, 255 - BackColor.G, 255 - BackColor.B);
            public bool OneTimeLineByCurve;                                 // a seule ligne et évènement si plusiurs courbes
            public bool DisplayGrid;
            public bool DoNotIncreaseManualScale;                           // do not change the Min and Max values witen Y scale is changed manually

            /// <summary>
            /// Copies by reflection each public property with a setter from this instance onto a
            /// new one.
            /// </summary>
            public Preferences.VariablesPref Copy()
            {
                Preferences.VariablesPref copy = new Preferences.VariablesPref();
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.VariablesPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var propertyInfo in properties.Where(p => p.CanWrite))
                {
                    var value = propertyInfo.GetValue(this, null);
                    propertyInfo.SetValue(copy, value, null);
                }
                return copy;
            }

            /// <summary>
            /// Compares the properties with setters and stops at the first difference; Screen
            /// values count as equal when they name the same device.
            /// </summary>
            public bool Equals(Preferences.VariablesPref pref)
            {
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.VariablesPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var p in properties.Where(p => p.CanWrite))
                {
                    var v1 = p.GetValue(this, null);
                    var v2 = p.GetValue(pref, null);
                    if (!v1.Equals(v2))
                    {
                        if (v1 is System.Windows.Forms.Screen)
                        {
                            bool same = (v1 as System.Windows.Forms.Screen).DeviceName == (v2 as System.Windows.Forms.Screen).DeviceName;
                            if (same)
                                continue;
                        }
                        return false;
                    }
                }
                return true;
            }

            public string CategoryName => "Variables";

            /// <summary>
            /// Reads up to the VariablesPref end tag: fields through GetField, properties through
            /// their type's Parse, anything else logged and stepped over.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(VariablesPref).GetProperties();
                while (!(reader.LocalName.Equals("VariablesPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        // recherche du nom de l'élément du fichier de préférence
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            //  mise à jour de sa valeur
                            propertyInfo.SetValue(Preferences.Variables, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {   //  Si non trouvé : message et on skip la ligne
                            Utilities.LogMessage("Error", "Unknown element in preferences file variable # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a VariablesPref element, properties from the shared Preferences.Variables and
            /// fields from this instance.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("VariablesPref");

                System.Reflection.PropertyInfo[] properties = typeof(VariablesPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Variables, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Colors, default units and drawing options for measures, all public fields; the unit
        /// strings write no element while null.
        /// </summary>
        public class MeasuresPref
        {
            public Color HorizRef_PenColor;
            public Color Distance_PenColor;
            public Color Distance_TextColor;
            public Color Angle3P_PenColor;
            public Color Angle3P_TextColor;
            public Color Angle3P_PieColor;
            public Color AngleHV_PenColor;
            public Color AngleHV_TextColor;
            public Color AngleHV_PieColor;
            public string Distance_DefUnit;
            public string Angle3P_DefUnit;
            public string AngleHV_DefUnit;
            public bool ClearDynMeasuresOnCapture;
            public int LinesThickness;
            public int MeasuresFontSize;
            public bool AntiAlias;
            public bool PermanentMeasure;

            /// <summary>
            /// Copies by reflection each public property with a setter onto a new instance.
            /// </summary>
            public Preferences.MeasuresPref Copy()
            {
                Preferences.MeasuresPref copy = new Preferences.MeasuresPref();
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.MeasuresPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var propertyInfo in properties.Where(p => p.CanWrite))
                {
                    var value = propertyInfo.GetValue(this, null);
                    propertyInfo.SetValue(copy, value, null);
                }
                return copy;
            }

            /// <summary>
            /// Stops at the first differing writable property, with the same Screen exception as
            /// the other categories.
            /// </summary>
            public bool Equals(Preferences.MeasuresPref pref)
            {
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.MeasuresPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var p in properties.Where(p => p.CanWrite))
                {
                    var v1 = p.GetValue(this, null);
                    var v2 = p.GetValue(pref, null);
                    if (!v1.Equals(v2))
                    {
                        if (v1 is System.Windows.Forms.Screen)
                        {
                            bool same = (v1 as System.Windows.Forms.Screen).DeviceName == (v2 as System.Windows.Forms.Screen).DeviceName;
                            if (same)
                                continue;
                        }
                        return false;
                    }
                }
                return true;
            }

            public string CategoryName => "Measures";

            /// <summary>
            /// Reads up to the MeasuresPref end tag and leaves that tag unread.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(MeasuresPref).GetProperties();
                while (!(reader.LocalName.Equals("MeasuresPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            propertyInfo.SetValue(Preferences.Measures, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            Utilities.LogMessage("Error", "Unknown element in preferences file measures # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a MeasuresPref element from the shared instance's properties and this
            /// instance's fields.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("MeasuresPref");

                System.Reflection.PropertyInfo[] properties = typeof(MeasuresPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Measures, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Pressure display settings; the Size filterSize goes through SizeConverter and the folder
        /// string is written only when not null.
        /// </summary>
        public class PressuresPref
        {
            public Color backColor;
            public Color CoPLineColor;
            public bool interpolate;        // le FC de la vidéo est supérieur au FC des pressions        
            public Size filterSize;          // taille du filtre
            public bool insertInTE;
            public bool videoFramesOnly;
            public string defaultPressuresFolder;

            /// <summary>
            /// Copies each public property that has a setter onto a new instance.
            /// </summary>
            public Preferences.PressuresPref Copy()
            {
                Preferences.PressuresPref copy = new Preferences.PressuresPref();
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.PressuresPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var propertyInfo in properties.Where(p => p.CanWrite))
                {
                    var value = propertyInfo.GetValue(this, null);
                    propertyInfo.SetValue(copy, value, null);
                }
                return copy;
            }

            /// <summary>
            /// Compares the writable properties one by one and returns false at the first
            /// difference.
            /// </summary>
            public bool Equals(Preferences.PressuresPref pref)
            {
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.PressuresPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var p in properties.Where(p => p.CanWrite))
                {
                    var v1 = p.GetValue(this, null);
                    var v2 = p.GetValue(pref, null);
                    if (!v1.Equals(v2))
                    {
                        if (v1 is System.Windows.Forms.Screen)
                        {
                            bool same = (v1 as System.Windows.Forms.Screen).DeviceName == (v2 as System.Windows.Forms.Screen).DeviceName;
                            if (same)
                                continue;
                        }
                        return false;
                    }
                }
                return true;
            }

            public string CategoryName => "Pressures";

            /// <summary>
            /// Reads up to the PressuresPref end tag; unknown elements are logged and stepped over
            /// node by node.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(PressuresPref).GetProperties();
                while (!(reader.LocalName.Equals("PressuresPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            propertyInfo.SetValue(Preferences.Pressures, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            Utilities.LogMessage("Error", "Unknown element in preferences file pressures # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a PressuresPref element with the writable properties and then the fields.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("PressuresPref");

                System.Reflection.PropertyInfo[] properties = typeof(PressuresPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Pressures, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Export settings in public fields. Since comma is an int, any value other than 0 means a
        /// decimal point.
        /// </summary>
        public class ExportPref
        {
            public bool insertHeader;                   // inclure l'entête
            public bool insertTimeColumn;               // inclure une colonne t (temps) dans le fichier d'export
            public bool copyAllValues;              // dupliquer les lignes s'il existe des variables de fréquence différente
            public bool replaceMissingValues;           // remplacer les vides par une chaîne personalisée
            public bool skipEmptyLines;             // supprimer les lignes incomplètes
            public int comma;                             // 0 : décimales virgule, autres décimales point
            public int precision;                                 // précision ie nb d'affichages après la décimale
            /// <summary>
            /// Written only while not null, since PutFields skips null values; an empty string is
            /// written as an empty element.
            /// </summary>
            public string replacementString;         // chaîne de remplacement pour lignes vides
            public bool timeAlwaysStartAt0;             // time column always begins with 0
            public string defaultExportFolder;
            public TextEncoding textEncoding;
            public bool insertTimeEvents;   // insert time events into export files if file length is superior to event times

            public string CategoryName => "Export";

            /// <summary>
            /// Reads up to the ExportPref end tag. The TextEncoding field is read by GetField
            /// through its converter from the saved name.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(ExportPref).GetProperties();
                while (!(reader.LocalName.Equals("ExportPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            propertyInfo.SetValue(Preferences.Export, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            Utilities.LogMessage("Error", "Unknown element in preferences file export # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes an ExportPref element holding the writable properties and then the fields.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("ExportPref");

                System.Reflection.PropertyInfo[] properties = typeof(ExportPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Export, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Import settings in public fields, stored and restored like the export settings.
        /// </summary>
        public class ImportPref
        {
            public bool AutoVarImportation;              // apply free varialble importation params preferences or ask use decision in the grid form
            public bool CreateMultiVarGImport;              // do not create any graph for imported variables
            public TextEncoding textEncoding;            // TextEncoding : Unicode or Ansi         cf cbx
            public bool CreateGraphForNon3Dpoint;          // do not create any graph for imported variables
            public bool ConsiderNullCoordAsBadMarkerInC3D;   //  when importing C3D file : consider (0.0, 0.0, 0.0) marker coordinates as bad marker  and do not insert in 3D trajectories collection
            public string DefaultImportFolder;
            public bool TiggerOffsetUsed;


            public string CategoryName => "Import";

            /// <summary>
            /// Reads up to the ImportPref end tag and leaves it for ReadCategories.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(ImportPref).GetProperties();
                while (!(reader.LocalName.Equals("ImportPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            propertyInfo.SetValue(Preferences.Import, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            Utilities.LogMessage("Error", "Unknown element in preferences file import # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes an ImportPref element from the shared Preferences.Import and this instance's
            /// fields.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("ImportPref");

                System.Reflection.PropertyInfo[] properties = typeof(ImportPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.Import, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// 3D view settings in public fields, with B3DPreferenceCategoriesChanged recording which
        /// groups of them changed at the last comparison.
        /// </summary>
        public class B3DViewPref
        {
            /// <summary>
            /// Bit values ORed into B3DPreferenceCategoriesChanged by Equals.
            /// </summary>
            public enum B3DViewPrefSubCategories : uint { Scene = 0x1, parts3D = 0x2, parts2D = 0x4, Platforms = 0x8 }
            /// <summary>
            /// Written by Equals. As a public uint field it is also a text value, so PutFields
            /// saves it and GetField reloads it along with the settings.
            /// </summary>
            public uint B3DPreferenceCategoriesChanged;

            public bool StandardBackColor;
            public bool AntiAliasing;
            public Color BackColor;
            /// <summary>
            /// SlimDX enum values are stored by member name like the other enums.
            /// </summary>
            public SlimDX.Direct3D9.ShadeMode RenderType;
            public SlimDX.Direct3D9.FillMode FillMode;
            public bool AddSpots;
            public bool ShowFloor;
            public bool GradientFloor;
            public int MaxSpotLigthCount;
            public int MaxSpotLigthRTCount;
            public Ralralin.B3D.LightsArrangements LightsArrangement;
            public System.Drawing.RectangleF FloorRect;
            public System.Drawing.SizeF FloorGridSize;
            public Ralralin.B3D.FloorThemes FloorTheme;

            public Ralralin.B3D.B3CameraTypes CameraType;

            public bool ShowRepere;
            public bool RepereAtOrigin;

            public BBoxMode BoundingBoxMode;

            public bool ShowCameras;
            public bool ShowFieldOfView;

            public bool ShowMarkers;
            public bool ShowMarkersTexts;
            public bool ShowTrajectories;
            public bool ShowRays;

            public int MarkerSize;
            public System.Drawing.Color MarkerColor;
            public Ralralin.Document_Forms.Kine_Forms.MarkerTextTypes MarkerTextType;
            public int Marker3DFontSize;
            public Ralralin.DocClasses.Markers_Classes.Marker2DDisplayModes Marker2DDisplayMode;
            public int Marker2DFontSize;
            public bool UseTextForMarker3DExchange;
            public bool UseTextForMarker2DExchange;
            public float TrajTraceDuration;

            // Repères
            public bool ShowSticks;
            public bool TransparentSticks;
            public bool ShowAllKinegrams;
            public int StickSize;
            public System.Drawing.Color StickColor;
            public StickModes StickMode;

            // mode Analyse de l'onglet Acqisition
            public bool Enable3DRTDuringAquis;          // 3D view on markers on real time during capture
            public int MaxCountOf3DViews;               // in real time, up to 4 3D views can be open at a time. The view cannot be closed in Acquis mode
            public int MaxRefreshFrequencyInRT;         // afin de garder une bonne fluidité de la vidéo, la fréquence de raffraichissement des vues 3D doit être infirieure à (FC+1)/2

            // live Force & Pressures
            public bool UpdateRTViewWhileMouseMove;

            public bool ShowForces;
            public bool ShowAllForces;
            public bool ShowCoFLines;
            public bool ShowEoFLines;
            public bool ShowCurrForces;
            public float ForceScalingFactor;

            public Color AllForcesColor;
            public Color CoFLinesColor;
            public Color EoFLinesColor;
            public Color CurrForcesColor;

            public int ForceVectorWidth;

            public Color AllLeftPressuresColor;
            public Color AllRightPressuresColor;
            public Color CoLeftPLinesColor;
            public Color CoRightPLinesColor;
            public Color GlobalCoPLinesColor;
            public Color EoLeftPLinesColor;
            public Color EoRightPLinesColor;
            public Color CurrLeftPressuresColor;
            public Color CurrRightPressuresColor;

            /// <summary>
            /// Copies each public property that has a setter from this instance onto a new one.
            /// </summary>
            public Preferences.B3DViewPref Copy()
            {
                Preferences.B3DViewPref copy = new Preferences.B3DViewPref();
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.B3DViewPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var propertyInfo in properties.Where(p => p.CanWrite))
                {
                    var value = propertyInfo.GetValue(this, null);
                    propertyInfo.SetValue(copy, value, null);
                }
                return copy;
            }

            /// <summary>
            /// Resets B3DPreferenceCategoriesChanged, then goes through every property with a
            /// setter, ORs in the group bit of each differing one, and returns true only when
            /// nothing differs.
            /// </summary>
            public bool Equals(Preferences.B3DViewPref pref)
            {
                B3DPreferenceCategoriesChanged = 0;
                bool differs = false;
                System.Reflection.PropertyInfo[] properties = typeof(Preferences.B3DViewPref).GetProperties();
                //  parcours de la liste des propriété avec les set
                foreach (var p in properties.Where(p => p.CanWrite))
                {
                    var v1 = p.GetValue(this, null);
                    var v2 = p.GetValue(pref, null);
                    if (!v1.Equals(v2))
                    {
                        if (v1 is System.Windows.Forms.Screen)
                        {
                            bool same = (v1 as System.Windows.Forms.Screen).DeviceName == (v2 as System.Windows.Forms.Screen).DeviceName;
                            if (same)
                                continue;
                        }
                        else
                        {
                            // Groups are tested in order and the first match wins. ShowRepere and
                            // ShowCameras are listed under both Scene and Platforms, so a change
                            // to either sets only Scene, 1.
                            if (p.Name == "AddSpots" || p.Name == "MaxSpotLigthCount" || p.Name == "LightsArrangement"
                                || p.Name == "MaxSpotLigthRTCount" || p.Name == "ShowFloor" || p.Name == "ShowRepere" || p.Name == "CameraType" ||
                                p.Name == "BoundingBoxMode" || p.Name == "ShowCameras" || p.Name == "MarkerColor")
                                B3DPreferenceCategoriesChanged |= (uint)B3DViewPrefSubCategories.Scene;
                            else if (p.Name == "MarkerSize" || p.Name == "ShowMarkers" || p.Name == "MarkerTextType" || p.Name == "MarkerTextFontSize" ||
                                p.Name == "ShowTrajectories" || p.Name == "UseTextForMarker3DExchange" || p.Name == "ShowSticks")
                                B3DPreferenceCategoriesChanged |= (uint)B3DViewPrefSubCategories.parts3D;
                            else if (p.Name == "Marker2DDisplayMode" || p.Name == "Marker2DFontSize" || p.Name == "UseTextForMarker2DExchange")
                                B3DPreferenceCategoriesChanged |= (uint)B3DViewPrefSubCategories.parts2D;
                            else if (p.Name == "AntiAliasing" || p.Name == "RenderType" || p.Name == "GradientFloor" || p.Name == "FloorGridSize"
                                || p.Name == "FloorTheme" || p.Name == "RepereAtOrigin" || p.Name == "ShowRepere" || p.Name == "FillMode"
                                || p.Name == "ShowCameras" || p.Name == "ShowFieldOfView")
                                B3DPreferenceCategoriesChanged |= (uint)B3DViewPrefSubCategories.Platforms;
                        }

                        // Differences outside every group set no flag but still make the objects
                        // differ.
                        differs = true;
                        continue;
                    }
                }
                // Returns true only when no property differs.
                return !differs;
            }
            public string CategoryName => "B3D";

            /// <summary>
            /// Reads up to the B3DViewPref end tag; Color, bool and enum fields go through their
            /// converters in GetField.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                System.Reflection.PropertyInfo[] properties = typeof(B3DViewPref).GetProperties();
                while (!(reader.LocalName.Equals("B3DViewPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (GetField(reader, this))
                        continue;
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        System.Reflection.PropertyInfo propertyInfo = properties[i];
                        if (reader.Name.Equals(propertyInfo.Name))
                        {
                            propertyInfo.SetValue(Preferences.B3DView, propertyInfo.PropertyType.InvokeMember("Parse",
                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public,
                                null, null, new string[] { reader.ReadElementContentAsString() }), null);
                            break;
                        }
                        if (i == properties.Length - 1)
                        {
                            Utilities.LogMessage("Error", "Unknown element in preferences file 3d view # " + reader.Name);
                            reader.Read();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a B3DViewPref element, properties from the shared Preferences.B3DView and
            /// fields from this instance.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("B3DViewPref");

                System.Reflection.PropertyInfo[] properties = typeof(B3DViewPref).GetProperties();
                foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanWrite)  //  éléments "set"
                    {
                        writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(Preferences.B3DView, null).ToString());
                    }
                }

                PutFields(writer, this);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Maps each MoviaFunctions member to one key. There is no reflection loop here: the
        /// element holds one KeyFunction element per function, and after loading every member has
        /// exactly one entry.
        /// </summary>
        public class KeyboardPref
        {
            /// <summary>
            /// Stored in the file by member name. GetPreferences adds a None entry for any member
            /// the file lacks, so a new member needs no change to the loading code.
            /// </summary>
            public enum MoviaFunctions
            {
                SearchMenu,             // open drop down video menu
                PausePlay,              // play or pause video (one, mulitple render, stereo or mixed)
                Backward,               // frame backward video (one, mulitple render, stereo or mixed)
                Forward,                // frame forward video (one, mulitple render, stereo or mixed)
                SpeedUp,                // video speed up
                SpeedDown,              // video speed down
                SpeedNormal,            // video speed normal
                Escape                  // close video control
            }

            // export function Keys
            List<Keys> keyList = new List<Keys>();

            /// <summary>
            /// One function bound to one key. A key whose text is not a single name of Keys becomes
            /// Keys.None, both when built and when set from text.
            /// </summary>
            public class KeyFunction
            {
                public MoviaFunctions MoviaFunction;
                public Keys Key;
                public string Name => Enum.GetName(typeof(MoviaFunctions), MoviaFunction);
                public string Description => Localization.GetLocString(this,MoviaFunction);
                public const string XmlElm_KeyFunction = "KeyFunction";
                /// <summary>
                /// Keys.ToString gives a comma list such as A, Control for a key with modifiers.
                /// That is not a single name of Keys, so the constructor and GetKey turn such a key
                /// into Keys.None.
                /// </summary>
                public string KeyString => Key.ToString();

                /// <summary>
                /// Needs Preferences.Keyboard to exist already, for its AllowedKeyStrings; a key
                /// that is not allowed is logged and replaced with None.
                /// </summary>
                public KeyFunction(MoviaFunctions moviaFunction, Keys key)
                {
                    MoviaFunction = moviaFunction;
                    Key = key;
                    if (!Preferences.Keyboard.AllowedKeyStrings.Contains(KeyString))
                    {
                        Key = Keys.None;    //  none if not allowed
                        Utilities.LogMessage("error", "KeyFunction structure : not allowed key string '{0}',", key.ToString());
                    }
                }
                public void SetKey(string keyString)
                {
                    Key = GetKey(keyString);
                }
                /// <summary>
                /// Checks the text against the exact, case-sensitive names of Keys before
                /// Enum.Parse, so Enter parses, while enter or A, Control give None and a log line.
                /// </summary>
                public static Keys GetKey(string keyString)
                {
                    if (Preferences.Keyboard.AllowedKeyStrings.Contains(keyString))
                        return (Keys)Enum.Parse(typeof(Keys), keyString);
                    Utilities.LogMessage("error", "KeyFunction structure : not allowed key string '{0}',", keyString);
                    return Keys.None;    //  none if not allowed
                }
                /// <summary>
                /// Starts from function 0 with no key and fills it from the MoviaFunction and Key
                /// children until the KeyFunction end tag, which it leaves unread. A MoviaFunction
                /// text that is not a member name makes Enum.Parse throw.
                /// </summary>
                public static KeyFunction GetFrom(System.Xml.XmlReader reader)
                {
                    KeyFunction keyFunction = new KeyFunction(0, Keys.None);
                    while (!(reader.LocalName.Equals(XmlElm_KeyFunction) && reader.NodeType.Equals(XmlNodeType.EndElement)))
                    {
                        if (reader.Name.Equals("MoviaFunction"))
                            keyFunction.MoviaFunction = (MoviaFunctions)Enum.Parse(typeof(MoviaFunctions), reader.ReadElementContentAsString());
                        else if (reader.Name.Equals("Key"))
                        {
                            keyFunction.SetKey(reader.ReadElementContentAsString());
                        }
                        else
                        {
                            Utilities.LogMessage("error", "KeyFunction structure : loaded Key function '{0}', not allowed", reader.Name);
                            reader.Read();
                        }
                    }
                    return keyFunction;
                }
                /// <summary>
                /// Writes the same element layout that KeyboardPref.PutPreferences writes inline
                /// and GetFrom reads.
                /// </summary>
                public void PutTo(System.Xml.XmlWriter writer)
                {
                    writer.WriteStartElement(XmlElm_KeyFunction);
                    writer.WriteElementString("MoviaFunction", Name);
                    writer.WriteElementString("Key", KeyString);
                    writer.WriteFullEndElement();
                }
            }

            /// <summary>
            /// Returns the key of the first entry for that function, or None when there is no such
            /// entry. KeyFunctions must have been set by GetPreferences first, or FindIndex runs on
            /// null and throws.
            /// </summary>
            public Keys GetKeyFunction(MoviaFunctions moviaFunctions)
            {
                int i1 = KeyFunctions.FindIndex(x => x.MoviaFunction == moviaFunctions);
                return i1 >= 0 ? KeyFunctions[i1].Key : Keys.None;
            }
            public Keys SearchMenuKey => GetKeyFunction(MoviaFunctions.SearchMenu);
            public Keys PausePlayKey => GetKeyFunction(MoviaFunctions.PausePlay);
            public Keys BackwardKey => GetKeyFunction(MoviaFunctions.Backward);
            public Keys ForwardKey => GetKeyFunction(MoviaFunctions.Forward);
            public Keys SpeedDownKey => GetKeyFunction(MoviaFunctions.SpeedDown);
            public Keys SpeedUpKey => GetKeyFunction(MoviaFunctions.SpeedUp);
            public Keys SpeedNormalKey => GetKeyFunction(MoviaFunctions.SpeedNormal);
            public Keys EscapeKey => GetKeyFunction(MoviaFunctions.Escape);

            public string CategoryName => "Keyboard";

            /// <summary>
            /// Every name of Keys, including aliases that share a value; KeyFunction checks keys
            /// against this list.
            /// </summary>
            public string[] AllowedKeyStrings = Enum.GetNames(typeof(Keys));

            /// <summary>
            /// Null until GetPreferences runs; Preferences.GetPreferences makes sure it gets set
            /// even without a file.
            /// </summary>
            public List<KeyFunction> KeyFunctions;

            /// <summary>
            /// Builds a new list and assigns it only at the end, so an exception partway leaves
            /// KeyFunctions as it was.
            /// </summary>
            public void GetPreferences(System.Xml.XmlReader reader)
            {
                List<KeyFunction> keyFunctions = new List<KeyFunction>();
                while (!(reader.LocalName.Equals("KeyboardPref") && reader.NodeType.Equals(XmlNodeType.EndElement)))
                {
                    if (reader.NodeType.Equals(XmlNodeType.EndElement))
                        reader.Read();
                    else if (reader.Name.Equals(KeyFunction.XmlElm_KeyFunction))
                    {
                        KeyFunction keyFunction = KeyFunction.GetFrom(reader);
                        // A later entry for a function already read is skipped, so the first one
                        // in the file wins.
                        if (keyFunctions.FirstOrDefault(x => x.MoviaFunction == keyFunction.MoviaFunction) != null)
                        {   // function parsed twice in the file
                            Utilities.LogMessage("internal error", "KeyBoard preferences file, {0} parsed twice, loading ignored", keyFunction.Name);
                            continue;
                        }
                        keyFunctions.Add(keyFunction);
                    }
                    else
                    {
                        Utilities.LogMessage("error", "KeyBoard preferences file, {0} not allowed", reader.Name);
                        reader.Read();
                    }   
                }
                // Gives each function absent from the file an entry with Keys.None, so an empty
                // KeyboardPref element yields one None entry for each of the eight functions.
                foreach (MoviaFunctions foncValues in  typeof(MoviaFunctions).GetEnumValues())
                {
                    if (keyFunctions.Find(kf => kf.MoviaFunction == foncValues) == null)
                    {   //  add missing function as unused
                                keyFunctions.Add(new KeyFunction(foncValues, Keys.None));
                    }
                }
                KeyFunctions = keyFunctions;
            }

            private void KeyFunctions_AddKeyFunction(List<KeyFunction> keyFunctions)
            {
                keyFunctions.Add(new KeyFunction(MoviaFunctions.SearchMenu, Keys.None));
                keyFunctions.Add(new KeyFunction(MoviaFunctions.PausePlay, Keys.None));
                keyFunctions.Add(new KeyFunction(MoviaFunctions.Backward, Keys.None));
                keyFunctions.Add(new KeyFunction(MoviaFunctions.Forward, Keys.None));
                keyFunctions.Add(new KeyFunction(MoviaFunctions.SpeedDown, Keys.None));
                keyFunctions.Add(new KeyFunction(MoviaFunctions.SpeedUp, Keys.None));
                keyFunctions.Add(new KeyFunction(MoviaFunctions.SpeedNormal, Keys.None));
                keyFunctions.Add(new KeyFunction(MoviaFunctions.Escape, Keys.None));
            }

            /// <summary>
            /// Writes the entries in list order; KeyFunctions must not be null at this point.
            /// </summary>
            public void PutPreferences(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("KeyboardPref");
                foreach (KeyFunction keyFunction in KeyFunctions)
                {
                    writer.WriteStartElement("KeyFunction");
                    writer.WriteElementString("MoviaFunction", keyFunction.Name);
                    writer.WriteElementString("Key", keyFunction.KeyString);
                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();
            }
        }

        public enum BBoxMode { None, Box, Rectangle }

        public enum HelpLanguage { Default, English, French, Chinese }

        /// <summary>
        /// Int constants rather than an enum, matching the int culture field; Default, 0, is also
        /// what a never-set culture holds.
        /// </summary>
        public struct Language
        {
            public const int Default = 0;
            public const int English = 1;
            public const int French = 2;
            public const int Deutch = 3;
            public const int Spanish = 4;
            public const int Italian = 5;
            public const int Portuguese = 6;
        }

        public enum LogFileFolderModes { CommonApplicationData, ApplicationData, Selected }

        public enum RecoveryMethods { BluetoothTransfer, SDCardReading, Later }

        public enum StickModes { ThinLine, Line, Cylinder, Parallelogram, TruncatedCone, Triaxe }

        /// <summary>
        /// Created once with the Preferences type and never replaced, being readonly. Loading and
        /// later changes update these objects in place, so references held elsewhere stay current.
        /// </summary>
        public static readonly GeneralitiesPref Generalities = new GeneralitiesPref();
        public static readonly PrintingPref Printing = new PrintingPref();
        public static readonly ViewsPref Views = new ViewsPref();
        public static readonly VideoPref Video = new VideoPref();
        public static readonly MobiEmgBTPref MobiEmgBT = new MobiEmgBTPref();
        public static readonly WirelessSensorsPref WirelessSensors = new WirelessSensorsPref();
        public static readonly SagaCamerasPref SagaCameras = new SagaCamerasPref();
        public static readonly CalibrationPref Calibration = new CalibrationPref();
        public static readonly AcquisPref Acquis = new AcquisPref();
        public static readonly Tracking3DPref Tracking3D = new Tracking3DPref();
        public static readonly TimeEventsPref TimeEvents = new TimeEventsPref();
        public static readonly VariablesPref Variables = new VariablesPref();
        public static readonly MeasuresPref Measures = new MeasuresPref();
        public static readonly PressuresPref Pressures = new PressuresPref();
        public static readonly ExportPref Export = new ExportPref();
        public static readonly ImportPref Import = new ImportPref();
        public static readonly B3DViewPref B3DView = new B3DViewPref();
        public static readonly KeyboardPref Keyboard = new KeyboardPref();

        private static string fileName = "preferences.xml";
        /// <summary>
        /// The preferences file, in the product's local folder.
        /// </summary>
        public static string FileName => Path.Combine(Utilities.ProductFolder.Local, fileName);
        
        /// <summary>
        /// Lower case, each with its leading dot; List.Contains compares case-sensitively, so a
        /// caller must lower an extension before looking it up. Get&lt;T&gt; passes over this list
        /// because its type's namespace starts with System.
        /// </summary>
        public static List<string> ImageExtensions = new List<string>(new string[] { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".ico", ".emf", ".wmf" });

        public static event EventHandler<PreferencesChangedEventArgs> PreferencesChanged = null;
        /// <summary>
        /// CompareExchange with null on both sides only reads the field, atomically. The handlers
        /// in that snapshot are then called with a null sender, so one removed in the meantime may
        /// still run once.
        /// </summary>
        public static void OnPreferencesChanged(PreferencesChangedEventArgs preferencesChangedEventArgs)
        {
            var eventHandler = System.Threading.Interlocked.CompareExchange(ref PreferencesChanged, null, null);
            eventHandler?.Invoke(null, preferencesChangedEventArgs);
        }

        /// <summary>
        /// The preference of that name: the public field or property of a category that has it,
        /// or the type's default when no category has it.
        /// </summary>
        public static T Get<T>(string name)
        {
            // Goes through the public static fields of Preferences, which are the category
            // instances and ImageExtensions; reflection does not promise any particular order.
            foreach (System.Reflection.FieldInfo category in typeof(Preferences).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                object pref = category.GetValue(null);
                // Skips null values, non-class types and framework types such as the list of image
                // extensions.
                if (pref == null || !category.FieldType.IsClass || category.FieldType.Namespace?.StartsWith("System") == true)
                    continue;
                // Fields are looked up before properties, and a null value or one of a type other
                // than T moves on to the next category. A name two categories share, such as
                // AntiAlias in VariablesPref and MeasuresPref, returns the first one found. The
                // nested acquisition categories are not searched, so Get<int>("delay") returns 0.
                object value = category.FieldType.GetField(name)?.GetValue(pref) ?? category.FieldType.GetProperty(name)?.GetValue(pref);
                if (value is T found)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// A value the preferences dialog shows and the file keeps as text: a string, a font, an enum,
        /// or a value that converts from text.
        /// </summary>
        public static bool IsTextValue(Type type) =>
            type == typeof(string) || type == typeof(Font) || type.IsEnum || (type.IsValueType && System.ComponentModel.TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string)));

        /// <summary>
        /// The fields that PutFields writes and GetField reads: public instance fields whose type
        /// IsTextValue accepts. bool and Color fields are included; List, array and nested category
        /// fields are not.
        /// </summary>
        private static IEnumerable<System.Reflection.FieldInfo> TextFields(object category) =>
            category.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Where(f => IsTextValue(f.FieldType));

        /// <summary>
        /// Writes the category's public fields, each as an element of its name (and suffix), encoded
        /// where it holds a character that no element name may have.
        /// </summary>
        private static void PutFields(XmlWriter writer, object category, string suffix = "")
        {
            // Null fields write no element. Enums are written by member name, and every other
            // value through its TypeConverter with the invariant culture, so a float 1.5 is
            // written 1.5 on any machine.
            foreach (System.Reflection.FieldInfo field in TextFields(category))
                if (field.GetValue(category) is object value)
                    writer.WriteElementString(XmlConvert.EncodeLocalName(field.Name + suffix), value is Enum ? value.ToString() : System.ComponentModel.TypeDescriptor.GetConverter(field.FieldType).ConvertToInvariantString(value));
        }

        /// <summary>
        /// Reads the element the reader is on into the category's field of that name; false when
        /// it names none.
        /// </summary>
        private static bool GetField(XmlReader reader, object category, string suffix = "")
        {
            // Matches only start tags, using the same encoded name that PutFields wrote, and
            // returns false for other node types.
            System.Reflection.FieldInfo field = reader.NodeType == XmlNodeType.Element ? TextFields(category).FirstOrDefault(f => XmlConvert.EncodeLocalName(f.Name + suffix) == reader.Name) : null;
            if (field == null)
                return false;
            // Converts the content back with the invariant culture, and ReadElementContentAsString
            // leaves the reader after the end tag. Text the converter rejects throws, and
            // Preferences.GetPreferences catches that for the whole file.
            field.SetValue(category, System.ComponentModel.TypeDescriptor.GetConverter(field.FieldType).ConvertFromInvariantString(reader.ReadElementContentAsString()));
            return true;
        }

        #region GetPreferences & PutPreferences : XML
        /// <summary>
        /// Reads every category from the preferences file, when there is one.
        /// </summary>
        public static void GetPreferences()
        {
            // The nested acquisition categories are created here, before anything reads them.
            if (Acquis.General == null) Acquis.General = new AcquisPref.AcquisGeneralPref();
            if (Acquis.Oscillogram == null) Acquis.Oscillogram = new AcquisPref.OscillogramPref();
            if (Acquis.Trigger == null) Acquis.Trigger = new AcquisPref.TriggerPref();
            if (Acquis.GenerateVar == null) Acquis.GenerateVar = new AcquisPref.AcquisGenerateVarPref();

            // Whitespace is ignored because the file is written indented; otherwise each indent
            // between elements would reach the category loops as an unknown node and be logged.
            XmlReaderSettings settings = new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true, IgnoreProcessingInstructions = true };
            // With no file, every category keeps the values it already holds.
            if (File.Exists(FileName))
            {
                // An exception anywhere in the file, such as text a Parse method rejects, is
                // logged and ends the reading: categories read before it keep their new values,
                // and the rest keep their old ones.
                try
                {
                    using (XmlReader reader = XmlReader.Create(FileName, settings))
                        ReadCategories(reader);
                }
                catch (Exception ex)
                {
                    Utilities.LogMessage("Error", "Preferences file " + FileName + ": " + ex.Message);
                }
            }
            // The keyboard category gives every function an entry, even with no file to read.
            if (Keyboard.KeyFunctions == null)
                using (XmlReader reader = XmlReader.Create(new StringReader("<Preferences><KeyboardPref></KeyboardPref></Preferences>"), settings))
                    ReadCategories(reader);
        }

        /// <summary>
        /// Hands each category's element to that category, which reads up to its own end element.
        /// </summary>
        private static void ReadCategories(XmlReader reader)
        {
            // Keys are the element names that PutPreferences writes, which differ from the
            // CategoryName values. A new category needs an entry here as well as a call in
            // PutPreferences.
            Dictionary<string, Action<XmlReader>> categories = new Dictionary<string, Action<XmlReader>>
            {
                { "GeneralitiesPref", Generalities.GetPreferences }, { "PrintingPref", Printing.GetPreferences },
                { "ViewsPref", Views.GetPreferences }, { "VideoPref", Video.GetPreferences },
                { "MobiEmgBTPref", MobiEmgBT.GetPreferences }, { "WirelessSensorsPref", WirelessSensors.GetPreferences },
                { "SagaCamerasPref", SagaCameras.GetPreferences }, { "CalibrationPref", Calibration.GetPreferences },
                { "AcquisPref", Acquis.GetPreferences }, { "Tracking3DPref", Tracking3D.GetPreferences },
                { "TimeEventsPref", TimeEvents.GetPreferences }, { "VariablesPref", Variables.GetPreferences },
                { "MeasuresPref", Measures.GetPreferences }, { "PressuresPref", Pressures.GetPreferences },
                { "ExportPref", Export.GetPreferences }, { "ImportPref", Import.GetPreferences },
                { "B3DViewPref", B3DView.GetPreferences }, { "KeyboardPref", Keyboard.GetPreferences },
            };
            // Passes over every node in the file. Elements not in the dictionary, such as the root
            // Preferences element, are simply read past.
            while (reader.Read())
            {
                // An empty element has no end element for the category to stop on: nothing to read.
                if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement && categories.TryGetValue(reader.Name, out Action<XmlReader> read))
                {
                    // Steps onto the first child so that the category loop starts on its content;
                    // the loop stops on the category's end tag, which the next Read passes.
                    reader.Read();
                    read(reader);
                }
            }
        }

        /// <summary>
        /// Writes every category to the preferences file.
        /// </summary>
        public static void PutPreferences()
        {
            // The folder may not exist yet; CreateDirectory does nothing when it already does.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            // Creating the writer overwrites any existing file, and exceptions here are not caught
            // but reach the caller. Disposing the writer at the end of the using block flushes the
            // file.
            using (XmlWriter writer = XmlWriter.Create(FileName, new XmlWriterSettings { Indent = true }))
            {
                // One root element encloses every category; ReadCategories passes over it and
                // dispatches on the category elements inside.
                writer.WriteStartElement("Preferences");
                Generalities.PutPreferences(writer);
                Printing.PutPreferences(writer);
                Views.PutPreferences(writer);
                Video.PutPreferences(writer);
                MobiEmgBT.PutPreferences(writer);
                WirelessSensors.PutPreferences(writer);
                SagaCameras.PutPreferences(writer);
                Calibration.PutPreferences(writer);
                // Acquis writes its nested categories, so Preferences.GetPreferences, which
                // creates them, must have run before any save.
                Acquis.PutPreferences(writer);
                Tracking3D.PutPreferences(writer);
                TimeEvents.PutPreferences(writer);
                Variables.PutPreferences(writer);
                Measures.PutPreferences(writer);
                Pressures.PutPreferences(writer);
                Export.PutPreferences(writer);
                Import.PutPreferences(writer);
                B3DView.PutPreferences(writer);
                Keyboard.PutPreferences(writer);
                writer.WriteFullEndElement();
            }
        }

        #endregion
    }
}
