using System.Collections.Generic;
using Ralralin.Utility_classes;
using Xunit;

namespace Ralralin.Tests.Foundation
{
    public class BindingListTests
    {
        [Fact]
        public void AddInsertRemoveAndClearRaiseTheirChanges()
        {
            var list = new BindingList<string>();
            var changes = new List<BindingListChangeEventArgs>();
            list.BindingListChange += (s, e) => changes.Add(e);

            list.Add("a");
            list.Insert(0, "b");
            list.Remove("a");
            list.Clear();

            Assert.Equal(4, changes.Count);
            Assert.Equal(BindingListChangeType.ItemAdded, changes[0].ChangeType);
            Assert.Equal("a", changes[0].NewValue);
            Assert.Equal(0, changes[1].NewIndex);
            Assert.Equal("b", changes[1].AffectedObject);
            Assert.Equal(BindingListChangeType.ItemRemoved, changes[2].ChangeType);
            Assert.Equal("a", changes[2].RemovedValue);
            Assert.Equal(1, changes[2].NewIndex);
            Assert.Equal(BindingListChangeType.Reset, changes[3].ChangeType);
            Assert.Empty(list);
        }

        [Fact]
        public void RemovingAnAbsentItemChangesNothing()
        {
            var list = new BindingList<string>();
            list.Add("a");
            int raised = 0;
            list.BindingListChange += (s, e) => raised++;

            list.Remove("z");

            Assert.Equal(0, raised);
            Assert.Equal(new[] { "a" }, list.ToArray());
        }
    }
}
