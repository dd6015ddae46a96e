using System;
using System.Collections.Generic;

namespace PdfLL
{
    /// <summary>
    /// Base of all PDF objects. The Is* properties answer from the object's own type; PdfToken
    /// overrides them to answer for the object it wraps.
    /// </summary>
    internal abstract class PdfObject
    {
        public virtual bool IsString { get { return this is PdfString; } }

        public virtual bool IsName { get { return this is PdfName; } }

        public virtual bool IsNumber { get { return this is PdfNumber; } }

        public virtual bool IsToken { get { return false; } }

        public virtual bool IsArray { get { return this is PdfArray; } }

        public virtual bool IsDictionary { get { return this is PdfDictionary; } }

        public virtual bool IsIndirectReference { get { return this is PdfIndirectReference; } }
    }

    /// <summary>
    /// PDF dictionary. Reading a missing key gives null.
    /// </summary>
    internal class PdfDictionary : PdfObject
    {
        private Dictionary<PdfName, PdfObject> items = new Dictionary<PdfName, PdfObject>();

        public bool ContainsKey(PdfName key)
        {
            return items.ContainsKey(key);
        }

        public PdfObject this[PdfName key]
        {
            get
            {
                PdfObject o;
                return items.TryGetValue(key, out o) ? o : null;
            }
            set { items[key] = value; }
        }

        /// <summary>
        /// Copies every entry of the other dictionary in, overwriting entries of the same key.
        /// </summary>
        public void CopyFrom(PdfDictionary other)
        {
            foreach (KeyValuePair<PdfName, PdfObject> kv in other.items)
                items[kv.Key] = kv.Value;
        }
    }

    /// <summary>
    /// Raised for files that are not PDF or whose structure cannot be read.
    /// </summary>
    public class PdfException : Exception
    {
        public PdfException(string message)
            : base(message)
        {
        }
    }
}
