/*
 * Checks DocumentSplitter, which cuts a PDF into pieces starting at pages whose text matches a
 * wildcard pattern, and the Wildcard matcher. Splitter prepares a four-page input whose pages 1, 3
 * and 4 match "marker*" in any letter case, with results written into the same temp folder. Each
 * test disposes the splitter.
 */
using System.Collections.Generic;
using System.IO;
using renteBex.SplitByText;
using renteBex.Tests.Core;
using Xunit;

namespace renteBex.Tests.SplitByText
{
    public class SplitByTextTests
    {
        static DocumentSplitter Splitter(out string dir)
        {
            dir = TestUtil.NewTempDir();
            var splitter = new DocumentSplitter();
            splitter.FilePath = TestPdf.Write(Path.Combine(dir, "in.pdf"), "MARKER one", "plain page", "MARKER two", "Marker three");
            splitter.OutputFolder = dir;
            splitter.SearchOptions.Text = "marker*";
            return splitter;
        }

        static string[] Names(string[] files)
        {
            var names = new List<string>();
            foreach (string f in files) names.Add(Path.GetFileName(f));
            return names.ToArray();
        }

        [Fact]
        public void SplitsWherePageTextMatches()
        {
            string dir;
            using (DocumentSplitter splitter = Splitter(out dir))
            {
                splitter.Process();
                // Page 2 has no match, so it stays with page 1; each result name is the input name
                // plus "page" with the first and last page.
                Assert.Equal(new[] { "inpage1-2.pdf", "inpage3-3.pdf", "inpage4-4.pdf" }, Names(splitter.ResultFiles));
                Assert.Equal(2, PdfNET.PdfDocument.GetPageCount(splitter.ResultFiles[0]));
            }
        }

        [Fact]
        public void AnAreaLimitsWhereTheTextIsLookedFor()
        {
            string dir;
            using (DocumentSplitter splitter = Splitter(out dir))
            {
                // the text stands 142 pt (about 50 mm) from the top, 10 pt from the left
                splitter.SearchOptions.Left = 0; splitter.SearchOptions.Right = 100;
                // A band of 40 to 60 from the top takes in the text at about 50 mm, so all three
                // matches stay; 100 to 200 misses it.
                splitter.SearchOptions.Top = 40; splitter.SearchOptions.Bottom = 60;
                splitter.Process();
                Assert.Equal(3, splitter.ResultFiles.Length);

                splitter.SearchOptions.Top = 100; splitter.SearchOptions.Bottom = 200;
                splitter.Process();
                // The second Process reports no results, so nothing carries over from the first
                // run.
                Assert.False(splitter.AreResults);
            }
        }

        [Fact]
        public void SplitDocumentCutsAtTheGivenStartPages()
        {
            string dir;
            using (DocumentSplitter splitter = Splitter(out dir))
            {
                // Each listed page opens a piece that runs to the page before the next listed one,
                // or to the end: 1–3 and 4–4.
                splitter.SplitDocument(new List<int> { 1, 4 });
                Assert.Equal(new[] { "inpage1-3.pdf", "inpage4-4.pdf" }, Names(splitter.ResultFiles));
                Assert.Equal(3, PdfNET.PdfDocument.GetPageCount(splitter.ResultFiles[0]));
            }
        }

        [Fact]
        public void WildcardRules()
        {
            Assert.True(Wildcard.CheckString("Invoice 12.pdf", "inv*.PDF"));
            Assert.False(Wildcard.CheckString("my Invoice 12.pdf", "inv*.pdf"));   // anchored at both ends
            Assert.True(Wildcard.CheckString("my Invoice", "INVOICE"));            // no star: part of the text
            Assert.False(Wildcard.CheckString("Invoice", "Inv?ice"));              // ? only counts with a star
            // A lone star matches any text, while "^*" matches only the empty text.
            Assert.True(Wildcard.CheckString("x", "*"));
            Assert.False(Wildcard.CheckString("x", "^*"));
            Assert.True(Wildcard.CheckString("", "^*"));
        }

        [Fact]
        public void InvalidSettingsAreRefused()
        {
            string dir;
            using (DocumentSplitter splitter = Splitter(out dir))
            {
                splitter.SearchOptions.Text = "";
                // An empty search text is refused when Process runs, not when it is set.
                Assert.Throws<System.InvalidOperationException>(() => splitter.Process());
            }
        }
    }
}
