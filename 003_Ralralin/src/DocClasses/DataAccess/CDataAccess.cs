/*
 * Defines a data access base class whose virtual members cover marker coordinates, image
 * completeness and extent queries, marker counts and indexes, and the current image. Here each
 * member does nothing or returns a fixed 0 or true, so real results come from derived classes that
 * override them. ImageSequence is a small holder for an image range FromIm..ToIm plus one excluded
 * image.
 */
using System.Collections.Generic;

namespace Ralralin.DocClasses.DataAccess
{
    /// <summary>
    /// Callers can use any member on any derived class; a member that a derived class does not
    /// override falls back to these defaults of 0, true or no action.
    /// </summary>
    public class CDataAccess
    {
        protected IDocument thisDoc;

        public CDataAccess()
        {
        }
        public CDataAccess(IDocument theDoc)
        {
        }

        #region Markers
        public virtual void ClearMarkerCoordinates(int number, int P, int D)
        {
        }
        public virtual void ClearMarkerCoordinatesAtIm(int Im, int number)
        {
        }
        public virtual void EraseCoordinatesAtIm(int Im)
        {
        }
        public virtual void ClearData()
        {
        }

        #endregion
        #region Images
        public virtual int NbImages
        {
            get { return 0; }
        }
        public virtual bool IsImageComplete(int Im)
        {
            return true;
        }

        public virtual int MostCompleteImage()
        {
            return 0;
        }

        /// <summary>
        /// The base version leaves ImOfMax unchanged and returns 0.
        /// </summary>
        public virtual int MostCompleteImage(ref int ImOfMax)
        {
            return 0;
        }

        public virtual int FirstCompleteImage()
        {
            return 0;
        }

        /// <summary>
        /// The base version ignores ImSeq and returns 0, like the overload without it.
        /// </summary>
        public virtual int FirstCompleteImage(ImageSequence ImSeq)
        {
            return 0;
        }

        public virtual int FirstNonEmptyImage()
        {
            return 0;
        }

        public virtual int FirstNonEmptyImage(ImageSequence ImSeq)
        {
            return 0;
        }

        public virtual int LastNonEmptyImage()
        {
            return 0;
        }

        public virtual int LastNonEmptyImage(ImageSequence ImSeq)
        {
            return 0;
        }

        // Sizes and Units
        public virtual int Get_nbf()
        {
            return 0;
        }

        // Marker List
        public virtual int Get_nbMarkers()
        {
            return 0;
        }

        public virtual int Get_nbMarkersAtIm(int Im)
        {
            return 0;
        }
        /// <summary>
        /// The base version changes nothing and still reports success with true.
        /// </summary>
        public virtual bool ExchangeMarker(int Im, int number1, int number2)
        {
            return true;
        }
        public virtual void SuppressMarkerNum(int Im, int number)
        {
        }

        public virtual void SuppressMarkerIndex(int Im, int index)
        {
        }

        public virtual int GetMarkerIndex(int Im, int number)
        {
            return 0;
        }

        public virtual int GetMarkerIndex1(int ImRef, int number)
        {
            return 0;
        }
        #endregion
        #region Current Infos
        public virtual int GetCurrentIm()
        {
            return 0;
        }
        /// <summary>
        /// This property is not virtual and yields whatever GetCurrentIm returns, including in a
        /// derived class.
        /// </summary>
        public int CurrentImage { get { return GetCurrentIm();} }
        #endregion
    }

#region Structures

    /// <summary>
    /// The fields are public and can be changed after construction; the constructors copy their
    /// arguments without checks.
    /// </summary>
    public class ImageSequence
    {
        public int FromIm;
        public int ToIm;
        public int ExcludedIm;

        public ImageSequence (int fromIm, int toIm, int excludedIm)
        {
            FromIm = fromIm;
            ToIm = toIm;
            ExcludedIm = excludedIm;
        }

        public ImageSequence (int fromIm, int toIm)
        {
            FromIm = fromIm;
            ToIm = toIm;
            // -1 marks that no image is excluded when only the range is given.
            ExcludedIm = -1;
        }
    }

 #endregion
}
