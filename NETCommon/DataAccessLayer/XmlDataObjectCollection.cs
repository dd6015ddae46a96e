using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace NETCommon.DataAccessLayer
{
    /// <summary>A list of XML data objects that is itself an XML data object.</summary>
    public abstract class XmlDataObjectCollection<T> : XmlDataObject, IList<T>
        where T : IXmlDataObject
    {
        readonly List<T> items = new List<T>();

        public int Count { get { return items.Count; } }

        public bool IsReadOnly { get { return false; } }

        public T this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(T item) { items.Add(item); }

        public void AddRange(IEnumerable<T> collection) { items.AddRange(collection); }

        public void Insert(int index, T item) { items.Insert(index, item); }

        public int IndexOf(T item) { return items.IndexOf(item); }

        public bool Contains(T item) { return items.Contains(item); }

        public bool Remove(T item) { return items.Remove(item); }

        public void RemoveAt(int index) { items.RemoveAt(index); }

        public void Clear() { items.Clear(); }

        public T[] ToArray() { return items.ToArray(); }

        public void CopyTo(T[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }

        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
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

        public new virtual bool Remove(T item) { return base.Remove(item); }

        public new virtual void RemoveAt(int index) { base.RemoveAt(index); }

        public new virtual void Clear() { base.Clear(); }

        /// <summary>Replaces the items with those read from the ElementName children of el.</summary>
        public override void ReadFromXml(XmlElement el)
        {
            // the plain list clear: reading must not run an override's side effects
            base.Clear();
            if (el == null)
                return;
            foreach (XmlNode n in el.ChildNodes)
            {
                XmlElement child = n as XmlElement;
                if (child != null && child.Name == ElementName)
                {
                    T item = CreateElement();
                    item.ReadFromXml(child);
                    Add(item);
                }
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            if (writeElement)
                writer.WriteStartElement(CollectionName);
            foreach (T item in this)
                item.WriteToXml(writer, true);
            if (writeElement)
                writer.WriteEndElement();
        }
    }
}
