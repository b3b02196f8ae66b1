/*
 * Wraps a System.ComponentModel.BindingList<T> so that every change is announced through
 * BindingListChange with the item concerned, including a removed item that ListChangedEventArgs
 * cannot hold. Add, Insert, RemoveAt, the indexer and Clear each change the inner list first and
 * then raise one BindingListChangeEventArgs; AddRange, RemoveRange and RemoveAll repeat those
 * calls, so they raise one event per item. GetBindingList hands out the inner list for data
 * binding, but changes made straight through it do not raise BindingListChange, since nothing here
 * listens to it. BindingSourceItem pairs a display text with an object for list controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// Kind of change a <see cref="BindingList{T}"/> reports.
    /// </summary>
    public enum BindingListChangeType
    {
        /// <summary>
        /// ChangeType maps ListChangedType onto these values, and any kind without a match becomes
        /// Reset.
        /// </summary>
        Reset, ItemAdded, ItemRemoved, ItemChanged, ItemMoved
    }

    /// <summary>
    /// Change notification of a <see cref="BindingList{T}"/>: the kind of change and the items concerned.
    /// </summary>
    public class BindingListChangeEventArgs : EventArgs
    {
        /// <summary>
        /// The indexes are copied from the framework's arguments; the items come separately because
        /// those arguments carry none.
        /// </summary>
        public BindingListChangeEventArgs(ListChangedEventArgs e, object newValue = null, object removedValue = null)
        {
            ListChangedType = e.ListChangedType;
            NewIndex = e.NewIndex;
            OldIndex = e.OldIndex;
            NewValue = newValue;
            RemovedValue = removedValue;
        }

        public ListChangedType ListChangedType { get; }
        /// <summary>
        /// An alias of ListChangedType, as NewItem is of NewValue.
        /// </summary>
        public ListChangedType ListChanged => ListChangedType;
        public int NewIndex { get; }
        public int OldIndex { get; }
        public object NewValue { get; }
        public object RemovedValue { get; }
        public object NewItem => NewValue;
        /// <summary>The item added, removed or changed.</summary>
        public object AffectedObject => ListChangedType == ListChangedType.ItemDeleted ? RemovedValue : NewValue;

        /// <summary>
        /// Any other ListChangedType, such as Reset or a property-descriptor change, reads as
        /// Reset.
        /// </summary>
        public BindingListChangeType ChangeType
        {
            get
            {
                switch (ListChangedType)
                {
                    case ListChangedType.ItemAdded: return BindingListChangeType.ItemAdded;
                    case ListChangedType.ItemDeleted: return BindingListChangeType.ItemRemoved;
                    case ListChangedType.ItemChanged: return BindingListChangeType.ItemChanged;
                    case ListChangedType.ItemMoved: return BindingListChangeType.ItemMoved;
                    default: return BindingListChangeType.Reset;
                }
            }
        }
    }

    /// <summary>
    /// An item shown in a list control: its text and the object it stands for.
    /// </summary>
    public class BindingSourceItem<T>
    {
        public BindingSourceItem(string text, T item)
        {
            Text = text;
            Item = item;
        }

        public string Text { get; set; }
        public T Item { get; set; }

        public override string ToString() => Text;
    }

    /// <summary>
    /// List whose changes are reported with the items concerned through <see cref="BindingListChange"/>;
    /// <see cref="GetBindingList"/> gives the same items as a <see cref="IBindingList"/> for data binding.
    /// </summary>
    public class BindingList<T> : IList<T>, IList
    {
        /// <summary>
        /// Holds the items and is what GetBindingList returns; every member here reads or writes
        /// it.
        /// </summary>
        private readonly System.ComponentModel.BindingList<T> items = new System.ComponentModel.BindingList<T>();

        public event EventHandler<BindingListChangeEventArgs> BindingListChange;

        /// <summary>Raised when the front document stays unchanged after a session submission.</summary>
        protected event EventHandler frontDocUnChangedAfterSessionSubmissionEvent;

        protected void OnFrontDocUnChangedAfterSessionSubmission()
        {
            frontDocUnChangedAfterSessionSubmissionEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reports a change to the subscribers of <see cref="BindingListChange"/> and of the bound list.
        /// </summary>
        protected void ListChanged(object sender, ListChangedEventArgs e)
        {
            // A reset refreshes the binders of the inner list, and a change to an item in range
            // refreshes just that item; other kinds go only to BindingListChange.
            if (e.ListChangedType == ListChangedType.Reset)
                items.ResetBindings();
            else if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < items.Count)
                items.ResetItem(e.NewIndex);
            // The item at NewIndex is passed as the new value, or null when the index is -1 or out
            // of range, as in a reset.
            OnListChanged(new BindingListChangeEventArgs(e, e.NewIndex >= 0 && e.NewIndex < items.Count ? (object)items[e.NewIndex] : null));
        }

        protected virtual void OnListChanged(BindingListChangeEventArgs e)
        {
            BindingListChange?.Invoke(this, e);
        }

        public IBindingList GetBindingList() => items;

        public int Count => items.Count;

        public virtual T this[int index]
        {
            get => items[index];
            set
            {
                // The old item is read before it is overwritten, so the event can report both:
                // replacing "a" by "b" at index 2 gives NewValue "b" and RemovedValue "a".
                T old = items[index];
                items[index] = value;
                OnListChanged(new BindingListChangeEventArgs(new ListChangedEventArgs(ListChangedType.ItemChanged, index), value, old));
            }
        }

        public virtual int Add(T item)
        {
            items.Add(item);
            // Add appends, so the new item's index is the last one.
            int index = items.Count - 1;
            OnListChanged(new BindingListChangeEventArgs(new ListChangedEventArgs(ListChangedType.ItemAdded, index), item));
            return index;
        }

        public virtual void AddRange(IEnumerable<T> collection)
        {
            foreach (T item in collection)
                Add(item);
        }

        public virtual void Insert(int index, T item)
        {
            items.Insert(index, item);
            OnListChanged(new BindingListChangeEventArgs(new ListChangedEventArgs(ListChangedType.ItemAdded, index), item));
        }

        public virtual void Remove(T item)
        {
            // Only the first equal item is removed; an item that is not there changes nothing and
            // raises no event.
            int index = items.IndexOf(item);
            if (index >= 0)
                RemoveAt(index);
        }

        public virtual void RemoveAt(int index)
        {
            // Read before removal so the event can report it as RemovedValue.
            T item = items[index];
            items.RemoveAt(index);
            OnListChanged(new BindingListChangeEventArgs(new ListChangedEventArgs(ListChangedType.ItemDeleted, index), null, item));
        }

        /// <summary>
        /// Removes <paramref name="count"/> items from <paramref name="index"/>, the last first, each reported.
        /// </summary>
        public void RemoveRange(int index, int count)
        {
            // Working from the end keeps the lower indexes valid while items are removed: index 2
            // with count 3 removes 4, then 3, then 2.
            for (int i = index + count - 1; i >= index; i--)
                RemoveAt(i);
        }

        public int RemoveAll(Predicate<T> match)
        {
            // Matches are collected first so the list is not changed while it is being read; each
            // Remove drops the first equal item, once for every match found.
            List<T> found = FindAll(match);
            foreach (T item in found)
                Remove(item);
            return found.Count;
        }

        public virtual void Clear()
        {
            items.Clear();
            // Clear sends a single Reset with index -1 and no item, not one removal per item.
            OnListChanged(new BindingListChangeEventArgs(new ListChangedEventArgs(ListChangedType.Reset, -1)));
        }

        public bool Contains(T item) => items.Contains(item);

        public int IndexOf(T item) => items.IndexOf(item);

        public T Find(Predicate<T> match)
        {
            foreach (T item in items)
                if (match(item))
                    return item;
            return default(T);
        }

        public List<T> FindAll(Predicate<T> match)
        {
            List<T> found = new List<T>();
            foreach (T item in items)
                if (match(item))
                    found.Add(item);
            return found;
        }

        public int FindIndex(Predicate<T> match)
        {
            for (int i = 0; i < items.Count; i++)
                if (match(items[i]))
                    return i;
            return -1;
        }

        public bool Exists(Predicate<T> match) => FindIndex(match) >= 0;

        public void ForEach(Action<T> action)
        {
            // Iterates over a copy, so the action may add or remove items without breaking the
            // loop.
            foreach (T item in new List<T>(items))
                action(item);
        }

        /// <summary>
        /// Sorts the items with <paramref name="comparer"/> and reports a reset.
        /// </summary>
        public void Sorting(IComparer<T> comparer)
        {
            List<T> sorted = new List<T>(items);
            sorted.Sort(comparer);
            // The inner events are muted during the refill, so binders do not see a removal and a
            // re-add for every item; the earlier setting is restored afterwards.
            bool raise = items.RaiseListChangedEvents;
            items.RaiseListChangedEvents = false;
            items.Clear();
            foreach (T item in sorted)
                items.Add(item);
            items.RaiseListChangedEvents = raise;
            // A single Reset then goes through ListChanged, which refreshes the binders and
            // notifies BindingListChange subscribers.
            ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        public void Sort(Comparison<T> comparison) => Sorting(Comparer<T>.Create(comparison));

        public T[] ToArray()
        {
            T[] array = new T[items.Count];
            items.CopyTo(array, 0);
            return array;
        }

        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        bool ICollection<T>.IsReadOnly => false;

        void ICollection<T>.Add(T item) => Add(item);

        /// <summary>
        /// Returns false for an item that is not in the list, since the public Remove returns
        /// nothing.
        /// </summary>
        bool ICollection<T>.Remove(T item)
        {
            if (!items.Contains(item))
                return false;
            Remove(item);
            return true;
        }

        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        object ICollection.SyncRoot => ((ICollection)items).SyncRoot;
        bool ICollection.IsSynchronized => false;
        /// <summary>
        /// The casts from object throw for a value that is not a T.
        /// </summary>
        object IList.this[int index] { get => this[index]; set => this[index] = (T)value; }
        int IList.Add(object value) => Add((T)value);
        /// <summary>
        /// A value that is not a T is reported as not found instead of throwing.
        /// </summary>
        bool IList.Contains(object value) => value is T item && Contains(item);
        int IList.IndexOf(object value) => value is T item ? IndexOf(item) : -1;
        void IList.Insert(int index, object value) => Insert(index, (T)value);
        void IList.Remove(object value) { if (value is T item) Remove(item); }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
    }
}
