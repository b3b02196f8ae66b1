/*
 * IUndoHandler does, undoes and redoes a given UndoCommand; IUndoable undoes and redoes itself.
 */
namespace Ralralin.Utility_classes
{
    public interface IUndoHandler
    {
        void Do(UndoCommand cmd);
        void Undo(UndoCommand cmd);
        void Redo(UndoCommand cmd);
    }
    public interface IUndoable
    {
        void Undo();
        void Redo();
    }
}
