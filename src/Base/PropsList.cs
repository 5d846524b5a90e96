using System;
using System.Collections;
using System.Collections.Generic;

namespace Calvetix.XB.Epma.Base
{
    /// <summary>
    /// Ordered list of settings objects held as one item of a <see cref="PropsBase"/>;
    /// it takes part in the copy, dirty state and persistence of its owner.
    /// </summary>
    /// <typeparam name="T">settings class of the elements</typeparam>
    public class PropsList<T> : IEnumerable<T>, IPropsList where T : PropsBase
    {
        #region Fields
        /// <summary>
        /// Only structural changes set this flag; edits inside an element show through that
        /// element's own Dirty instead.
        /// </summary>
        private readonly List<T> items = new List<T>();
        private bool dirty;
        #endregion

        #region Properties
        /// <summary>
        /// Number of elements
        /// </summary>
        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Element at the index
        /// </summary>
        public T this[int index]
        {
            get { return items[index]; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Appends an element.
        /// </summary>
        public void Add(T item)
        {
            items.Add(item);
            dirty = true;
        }

        /// <summary>
        /// Inserts an element at the index.
        /// </summary>
        public void Insert(int index, T item)
        {
            items.Insert(index, item);
            dirty = true;
        }

        /// <summary>
        /// Removes an element.
        /// </summary>
        public bool Remove(T item)
        {
            bool removed = items.Remove(item);
            // Removing an item that is not in the list leaves the flag untouched, so a no-op
            // remove does not mark the owner edited.
            dirty |= removed;
            return removed;
        }

        /// <summary>
        /// Removes the element at the index.
        /// </summary>
        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
            dirty = true;
        }

        /// <summary>
        /// Removes all elements.
        /// </summary>
        public void Clear()
        {
            items.Clear();
            // Clear marks the list edited even when it was already empty.
            dirty = true;
        }

        /// <summary>
        /// Enumerates the elements.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
        #endregion

        #region IPropsList
        Type IPropsList.ItemType
        {
            get { return typeof(T); }
        }

        bool IPropsList.Dirty
        {
            // The list counts as edited when its shape changed or when any element reports
            // changes.
            get { return dirty || items.Exists(item => item.Dirty); }
        }

        void IPropsList.ClearDirty()
        {
            // Both the list's own flag and every element's flag are cleared, so after a save
            // neither counts as edited.
            dirty = false;
            items.ForEach(item => item.ClearDirty());
        }

        void IPropsList.Add(PropsBase item)
        {
            // This lets the owner add elements without knowing T; an item of another settings
            // class throws InvalidCastException.
            Add((T)item);
        }
        #endregion
    }

    /// <summary>
    /// What <see cref="PropsBase"/> needs of a list item whatever its element type.
    /// </summary>
    internal interface IPropsList : IEnumerable
    {
        /// <summary>
        /// The element class T, available without the generic argument.
        /// </summary>
        Type ItemType { get; }
        bool Dirty { get; }
        void ClearDirty();
        void Clear();
        void Add(PropsBase item);
    }
}
