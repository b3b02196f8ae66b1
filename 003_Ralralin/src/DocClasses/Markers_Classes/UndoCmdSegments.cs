/*
 * Undoable stick edits on a CSegments list: adding one stick, removing a group and changing a
 * stick's color. Each command keeps references to the list and to the Baton instances, not copies,
 * so Undo and Redo put back the very same objects. CSegments builds a command, calls Do, then
 * hands it to the document's undo manager.
 */
using System.Collections.Generic;

using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Markers_Classes
{
    public class UndoCmd_StickAdd : UndoCommand
    {
        CSegments   segments;
        Baton       baton;

        public UndoCmd_StickAdd(CSegments segments, Baton baton)
        {
            this.segments = segments;
            this.baton = baton;
        }

        public override void Do()
        {
            segments.Add(baton);
        }

        public override void Undo()
        {
            // Removes that same instance; Redo appends it again at the end.
            segments.Remove(baton);
        }

        public override void Redo()
        {
            segments.Add(baton);
        }

        public override string GetText()
        {
            return( "Add stick" );
        }
     }

    public class UndoCmd_SticksRemove : UndoCommand
    {
        CSegments      segments;
        List<Baton>    batonList;

        public UndoCmd_SticksRemove(CSegments segments, List<Baton> batons)
        {
            this.segments = segments;
            // Copies the list, so later changes to the caller's list do not alter what is undone.
            batonList = new List<Baton>(batons);
        }

        public override void Do()
        {
            segments.Remove(batonList);
        }

        public override void Undo()
        {
            // Restored sticks are appended, so the order can change: removing B from [A, B, C] and
            // then undoing gives [A, C, B].
            segments.AddRange(batonList);
        }

        public override void Redo()
        {
            segments.Remove(batonList);
        }

        public override string GetText()
        {
            return( "Remove sticks" );
        }
    }

    public class UndoCmd_StickChangeColor : UndoCommand
    {
        CSegments                   segments;
        Baton                       baton;
        System.Drawing.Color        oldColor;
        System.Drawing.Color        newColor;

        public UndoCmd_StickChangeColor(CSegments segments, Baton baton, System.Drawing.Color newColor)
        {
            this.segments = segments;
            this.baton = baton;
            this.newColor = newColor;
            // The old color is read at construction, so the command must be built before the color
            // changes.
            oldColor = baton.Color;
        }

        public override void Do()
        {
            segments.SetColor(baton, newColor);
        }

        public override void Undo()
        {
            segments.SetColor(baton, oldColor);
        }

        public override void Redo()
        {
        }

        public override string GetText()
        {
            return( null );
        }
    }
}
