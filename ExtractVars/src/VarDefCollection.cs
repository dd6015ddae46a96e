using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;

namespace ExtractVars
{
    /// <summary>
    /// Methods used by the CollectionEvent event handler
    /// </summary>
    public class VarDefCollectionEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the event type
        /// </summary>
        public VarDefCollectionEventType EventType { get; set; }

        /// <summary>
        /// Holds the collection element index
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// Initializes a new instance of the VarDefCollectionEventArgs class.
        /// </summary>
        /// <param name="type">Type of the event</param>
        public VarDefCollectionEventArgs(VarDefCollectionEventType type)
        {
            this.EventType = type;
            this.Index = -1;
        }

        /// <summary>
        /// Initializes a new instance of the VarDefCollectionEventArgs class.
        /// </summary>
        /// <param name="type">Type of the event</param>
        /// <param name="index">Collection Index</param>
        public VarDefCollectionEventArgs(VarDefCollectionEventType type, int index)
        {
            this.EventType = type;
            this.Index = index;
        }
    }

    /// <summary>
    /// Represents a collection of VarDef instances.
    /// </summary>
    public class VarDefCollection : IList<VarDef>
    {
        /// <summary>
        /// Event that is fired when a collection element is inserted, 
        /// removed or when the collection is cleared.
        /// </summary>
        public event EventHandler<VarDefCollectionEventArgs> CollectionEvent;

        /// <summary>
        /// Fires the CollectionEvent event handler
        /// </summary>
        /// <param name="ce">The event arguments</param>
        protected virtual void OnCollectionEvent(VarDefCollectionEventArgs e)
        {
            // Exceptions thrown by any subscriber are swallowed, so a failing handler cannot undo
            // or interrupt a list change that has already happened, and later subscribers in the
            // same invocation list are skipped without notice.
            try
            {
                // The null check guards the case of no subscribers; the field is read twice, so a
                // handler removed between the check and the call on another thread is not covered.
                if (CollectionEvent != null)
                    CollectionEvent(this, e);
            }
            catch
            { }
        }

        /// <summary>
        /// Fires the CollectionEvent event handler
        /// </summary>
        /// <param name="ce">The event type</param>
        /// <param name="e">The index</param>
        private void FireCollectionEvent(VarDefCollectionEventType type, int index)
        {
            // fire the event
            VarDefCollectionEventArgs e = new VarDefCollectionEventArgs(type, index);
            OnCollectionEvent(e);
        }

        //the internal List object that holds all our VarDef objects
        private List<VarDef> _list = new List<VarDef>();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:VarDefCollection"/> class.
        /// </summary>
        public VarDefCollection()
        {
        }

        /// <summary>
        /// Returns the VarDefCollection as an Array of VarDef objects
        /// </summary>
        /// <returns>the VarDefCollection as an Array of VarDef objects</returns>
        public VarDef[] ToArray()
        {
            // this is pretty straightforward since the internal list we use
            // supports this in the first palce.
            return _list.ToArray();
        }

        /// <summary>
        /// finds a VarDef object by its name or returns null if
        /// object not found
        /// </summary>
        /// <param name="name">Name of the VarDef</param>
        /// <returns>the VarDef object or null</returns>
        public VarDef FindByName(string name)
        {
            // Names are compared with ordinal, case-sensitive equality, and only the first match
            // is returned when several definitions share a name; a null name matches a definition
            // whose Name is null.
            foreach (VarDef vardef in _list)
                if (vardef.Name == name)
                    return vardef;

            return null;
        }

        #region IList<VarDef> Members

        /// <summary>
        /// Determines the index of a specific item in the list.
        /// </summary>
        /// <param name="item">The object to locate in the list of VarDef
        /// objects</param>
        /// <returns>The index of the location of the VarDef object in the list.</returns>
        public int IndexOf(VarDef item)
        {
            return _list.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item to the VarDefCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The VarDef object to insert into the list.</param>
        public void Insert(int index, VarDef item)
        {
            // The list is changed before the event fires, so handlers already see the new item at
            // the given index; an out-of-range index throws from the list and no event is raised.
            _list.Insert(index, item);
            FireCollectionEvent(VarDefCollectionEventType.Insert, index);
        }

        /// <summary>
        /// Removes the VarDef object at the specified index from the list.
        /// </summary>
        /// <param name="index">The index of the VarDef object to remove from the list.</param>
        public void RemoveAt(int index)
        {
            // Handlers receive the index the item occupied, which now holds the following item, or
            // is past the end if the last item was removed.
            _list.RemoveAt(index);
            FireCollectionEvent(VarDefCollectionEventType.Remove, index);
        }

        /// <summary>
        /// Gets or sets the VarDef object at the specified index
        /// </summary>
        /// <param name="index">The zero-based index of the item to get or set.</param>
        /// <returns>The VarDef object at the specified index.</returns>
        public VarDef this[int index]
        {
            get
            {
                return _list[index];
            }
            set
            {
                // Replacing an item raises Change rather than a Remove plus Insert pair, and fires
                // even when the same object is assigned again.
                _list[index] = value;
                FireCollectionEvent(VarDefCollectionEventType.Change, index);
            }
        }
        #endregion

        #region ICollection<VarDef> Members

        /// <summary>
        /// Adds the specified VarDef object at the end of the list.
        /// </summary>
        /// <param name="item">The VarDef object to add at the end of the list.</param>
        public void Add(VarDef item)
        {
            _list.Add(item);
            // The reported index is the new last position, for example 3 after adding to a list
            // that held 3 items.
            FireCollectionEvent(VarDefCollectionEventType.Add, _list.Count - 1);
        }

        /// <summary>
        /// Removes all VarDef objects from the list.
        /// </summary>
        public void Clear()
        {
            _list.Clear();
            // Clear reports index -1 because no single position applies, and it fires even when
            // the list was already empty.
            FireCollectionEvent(VarDefCollectionEventType.Clear, -1);
        }

        /// <summary>
        /// Determines whether the specified VarDef object exists in the list.
        /// </summary>
        /// <param name="item">The VarDef object to locate in the list.</param>
        /// <returns><c>true</c> if item is found in the list; otherwise, <c>false</c>.</returns>
        public bool Contains(VarDef item)
        {
            return _list.Contains(item);
        }

        /// <summary>
        /// Copies the entire list to a compatible one-dimensional Array, 
        /// starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the VarDef 
        /// objects copied from list. The Array must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in items at which copying begins.</param>
        public void CopyTo(VarDef[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// the number of <see cref="T:VarDef"/> elements actually contained in the <see cref="T:VarDefCollection"/>.
        /// </summary>
        public int Count
        {
            get
            {
                return _list.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only. Always earns false.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the specified VarDef source.
        /// </summary>
        /// <param name="item">The VarDef object to remove from the list.</param>
        /// <returns>true if the VarDef source was successfully removed from the list; 
        /// otherwise, false.</returns>
        public bool Remove(VarDef item)
        {
            // The index is taken before removal because it cannot be looked up afterwards; Remove
            // deletes the first match, which is the same position IndexOf returned.
            int index = _list.IndexOf(item);
            if (_list.Remove(item) == true)
            {
                // No event fires when the item was not in the list, so subscribers only see
                // removals that actually happened.
                FireCollectionEvent(VarDefCollectionEventType.Remove, index);
                return true;
            }
            return false;
        }
        #endregion

        #region IEnumerable<VarDef> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.</returns>
        public IEnumerator<VarDef> GetEnumerator()
        {
            // Enumerating the plain list means adding or removing items during a foreach throws,
            // and changes made that way would bypass the events anyway.
            return _list.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion
    }
}
