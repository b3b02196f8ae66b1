/*
 * Keeps a body model as a list of links between pairs of numbered markers and moves it to and from
 * a binary file. SaveBodyModel writes FileVersion as an Int32, then PutTo writes the link count
 * and each link's 16-byte record. LoadBodyModel reads the version and hands it to GetFrom, which
 * clears the list, reads the count and rebuilds the links in the same order. Both loading and
 * saving record the file name in ModelFileName. ResetSearch puts the search state back to its
 * start values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.DocClasses.Computer3D
{
    #region BodyLink - The rigid link in a body model
    /// <summary>
    /// Each link joins the markers numbered Number1 and Number2 and carries a length, a normalized
    /// length and flags; one link takes 16 bytes on file (two Int16 and three Int32).
    /// </summary>
    public class BodyLink
    {
        #region Public members
        /// <summary>
        /// Being short, each marker number is written as 2 bytes and must be read back with
        /// ReadInt16; widening the type changes the file layout.
        /// </summary>
        public short Number1;
        public short Number2;
        public int Length;
        public int NormLength;
        public int flags;

        #endregion Public members
        #region Init
        /// <summary>
        /// A new link starts with Length 1 and NormLength equal to it; the marker numbers and flags
        /// keep their default of 0.
        /// </summary>
        public BodyLink()
        {
            Length = 1;
            NormLength = Length;
        }

        public BodyLink(Markers_Classes.Baton baton, Image3D Im3D, float modelLengthRatio)
        {
        }


        /// <summary>
        /// This field order is the file layout, and GetFrom reads in exactly this order, so the two
        /// must change together.
        /// </summary>
        public void PutTo(BinaryWriter bWriter)
        {
            bWriter.Write(Number1);
            bWriter.Write(Number2);
            bWriter.Write(Length);
            bWriter.Write(NormLength);
            bWriter.Write(flags);
        }

        /// <summary>
        /// Reads a link as PutTo writes it.
        /// </summary>
        public static BodyLink GetFrom(BinaryReader bReader, int version)
        {
            // Object initializer assignments run left to right, so the reads follow the write
            // order of PutTo; version is not consulted.
            return new BodyLink { Number1 = bReader.ReadInt16(), Number2 = bReader.ReadInt16(), Length = bReader.ReadInt32(), NormLength = bReader.ReadInt32(), flags = bReader.ReadInt32() };
        }
        #endregion
    }
    #endregion
    #region BodyModel - A Body Model
    /// <summary>
    /// A body model is a collection of body links
    /// 
    /// </summary>
    public partial class BodyModel : List<BodyLink>
    {
        #region Private members
        /// <summary>
        /// Both tolerances are read from the document only by the CDocument constructor; a model
        /// built from a CData3DAccess keeps them at 0.
        /// </summary>
        float lengthRatioTolerance;
        float PconnectTolerance;
        CDocument curDoc;
        CData3DAccess data3D;
        Image3D im3D;
        int[,] LinkTreeIndex;
        short[] LinkTreeStartLinkN;
        short[] LinkTreeEndLinkN;
        short[] LinkTreeMarkerNumber;
        bool firstTry;
        bool modelFound;
        int NbBadGlobal;
        int NbGoodG;
        int MarkersAbortThresh;
        int PercentToleranceVisibilityMarkers;
        int NotMoreThanXBadMarkers;
        int AllVisiblesMarkersMisMatchThreshold;
        float BestEllipsisLongRadius;
        float TooFarEllipsisLongRadius;
        /// <summary>
        /// Number of distinct marker numbers across all links, recomputed by GetFrom after each
        /// load.
        /// </summary>
        int ModelMarkersCount;
        string ModelFileName;
        /// <summary>
        /// Written as the first Int32 of every saved file; LoadBodyModel passes the number it finds
        /// there to GetFrom without comparing it with this value.
        /// </summary>
        const int FileVersion = 1;


        #endregion
        #region Init

        public BodyModel(CDocument doc)
        {
            curDoc = doc;
            data3D = doc.Data3DPath;

            lengthRatioTolerance = doc.SegmentsModelFlagReadAccess(BodyModelFlagsIndex.LengthRectificationTolerance);
            PconnectTolerance = doc.SegmentsModelFlagReadAccess(BodyModelFlagsIndex.PconnectTolerance);
        }
        /// <summary>
        /// Only the 3D data is stored; curDoc stays null and both tolerances stay 0.
        /// </summary>
        public BodyModel(CData3DAccess data3DPath)
        {
            data3D = data3DPath;
        }
        /// <summary>
        /// Clears the search state before a new search; the model links themselves are kept.
        /// </summary>
        public void ResetSearch()
        {
            firstTry = true;
            im3D = null;
            modelFound = false;
            NbBadGlobal = 999;
            NbGoodG = 0;
        }
        #endregion
        #region Properties
        private void UpdateFlags()
        {
        }
        private void UpdateRatio()
        {

        }
        float AverageRatio
        {
            get
            {
                return 0;
            }
        }

        public bool FirstTry
        {
            get { return firstTry; }
            set { firstTry = value; }
        }
        /// <summary>
        /// Whether the model holds links.
        /// </summary>
        public bool ModelPresent 
        { get { return Count > 0; } }
        /// <summary>
        /// Read-only to callers; ResetSearch sets the backing field to false.
        /// </summary>
        public bool ModelFound
        {
            get { return modelFound; }
        }

        #endregion
        #region Model findout
        /// <summary>
        /// The file holds its version, then the model as PutTo writes it; false when it can't be
        /// read.
        /// </summary>
        public bool LoadBodyModel(string fileName)
        {
            // Only IOException is caught, which covers a missing file or directory and a file that
            // ends early (EndOfStreamException); other failures, such as denied access, propagate.
            // After a partial read the list keeps the links read before the failure, because
            // GetFrom has already cleared it, while ModelFileName stays unchanged.
            try
            {
                // ReadInt32 runs before GetFrom is entered, so the version is consumed first; the
                // using block disposes the reader and its file stream on success and on failure.
                using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
                    GetFrom(reader, reader.ReadInt32());
            }
            catch (IOException)
            {
                return false;
            }
            ModelFileName = fileName;
            return true;
        }
        public bool AddBodyModel(string fileName)
        {
            return true;
        }

        int EstimAverageModelLength()
        {
            return 0;
        }
        public int VerifySticks(CSegments segments, CMarkers markers)
        {
            return 0;
        }
        /// <summary>
        /// Replaces the model rather than appending: the list is cleared, then an Int32 count is
        /// read and that many links follow. A count of 0 or below leaves the model empty.
        /// </summary>
        public void GetFrom(BinaryReader bReader, int version)
        {
            Clear();
            for (int count = bReader.ReadInt32(); count > 0; count--)
                Add(BodyLink.GetFrom(bReader, version));
            // Counts each marker number once, however many links share it: links (1,2) and (2,3)
            // give markers 1, 2 and 3, so ModelMarkersCount is 3.
            ModelMarkersCount = this.SelectMany(l => new[] { l.Number1, l.Number2 }).Distinct().Count();
        }
        public void GetFrom2(BinaryReader bReader, int version)
        {
            return;
        }
        /// <summary>
        /// File.Create overwrites an existing file; I/O errors are not caught here, so the method
        /// either returns true or throws.
        /// </summary>
        public bool SaveBodyModel(string fileName)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
            {
                writer.Write(FileVersion);
                PutTo(writer);
            }
            ModelFileName = fileName;
            return true;
        }
        /// <summary>
        /// Writes the count as an Int32, then 16 bytes per link; with the version from
        /// SaveBodyModel, a model of 3 links takes 4 + 4 + 3 × 16 = 56 bytes.
        /// </summary>
        public void PutTo(BinaryWriter bWriter)
        {
            bWriter.Write(Count);
            foreach (BodyLink link in this)
                link.PutTo(bWriter);
        }
        #endregion
        #region Model Creation
        public static BodyModel BuildBodyModel(CDocument doc)
        {
            return null;
        }
        public static BodyModel BuildBodyModel(CDocument doc, Image3D im3d)
        {
            return null;
        }
        public int GetIndexOfMarker(int Number)
        {
            return 0;
        }
        public bool CreateBodyModel(CSegments srcSegmentList, int Im)
        {
            return true;
        }
        public bool CreateBodyModel(CSegments srcSegmentList, Image3D Im3d)
        {
            return true;
        }
        Baton FindLargest(CSegments  segments , ref int number , Image3D Im)
        {
            return null;
        }
        bool VerifyAndClean(CSegments segmentlist)
        {
            return true;
        }

        //suppress from the list all the bodylinks concerned by the deleted markers
        void SuppressRelativesToMarker(CSegments segList, short number)
        {

        }
        #endregion
        #region Search in current image

        public bool FindGeometricalModel(Group3DList group3DList, bool stopOnBestSolution)
        {
            return true;
        }
        public bool FindBestGeometricalModel(Group3DList group3DList)
        {
            return true;
        }
        public bool FindNextGeometricalModel(Group3DList group3DList)
        {
            return true;
        }
        bool SearchPassJump(Group3DList group3DList)
        {
            return true;
        }
        int PassJump(int Im, ref int MarkerToFind, int HeadStart, ref short FirstLink, ref short LinkToCheckNumber)
        {
            return 0;
        }
        int ExtendModelToVisibleMarkers(int Im, ref short[] tableOfFirstLinks, ref short[] tableOfUsedLinks)
        {
            return 0;
        }
        int TrackModel(int Im, int linkCnt, ref int stickCnt, ref int NewMarerksNumberFound, short[] usedLinksTable)
        {
            return 0;
        }
        int ExtendWithLink(BodyLink bodyLink, int Im, ref int stickCnt, ref int NewMarkersNumberFound, short[] usedLinksTable, short[] tableOfFirstLinks)
        {
            return 0;
        }
        int CheckNewMarkersNumber(int Start, int HeadStart, int Im)
        {
            return 0;
        }
        void SaveModelState()
        {

        }
        void ResetModelState()
        {

        }
        void SetModelState()
        {

        }
        void ModelFinalCheck(int Im, int Start, int Headstart)
        {

        }
        void UpdateLinksAndSticks(int Im, int Start, int Headstart, short[] startLinkN, short[] endLinkN)
        {

        }
        void UpdateLinksAndSticksWithLink(int Im, int Start, int Headstart, BodyLink bodyLink, short[] startLinkN, short[] endLinkN)
        {

        }
        #endregion
    }
    #endregion

 }
