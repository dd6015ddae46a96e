/*
 * Holds a page number with the values found for it, plus an output path and a page list. CompareTo
 * orders splits by page; for example, page 3 against page 7 gives -4.
 */
using System;
using System.Collections.Generic;

namespace PDFmdx
{
    class Split : IComparable
    {
        string path = "";

        internal string Path { get { return path; } set { path = value; } }

        internal int Page { get { return page; } }
        internal string[] Values { get { return values; } }

        private int page;
        public List<int> Pages = new List<int>();
        private string[] values;

        internal Split(int page, string[] values)
        {
            this.page = page;
            this.values = values;
        }

        public int CompareTo(object obj)
        {
            return this.page - ((Split)obj).Page;
        }
    }
}
