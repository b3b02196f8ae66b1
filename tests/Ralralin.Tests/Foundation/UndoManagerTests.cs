/*
 * Checks UndoManager's history with a command that appends to and removes from a shared list. The
 * caller runs Do itself and then registers the command; the manager only calls Undo and Redo on
 * it. The tests count the Undone event and the Redone callback, and check that a new command ends
 * the redo history.
 */
using System.Collections.Generic;
using Ralralin.Utility_classes;
using Xunit;

namespace Ralralin.Tests.Foundation
{
    public class UndoManagerTests
    {
        private class AppendCommand : UndoCommand
        {
            private readonly List<string> target;
            private readonly string item;
            public AppendCommand(List<string> target, string item) { this.target = target; this.item = item; }
            public override void Do() => target.Add(item);
            /// <summary>
            /// List.Remove drops only the first equal string, and does nothing when the item is
            /// absent.
            /// </summary>
            public override void Undo() => target.Remove(item);
            public override void Redo() => target.Add(item);
            public override string GetText() => "Append " + item;
        }

        [Fact]
        public void UndoesAndRedoesACommand()
        {
            var items = new List<string>();
            var manager = new UndoManager();
            int undone = 0, redone = 0;
            manager.Undone += (s, e) => undone++;
            // Redone is assigned as a plain delegate, while Undone is an event subscribed with +=.
            manager.Redone = () => redone++;
            var cmd = new AppendCommand(items, "x");
            // AddUndoCommand does not run the command, so Do is called here for the list to hold
            // "x" before the undo.
            cmd.Do();
            manager.AddUndoCommand(cmd);

            manager.Undo();
            Assert.Empty(items);
            Assert.True(manager.CanRedo());
            Assert.Equal("Append x", manager.GetRedoText());

            manager.Redo();
            Assert.Equal(new[] { "x" }, items);
            Assert.False(manager.CanRedo());
            Assert.Equal(1, undone);
            Assert.Equal(1, redone);
        }

        [Fact]
        public void ANewCommandEndsTheRedoHistory()
        {
            var items = new List<string>();
            var manager = new UndoManager();
            manager.AddUndoCommand(new AppendCommand(items, "a"));
            manager.Undo();

            // Adding a command after an undo discards "a" from the redo side, leaving "b" as the
            // only undo entry.
            manager.AddUndoCommand(new AppendCommand(items, "b"));

            Assert.False(manager.CanRedo());
            Assert.Equal("Append b", manager.GetUndoText());
        }
    }
}
