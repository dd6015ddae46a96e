/*
 * Records the outcome of testing a document: per-page field triades and groups, a merge plan of
 * splits, deleted pages and a page translation table. Page-level data is created on demand by
 * AddPageData and GetPage and kept in a dictionary keyed by page number. GetOrigPage converts page
 * numbers using the deleted list, and TranslatePage uses the translation list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PDFmdx
{
    public class TestTriade
    {
        public string TestField { get { return testField; } }
        public string TestText { get { return testText; } }
        public string TestValue { get { return testValue; } }

        private string testField = "";
        private string testText = "";
        private string testValue = "";

        public TestTriade(string field, string text, string value)
        {
            this.testField = field;
            this.testText = text;
            this.testValue = value;
        }
    }

    public class TestGroup
    {
        List<TestTriade> triades = new List<TestTriade>();

        private int page = 0;

        public TestGroup(int page)
        {
            this.page = page;
        }

        public TestTriade[] GetTriades()
        {
            return triades.ToArray();
        }

        public void AddTriade(TestTriade triade)
        {
            this.triades.Add(triade);
        }
    }

    public class TestPage
    {
        List<TestTriade> triades = new List<TestTriade>();

        private int page = 0;

        List<TestGroup> groups = new List<TestGroup>();

        public TestPage(int page)
        {
            this.page = page;
        }

        public int GetPage()
        {
            return page;
        }

        public TestTriade[] GetTriades()
        {
            return triades.ToArray();
        }

        public void AddTriade(TestTriade triade)
        {
            this.triades.Add(triade);
        }

        public void AddGroup(TestGroup group)
        {
            this.groups.Add(group);
        }

        public TestGroup[] GetGroups()
        {
            return groups.ToArray();
        }
    }

    public class TestSplit
    {
        public int[] GetPages()
        {
            return pages.ToArray();
        }

        public void AddPage(int page)
        {
            this.pages.Add(page);
        }


        List<int> pages = new List<int>();
    }

    public class TestMerge
    {
        public bool IsPrimary()
        {
            return this.primary;
        }

        bool primary = false;
        List<TestSplit> splits = new List<TestSplit>();

        public TestMerge(bool primary)
        {
            this.primary = primary;
        }

        /// <summary>
        /// Concatenates the pages of each split in the order the splits were added, keeping
        /// duplicates.
        /// </summary>
        public int[] GetPages()
        {
            List<int> pages = new List<int>();
            foreach (TestSplit split in splits)
            {
                pages.AddRange(split.GetPages());
            }

            return pages.ToArray();
        }

        public void AddSplit(TestSplit split)
        {
            splits.Add(split);
        }

        public TestSplit[] GetSplits()
        {
            return splits.ToArray();
        }
    }

    public class TestResult
    {
        /// <summary>
        /// Match can be changed after construction; DeleteOnly is fixed by the constructor.
        /// </summary>
        public bool Match { get { return match; } set { match = value; } }
        public bool DeleteOnly { get { return deleteOnly; } }

        bool match = false;
        bool deleteOnly = false;

        Dictionary<int, TestPage> pages = new Dictionary<int, TestPage>();

        List<int> translation = new List<int>();

        List<int> deleted = new List<int>();

        List<TestMerge> merges = new List<TestMerge>();

        public TestResult(bool deleteOnly)
        {
            this.deleteOnly = deleteOnly;
        }

        /// <summary>
        /// Walks the deleted pages in ascending order and shifts the page up once for each deleted
        /// page below the current value. Example: with pages 2 and 5 deleted, page 3 becomes 4
        /// because 2 is below 3, and 5 is not below 4, so the result is 4. That is the third
        /// remaining page of the original pages 1 to 5 once 2 and 5 are gone.
        /// </summary>
        public int GetOrigPage(int page)
        {
            foreach(int p in GetDeletedPages())
            {
                if(p < page)
                {
                    page++;
                }
            }

            return page;
        }

        public void DeletePage(int page)
        {
            this.deleted.Add(page);
        }

        /// <summary>
        /// Sorts the stored list in place before copying, so later reads also see ascending order.
        /// </summary>
        public int[] GetDeletedPages()
        {
            this.deleted.Sort();
            return this.deleted.ToArray();
        }

        public void ClearTranslation()
        {
            this.translation.Clear();
        }

        public void AddTranslation(int page)
        {
            this.translation.Add(page);
        }

        /// <summary>
        /// Translation is one-based. With entries 5, 2, 9, page 2 returns 2, while page 4 is past
        /// the end and is returned unchanged, as is any page when the list is empty.
        /// </summary>
        public int TranslatePage(int page)
        {
            if(page <= translation.Count && translation.Count > 0)
            {
                return translation[page - 1];
            }
            else
            {
                return page;
            }
        }

        /// <summary>
        /// Repeated calls for the same page append further triades; nothing is deduplicated.
        /// </summary>
        public void AddPageData(int page, string field, string text, string value)
        {
            TestPage testPage = null;
            if (pages.ContainsKey(page))
            {
                testPage = pages[page];
            }
            else
            {
                testPage = new TestPage(page);
                pages.Add(page, testPage);
            }

            testPage.AddTriade(new TestTriade(field, text, value));
        }

        public void AddMerge(TestMerge merge)
        {
            this.merges.Add(merge);
        }

        public void ClearMerges()
        {
            this.merges.Clear();
        }

        /// <summary>
        /// Asking for an unknown page adds an empty TestPage, which then appears in GetPages.
        /// </summary>
        public TestPage GetPage(int page)
        {
            if (pages.ContainsKey(page))
            {
                return pages[page];
            }
            else
            {
                TestPage tp = new TestPage(page);
                pages.Add(page, tp);
                return tp;
            }
        }

        /// <summary>
        /// Returns the keys in the dictionary's enumeration order; callers that need ascending
        /// order must sort them.
        /// </summary>
        public int[] GetPages()
        {
            List<int> pages = new List<int>();
            foreach(int page in this.pages.Keys)
            {
                pages.Add(page);
            }

            return pages.ToArray();
        }

        public TestMerge[] GetMerges()
        {
            return merges.ToArray();
        }

    }
}
