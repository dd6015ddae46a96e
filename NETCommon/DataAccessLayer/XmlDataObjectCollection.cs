/*
 * The generic collection keeps its items in a BindingList and exposes them both as IList<T> and as
 * the non-generic IList and IBindingList that data binding uses. The non-generic removal members
 * go through protected hooks. XmlDataObjectsEx overrides those hooks to call its own virtual
 * Remove, RemoveAt and Clear, so a removal made by a bound control reaches a derived override.
 * Adding and setting items have no hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace NETCommon.DataAccessLayer
{
    /// <summary>A list of XML data objects that is itself an XML data object.</summary>
    public abstract class XmlDataObjectCollection<T> : XmlDataObject, IList<T>, IBindingList
        where T : IXmlDataObject
    {
        // a BindingList, so grids bound to the collection (BasicDbGrid) follow every change
        readonly BindingList<T> items = new BindingList<T>();

        protected XmlDataObjectCollection()
        {
            // Re-raises the inner list's events with the collection as sender. The handler is
            // copied first, so an unsubscribe between the null check and the call cannot leave it
            // null.
            items.ListChanged += delegate(object sender, ListChangedEventArgs e)
            {
                ListChangedEventHandler handler = ListChanged;
                if (handler != null)
                    handler(this, e);
            };
        }

        public event ListChangedEventHandler ListChanged;

        public int Count { get { return items.Count; } }

        public bool IsReadOnly { get { return false; } }

        public T this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(T item) { items.Add(item); }

        /// <summary>
        /// Adds one item at a time, so ListChanged fires once per item rather than once for the
        /// range.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            foreach (T item in collection)
                items.Add(item);
        }

        public void Insert(int index, T item) { items.Insert(index, item); }

        public int IndexOf(T item) { return items.IndexOf(item); }

        public bool Contains(T item) { return items.Contains(item); }

        /// <summary>
        /// This generic Remove is not virtual. A call through an XmlDataObjectCollection reference
        /// therefore skips the XmlDataObjectsEx override; only the IList members go through the
        /// hooks.
        /// </summary>
        public bool Remove(T item) { return items.Remove(item); }

        public void RemoveAt(int index) { items.RemoveAt(index); }

        public void Clear() { items.Clear(); }

        public T[] ToArray()
        {
            T[] result = new T[items.Count];
            items.CopyTo(result, 0);
            return result;
        }

        public void CopyTo(T[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }

        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }

        // The non-generic list a BindingSource works on; removing goes through the hooks so that
        // XmlDataObjectsEx's overridable Remove/RemoveAt/Clear run.
        protected virtual void ListRemove(T item) { Remove(item); }

        protected virtual void ListRemoveAt(int index) { RemoveAt(index); }

        protected virtual void ListClear() { Clear(); }

        object IList.this[int index]
        {
            get { return items[index]; }
            // A value that is not a T throws InvalidCastException here and in IList.Add and
            // IList.Insert.
            set { items[index] = (T)value; }
        }

        bool IList.IsFixedSize { get { return false; } }

        int IList.Add(object value)
        {
            items.Add((T)value);
            // BindingList.Add appends, so the new item's index is Count - 1.
            return items.Count - 1;
        }

        /// <summary>
        /// Non-T values, including null, give false or -1 instead of throwing.
        /// </summary>
        bool IList.Contains(object value) { return value is T && items.Contains((T)value); }

        int IList.IndexOf(object value) { return value is T ? items.IndexOf((T)value) : -1; }

        void IList.Insert(int index, object value) { items.Insert(index, (T)value); }

        void IList.Remove(object value)
        {
            // A non-T value is ignored without any error.
            if (value is T)
                ListRemove((T)value);
        }

        void IList.RemoveAt(int index) { ListRemoveAt(index); }

        void IList.Clear() { ListClear(); }

        void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }

        bool ICollection.IsSynchronized { get { return false; } }

        object ICollection.SyncRoot { get { return this; } }

        /// <summary>
        /// New rows cannot come from the bound control: AllowNew is false and AddNew throws, so
        /// items enter only through Add, Insert or the indexer.
        /// </summary>
        bool IBindingList.AllowNew { get { return false; } }

        bool IBindingList.AllowEdit { get { return true; } }

        bool IBindingList.AllowRemove { get { return true; } }

        bool IBindingList.SupportsChangeNotification { get { return true; } }

        bool IBindingList.SupportsSearching { get { return false; } }

        bool IBindingList.SupportsSorting { get { return false; } }

        bool IBindingList.IsSorted { get { return false; } }

        PropertyDescriptor IBindingList.SortProperty { get { return null; } }

        ListSortDirection IBindingList.SortDirection { get { return ListSortDirection.Ascending; } }

        object IBindingList.AddNew() { throw new NotSupportedException(); }

        void IBindingList.AddIndex(PropertyDescriptor property) { }

        /// <summary>
        /// ApplySort, Find and RemoveSort throw. This matches SupportsSorting and SupportsSearching
        /// being false, which tells binding code not to call them.
        /// </summary>
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }

        int IBindingList.Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }

        void IBindingList.RemoveIndex(PropertyDescriptor property) { }

        void IBindingList.RemoveSort() { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A collection stored as one CollectionName element holding an ElementName element per
    /// item; CreateElement makes the empty item that each element is read into. Remove, RemoveAt
    /// and Clear can be overridden (the plain list operations stay reachable through
    /// XmlDataObjectCollection).
    /// </summary>
    public abstract class XmlDataObjectsEx<T> : XmlDataObjectCollection<T>
        where T : IXmlDataObject
    {
        protected abstract string ElementName { get; }

        protected abstract string CollectionName { get; }

        public abstract T CreateElement();

        /// <summary>Columns a grid shows for this collection; null for none.</summary>
        public virtual XmlDataObjectView View
        {
            get { return null; }
        }

        /// <summary>
        /// Hides the base member with a virtual one; derived collections override it, and
        /// base.Remove is the plain list removal.
        /// </summary>
        public new virtual bool Remove(T item) { return base.Remove(item); }

        public new virtual void RemoveAt(int index) { base.RemoveAt(index); }

        public new virtual void Clear() { base.Clear(); }

        /// <summary>
        /// Routes a bound control's removal through the virtual Remove, so the most derived
        /// override runs.
        /// </summary>
        protected override void ListRemove(T item) { Remove(item); }

        protected override void ListRemoveAt(int index) { RemoveAt(index); }

        protected override void ListClear() { Clear(); }

        /// <summary>Replaces the items with those read from the ElementName children of el.</summary>
        public override void ReadFromXml(XmlElement el)
        {
            // the plain list clear: reading must not run an override's side effects
            base.Clear();
            // A null element leaves the collection empty, since it was already cleared.
            if (el == null)
                return;
            foreach (XmlNode n in el.ChildNodes)
            {
                XmlElement child = n as XmlElement;
                // Only direct children are read. Text, comments and elements with any other name
                // are skipped, and Name includes a namespace prefix if there is one.
                if (child != null && child.Name == ElementName)
                {
                    T item = CreateElement();
                    item.ReadFromXml(child);
                    // This is the plain list Add, so each item read raises its own ItemAdded
                    // event.
                    Add(item);
                }
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            if (writeElement)
                writer.WriteStartElement(CollectionName);
            // Each item writes its own element. Without writeElement the items go straight into
            // the element the writer is already in. That matches ReadFromXml, which reads them
            // from the children of the element it is given.
            foreach (T item in this)
                item.WriteToXml(writer, true);
            if (writeElement)
                writer.WriteEndElement();
        }
    }
}
