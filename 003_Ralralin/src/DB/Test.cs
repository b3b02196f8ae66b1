/*
 * Holds one recorded test as an Entity Framework Core row and links it to the in-memory document
 * it was captured from. UpdateWith copies a document's figures onto the test and UpdateDoc copies
 * them back. PutDefinitionsTo and PutDataTo serialize the document into the record's parts, and
 * LoadDefinitions followed by LoadData rebuild the document from those parts. SaveNewDocument
 * builds the record, inserts the test, then stores videos, thumbnail and added documents according
 * to the configured blob storage method, while UpdateDocument and UpdateTimeEvents rewrite a test
 * that already exists. Gait rows are read, replaced or deleted per TestId, and counts are kept of
 * the rows last read or saved.
 */
using Ralralin.Document_Forms;
using Ralralin.DocClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.DocClasses.Gait;
using Ralralin.UserControls;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace Ralralin.DB
{
    public partial class Test
    {
        /// <summary>The page settings the test is printed with.</summary>
        public readonly Utility_classes.PageSettingsHolder pageSettings = new Utility_classes.PageSettingsHolder();

        #region events

        /// <summary>
        /// Raised by IncreaseReference once it has set a new Referent2Id; it is not raised when the
        /// index search gives up.
        /// </summary>
        public event EventHandler ReferenceChanged;


        /// <summary>
        /// Raised by ResetDateTimeCreation after the creation time has been set, so handlers
        /// already read the new value.
        /// </summary>
        public event EventHandler DateTimeCreationReseted;


        public event EventHandler TestChanged;

        bool FramerateFreqFrameCountConsistent = true;

        #endregion

        #region variables

        /// <summary>
        /// Source of the added documents stored with the test. SaveNewDocument empties it through
        /// CleanDocContainer once the test row is in the database, whether or not the added
        /// documents and videos then save.
        /// </summary>
        [NotMapped]
        public IDocumentContainer DocumentContainer { get; set; }//ne sera pas mappé

        /// <summary>
        /// The in-memory document the test is saved from and loaded into. UpdateDoc and
        /// UpdateTimeEvents create one when it is null, while PutDefinitionsTo, PutDataTo, LoadData
        /// and LoadDefinitions dereference it directly.
        /// </summary>
        [NotMapped]
        public CDocument Document { get; set; }//ne sera pas mappé

        /// <summary>The setup the test was recorded with.</summary>
        [NotMapped]
        public TestExperiment Experiment { get; set; } = new TestExperiment();

        /// <summary>The wireless sensors recorded in the test: those of its document.</summary>
        [NotMapped]
        public WlSensorRecords WlSRecords => new WlSensorRecords { Sensors = Document?.WirelessSensors ?? new Ralralin.WirelessSensor.WlSensorList() };

        #endregion

        #region Propriétés non sauvegardées dans la BD
        [NotMapped]
        public bool Changed { get; set; } = true;//ne sera pas mappé, not useful anymore since now, a new test is created every time a modification occurs

        /// <summary>
        /// C'est les tests au format vidéo que l'on ne peut pas exporter en format CSV
        /// </summary>
        [NotMapped]
        public bool ContainsOnlyVideo => Marker2DCount == null || Marker2DCount == Ralralin.Properties.Settings.Default.NB_MARKER;

        /// <summary>
        /// Seconds per video frame: 25 frames per second give 0.04. A rate of 0 or below gives 0
        /// rather than dividing by zero.
        /// </summary>
        [NotMapped]
        public float VideoFramePeriod => VideoFrameRate > 0 ? 1f / VideoFrameRate : 0;

        /// <summary>
        /// Non-nullable view of ForcesPlatesCount: a null count reads as 0, and any value written
        /// is stored unchanged.
        /// </summary>
        [NotMapped]
        public int ForcesPlatesCount2
        {
            get
            {
                return ForcesPlatesCount ?? 0;
            }
            set
            {
                ForcesPlatesCount = value;
            }
        }

        /// <summary>
        /// Set by SaveNewDocument to the number of added documents the container held when storing
        /// them began.
        /// </summary>
        [NotMapped]
        public int AddedDocumentCount { get; set; } = 0;

        /// <summary>
        /// The videos given to the test while it is edited; those not stored yet count as changed.
        /// </summary>
        [NotMapped]
        public List<DatasetBinFile> AssignedVideos { get; } = new List<DatasetBinFile>();


        [NotMapped]
        public bool WirelessSensorsSettedUp { get; set; } = true;

        /// <summary>
        /// Patient size times ten as a float, or 0 when there is no patient: a size of 17.5 reads
        /// 175.
        /// </summary>
        [NotMapped]
        public float PatientSize_x10 => (float)(Patient?.Size * 10 ?? 0);

        #endregion

        /// <summary>
        /// Uses local time. FileBaseName and every display name read DateTimeCreation, so they
        /// change with it.
        /// </summary>
        public void ResetDateTimeCreation()
        {
            DateTimeCreation = DateTime.Now;
            DateTimeCreationReseted?.Invoke(this, EventArgs.Empty);
        }

        #region Constructors

        /// <summary>
        /// Only TestId is set here; the related collections are not created, unlike in the full
        /// constructor.
        /// </summary>
        public Test(int testId)
        {
            this.TestId = testId;
        }

        /// <summary>
        /// SetImage decodes the picture file into Image. A null or empty file name leaves Image
        /// null, and a path that cannot be read as an image makes the Bitmap constructor throw.
        /// </summary>
        public Test(Patient patient, string comment, string imageFileName)
        {
            this.Patient = patient;
            this.Comment = comment;
            this.SetImage(imageFileName);
        }

        public Test(Patient patient, string comment, byte[] image)
        {
            this.Patient = patient;
            this.Comment = comment;
            this.Image = image;
        }

        /// <summary>
        /// Does nothing unless resetAll is true. It then sets every recording count back to null
        /// and duration, frequency, video count and frame rate to 0. TestId itself is never changed
        /// here.
        /// </summary>
        public void ResetId(bool resetAll = false)
        {
            if (resetAll)
            {
                Camera3DCount = null;
                Marker2DCount = null;
                Marker3DCount = null;
                ADChannelsCount = null;
                BTChannelsCount = null;
                ForcesPlatesCount = null;
                LeftSupportCount = null;
                RightSupportCount = null;
                Duration = 0;
                Frequency = 0;
                FramerateFreqFrameCountConsistent = true;
                VideoCount = 0;
                VideoFrameRate = 0;
            }
        }

        #endregion

        #region Simple Get Set

        /// <summary>
        /// Patient name passed between test and document by UpdateWith, UpdateDoc and Copy; it is
        /// not a database column.
        /// </summary>
        [NotMapped]
        public string PatientDisplayName { get; set; } = null;

        /// <summary>
        /// Name built by Indexer from both referent ids and the creation time, so it changes
        /// whenever any of them changes.
        /// </summary>
        [NotMapped]
        public string FileBaseName
        {
            get
            {
                int referent1Id = Referent1Id;
                int? referent2Id = (int?)Referent2Id;

                // A Referent2Id of 7 is passed as 7; a null one is passed as -1.
                int referent2IdValue = referent2Id == null ? -1 : (int)(referent2Id);
                DateTime creation = DateTimeCreation;

                string nomFile = Indexer.getFileNameString(referent1Id, referent2IdValue, creation);

                return nomFile;
            }
        }


        /// <summary>
        /// Two lines: the number and first name, then date and time. In these custom formats the
        /// slash and colon are replaced by the current culture's separators. A missing patient
        /// leaves the name empty, because concatenating null adds nothing.
        /// </summary>
        [NotMapped]
        public string DisplayName
        {
            get
            {
                return "N°" + TestId + ", " + Patient?.FirstName + "\n"
                    + DateTimeCreation.ToString("dd / MM / yyyy à HH:mm:ss");
            }
        }

        /// <summary>
        /// Same as DisplayName, plus the last name in upper case between brackets; the date has no
        /// spaces around its separators.
        /// </summary>
        [NotMapped]
        public string DisplayName2
        {
            get
            {
                return "N°" + TestId + ", " + Patient?.FirstName + "\n(" + Patient?.LastName?.ToUpper() + ") " + DateTimeCreation.ToString("dd/MM/yyyy à HH:mm:ss");
            }
        }


        /// <summary>
        /// Single-line form of DisplayName2: the bracketed last name follows the first name after
        /// two spaces.
        /// </summary>
        [NotMapped]
        public string DisplayName3
        {
            get
            {
                return "N°" + TestId + ", " + Patient?.FirstName + "  (" + Patient?.LastName?.ToUpper() + ") " + DateTimeCreation.ToString("dd/MM/yyyy à HH:mm:ss");
            }
        }


        /// <summary>
        /// Name and date on two lines, without the test number.
        /// </summary>
        [NotMapped]
        public string DisplayName4ExtractedTab
        {
            get
            {
                return Patient?.FirstName +
                    "\n(" + Patient?.LastName?.ToUpper() + ") " +
                    DateTimeCreation.ToString("dd/MM/yyyy à HH:mm:ss");
            }
        }


        /// <summary>
        /// Repeatedly asks Indexer for an index of Referent1Id at DateTimeCreation until it answers
        /// 0 or 100 tries are spent. Each nonzero answer becomes number. A negative answer is made
        /// positive and, from the second negative on, is increased by the count of negatives before
        /// it.
        /// </summary>
        public void IncreaseReference()
        {
            Int32 backwardCount = 0;
            int maxTries = 100;
            Int32 number = 0;
            while (true)
            {
                Int32 reference2number = Indexer.getIndex(Referent1Id, DateTimeCreation).index;

                // A 0 ends the search and keeps the previous answer. If 0 comes first, Referent2Id
                // becomes 0.
                if (reference2number == 0)
                    break;

                maxTries--;
                if (maxTries <= 0)
                    break;

                // Example: answers -4, -4, 0 give 4, then 4 + 1 = 5, then the loop stops and
                // Referent2Id becomes 5.
                if (reference2number < 0)
                {
                    if (backwardCount == 0)
                        reference2number = Math.Abs(reference2number);
                    else
                        reference2number = Math.Abs(reference2number) + backwardCount;
                    backwardCount++;
                }

                number = reference2number;
            }

            // After 100 nonzero answers the user gets an error box, and Referent2Id and
            // ReferenceChanged stay untouched.
            if (maxTries <= 0)
            {
                MessageBox.Show("Impossible de lancer l'enregistrement des feuilles. Les informations ne sont probablement pas enregistrées.", "Erreur !");
            }
            else
            {
                Referent2Id = number;

                OnReferenceChanged();
            }
        }

        private void OnReferenceChanged()
        {
            ReferenceChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the stored fields and the shared references (patient, type, measure system,
        /// capture view, aids, gait reference) from test. The same objects and the same Image array
        /// are shared, not cloned. TestId, DocRecord, Document, the gait collections and the view
        /// and gait-reference link lists are not copied. A null test changes nothing.
        /// </summary>
        public void Copy(Test test)
        {
            if (test == null)
                return;

            Reference = test.Reference;
            Referent1Id = test.Referent1Id;
            Referent2Id = test.Referent2Id;
            Comment = test.Comment;
            DateTimeCreation = test.DateTimeCreation;
            Duration = test.Duration;
            Frequency = test.Frequency;
            VideoCount = test.VideoCount;
            VideoFrameRate = test.VideoFrameRate;
            Camera3DCount = test.Camera3DCount;
            Marker3DCount = test.Marker3DCount;
            Marker2DCount = test.Marker2DCount;
            BTChannelsCount = test.BTChannelsCount;
            ADChannelsCount = test.ADChannelsCount;
            ForcesPlatesCount = test.ForcesPlatesCount;
            LeftSupportCount = test.LeftSupportCount;
            RightSupportCount = test.RightSupportCount;
            Image = test.Image;
            PatientDisplayName = test.PatientDisplayName;
            MeasureSystem = test.MeasureSystem;
            TestType = test.TestType;
            GaitReference = test.GaitReference;
            CaptureView = test.CaptureView;
            AmbulatoryAid = test.AmbulatoryAid;
            AssistiveDevice = test.AssistiveDevice;
            Patient = test.Patient;
        }

        /// <summary>
        /// Drops the gait control reference; UpdateDoc calls this before filling the document.
        /// </summary>
        public void Clean()
        {
            GaitSpatioTemporalImuUsrCtrl = null;
        }

        #endregion


        #region Gait Support
        /// <summary>
        /// Gait control tied to the test; Clean releases it.
        /// </summary>
        [NotMapped]
        public GaitSpatioTemporalIMUUserControl GaitSpatioTemporalImuUsrCtrl { get; set; }

        [NotMapped]
        public bool NewTest { get; set; } = false;//ne sera pas mappé

        /// <summary>
        /// True after RecordGaitAnalysis with signalNewGaitAnlaysis set, false after
        /// LoadGaitAnalysis succeeds. It tells whether the gait rows in memory still need saving.
        /// </summary>
        [NotMapped]
        public bool NewGaitAnalysis { get; private set; } = false;//ne sera pas mappé

        /// <summary>
        /// DeletePreviousGaitAnalysis resets this and the next two start indices to 0.
        /// </summary>
        [NotMapped]
        public int FootSupportsStartIndex { get; private set; } = 0;

        [NotMapped]
        public int SpatioTempParamsStartindex { get; private set; } = 0;

        [NotMapped]
        public int GlobalGaitParamsStartIndex { get; private set; } = 0;

        /// <summary>
        /// Gait row counts as last read or saved: CheckGaitCountsInDB sets them and
        /// DeletePreviousGaitAnalysis zeroes them.
        /// </summary>
        [NotMapped]
        public int FootSupportsCountInDB { get; private set; } = 0;

        [NotMapped]
        public int SpatioTempParamsCountInDB { get; private set; } = 0;

        [NotMapped]
        public int GlobalGaitParamsCountInDB { get; private set; } = 0;


        /// <summary>
        /// Deletes every foot support, spatio-temporal and global gait row stored for this TestId,
        /// then empties the collections in memory and zeroes the counts and start indices. It uses
        /// the caller's context when one is given, where SaveChanges also writes anything else
        /// pending in that context. Otherwise it makes its own context and disposes it.
        /// </summary>
        public void DeletePreviousGaitAnalysis(EFcBioModel dbContext = null)//To call before each gait analysis
        {
            bool newContext = false;
            if (dbContext == null)
            {
                dbContext = new EFcBioModel();
                newContext = true;
            }

            Test thisTest = this;
            var footSup = dbContext.FootSupport.Where(test => test.TestId == thisTest.TestId)?.ToList();
            var spatioTP = dbContext.SpatioTempParam.Where(test => test.TestId == thisTest.TestId)?.ToList();
            var globalGP = dbContext.GlobalGaitParam.Where(test => test.TestId == thisTest.TestId)?.ToList();

            // RemoveRange marks the queried rows Deleted; nothing leaves the database until
            // SaveChanges.
            dbContext.FootSupport.RemoveRange(footSup);
            dbContext.SpatioTempParam.RemoveRange(spatioTP);
            dbContext.GlobalGaitParam.RemoveRange(globalGP);

            dbContext.SaveChanges();

            // Memory is cleared only after the save. A failing SaveChanges throws before this
            // point and leaves the collections as they were.
            FootSupports?.Clear();
            GlobalGaitParams?.Clear();
            SpatioTempParams?.Clear();

            FootSupportsCountInDB = 0;
            SpatioTempParamsCountInDB = 0;
            GlobalGaitParamsCountInDB = 0;

            FootSupportsStartIndex = 0;
            SpatioTempParamsStartindex = 0;
            GlobalGaitParamsStartIndex = 0;

            if (newContext)
                dbContext.Dispose(); // close the newly created context
        }



        /// <summary>
        /// Takes the results of a new analysis as the test's gait collections, replacing the
        /// previous ones rather than merging them. e must be a
        /// GaitSpatioTemporalAnalysisLoadedArgs, or the cast throws InvalidCastException. Nothing
        /// is saved here; NewGaitAnalysis records whether saving is still needed.
        /// </summary>
        public void RecordGaitAnalysis(GaitSpatioTemporalEventArgs e, bool signalNewGaitAnlaysis = true)
        {
            this.NewGaitAnalysis = signalNewGaitAnlaysis;//need to save new analysis in database

            GaitSpatioTemporalAnalysisLoadedArgs argsForCaller = (GaitSpatioTemporalAnalysisLoadedArgs)e;

            this.FootSupports = argsForCaller.GaitSpatioTemporal.FootSupports;// so that get access is made on the attributes instead of accessing directly the private fields
            this.GlobalGaitParams = argsForCaller.GaitSpatioTemporal.GlobalGaitParams;
            this.SpatioTempParams = argsForCaller.GaitSpatioTemporal.SpatioTempParams;
        }

        /// <summary>
        /// Raised by LoadGaitAnalysis with the gait collections it found.
        /// </summary>
        public event EventHandler<GaitSpatioTemporalEventArgs> GaitSpatioTemporalAnalysisLoaded;

        /// <summary>
        /// Reads gait rows from the database only when no foot supports are in memory, so results
        /// already recorded are reused. It logs an error and returns false when foot supports or
        /// spatio-temporal rows are still missing. Otherwise it clears NewGaitAnalysis and raises
        /// GaitSpatioTemporalAnalysisLoaded.
        /// </summary>
        public bool LoadGaitAnalysis()//returns true if data has been loaded and false otherwise
        {
            if ((this.FootSupports?.Count ?? 0) <= 0)
            {
                using (EFcBioModel dbContext = new EFcBioModel())
                {
                    this.LoadSpatioTempParam(dbContext);
                }
            }

            if (this.AreGaitAnalysisData_not_valid())
            {
                LogManager.GetCurrentClassLogger().Error(@"Couldn't load GaitAnalysis data  ");

                return false;
            }

            this.NewGaitAnalysis = false;//for not saving as the data comes from the database

            // The args are built from the three collections, and only their GaitSpatioTemporal
            // part is handed to subscribers.
            GaitSpatioTemporalAnalysisLoadedArgs argsToCaller = new GaitSpatioTemporalAnalysisLoadedArgs(this.FootSupports, this.SpatioTempParams, this.GlobalGaitParams);

            GaitSpatioTemporalAnalysisLoaded?.Invoke(this, new GaitSpatioTemporalEventArgs(argsToCaller.GaitSpatioTemporal));

            return true;
        }

        /// <summary>
        /// Replaces all three gait collections with the rows for TestId. Foot supports, with their
        /// contacts, are sorted by start time and parameters by key, then the stored counts are recorded.
        /// </summary>
        public void LoadSpatioTempParam(EFcBioModel dbContext)
        {
            // Clearing first means a failing query leaves null rather than the rows read before.
            this.FootSupports = null;
            this.SpatioTempParams = null;
            this.GlobalGaitParams = null;

            // Include fetches each support's FootContact rows with it, and ordering by Start puts
            // supports in time order.
            this.FootSupports =
            dbContext.FootSupport.Include(fs => fs.FootContact).Where(fs => fs.TestId == TestId)?.OrderBy(fs => fs.Start)?.ToList();
            this.SpatioTempParams =
            dbContext.SpatioTempParam.Where(stp => stp.TestId == TestId)?.OrderBy(stp => stp.SpatioTempParamId)?.ToList();//SpatioTempparams
            this.GlobalGaitParams =
            dbContext.GlobalGaitParam.Where(ggp => ggp.TestId == TestId)?.OrderBy(ggp => ggp.Id)?.ToList();

            // Right after the reads, the recorded counts equal the stored rows.
            this.CheckGaitCountsInDB();
        }

        /// <summary>
        /// True when there is nothing to show: no foot supports, or no spatio-temporal rows.
        /// </summary>
        public bool AreGaitAnalysisData_not_valid()
        {
            // Global gait rows are not checked: with none, the data still count as valid.
            return (FootSupports?.Count ?? 0) <= 0 || (SpatioTempParams?.Count ?? 0) <= 0;
        }

        /// <summary>
        /// Records the sizes of the three collections as the stored counts, with 0 for a null
        /// collection. The counts match the database when this runs right after a load or save, as
        /// in LoadSpatioTempParam and UpdateTimeEvents.
        /// </summary>
        public void CheckGaitCountsInDB()
        {
            this.FootSupportsCountInDB = FootSupports?.Count() ?? 0;
            this.SpatioTempParamsCountInDB = SpatioTempParams?.Count() ?? 0;
            this.GlobalGaitParamsCountInDB = GlobalGaitParams?.Count() ?? 0;

            if ((this.FootSupportsCountInDB <= 0) && (this.FootSupports?.Count() ?? 0) > 0)
                this.FootSupportsCountInDB = this.FootSupports.Count();

            if ((this.SpatioTempParamsCountInDB <= 0) && (this.SpatioTempParams?.Count() ?? 0) > 0)
                this.SpatioTempParamsCountInDB = this.SpatioTempParams.Count();

            if ((this.GlobalGaitParamsCountInDB <= 0) && (this.GlobalGaitParams?.Count() ?? 0) > 0)
                this.GlobalGaitParamsCountInDB = this.GlobalGaitParams.Count();
        }

        #endregion

        #region Operations


        /// <summary>
        /// L'objet TestImage doit etre déjà crée
        /// </summary>
        /// <param name="pictFileName"></param>
        public void SetImage(string pictFileName)
        {
            // A null or empty name leaves Image unchanged.
            if (pictFileName != null && pictFileName.Length > 0)
            {
                // The Bitmap is decoded from the file, and ImageConverter turns it back into
                // bytes. An unreadable file makes the Bitmap constructor throw.
                Image img = new Bitmap(pictFileName);
                ImageConverter converter = new ImageConverter();
                Image = (byte[])converter.ConvertTo(img, typeof(byte[]));
            }
        }


        /// <summary>
        /// Recupere l'image à afficher
        /// </summary>
        /// <returns></returns>
        public Image GetImage()
        {
            // Null or empty bytes give null. Otherwise each call decodes a new Image through the
            // Image type's converter, so every caller gets its own object.
            if ((Image != null) && (Image.LongLength > 0))
            {
                Image image;

                TypeConverter tc = TypeDescriptor.GetConverter(typeof(Image));
                image = (System.Drawing.Image)tc.ConvertFrom(Image);

                return image;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// The stored picture if there is one; otherwise the default image from the settings, or
        /// the built-in resource when no default is set.
        /// </summary>
        [NotMapped]
        public Image PhotoToDisplay
        {
            get
            {
                if (StoredImage != null)
                    return StoredImage;
                else
                {
                    Image mImg;
                    if (Ralralin.Properties.Settings.Default.DEFAULT_IMG != null)
                        mImg = Ralralin.Properties.Settings.Default.DEFAULT_IMG;
                    else
                        mImg = Ralralin.Properties.Resources.OpenBiolab;
                    return mImg;
                }
            }
        }


        /// <summary>
        /// Same decoding as GetImage; PhotoToDisplay uses it to choose between stored and default
        /// pictures.
        /// </summary>
        [NotMapped]
        private Image StoredImage
        {
            get
            {
                if (Image != null && Image.Length > 0)
                {
                    TypeConverter tc = TypeDescriptor.GetConverter(typeof(Image));
                    return (System.Drawing.Image)tc.ConvertFrom(Image);
                }
                else
                    return null;
            }
        }
        #endregion

        #region UpDate and Save
        /// <summary>
        /// Copies the document's figures onto the test. Duration is narrowed to float, and the
        /// thumbnail is re-encoded as JPEG. A document without a thumbnail clears Image. TestType,
        /// ADChannelsCount and the navigation references are left as they were.
        /// </summary>
        public void UpdateWith(IDocument doc)
        {
            DateTimeCreation = doc.DateTimeCreation;
            BTChannelsCount = doc.BTChannelCount;
            Camera3DCount = doc.Camera3DCount;
            Comment = doc.Comment;
            Duration = (float)doc.Duration;
            Frequency = doc.Frequency;
            ForcesPlatesCount = doc.ForcesPlatesCount;
            Marker2DCount = doc.Marker2DCount;
            Marker3DCount = doc.Marker3DCount;
            PatientDisplayName = doc.PatientDisplayName;
            Referent1Id = doc.Referent1Id;
            Referent2Id = doc.Referent2Id;
            if (doc.Thumbnail != null)
            {

                // The stream only lives for the encoding; ToArray copies its bytes out before it
                // is disposed.
                using (var memoryStream = new MemoryStream())
                {
                    doc.Thumbnail.Save(memoryStream, ImageFormat.Jpeg);

                    Image = memoryStream.ToArray();
                }
            }
            else
                Image = null;
            VideoCount = doc.GetVideosCount();
            VideoFrameRate = doc.VideoFramerate;
        }

        /// <summary>
        /// Pushes the test's fields into Document, creating the document if needed. Null counts
        /// become 0. Related objects and gait lists are given to the document only where it has
        /// none, so values already on the document win. The capture view id is the exception: it
        /// follows CaptureView.
        /// </summary>
        public void UpdateDoc()//convert test to document, when saving to avoid keep references (memory occupation...)
        {
            Clean();
            if (Document == null)
                Document = new CDocument();
            Document.DateTimeCreation = DateTimeCreation;
            Document.BTChannelCount = BTChannelsCount ?? 0;
            Document.Camera3DCount = Camera3DCount ?? 0;
            Document.Comment = Comment;
            Document.Duration = Duration;
            Document.Frequency = Frequency;
            Document.ForcesPlatesCount = ForcesPlatesCount ?? 0;
            Document.Marker2DCount = Marker2DCount ?? 0;
            Document.Marker3DCount = Marker3DCount ?? 0;
            Document.PatientDisplayName = PatientDisplayName;
            Document.Referent1Id = Referent1Id;
            Document.Referent2Id = (Int32?)Referent2Id;
            // The thumbnail is replaced only when Image holds bytes; an empty Image keeps the
            // document's previous thumbnail.
            if (Image != null && Image.LongLength > 0)
            {
                // The stream is not disposed, because a Bitmap built from a stream needs it open
                // for as long as the Bitmap lives.
                MemoryStream memStream = new MemoryStream(Image);
                Document.Thumbnail = new Bitmap(memStream);
            }
            Document.VideoCount = VideoCount;
            Document.VideoFramerate = VideoFrameRate;
            Document.TestType = TestType;
            Document.ADChannelCount = ADChannelsCount ?? 0;

            // The date and time are also written as text, day/month/year and 24-hour time, using
            // the culture's separators.
            Document.TestDate = DateTimeCreation.ToString("dd/MM/yyyy");
            Document.TestTime = DateTimeCreation.ToString("HH:mm:ss");

            if (Document.Patient == null)
                Document.Patient = Patient;
            if (Document.CaptureView == null && CaptureView != null)
                Document.CaptureView = CaptureView;
            // Example: with a CaptureView id of 3 and a document id of 0 or 5, the document's id
            // becomes 3.
            if (CaptureView != null && (Document.CaptureViewTypeId == 0 || Document.CaptureViewTypeId != CaptureView.CaptureViewId))
                Document.CaptureViewTypeId = CaptureView.CaptureViewId;
            if (Document.GaitRefTests == null)
                Document.GaitRefTests = GaitRefTests;
            // ToList gives the document its own list object; the items themselves are shared with
            // the test.
            if (Document.SpatioTempParams == null)
                Document.SpatioTempParams = SpatioTempParams?.ToList();
            if (Document.GlobalGaitParams == null)
                Document.GlobalGaitParams = GlobalGaitParams?.ToList();
            if (Document.FootSupports == null)
                Document.FootSupports = FootSupports?.ToList();
            if (Document.AssistiveDevice == null)
                Document.AssistiveDevice = AssistiveDevice;
            if (Document.AmbulatoryAid == null)
                Document.AmbulatoryAid = AmbulatoryAid;
            if (Document.DocRecord == null)
                Document.DocRecord = DocRecord;
            if (Document.GaitReference == null)
                Document.GaitReference = GaitReference;
        }

        /// <summary>
        /// The document's markers, plans, variables, graphs, sticks, dynamic measures and force plates go
        /// into the record's definitions, in place of those it held.
        /// </summary>
        private void PutDefinitionsTo(DocRecord record)
        {
            // Seven pairs, each serialized to XML bytes before any of them is written to the
            // record.
            var definitions = new[] { (DefinitionTypes.Markers, Document.MarkersDef.ToXmlBinary()), (DefinitionTypes.Plans, Document.Plans.ToXmlBinary()), (DefinitionTypes.Variables, Document.Variables.ToXmlBinary()), (DefinitionTypes.Graphs, Document.Graphs.ToXmlBinary()),
                (DefinitionTypes.Segments, Document.Segments.ToXmlBinary()), (DefinitionTypes.DynamicMeasures, Document.DynMeasures.ToXmlBinary()), (DefinitionTypes.ForcePlates, Document.ForcePlates.ToXmlBinary()) };
            foreach ((DefinitionTypes type, byte[] data) in definitions)
            {
                // An existing definition of that type is overwritten in place. A record with no
                // definition set, or none of that type, gets a new one from DocDefinition.Create.
                DocDefinition definition = record.DocDefinitionSet?.FirstOrDefault(d => d.DefType == type);
                if (definition == null)
                    DocDefinition.Create(type, data, record);
                else
                    definition.Data = data;
            }
        }

        /// <summary>
        /// The document's data go into the record's data parts, in place of those it held: the
        /// markers' 3D trajectories, the analog channels then each channel's samples, and the
        /// wireless sensors with their recordings.
        /// </summary>
        private void PutDataTo(DocRecord record)
        {
            // Each part is keyed by type and channel. The channel is null for the 3D trajectories,
            // the channel table and the wireless sensors, and is the channel's index for that
            // channel's samples.
            var parts = new List<(DataTypes, int?, byte[])>();
            // Trajectories are written only when there is at least one frame. With none, the
            // record's existing part of that kind stays as it was.
            if (Document.Data3DPath?.NbImages > 0)
                parts.Add((DataTypes.Coordinates3D, null, Document.Data3DPath.ToBinary()));
            if (Document.ChanelTab.Count > 0)
                parts.Add((DataTypes.Analog, null, Document.ChanelTab.ToBinary()));
            for (int channel = 0; channel < Document.ChanelTab.Count; channel++)
                using (var stream = new MemoryStream())
                {
                    // Samples are written from index 0 to the last: 1000 samples give 0 to 999. A
                    // channel with no data passes -1 as the last index.
                    Document.ChanelTab[channel].WriteData(new BinaryWriter(stream), 0, (Document.ChanelTab[channel].Data?.Length ?? 0) - 1);
                    parts.Add((DataTypes.Analog, channel, stream.ToArray()));
                }
            if (Document.WirelessSensors.Count > 0)
                parts.Add((DataTypes.Wireless, null, Document.WirelessSensors.ToBinary()));
            foreach ((DataTypes type, int? channel, byte[] data) in parts)
            {
                // Matching on both type and channel keeps the channel table, whose channel is
                // null, apart from the per-channel parts of the same Analog type.
                DocData part = record.DocDataSet?.FirstOrDefault(d => d.DataType == type && d.Channel == channel);
                if (part == null)
                    DocData.Create(type, data, record).Channel = channel;
                else
                    part.Data = data;
            }
        }

        /// <summary>
        /// The document gets back the data saved with the test: the markers' 3D trajectories, and
        /// the analog channels with their samples. It follows LoadDefinitions, whose imported
        /// variables bring their values.
        /// </summary>
        public void LoadData(EFcBioModel dbContext)
        {
            // A null part means nothing of that type was saved, and that step is skipped.
            DocData trajectories = dbContext.GetDocData(DocRecord, DataTypes.Coordinates3D);
            if (trajectories != null)
            {
                var data3D = new DocClasses.DataAccess.CData3DAccess(Document);
                data3D.LoadFrom(trajectories.Data);
                // The header's third and fourth words count the real and virtual markers.
                Document.SetData3D(data3D, BitConverter.ToInt32(trajectories.Data, 8), BitConverter.ToInt32(trajectories.Data, 12));
            }
            List<DocData> analog = dbContext.GetDocDataList(DocRecord, DataTypes.Analog);
            // The part with no channel is the channel table. Each other Analog part carries one
            // channel's samples.
            DocData channels = analog.FirstOrDefault(d => d.Channel == null);
            if (channels != null)
            {
                Document.ChanelTab.LoadFrom(channels.Data);
                // As from a C3D file, the channels hold their samples for the values read through them (a plate's).
                Document.ChanelTab.ReserveRequiredSize();
                foreach (DocData samples in analog.Where(d => d.Channel != null))
                    using (var reader = new BinaryReader(new MemoryStream(samples.Data)))
                        Document.ChanelTab[(int)samples.Channel].LoadADData(reader, 0);
            }
            // As when they were read from their file, the document spans the imported values.
            int rows = Document.Variables.OfType<DocClasses.Variable_Classes.CImportedVar>().Select(v => v.NbEc2Im()).DefaultIfEmpty(0).Max();
            if (Document.GetNbImage() < rows)
                Document.SetNbImage(rows);
        }

        /// <summary>
        /// The document gets back the markers, plans, variables and graphs saved with the test, in
        /// that order: plans and variables name markers, variables name plans, graphs name
        /// variables; then its sticks and dynamic measures. The wireless sensors saved with its data,
        /// with their recordings, and its force plates come before the variables that read them.
        /// </summary>
        public void LoadDefinitions(EFcBioModel dbContext)
        {
            // The record is read again with all its parts. If the test is not found, the DocRecord
            // already held is kept.
            DocRecord = dbContext.GetTestFrom(TestId, EFcBioModel.DocPartsToLoad.all)?.DocRecord ?? DocRecord;
            DocDefinition markers = dbContext.GetDocDefinition(DocRecord, DefinitionTypes.Markers);
            // Every definition is optional: a missing part leaves that collection of the document
            // as it was.
            if (markers != null)
                Document.MarkersDef.LoadFromXml(markers.Data, true);
            DocDefinition plans = dbContext.GetDocDefinition(DocRecord, DefinitionTypes.Plans);
            if (plans != null)
                Document.Plans.LoadFromXml(plans.Data, Document, true);
            DocData wireless = dbContext.GetDocData(DocRecord, DataTypes.Wireless);
            if (wireless != null)
                Document.WirelessSensors.LoadFrom(wireless.Data, Document);
            DocDefinition plates = dbContext.GetDocDefinition(DocRecord, DefinitionTypes.ForcePlates);
            if (plates != null)
                Document.ForcePlates.LoadFromXml(plates.Data, Document);
            DocDefinition variables = dbContext.GetDocDefinition(DocRecord, DefinitionTypes.Variables);
            if (variables != null)
                Document.Variables.LoadFromXml(variables.Data, true);
            DocDefinition graphs = dbContext.GetDocDefinition(DocRecord, DefinitionTypes.Graphs);
            if (graphs != null)
                Document.Graphs.LoadFromXml(graphs.Data, Document, true);
            DocDefinition segments = dbContext.GetDocDefinition(DocRecord, DefinitionTypes.Segments);
            if (segments != null)
                Document.Segments.LoadFromXml(segments.Data, true);
            DocDefinition dynamicMeasures = dbContext.GetDocDefinition(DocRecord, DefinitionTypes.DynamicMeasures);
            if (dynamicMeasures != null)
                Document.DynMeasures.LoadFromXml(dynamicMeasures.Data, true);
        }

        /// <summary>
        /// Sauvegarde de document (Test + documents sous jacents)
        /// Le patient doit être déjà sauvé. Le test est censément un nouveau test
        /// </summary>
        public void SaveNewDocument(bool withAddedDoc = true)
        {
            // UpdateDoc runs first, so Document holds the test's fields and thumbnail that are
            // read below.
            UpdateDoc();
            try
            {
                // The previous record, or a blank one, only supplies class, type, program and
                // trial fields. The document is detached from it, because a new record is built.
                DocRecord copy = Document.DocRecord ?? DocRecord.CreateDocRecordUnsafe();
                Document.DocRecord = null;
                // Referent2Id is recomputed by Indexer from the referent ids and creation time. An
                // answer of 5 is passed back to Indexer once more.
                this.Referent2Id =
                    Indexer.getFileIndex(
                        this.Referent1Id,
                        this.Referent2Id,
                        this.DateTimeCreation);
                if (this.Referent2Id == 5)
                {
                    this.Referent2Id =
                    Indexer.getFileIndex(
                        this.Referent1Id,
                        this.Referent2Id,
                        this.DateTimeCreation);
                }

                string pth = "";
                // A new record with empty content receives every definition and data part before
                // the context is opened.
                DocRecord doc = DocRecord.Create(new byte[0]);
                PutDefinitionsTo(doc);
                PutDataTo(doc);

                using (EFcBioModel dbContext = new EFcBioModel())
                {
                    // pth comes from the database settings. When it is null, the record gets
                    // neither Path nor DirFile.
                    pth = DBSetup.DatabaseBlobsFolder;

                    doc.DBLink = DocRecord.csDefaultBDLink;

                    doc.DocClass = copy.DocClass;
                    doc.DocType = copy.DocType;
                    doc.CrPgmId = copy.CrPgmId;
                    doc.PfClassKey = copy.PfClassKey;
                    // Patient must be set: a null Patient throws here, and the outer catch
                    // abandons the save.
                    doc.PfObjectKey = (int)this.Patient.PatientId;
                    doc.SubjectKey = Document.TestId; // Mesure pas encore sauvée l'essai est nouveau
                    doc.Notes = this.Comment;
                    doc.TrialType = copy.TrialType;
                    doc.TrialName = copy.TrialName;
                    doc.ExcludeFromResults = 0;

                    if (Document.Thumbnail != null)
                    {
                        doc.Thumbnail = CStd.ImageToByteArray(Document.Thumbnail, ImageFormat.Jpeg);
                    }
                    if (pth != null)
                    {
                        doc.Path = pth;
                        doc.DirFile = Indexer.getFileNameString(this.Referent1Id, (int?)this.Referent2Id, this.DateTimeCreation);
                    }
                    Document.DocRecord = doc;

                    if (Document.CaptureView == null)
                    {
                        // With no capture view yet, the database default for the test type is
                        // used: EPF, SPF, Video or Static. Other types, or a missing default,
                        // leave the document without one.
                        // The default view of a test type is the view named after it.
                        CaptureView captureview = null;
                        if (this.TestType == TestType.EPF)
                            captureview = dbContext.CaptureView.Where(b => b.Name == TestType.EPF.TestTypeName).FirstOrDefault();
                        else if (this.TestType == TestType.SPF)
                            captureview = dbContext.CaptureView.Where(b => b.Name == TestType.SPF.TestTypeName).FirstOrDefault();
                        else if (this.TestType == TestType.Video)
                            captureview = dbContext.CaptureView.Where(b => b.Name == TestType.Video.TestTypeName).FirstOrDefault();
                        else if (this.TestType == TestType.Static)
                            captureview = dbContext.CaptureView.Where(b => b.Name == TestType.Static.TestTypeName).FirstOrDefault();
                        if (captureview != null)
                        {
                            Document.CaptureView = captureview;
                        }
                    }
                    // The test row is the document's row: it carries the record and the view.
                    DocRecord = doc;
                    CaptureView = Document.CaptureView;
                    // TestId is read after NewTest and copied into the document and the record, so
                    // later rows refer to the inserted test.
                    dbContext.NewTest(this);
                    Document.TestId = this.TestId;
                    doc.TestId = this.TestId;
                    // SaveVideosInExportedDB adds the related rows, videos and thumbnail to this
                    // same context, and the following SaveChanges writes them together.
                    SaveVideosInExportedDB(dbContext, Ralralin.Properties.Settings.Default.DatabaseBlobsStorageMethod, Ralralin.Properties.Settings.Default.DatabasesRootFolder);
                    dbContext.SaveChanges();
                }
                // The finally below empties the document container once the test is stored, even
                // if added documents or videos then fail.
                try
                {
                    if (withAddedDoc)
                    {
                        // The added documents are copied into a list before the loop, so the loop
                        // does not enumerate the container itself.
                        AddedDocumentCount = DocumentContainer.GetAddedDocuments().Count();

                        var tempList = DocumentContainer.GetAddedDocuments().ToList();


                        foreach (Ralralin.DocClasses.AddedDocument ad in tempList)
                        {
                            // Each added document gets its own short-lived context, and each data
                            // row is saved as soon as it is added.
                            using (EFcBioModel dbContext = new EFcBioModel())
                            {
                                foreach (DocData dDaD in ad.DocDatas)
                                {
                                    // The data is tied to the new record by its key only, so
                                    // adding it cannot insert or attach the test, the patient or
                                    // other shared rows again.
                                    dDaD.Test = null;
                                    dDaD.DocRecord = null;
                                    // With DocDataId at 0, EF Core treats the key as unset, so the
                                    // row is inserted as a new one.
                                    dDaD.DocDataId = 0;
                                    dDaD.DocRecordId = doc.DocRecordId;
                                    dbContext.Add(dDaD);
                                    dbContext.SaveChanges();
                                }
                            }
                        }




                        // Videos are then written according to the blob storage method in the
                        // settings.
                        int videoNumber = Document.ListVideos.Count();
                        LogManager.GetCurrentClassLogger().Trace("videoNumber = " + videoNumber);
                        using (EFcBioModel dbContext = new EFcBioModel())
                        {
                            if (Ralralin.Properties.Settings.Default.DatabaseBlobsStorageMethod == DatabaseBlobsStorageMethods.SQLServer_Local)
                            {
                                // One INSERT carries every video. Each video gets seven
                                // placeholders, so two videos give ({0} … {6}), ({7} … {13}) and
                                // fourteen values, in column order: record, test, name, bytes,
                                // length, description, time. ExecuteSqlRaw sends each {n} as a
                                // database parameter.
                                if (videoNumber > 0)
                                    dbContext.Database.ExecuteSqlRaw(
                                    "INSERT INTO BinFile (DocRecordId, TestId, FileName, StreamedFile, ByteCount, FileDescription, CrDate) VALUES " +
                                    string.Join(", ", Enumerable.Range(0, videoNumber).Select(i => $"({{{i * 7}}}, {{{i * 7 + 1}}}, {{{i * 7 + 2}}}, {{{i * 7 + 3}}}, {{{i * 7 + 4}}}, {{{i * 7 + 5}}}, {{{i * 7 + 6}}})")),
                                    parameters: Document.ListVideos.SelectMany(video =>
                                        new object[] {
                            Document.DocRecord.DocRecordId,
                            Document.DocRecord.TestId,
                            video.Nom,
                            video.Video,
                            video.Video.Length,
                            video.Description,
                            DateTime.Now
                                        }));
                            }
                            else if (Ralralin.Properties.Settings.Default.DatabaseBlobsStorageMethod == DatabaseBlobsStorageMethods.Binary_Files)
                            {
                                // Example: a record Path of Blobs gets a trailing backslash,
                                // becoming Blobs\, then the root folder is put in front and the
                                // files folder name after it. Each video is written under its own
                                // name there.
                                var document = Document.ListVideos;
                                // The record's store folder; a missing path becomes "".
                                string Prefix = Document.DocRecord.Path ?? "";
                                Prefix = Prefix ?? DBSetup.DatabaseBlobsFolder;
                                Prefix = (string.IsNullOrEmpty(Prefix) == false && Prefix[Prefix.Length - 1] != '\\' ? Prefix + "\\" : Prefix + "");
                                Prefix = Prefix.Insert(0, Ralralin.Properties.Settings.Default.DatabasesRootFolder);
                                string filesFolder = Prefix + DocRecord.csFilesFolderName;

                                foreach (DatasetBinFile video in document)
                                {
                                    var fileName = filesFolder + video.Nom;

                                    var fi = new FileInfo(fileName);

                                    // CreateDirectory does nothing when the folder already exists.
                                    Directory.CreateDirectory(fi.Directory.FullName);

                                    File.WriteAllBytes(fileName, video.Video);
                                }
                            }
                            else if (Ralralin.Properties.Settings.Default.DatabaseBlobsStorageMethod == DatabaseBlobsStorageMethods.MySQLServer_Online)
                            {
                                throw new Exception("MySQLServer_Online blob storage not correctly implemented yet");
                            }
                            else if (!Ralralin.Properties.Settings.Default.DatabaseBlobsStorageMethod.UsesDatabaseRecords())
                            {
                                // Database records were written with the test by SaveVideosInExportedDB.
                                throw new Exception("Not implemented yet");
                            }
                        }
                    }
                    else
                    {
                        // With withAddedDoc false, added documents and videos are skipped, and the
                        // test is updated once more through SaveCalibrationTestAsso.
                        using (EFcBioModel dbContext = new EFcBioModel())
                        {
                            SaveCalibrationTestAsso(dbContext);
                        }
                    }
                }
                finally
                {
                    DocumentContainer.CleanDocContainer();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the method returns normally, so the caller receives
                // no error.
                LogManager.GetCurrentClassLogger().Error(ex, @"-Could not save the new Document");
                return;
            }
        }


        public int SaveNewVideos(EFcBioModel dbContext)
        {
            string Prefix = Document.DocRecord?.Path ?? "";
            Prefix = Prefix ?? DBSetup.DatabaseBlobsFolder;
            if (Prefix != null && Prefix.Length > 0)
            {
                string concaten = Prefix;
                if (concaten[concaten.Length - 1] != '\\')
                    Prefix += "\\";
            }
            return 0;
        }

        /// <summary>
        /// Adds to dbContext the related rows it does not track yet and any unsaved patient, and
        /// saves them. It then queues each video and the thumbnail for the given storage method;
        /// the caller's SaveChanges writes the queued rows. Returns the number of videos.
        /// </summary>
        public int SaveVideosInExportedDB(EFcBioModel dbContext, DatabaseBlobsStorageMethods databaseBlobsStorageMethod, string DatabasesExportRootFolder, int srcVideoCount = -1)
        {

            // Local only looks at entities this context already tracks, not at the database. The
            // capture view is added when no tracked view has the document's CaptureViewTypeId.
            if (CaptureView != null && dbContext.CaptureView.Local.Where(b => b.CaptureViewId == Document.CaptureViewTypeId).Count() == 0)
            {
                dbContext.CaptureView.Add(this.CaptureView);
            }

            if (GaitReference != null)
            {
                if (dbContext.GaitReference.Local.Where(b => b.GaitReferenceId == GaitReference.GaitReferenceId).Count() == 0)
                {
                    dbContext.GaitReference.Add(GaitReference);
                }
            }

            if (AssistiveDevice != null)
            {

                if (dbContext.AssistiveDevice.Local.Where(b => b.AssistiveDeviceId == AssistiveDevice.AssistiveDeviceId).Count() == 0)
                {
                    dbContext.AssistiveDevice.Add(AssistiveDevice);
                }
            }

            if (AmbulatoryAid != null)
            {
                if (dbContext.AmbulatoryAid.Local.Where(b => b.AmbulatoryAidId == AmbulatoryAid.AmbulatoryAidId).Count() == 0)
                {
                    dbContext.AmbulatoryAid.Add(AmbulatoryAid);
                }
            }

            // Only a patient without a key yet (id 0) is added, and never twice to the same
            // context.
            if (Document.Patient != null && Document.Patient.PatientId == 0)
            {
                if (!dbContext.Patient.Local.Contains(Document.Patient))
                {
                    dbContext.Patient.Add(Document.Patient);
                }
            }
            // The related rows are written now, before the videos and thumbnail are queued.
            dbContext.SaveChanges();

            List<DatasetBinFile> videos = Document.ListVideos;
            int SavedVideosCount = videos.Count;
            LogManager.GetCurrentClassLogger().Trace("videoNumber = " + SavedVideosCount);

            // The record saved with the test: its thumbnail is cleared now, and filled further
            // down unless files are used.
            var docToUpdate = Document.DocRecord;
            docToUpdate.ThumbnailStorageMethod = ThumbnailStorageMethod.Dedicated_Table;
            docToUpdate.ThumbnailStorage = null;

            string filesFolder = null;
            var fs = databaseBlobsStorageMethod.UsesDatabaseFiles();
            if (fs)
            {
                filesFolder = null;
                // Blob files go beside the database file when it exists. If it does not,
                // filesFolder stays null and the file names are written without a folder.
                foreach (var dbPath in new[] { dbContext.DbPath })
                {
                    if (File.Exists(dbPath))
                    {
                        filesFolder = Path.GetDirectoryName(dbPath) + "\\" + DocRecord.csFilesFolderName + @"\";
                        if (Directory.Exists(filesFolder) == false)
                            Directory.CreateDirectory(filesFolder);
                        break;
                    }
                }
            }
            foreach (DatasetBinFile video in videos)
            {
                // Every video is added to BinFile whatever the method. Whether a file or an extra
                // record is also written depends on the method.
                dbContext.BinFile.Add(video);

                if (databaseBlobsStorageMethod.UsesDatabaseFiles())
                {
                    // With filesFolder null, the bare name is a relative path, so the file goes to
                    // the current directory.
                    File.WriteAllBytes(filesFolder + video.Nom, video.Video);
                }

                if (databaseBlobsStorageMethod.UsesDatabaseRecords())
                {
                    // The extra record takes the document record's ids as they are at this moment.
                    AnotherBinFile anotherBinFile = new AnotherBinFile
                    {
                        DocRecordId = Document.DocRecord.DocRecordId,
                        TestId = Document.DocRecord.TestId,
                        FileName = video.Nom,
                        StreamedFileStorageMethod = StreamedFileStorageMethod.DatabaseRecord,
                        StreamedFileStorage = video.Video,
                        ByteCount = video.Video.Length,
                        FileDescription = video.Description
                    };
                    dbContext.AnotherBinFile.Add(anotherBinFile);
                }
            }


            if (Document.Thumbnail != null)
            {
                // The document's thumbnail is stored as JPEG. The file variant is named after the
                // record's file.
                var thumbnailImg = CStd.ImageToByteArray(Document.Thumbnail, ImageFormat.Jpeg);

                if (databaseBlobsStorageMethod.UsesDatabaseFiles())
                {
                    string name = Document.DocRecord.DirFile + ".jpg";
                    File.WriteAllBytes(filesFolder + "ThumbNail" + @"\" + name, (byte[])thumbnailImg);
                }

                if (databaseBlobsStorageMethod.UsesDatabaseRecords())
                {
                    ThumbnailsStorage thumbnailsStorage = new ThumbnailsStorage
                    {
                        DocRecordId = Document.DocRecord.DocRecordId,
                        Image = thumbnailImg
                    };
                    dbContext.ThumbnailsStorage.Add(thumbnailsStorage);
                }
                // Except when files are used, the thumbnail bytes are also kept on the record
                // itself.
                if (!databaseBlobsStorageMethod.UsesDatabaseFiles())
                {
                    docToUpdate.ThumbnailStorage = thumbnailImg;
                }
            }

            return SavedVideosCount;
        }

        /// <summary>
        /// Copies the video rows of srcTestId from the source database into dbContext. It clears
        /// the stored thumbnail on the document's record and writes each video as a file or extra
        /// record according to the storage method. Rows are only queued; the caller saves. Returns
        /// the number of videos found.
        /// </summary>
        public int SaveVideosFromImportedDB(EFcBioModel srcDbContext, int srcTestId, EFcBioModel dbContext, DatabaseBlobsStorageMethods databaseBlobsStorageMethod, int srcVideoCount = -1)
        {
            var videoToCopy = srcDbContext.BinFile.Where(binFile => binFile.TestId == srcTestId);

            // AsNoTracking gives instances the source context does not track, so the destination
            // context can add them as its own.
            dbContext.BinFile.AddRange(videoToCopy.AsNoTracking());
            // Count runs the query again against the source database.
            int SavedVideosCount = videoToCopy.Count();
            LogManager.GetCurrentClassLogger().Trace("videoNumber = " + SavedVideosCount);

            // A stub holding only the key is attached, and ThumbnailStorage is flagged as
            // modified. The update therefore sets that one column to null without loading the row.
            var docToUpdate = new DocRecord
            {
                DocRecordId = Document.DocRecordId,
                ThumbnailStorageMethod = ThumbnailStorageMethod.Dedicated_Table
            };
            dbContext.DocRecord.Attach(docToUpdate);
            docToUpdate.ThumbnailStorage = null;
            dbContext.Entry(docToUpdate).Property(p => p.ThumbnailStorage).IsModified = true;

            string filesFolder = null;
            var fs = databaseBlobsStorageMethod.UsesDatabaseFiles();
            if (fs)
            {
                filesFolder = null;
                foreach (var dbPath in new[] { dbContext.DbPath })
                {
                    if (File.Exists(dbPath))
                    {
                        filesFolder = Path.GetDirectoryName(dbPath) + "\\" + DocRecord.csFilesFolderName + @"\";
                        if (Directory.Exists(filesFolder) == false)
                            Directory.CreateDirectory(filesFolder);
                        break;
                    }
                }
            }

            // videoToCopy is a query, so this loop reads the rows from the source once more.
            foreach (DatasetBinFile video in videoToCopy)
            {
                if (databaseBlobsStorageMethod.UsesDatabaseFiles())
                {
                    File.WriteAllBytes(filesFolder + video.Nom, video.Video);
                }

                if (databaseBlobsStorageMethod.UsesDatabaseRecords())
                {
                    AnotherBinFile anotherBinFile = new AnotherBinFile
                    {
                        DocRecordId = Document.DocRecord.DocRecordId,
                        TestId = Document.DocRecord.TestId,
                        FileName = video.Nom,
                        StreamedFileStorageMethod = StreamedFileStorageMethod.DatabaseRecord,
                        StreamedFileStorage = video.Video,
                        ByteCount = video.Video.Length,
                        FileDescription = video.Description
                    };
                    dbContext.AnotherBinFile.Add(anotherBinFile);
                }
            }

            return SavedVideosCount;
        }

        /// <summary>
        /// Stores the added documents' data rows with the document's record. Their blobs go to
        /// files and/or extra records according to the storage method, and the record's mov video
        /// data are then turned into video rows. Returns the record's TestId (0 if null) once an
        /// added document has been handled, or 0 when there is no container or no added document.
        /// </summary>
        public int SaveAddedDocInExportedDB(EFcBioModel dbContext, DatabaseBlobsStorageMethods databaseBlobsStorageMethod, string DatabasesRootFolder)
        {
            if (DocumentContainer != null)
            {
                foreach (AddedDocument addDoc in DocumentContainer.GetAddedDocuments())
                {
                    System.Numerics.BigInteger storageSize = 0;

                    // filesFolder ends with the platform separator. A DirFile starting with a
                    // backslash gives a doubled one, collapsed below: Blobs\ with \a.mov gives
                    // Blobs\\a.mov, then Blobs\a.mov.
                    var filesFolder = DBSetup.DatabaseBlobsFolder + Path.DirectorySeparatorChar;

                    foreach (DocData dDaD in addDoc.DocDatas)
                    {
                        DocRecord _Doc = Document.DocRecord;
                        // **** DocData collection
                        if (databaseBlobsStorageMethod.UsesDatabaseFiles())
                        {
                            // Only blobs held by the entity itself go to streamed files;
                            // storageSize adds their sizes in bytes.
                            if (dDaD.ImageStorageMethod.IsEntityStored_And_BLOB() && dDaD.ImageStorage != null)
                            {
                                storageSize += dDaD.ImageStorage.LongLength;
                                var filePath = (filesFolder + dDaD.DirFile).Replace(@"\\", @"\");
                                StreamedFile_Utilities.StoreBlobToStreamedFile(dbContext, dDaD.ImageStorage,
                                    filePath, _Doc.DocRecordId);
                            }
                            if (dDaD.FileStorageMethod.IsEntityStored_And_BLOB() && dDaD.FileStorage != null)
                            {
                                storageSize += dDaD.FileStorage.LongLength;
                                var filePath = (filesFolder + dDaD.DirFile).Replace(@"\\", @"\");
                                StreamedFile_Utilities.StoreBlobToStreamedFile(dbContext, dDaD.FileStorage,
                                    filePath, _Doc.DocRecordId);
                            }

                        }
                        if (databaseBlobsStorageMethod.UsesDatabaseRecords())
                        {
                            if (dDaD.FileStorageMethod.IsEntityStored_And_BLOB() && dDaD.FileStorage != null)
                            {
                                storageSize += dDaD.FileStorage.LongLength;

                                AnotherBinFile anotherBinFile = new AnotherBinFile
                                {
                                    DocRecordId = Document.DocRecord.DocRecordId,
                                    TestId = Document.DocRecord.TestId,
                                    FileName = dDaD.DirFile,
                                    StreamedFileStorageMethod = StreamedFileStorageMethod.DatabaseRecord,
                                    StreamedFileStorage = dDaD.FileStorage,
                                    ByteCount = dDaD.FileStorage.Length,
                                    FileDescription = dDaD.DocFormat
                                };
                                dbContext.AnotherBinFile.Add(anotherBinFile);
                            }
                        }

                        // Each data row is saved on its own, before the next is handled.
                        dbContext.DocData.Add(dDaD);
                        dbContext.SaveChanges();
                    }// foreach dDaDa

                    var docRecord = Document.DocRecord;
                    dbContext.DocRecord.Attach(docRecord);

                    // A data row becomes a video row when its extension is mov and its lower-cased
                    // format is one of three spellings of video. CompareTo returning 0 means
                    // equal.
                    dbContext.AddRange(from DocData data in docRecord.DocDataSet
                                       where CStd.getExtension(data.DirFile) == "mov" &&
                                       (data.DocFormat.ToLower().CompareTo("video") == 0 ||
                                       data.DocFormat.ToLower().CompareTo("vidéo") == 0 ||
                                       data.DocFormat.ToLower().CompareTo("vídeo") == 0
                                       )
                                       select new DatasetBinFile
                                       {
                                           Nom = data.DirFile,
                                           Video = data.FileStorage,
                                           VideoStorageMethod = data.FileStorageMethod
                                       });
                    StreamedFile_Utilities.StoreAllBlobsOf(dbContext, docRecord);

                    // storageSize is a BigInteger, so the byte total cannot overflow. It is only
                    // logged and tested for being above 0.
                    storageSize += docRecord.DocDataSet.Sum(data =>
                                       (CStd.getExtension(data.DirFile) == "mov" &&
                                       (data.DocFormat.ToLower().CompareTo("video") == 0 ||
                                       data.DocFormat.ToLower().CompareTo("vidéo") == 0 ||
                                       data.DocFormat.ToLower().CompareTo("vídeo") == 0
                                       )) ? (data.FileStorage?.LongLength ?? 0) : 0);

                    LogManager.GetCurrentClassLogger().Trace("storageSize = " + storageSize);
                    // The record is rewritten when anything was stored or the document has a
                    // thumbnail.
                    if (storageSize > 0 || Document.Thumbnail != null)
                    {
                        dbContext.DocRecord.Attach(docRecord);
                        dbContext.DocRecord.Update(docRecord);
                    }
                    if (docRecord.DocDataSet != null && docRecord.DocDataSet.Count > 0)
                    {
                        int i = 0;
                        // The record's data rows are numbered from 0 in their current order before
                        // being added.
                        foreach (var docdata in docRecord.DocDataSet)
                        {
                            docdata.DocDataId = i++;
                            dbContext.DocData.Add(docdata);
                        }
                        dbContext.SaveChanges();
                    }
                    // The record's FileName takes its DirFile.
                    Document.DocRecord.FileName = Document.DocRecord.DirFile;
                    return ((int?)Document.DocRecord.TestId) ?? 0;
                }// foreach addDoc
            }// if DocumentContainer != null
            return 0;
        }

        /// <summary>
        /// source and destination dbs are dbs to save, fetching the added documents to be stored from another db with a srcDbContext
        /// </summary>
        /// <param name="dbContext"></param>
        /// <param name="databaseBlobsStorageMethod"></param>
        /// <param name="DatabasesRootFolder"></param>
        /// <returns></returns>
        public int SaveAddedDocFromImportedDB(EFcBioModel srcDbContext, int srcTestId, EFcBioModel dbContext, DatabaseBlobsStorageMethods databaseBlobsStorageMethod, string DatabasesRootFolder)
        {
            if (DocumentContainer != null)
            {
                Guid guid = Guid.Empty;
                // Only added documents whose Guid is empty are copied.
                foreach (AddedDocument addDoc in DocumentContainer.GetAddedDocuments().Where(addedDocument => (addedDocument as AddedDocument).Guid == guid))
                {

                    System.Numerics.BigInteger storageSize = 0;

                    var filesFolder = DBSetup.DatabaseBlobsFolder + Path.DirectorySeparatorChar;

                    foreach (DocData dDaD in addDoc.DocDatas)
                    {
                        DocRecord _Doc = null;
                        // The record and test the data came from in the source database.
                        var serialNumber = Tuple.Create(dDaD.DocRecordId ?? 0, srcTestId);
                        // _Doc and copy are both the document's record. TestId and FileName are
                        // set on it for each data row, so the last row's DirFile is the one kept.
                        var copy = _Doc = Document.DocRecord;

                        dbContext.Add(dDaD);

                        _Doc.TestId = TestId;

                        _Doc.FileName = dDaD.DirFile;
                        _Doc.DocClass = copy.DocClass;
                        _Doc.DocType = copy.DocType;


                        // The test here is IsEntityStored, not IsEntityStored_And_BLOB as in
                        // SaveAddedDocInExportedDB.
                        if (dDaD.ImageStorageMethod.IsEntityStored() && dDaD.ImageStorage != null)
                        {
                            storageSize += dDaD.ImageStorage.LongLength;
                            if (databaseBlobsStorageMethod.UsesDatabaseFiles())
                            {
                                var filePath = (filesFolder + dDaD.DirFile).Replace(@"\\", @"\");
                                StreamedFile_Utilities.StoreBlobToStreamedFile(dbContext, dDaD.ImageStorage,
                                    filePath, (int)_Doc.DocRecordId);
                            }
                        }
                        if (dDaD.FileStorageMethod.IsEntityStored() && dDaD.FileStorage != null)
                        {
                            storageSize += dDaD.FileStorage.LongLength;

                            if (databaseBlobsStorageMethod.UsesDatabaseFiles())
                            {
                                var filePath = (filesFolder + dDaD.DirFile).Replace(@"\\", @"\");
                                StreamedFile_Utilities.StoreBlobToStreamedFile(dbContext, dDaD.FileStorage,
                                    filePath, (int)_Doc.DocRecordId);
                            }
                        }


                        // With database records, the first mov video from the same source record
                        // and test is copied into a new record row, and its size is added to the
                        // total.
                        if (databaseBlobsStorageMethod.UsesDatabaseRecords())
                        {
                            var fileToStore = (from dataBinFile in srcDbContext.BinFile
                                               where CStd.getExtension(dataBinFile.Nom) == "mov" &&
                                               dataBinFile.DocRecordId == serialNumber.Item1 &&
                                               dataBinFile.TestId == serialNumber.Item2
                                               select dataBinFile)?.FirstOrDefault();

                            if (fileToStore != null)
                            {
                                var anotherBinFile = new AnotherBinFile
                                {
                                    DocRecordId = Document.DocRecord.DocRecordId,
                                    TestId = Document.DocRecord.TestId,
                                    FileName = fileToStore.Nom,
                                    StreamedFileStorageMethod = StreamedFileStorageMethod.DatabaseRecord,
                                    StreamedFileStorage = fileToStore.Video,
                                    ByteCount = fileToStore.Video.Length,
                                    FileDescription = fileToStore.Description
                                };
                                dbContext.AnotherBinFile.Add(anotherBinFile);

                                storageSize += fileToStore.Video.LongLength;
                            }
                        }

                        // Each data row and its files are saved before the next row.
                        dbContext.SaveChanges();
                    }// foreach dDaDa

                    // Video rows, blob storage, size log and record update follow
                    // SaveAddedDocInExportedDB step for step.
                    var docRecord = Document.DocRecord;
                    dbContext.DocRecord.Attach(docRecord);

                    dbContext.AddRange(from DocData data in docRecord.DocDataSet
                                       where CStd.getExtension(data.DirFile) == "mov" &&
                                       (data.DocFormat.ToLower().CompareTo("video") == 0 ||
                                       data.DocFormat.ToLower().CompareTo("vidéo") == 0 ||
                                       data.DocFormat.ToLower().CompareTo("vídeo") == 0
                                       )
                                       select new DatasetBinFile
                                       {
                                           Nom = data.DirFile,
                                           Video = data.FileStorage,
                                           VideoStorageMethod = data.FileStorageMethod
                                       });
                    StreamedFile_Utilities.StoreAllBlobsOf(dbContext, docRecord);

                    storageSize += docRecord.DocDataSet.Sum(data =>
                                       (CStd.getExtension(data.DirFile) == "mov" &&
                                       (data.DocFormat.ToLower().CompareTo("video") == 0 ||
                                       data.DocFormat.ToLower().CompareTo("vidéo") == 0 ||
                                       data.DocFormat.ToLower().CompareTo("vídeo") == 0
                                       )) ? (data.FileStorage?.LongLength ?? 0) : 0);

                    LogManager.GetCurrentClassLogger().Trace("storageSize = " + storageSize);
                    if (storageSize > 0 || Document.Thumbnail != null)
                    {
                        dbContext.DocRecord.Attach(docRecord);
                        dbContext.DocRecord.Update(docRecord);
                    }
                    if (docRecord.DocDataSet != null && docRecord.DocDataSet.Count > 0)
                    {
                        int i = 0;
                        foreach (var docdata in docRecord.DocDataSet)
                        {
                            docdata.DocDataId = i++;
                            dbContext.DocData.Add(docdata);
                        }
                        dbContext.SaveChanges();
                    }
                    Document.DocRecord.FileName = Document.DocRecord.DirFile;


                    return (int?)Document.DocRecord.TestId ?? 0;
                }
            }
            return 0;
        }


        /// <summary>
        /// Writes an existing test. UpdateDoc refreshes the document, and the record's definition
        /// and data parts are replaced when a record is loaded. Update then marks the test and the
        /// objects reachable from it for saving: entities with a key set are treated as modified,
        /// those without one as added.
        /// </summary>
        public void UpdateDocument(EFcBioModel dbContext)
        {
            UpdateDoc();
            if (DocRecord != null)
            {
                PutDefinitionsTo(DocRecord);
                PutDataTo(DocRecord);
            }

            // The test is the document's row; its record, when loaded, is written with it.
            dbContext.Test.Update(this);
            dbContext.SaveChanges();
        }//mise à jours du document


        /// <summary>
        /// Updates the extraction time properties of the test
        /// It grab the values set by the user and update them on the Test.
        /// Only for FootSupports, SpatioTempParams and GlobalGaitParams changes will be updated
        /// Before finishing, an update of the properties is made to the corresponding test on database
        /// so anyone making query on the database can get the latest changes made by the user
        /// </summary>
        /// <param name="dbContext"></param>
        public void UpdateTimeEvents(EFcBioModel dbContext)
        {
            Changed = true;
            if (Document == null)
                Document = new CDocument();

            // A null collection leaves the stored rows of that kind untouched. A non-null one,
            // even an empty one, replaces them all.
            if (FootSupports != null)
            {
                if (dbContext.FootSupport.Any(fs => fs.TestId == TestId))
                    dbContext.FootSupport.RemoveRange(dbContext.FootSupport.Where(fs => fs.TestId == TestId));
                dbContext.FootSupport.AddRange(FootSupports);
            }
            if (SpatioTempParams != null)
            {
                if (dbContext.SpatioTempParam.Any(fs => fs.TestId == TestId))
                    dbContext.SpatioTempParam.RemoveRange(dbContext.SpatioTempParam.Where(fs => fs.TestId == TestId));
                dbContext.SpatioTempParam.AddRange(SpatioTempParams);
            }

            if (GlobalGaitParams != null)
            {
                if (dbContext.GlobalGaitParam.Any(fs => fs.TestId == TestId))
                    dbContext.GlobalGaitParam.RemoveRange(dbContext.GlobalGaitParam.Where(fs => fs.TestId == TestId));
                dbContext.GlobalGaitParam.AddRange(GlobalGaitParams);
            }

            // The test itself is marked for update only when its row already exists in the
            // database.
            Test upadateTest = dbContext.Test.Where(t => t.TestId == TestId).FirstOrDefault();
            if (upadateTest != null)
            {
                dbContext.Test.Update(this);
            }

            // UpdateDoc runs only when the document has no record yet.
            if (Document.DocRecord == null)
                UpdateDoc();

            dbContext.SaveChanges();


            // Counts are taken after the save, so they match the rows just written.
            CheckGaitCountsInDB();
        }

        /// <summary>
        /// Marks the test and the objects reachable from it for update, then saves. Returns the
        /// number of entries written, as SaveChanges reports.
        /// </summary>
        public int SaveCalibrationTestAsso(EFcBioModel dbContext)
        {
            dbContext.Test.Update(this);
            return dbContext.SaveChanges();
        }//mise à jours du test

        #endregion UpDate and Save
        #region Divers

        /// <summary>
        /// Removes from the container every added document whose storage method is None. Before
        /// removing one, it deletes the document's source file when DeleteAfterUse is set and the
        /// file exists. Candidates are gathered first, because removing from a list while
        /// enumerating it throws.
        /// </summary>
        public void SuppressRemovedAddedDocuments()
        {
            AddedDocument[] toRemove = new Ralralin.DocClasses.AddedDocument[DocumentContainer.GetAddedDocuments().Count];
            int i = 0;
            foreach (Ralralin.DocClasses.AddedDocument addDoc in DocumentContainer.GetAddedDocuments())
            {
                if (addDoc.StorageMethod == DatabaseBlobsStorageMethods.None)
                {
                    toRemove[i++] = addDoc;
                }
            }
            // Example: four documents with one None give an array of four holding one entry and
            // three nulls, compacted to one. When all four are None, no compaction is needed. With
            // none, the array compacts to empty and nothing is removed.
            if (i != DocumentContainer.GetAddedDocuments().Count)
                toRemove = toRemove.Where(e => (e != null)).ToArray();
            if (toRemove.Length > 0 && toRemove[0] != null)
            {
                foreach (var remItem in toRemove)
                {
                    if (remItem.DeleteAfterUse)
                    {
                        if (File.Exists(remItem.SourcePath))
                            File.Delete(remItem.SourcePath);
                    }
                    DocumentContainer.GetAddedDocuments().Remove(remItem);
                }
            }
        }

        /// <summary>
        /// EndDate maps to the creation time's type, and Source throws. Every other column is
        /// looked up as a Test property with the same name; a name without such a property makes
        /// prop null and the next line throw.
        /// </summary>
        public static Type TypeOfTestColumn(TestColumns testOrderingColumn)
        {
            switch (testOrderingColumn)
            {
                case TestColumns.EndDate:
                    return typeof(DateTime);
                case TestColumns.Source:
                    throw new Exception("Source column not implemented");
            }
            PropertyInfo prop = typeof(Test).GetProperty(testOrderingColumn.ToString());
            return prop.PropertyType;
        }

        /// <summary>
        /// Same lookup as TypeOfTestColumn, but reading the value from this test. EndDate gives
        /// DateTimeCreation.
        /// </summary>
        public object ValueOf(TestColumns testOrderingColumn)
        {
            switch (testOrderingColumn)
            {
                case TestColumns.EndDate:
                    return DateTimeCreation;
                case TestColumns.Source:
                    throw new Exception("Source column not implemented");
            }

            PropertyInfo prop = typeof(Test).GetProperty(testOrderingColumn.ToString());
            return prop.GetValue(this);
        }
        #endregion
    }


}
