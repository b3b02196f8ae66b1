/*
 * Base for undoable commands. Every member is virtual with an empty body, and GetText returns
 * null, so subclasses override only what they need.
 */
using System;

namespace Ralralin.Utility_classes  
{    
    /// <summary>
    /// Base class of all undo/redoable commands
    /// </summary>

    public abstract class UndoCommand : IUndoable, IDisposable
    {
        public virtual string GetText()
        {
            return null;
        }
        public virtual void Dispose()
        {
        }
        public virtual void Do() 
        {
        }
        public virtual void Undo() 
        {        
        }
        public virtual void Redo() 
        {
        }
    }
}
