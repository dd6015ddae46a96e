using System;
using System.Collections.Generic;

namespace ExtractVars
{
    /// <summary>
    /// Holds one extraction definition together with the results found for it; the result lists are
    /// created once and exposed by reference, so callers fill and clear them directly.
    /// </summary>
    public class VarDef
    {
        // the page range filter turned into a dictionary for quick lookups
        private Dictionary<int, int> dictPageRange;

        public string StartDelim { get; set; }
        public string EndDelim { get; set; }
        public string PageRange { get; set; }
        public bool FirstPageOnly { get; set; }
        public bool LastPageOnly { get; set; }

        public bool Area { get; set; }
        public float AreaLeft { get; set; }
        public float AreaTop { get; set; }
        public float AreaWidth { get; set; }
        public float AreaHeight { get; set; }

        public string Name { get; set; }
        public string Value { get; set; }

        // holds the values after we have analyzed a document
        private List<string> _instances = new List<string>();
        private List<int> _pages = new List<int>();

        // holds the page numbers of the delimiter page numbers
        private List<string> _pageNumberInstances = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:VarDef"/> class.
        /// </summary>
        public VarDef()
        {
            Name = "";
            StartDelim = EndDelim = "";
            PageRange = "";
            Area = false;
            Value = "";
        }

        /// <summary>
        /// Checks if the page number is part of the page range filter
        /// </summary>
        /// <param name="pageNr">The page nr.</param>
        /// <returns></returns>
        internal bool CheckPageRange(int pageNr, int maxPages)
        {
            if (!String.IsNullOrEmpty(PageRange))
            {
                // The parsed range is cached on first use and never rebuilt, so changing PageRange
                // or passing a different maxPages afterwards has no effect on later checks.
                if (dictPageRange == null)
                {
                    // Pages outside 1..maxPages are not expected to appear in the dictionary, so
                    // the first call's page count bounds every later lookup.
                    dictPageRange = RangeParser.ParseToDict(PageRange, 1, maxPages);
                }

                return dictPageRange.ContainsKey(pageNr);
            }

            // An empty or null PageRange means no page filter, so every page passes.
            return true;
        }

        /// <summary>
        /// Returns true if both the start en the end delimiter are set
        /// </summary>
        /// <returns></returns>
        public bool HasDelim()
        {
            // Both markers are needed; with only one of them set the definition counts as having
            // no delimiters.
            return (!String.IsNullOrEmpty(StartDelim) && !String.IsNullOrEmpty(EndDelim));
        }

        /// <summary>
        /// Gets the collection of found instances of the delimited data.
        /// </summary>
        /// <value>The instances.</value>
        public List<string> Instances
        {
            get { return _instances; }
        }

        /// <summary>
        /// Gets the page numbers of the instances.
        /// </summary>
        /// <value>The page numbers.</value>
        public List<int> PageNumbers
        {
            get { return _pages; }
        }

        /// <summary>
        /// Gets the page numbers of where the delimiters where found.
        /// </summary>
        /// <value>The delimiter page numbers.</value>
        public List<string> PageNumberInstances
        {
            get { return _pageNumberInstances; }
        }
    }
}
