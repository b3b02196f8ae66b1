using System.Collections;
using System.Collections.Generic;

namespace Ralralin.Utility_classes
{
    public class UndoManager
    {
        /// <summary>
        /// Pairs a command with the handler it was registered with.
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
        List<IUndoRedoItem> undoList = new List<IUndoRedoItem>();
        /// <summary>
        /// Commands that have been undone wait here until they are redone or the list is cleared.
        /// </summary>
        Stack redoStack = new Stack();

        public UndoManager()
        {
        }

        /// <summary>
        /// The getter always returns 0 and the setter ignores its value.
        /// </summary>
        public int MaxUndoLevel { get { return 0; } set { } }

        public void AddUndoCommand(UndoCommand cmd)
        {
        }

        public void RemoveUndoCommand(UndoCommand cmd)
        {
        }

        public void AddUndoCommand(UndoCommand cmd, IUndoHandler undoHandler)
        {
        }

        public void ClearUndoRedo()
        {
        }

        /// <summary>
        /// Returns true whatever the state of the lists.
        /// </summary>
        public bool CanUndo()
        {
            return true;
        }

        public bool CanRedo()
        {
            return true;
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }

        /// <summary>
        /// These text and command getters always return null; callers must allow for it.
        /// </summary>
        public string GetUndoText()
        {
            return null;
        }

        public string GetRedoText()
        {
            return null;
        }

        public UndoCommand GetNextUndoCommand()
        {
            return null;
        }

        public UndoCommand GetNextRedoCommand()
        {
            return null;
        }

        public UndoCommand[] GetUndoCommands()
        {
            return null;
        }

        public UndoCommand[] GetRedoCommands()
        {
            return null;
        }

        private void TrimStackIfRequired()
        {
        }

        //-------------------------
        private void Dispose()
        {
        }
    }
}
