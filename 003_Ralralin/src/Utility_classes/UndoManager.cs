/*
 * Keeps an undo list and a redo stack of commands, each paired with an optional IUndoHandler. When
 * a handler is present, it undoes or redoes the command in place of the command's own methods.
 * Adding a command only records it, clears the redo stack and trims the oldest entries beyond
 * MaxUndoLevel. Undo moves the newest list entry onto the redo stack, and Redo moves it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ralralin.Utility_classes
{
    public partial class UndoManager
    {
        /// <summary>
        /// Pairs a command with its handler; a null handler means the command's own Undo and Redo
        /// are used.
        /// </summary>
        class IUndoRedoItem
        {
            // Class holding one undo/redo item with an its handler
            UndoCommand command;
            IUndoHandler undoHandler;
            public UndoCommand Command { get { return command; } set { command = value; } }
            public IUndoHandler UndoHandler { get { return undoHandler; } set { undoHandler = value; } }
        }

        private int nMaxUndoLevel;
        /// <summary>
        /// The oldest entry is at index 0 and the newest at the end, where Undo takes from.
        /// </summary>
        List<IUndoRedoItem> undoList = new List<IUndoRedoItem>();
        /// <summary>
        /// Holds IUndoRedoItem objects; the top is the most recently undone entry.
        /// </summary>
        Stack redoStack = new Stack();

        /// <summary>Raised after a command is undone.</summary>
        public event EventHandler Undone;
        /// <summary>Called after a command is redone.</summary>
        public Action Redone;
        /// <summary>Called after every command is undone.</summary>
        public Action UndoneAll;

        public UndoManager()
        {
        }

        /// <summary>
        /// Most commands kept for undo; 0 keeps them all.
        /// </summary>
        public int MaxUndoLevel { get { return nMaxUndoLevel; } set { nMaxUndoLevel = Math.Max(0, value); TrimStackIfRequired(); } }

        public void AddUndoCommand(UndoCommand cmd)
        {
            AddUndoCommand(cmd, null);
        }

        /// <summary>
        /// Matches by reference and removes every undo entry holding cmd, without disposing it or
        /// touching the redo stack.
        /// </summary>
        public void RemoveUndoCommand(UndoCommand cmd)
        {
            undoList.RemoveAll(item => item.Command == cmd);
        }

        public void AddUndoCommand(UndoCommand cmd, IUndoHandler undoHandler)
        {
            // With MaxUndoLevel 3 and three entries, adding a fourth disposes and drops the
            // oldest.
            undoList.Add(new IUndoRedoItem { Command = cmd, UndoHandler = undoHandler });
            // A new command ends the redo history.
            redoStack.Clear();
            TrimStackIfRequired();
        }

        /// <summary>
        /// Every command in both collections is disposed before the collections are emptied.
        /// </summary>
        public void ClearUndoRedo()
        {
            foreach (IUndoRedoItem item in undoList)
                item.Command.Dispose();
            foreach (IUndoRedoItem item in redoStack)
                item.Command.Dispose();
            undoList.Clear();
            redoStack.Clear();
        }

        public void Clear()
        {
            ClearUndoRedo();
        }

        public bool CanUndo()
        {
            return undoList.Count > 0;
        }

        public bool CanRedo()
        {
            return redoStack.Count > 0;
        }

        public void Undo()
        {
            if (!CanUndo())
                return;
            // With list A, B, C, Undo undoes C and pushes it for redo; a following Redo redoes C
            // and appends it to the list again.
            IUndoRedoItem item = undoList[undoList.Count - 1];
            undoList.RemoveAt(undoList.Count - 1);
            if (item.UndoHandler != null)
                item.UndoHandler.Undo(item.Command);
            else
                item.Command.Undo();
            redoStack.Push(item);
            Undone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Undoes from newest to oldest, raising Undone for each; UndoneAll is called once, even
        /// when nothing was undone.
        /// </summary>
        public void UndoAll()
        {
            while (CanUndo())
                Undo();
            UndoneAll?.Invoke();
        }

        public void Redo()
        {
            if (!CanRedo())
                return;
            // The redone entry goes back on the undo list without passing through
            // TrimStackIfRequired.
            IUndoRedoItem item = (IUndoRedoItem)redoStack.Pop();
            if (item.UndoHandler != null)
                item.UndoHandler.Redo(item.Command);
            else
                item.Command.Redo();
            undoList.Add(item);
            Redone?.Invoke();
        }

        /// <summary>
        /// Text of the next command to undo or redo, null when there is none.
        /// </summary>
        public string GetUndoText()
        {
            return GetNextUndoCommand()?.GetText();
        }

        public string GetRedoText()
        {
            return GetNextRedoCommand()?.GetText();
        }

        public UndoCommand GetNextUndoCommand()
        {
            return undoList.Count > 0 ? undoList[undoList.Count - 1].Command : null;
        }

        public UndoCommand GetNextRedoCommand()
        {
            return redoStack.Count > 0 ? ((IUndoRedoItem)redoStack.Peek()).Command : null;
        }

        public UndoCommand[] GetUndoCommands()
        {
            // Newest first: list A, B, C gives [C, B, A].
            UndoCommand[] commands = new UndoCommand[undoList.Count];
            for (int i = 0; i < undoList.Count; i++)
                commands[i] = undoList[undoList.Count - 1 - i].Command;
            return commands;
        }

        public UndoCommand[] GetRedoCommands()
        {
            List<UndoCommand> commands = new List<UndoCommand>();
            // A Stack enumerates from top to bottom, so the most recently undone command comes
            // first.
            foreach (IUndoRedoItem item in redoStack)
                commands.Add(item.Command);
            return commands.ToArray();
        }

        private void TrimStackIfRequired()
        {
            // A limit of 0 keeps everything; otherwise the oldest entries are disposed and removed
            // until the count fits.
            while (nMaxUndoLevel > 0 && undoList.Count > nMaxUndoLevel)
            {
                undoList[0].Command.Dispose();
                undoList.RemoveAt(0);
            }
        }

        //-------------------------
        private void Dispose()
        {
            ClearUndoRedo();
        }
    }
}
