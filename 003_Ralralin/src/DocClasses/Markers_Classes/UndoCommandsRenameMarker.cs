/*
 * Declares a holder of integer fields for a renumbering sequence and two UndoCommand subclasses
 * for 2D marker numbers. UndoCmd_RenameSequence2D keeps the document, an
 * UndoCmd_SetMarker2DNumber, a Marker2DRenameSequenceInfo and the ints firstIm, lastIm and renIm;
 * its two constructors differ in whether fromIm and toIm are given. UndoCmd_SetMarker2DNumber
 * keeps the document, a CData2DAccess, two Marker references and a Marker2DRenameInfo, exposes
 * three of these through read-only properties, and offers DoTheDo and DoTheUndo, which each take
 * an Im argument.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Markers_Classes
{
    public class Marker2DRenameSequenceInfo
    {
        /// <summary>
        /// Public fields with no properties, read and written directly by any holder of the object.
        /// </summary>
        public int      nuvoie, renIm, FromIm, ToIm;
        public int      oldNumber, newNumber;

        public Marker2DRenameSequenceInfo( int FromIm, int ToIm, Marker2DRenameInfo mrk2RenInfo )
        {
        }
    }

    public class UndoCmd_RenameSequence2D : UndoCommand
    {
        IDocument                       doc;
        UndoCmd_SetMarker2DNumber       undoCmd_SetMarker2DNumber;
        Marker2DRenameSequenceInfo      rSInfo;

        int     firstIm;
        int     lastIm;
        int     renIm;

        public UndoCmd_RenameSequence2D( IDocument doc, int renIm, UndoCmd_SetMarker2DNumber undoCmd_SetMarker2DNumber )
        {
        }

        public UndoCmd_RenameSequence2D(IDocument doc, int fromIm, int toIm, int renIm, UndoCmd_SetMarker2DNumber undoCmd_SetMarker2DNumber)
        {
        }
        public override void Do()
        {
        }

        public override void Undo()
        {
        }

        public override void Redo()
        {
        }

        public override string GetText()
        {
            return( null );
        }
    }


    public class UndoCmd_SetMarker2DNumber : UndoCommand
    {
        IDocument                   doc;
        CData2DAccess               data2DAccess;
        Marker                      markerToRename;
        Marker                      theMarker;
        Marker2DRenameInfo          mrk2RenInfo;

        bool    done;
        bool    doReNumber;
        bool    doSplit;
        int     Im;

        public UndoCmd_SetMarker2DNumber( IDocument doc, int nuvoie, int Im, Marker markerToRename, Marker marker )
        {
        }

        /// <summary>
        /// Read-only: each of the three properties returns its stored field and has no setter.
        /// </summary>
        public Marker2DRenameInfo Marker2DRenInfo
        {
            get { return mrk2RenInfo; }
        }

        public Marker MarkerToRename
        {
            get { return markerToRename; }
        }

        public Marker MarkerRenaming
        {
            get { return theMarker; }
        }

        public override void Do()
        {
        }

        public void DoTheDo( int Im )
        {
        }

        public override void Undo()
        {
        }

        public void DoTheUndo( int Im )
        {
        }

        public override void Redo()
        {
        }

        /// <summary>
        /// Returns true in every case, whatever the command has run.
        /// </summary>
        public bool Done
        {
            get
            {
                return( true );
            }
        }

        /// <summary>
        /// Returns null rather than a label, as UndoCmd_StickChangeColor.GetText does.
        /// </summary>
        public override string GetText()
        {
            return( null );
        }
    }
}
