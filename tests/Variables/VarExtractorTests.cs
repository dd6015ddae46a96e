using System.IO;
using ExtractVars;
using renteBex.Tests.Core;
using Xunit;

namespace renteBex.Tests.Variables
{
    /// <summary>
    /// 001's VarExtractor on PDFs the tests write (TestPdf: one line of 8 pt Helvetica per page,
    /// 10 pt from the left and 142 pt (about 50 mm) from the top of the page).
    /// </summary>
    public class VarExtractorTests
    {
        readonly string dir = TestUtil.NewTempDir();

        VarDef Extract(string pdf, VarDef vd)
        {
            VarExtractor ex = new VarExtractor();
            ex.FilePath = pdf;
            ex.VarDefs = new[] { vd };
            ex.Process();
            return vd;
        }

        [Fact]
        public void DelimitersGiveEveryValueOfEveryPage()
        {
            string pdf = TestPdf.Write(Path.Combine(dir, "d.pdf"), "No [A1] and [B2] then [open", "Page two <C3>", "Order [D4]");

            VarDef vd = Extract(pdf, new VarDef { Name = "x", StartDelim = "[", EndDelim = "]" });

            Assert.Equal(new[] { "A1", "B2", "D4" }, vd.Instances.ToArray());
            Assert.Equal(new[] { 1, 2, 3 }, vd.PageNumbers.ToArray());
            Assert.Equal(new[] { "A1 B2", "", "D4" }, vd.PageNumberInstances.ToArray());
        }

        [Theory]
        [InlineData(true, false, "", new[] { "p1" })]
        [InlineData(false, true, "", new[] { "p4" })]
        [InlineData(false, false, "4,2-3,3", new[] { "p2", "p3", "p4" })]
        [InlineData(false, false, "", new[] { "p1", "p2", "p3", "p4" })]
        [InlineData(true, true, "", new[] { "p1", "p4" })]
        [InlineData(true, false, "2-3", new[] { "p1" })]
        public void PagesAreChosenByFirstLastOrRange(bool first, bool last, string range, string[] expected)
        {
            string pdf = TestPdf.Write(Path.Combine(dir, "p.pdf"), "v=(p1)", "v=(p2)", "v=(p3)", "v=(p4)");

            VarDef vd = Extract(pdf, new VarDef { Name = "x", StartDelim = "v=(", EndDelim = ")", FirstPageOnly = first, LastPageOnly = last, PageRange = range });

            Assert.Equal(expected, vd.Instances.ToArray());
        }

        [Fact]
        public void AreaInMillimetresTakesOnlyTheTextInside()
        {
            // "<a>LEFT</a>" ends about 21 mm from the left edge; "<a>RIGHT</a>" starts past 50 mm.
            string pdf = TestPdf.Write(Path.Combine(dir, "a.pdf"), "<a>LEFT</a> then some filler words here <a>RIGHT</a>");

            VarDef whole = Extract(pdf, new VarDef { Name = "w", StartDelim = "<a>", EndDelim = "</a>" });
            VarDef left = Extract(pdf, new VarDef { Name = "l", StartDelim = "<a>", EndDelim = "</a>", Area = true, AreaLeft = 0, AreaTop = 40, AreaWidth = 30, AreaHeight = 20 });
            VarDef below = Extract(pdf, new VarDef { Name = "b", Area = true, AreaLeft = 0, AreaTop = 60, AreaWidth = 200, AreaHeight = 50 });

            Assert.Equal(new[] { "LEFT", "RIGHT" }, whole.Instances.ToArray());
            Assert.Equal(new[] { "LEFT" }, left.Instances.ToArray());
            // Without delimiters the area's whole text is the value: nothing lies below the line.
            Assert.Equal(new[] { "" }, below.Instances.ToArray());
        }
    }
}
