/*
 * Builds PDFs, templates and a template package in temporary folders and checks how the PDFmdx
 * library handles them. The checks cover which saved template detects a PDF, where a batch splits,
 * what survives a save and load, how an imported package's group bounds are measured, what
 * ProcessFile reports or writes, and how the Standard text engine locates text. MakeTemplate
 * builds every template from the same two fields, Title and Number, on layout L1, and the tests
 * save each one as a .pmdx file into a templates folder that the helper then scans. xUnit builds a
 * new instance for each test, so the culture swap in the constructor is undone in Dispose after
 * every test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using PDFmdx;
using Xunit;

namespace renteBex.Tests.PDFmdx
{
    /// <summary>
    /// Template model (024), runner (025) and the "Standard" text engine (002) on PDFs made by the tests.
    /// </summary>
    public class PDFmdxTests : System.IDisposable
    {
        /// <summary>
        /// A4 in millimetres, used both as the page size of the generated PDFs and as the PageSize
        /// stored with each field area.
        /// </summary>
        const float A4W = 210f, A4H = 297f;

        // The code reads the first two letters of the culture's name (German or English defaults),
        // which a Windows culture always has; the C locale's invariant culture has none.
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

        public PDFmdxTests()
        {
            // Only a culture with an empty name is replaced; a named culture of any language
            // stays, and the saved field lets Dispose put the original back either way.
            if (culture.Name.Length == 0)
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            // Restores the culture captured at construction, so a switch to en-US does not carry
            // over to later work on the same thread.
            Thread.CurrentThread.CurrentCulture = culture;
        }

        // An invoice page: title top left, the number below it.
        static string InvoicePdf(string dir, string title)
        {
            // The title at (20, 20) and the number at (20, 40) fall inside MakeTemplate's Title
            // area (15–105 across, 15–27 down) and Number area (15–105 across, 35–47 down).
            return MdxPdf.Write(Path.Combine(dir, "invoice.pdf"), A4W, A4H, 1,
                new MdxPdf.Text(1, 20, 20, title),
                new MdxPdf.Text(1, 20, 40, "4711"));
        }

        static RectangleF Inches(float x, float y, float w, float h)
        {
            // Converts millimetres to inches, the unit the field rectangles hold; 25.4 mm gives 1
            // inch, and the tests multiply by 25.4 to read millimetres back.
            return new RectangleF(x / 25.4f, y / 25.4f, w / 25.4f, h / 25.4f);
        }

        // A template with one layout "L1" whose fields Title and Number lie on page 1 of a page
        // of the given size (mm); the conditions go under the root.
        static MdxTemplate MakeTemplate(string name, SizeF pageSize, params MdxCondition[] conditions)
        {
            MdxTemplate t = new MdxTemplate();
            t.Name = name;
            t.Tolerance = 1;
            t.Layouts.Add(new MdxLayout("L1"));
            // Both areas are 90 wide and 12 high, and the Number area starts 20 below the Title
            // area.
            AddField(t, "Title", Inches(15, 15, 90, 12), pageSize);
            AddField(t, "Number", Inches(15, 35, 90, 12), pageSize);
            // Each condition passed in becomes a direct child of the root, so a group passed alone
            // is the root's single child, as the round-trip test reads back.
            foreach (MdxCondition c in conditions)
                t.Condition.AddCondition(c);
            return t;
        }

        static void AddField(MdxTemplate t, string name, RectangleF rect, SizeF pageSize)
        {
            // CreateField only makes the field and AddField registers it; the code then relies on
            // layout L1 already holding an area under that name and places it on page 1.
            MdxField f = t.CreateField(name);
            f.Type = MdxFieldType.none;
            t.AddField(f);
            MdxFieldLayout fl = t.Layouts[0].GetArea(name);
            fl.Page = 1;
            fl.Rect = rect;
            fl.PageSize = pageSize;
        }

        static MdxCondition Cond(string type, string field, string text, string pages)
        {
            // A leaf condition from type, field, text and page range such as "1-$", with wildcard
            // off and no layout; the tests use D for detection, S for split and DR for page
            // removal.
            return new MdxCondition(type, "Condition", text, pages, field, false, "");
        }

        [Fact]
        public void GetMatchingTemplate_PicksTheTemplateWhoseConditionAndPageSizeMatch()
        {
            string dir = TestUtil.NewTempDir();
            string templates = Directory.CreateDirectory(Path.Combine(dir, "templates")).FullName;
            string pdf = InvoicePdf(dir, "INVOICE");
            // same condition, but a Letter page: refused by the page size
            MakeTemplate("Letter", new SizeF(215.9f, 279.4f), Cond("D", "Title", "INVOICE", "1-$")).Save(Path.Combine(templates, "Letter.pmdx"));
            // A4, but the condition asks for another title
            MakeTemplate("Credit", new SizeF(A4W, A4H), Cond("D", "Title", "CREDIT NOTE", "1-$")).Save(Path.Combine(templates, "Credit.pmdx"));
            // Only this template passes both the A4 page size and the INVOICE title; each of the
            // two saved before it fails one of those checks.
            MakeTemplate("Invoice", new SizeF(A4W, A4H), Cond("D", "Title", "INVOICE", "1-$")).Save(Path.Combine(templates, "Invoice.pmdx"));

            MatchingResult r = PDFmdxHelper.GetMatchingTemplate(templates, pdf, new string[] { "L1" });

            Assert.Equal("Invoice", r.TemplateName);
            Assert.Equal("L1", r.LayoutName);
            // ToDictionary throws on a repeated key, so this also checks that each field is
            // reported once.
            Dictionary<string, string> values = r.MatchingValues.ToDictionary(v => v.FieldName, v => v.ProcessedValue);
            Assert.Equal("INVOICE", values["Title"]);
            Assert.Equal("4711", values["Number"]);

            // a split condition beside the detection one in a group takes no part in the detection
            File.Delete(Path.Combine(templates, "Invoice.pmdx"));
            // A group with empty type, text, pages and field serves only to hold its children
            // under the AND operator.
            MdxCondition and = new MdxCondition("", "AND", "", "", "", false, "");
            and.AddCondition(Cond("D", "Title", "INVOICE", "1-$"));
            // The page shows 4711, not 9999, yet the template is still picked below, which is how
            // the test shows the S leaf is left out of detection.
            and.AddCondition(Cond("S", "Number", "9999", "1-$"));
            MakeTemplate("Grouped", new SizeF(A4W, A4H), and).Save(Path.Combine(templates, "Grouped.pmdx"));
            Assert.Equal("Grouped", PDFmdxHelper.GetMatchingTemplate(templates, pdf, new string[] { "L1" }).TemplateName);

            // a field's case counts unless the field ignores case
            File.Delete(Path.Combine(templates, "Grouped.pmdx"));
            // Lower-case text against the page's upper-case INVOICE.
            MdxTemplate lower = MakeTemplate("Lower", new SizeF(A4W, A4H), Cond("D", "Title", "invoice", "1-$"));
            lower.Save(Path.Combine(templates, "Lower.pmdx"));
            Assert.NotEqual("Lower", PDFmdxHelper.GetMatchingTemplate(templates, pdf, new string[] { "L1" }).TemplateName);
            // IgnoreCase is set on the field rather than on the condition, and the template is
            // saved again because matching reads the files in the folder.
            lower.GetFields().Single(f => f.Name == "Title").IgnoreCase = true;
            lower.Save(Path.Combine(templates, "Lower.pmdx"));
            Assert.Equal("Lower", PDFmdxHelper.GetMatchingTemplate(templates, pdf, new string[] { "L1" }).TemplateName);
        }

        [Fact]
        public void Split_ReturnsTheStartPagesWhereTheSplitConditionMatches()
        {
            string dir = TestUtil.NewTempDir();
            string templates = Directory.CreateDirectory(Path.Combine(dir, "templates")).FullName;
            // pages 1 and 3 start a document ("INVOICE" in the title area), 2 and 4 continue it
            string pdf = MdxPdf.Write(Path.Combine(dir, "batch.pdf"), A4W, A4H, 4,
                new MdxPdf.Text(1, 20, 20, "INVOICE"), new MdxPdf.Text(1, 20, 40, "1001"),
                new MdxPdf.Text(2, 20, 40, "continued"),
                new MdxPdf.Text(3, 20, 20, "INVOICE"), new MdxPdf.Text(3, 20, 40, "1002"),
                new MdxPdf.Text(4, 20, 40, "continued"));
            // The D leaf limited to page 1 detects the template from the first page, while the S
            // leaf over 1-$ looks for INVOICE in the title area on every page.
            MdxCondition or = new MdxCondition("", "OR", "", "", "", false, "");
            or.AddCondition(Cond("D", "Title", "INVOICE", "1"));
            or.AddCondition(Cond("S", "Title", "INVOICE", "1-$"));
            MdxTemplate t = MakeTemplate("Batch", new SizeF(A4W, A4H), or);
            t.SplitDocument = true;
            t.SplitOnCondition = true;
            t.Save(Path.Combine(templates, "Batch.pmdx"));

            // Start pages are 1-based: pages 1 and 3 carry INVOICE, pages 2 and 4 only continue.
            int[] starts = PDFmdxHelper.Split(templates, pdf, new string[] { "L1" });

            Assert.Equal(new int[] { 1, 3 }, starts);
        }

        [Fact]
        public void Template_SavedAndLoaded_KeepsFieldsConditionsAndLayouts()
        {
            string dir = TestUtil.NewTempDir();
            MdxCondition or = new MdxCondition("", "OR", "", "", "", false, "");
            // The full constructor takes type, name, text, pages, field, wildcard flag and layout,
            // the same order the assertions read back below.
            or.AddCondition(new MdxCondition("D", "Condition", "INV*", "1-$", "Title", true, "L1"));
            // An empty text and the range 2-3 check that blank values and ranges other than 1-$
            // survive the file.
            or.AddCondition(Cond("S", "Number", "", "2-3"));
            MdxTemplate t = MakeTemplate("RoundTrip", new SizeF(A4W, A4H), or);
            // The second layout gets only a Title area, on page 2 at 50 mm left, so each layout
            // keeps its own areas and pages.
            t.Layouts.Add(new MdxLayout("L2"));
            t.Layouts[1].AddArea("Title");
            t.Layouts[1].GetArea("Title").Page = 2;
            t.Layouts[1].GetArea("Title").Rect = Inches(50, 60, 70, 10);
            // Index 1 is Number because fields keep the order they were added in, as the name
            // check after loading confirms.
            MdxField number = t.GetFields()[1];
            number.Type = MdxFieldType.number;
            number.Regex = "[0-9]+";
            number.DefValue = "0";
            string path = Path.Combine(dir, "RoundTrip.pmdx");
            t.Save(path);
            // a comment written by hand into the areas of a layout is skipped
            System.Xml.XmlDocument file = new System.Xml.XmlDocument();
            file.Load(path);
            // The XPath picks the first areas node in document order, the one of layout L1.
            file.SelectSingleNode("//layouts/layout/areas").PrependChild(file.CreateComment("checked"));
            file.Save(path);

            MdxTemplate back = new MdxTemplate();
            // Load reports failure as text; an empty string means it succeeded.
            Assert.Equal("", back.Load("RoundTrip", path));

            MdxField[] fields = back.GetFields();
            Assert.Equal(new string[] { "Title", "Number" }, fields.Select(f => f.Name).ToArray());
            Assert.Equal(MdxFieldType.none, fields[0].Type);
            Assert.Equal(MdxFieldType.number, fields[1].Type);
            Assert.Equal("[0-9]+", fields[1].Regex);
            Assert.Equal("0", fields[1].DefValue);

            Assert.Equal(new string[] { "L1", "L2" }, back.Layouts.Select(l => l.Name).ToArray());
            MdxFieldLayout a = back.Layouts[0].GetArea("Number");
            Assert.Equal(1, a.Page);
            // The rectangle is kept in inches, so times 25.4 gives back the 35 mm top and 90 mm
            // width to two decimals.
            Assert.Equal(35f, a.Rect.Top * 25.4f, 2);
            Assert.Equal(90f, a.Rect.Width * 25.4f, 2);
            // The page size is kept in millimetres, unlike the rectangle.
            Assert.Equal(A4W, a.PageSize.Width, 2);
            Assert.Equal(A4H, a.PageSize.Height, 2);
            MdxFieldLayout b = back.Layouts[1].GetArea("Title");
            Assert.Equal(2, b.Page);
            Assert.Equal(50f, b.Rect.Left * 25.4f, 2);

            // The root holds just the OR group, and the group's Name carries the operator.
            Assert.Single(back.Condition.Conditions);
            MdxCondition group = back.Condition.Conditions[0];
            Assert.Equal("OR", group.Name);
            MdxCondition[] leaves = group.Conditions;
            Assert.Equal(2, leaves.Length);
            Assert.Equal(new object[] { "D", "INV*", "1-$", "Title", true, "L1" },
                new object[] { leaves[0].Type, leaves[0].Text, leaves[0].Pages, leaves[0].Field, leaves[0].Wild, leaves[0].Layout });
            Assert.Equal(new object[] { "S", "", "2-3", "Number", false, "" },
                new object[] { leaves[1].Type, leaves[1].Text, leaves[1].Pages, leaves[1].Field, leaves[1].Wild, leaves[1].Layout });
        }

        [Fact]
        public void Import_OfATemplatePackage_MeasuresTheGroupBottomFromThePageBottom()
        {
            string zip = Path.Combine(TestUtil.NewTempDir(), "package.zip");
            // The package holds a .pmx template XML and a .cmx entry; the area itself is not
            // asserted below.
            using (ZipArchive a = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
                foreach (KeyValuePair<string, string> e in new Dictionary<string, string> {
                    { "t.pmx", "<PDFmdx-template group-top=\"100\" group-bottom=\"47\"><areas><area name=\"Total\" page=\"1\">" +
                        "<rectangle x=\"10\" y=\"120\" width=\"50\" height=\"10\"/><page-size width=\"210\" height=\"297\"/></area></areas></PDFmdx-template>" },
                    { "t.cmx", "<category/>" } })
                    using (StreamWriter w = new StreamWriter(a.CreateEntry(e.Key).Open()))
                        w.Write(e.Value);
            // A unique name is needed because Import writes into the folder from
            // MdxTemplate.GetFolder rather than the temp dir; the finally block deletes that file.
            string name = "Imported_" + System.Guid.NewGuid().ToString("N");
            try
            {
                MdxTemplate t = new MdxTemplate();
                Assert.Equal("", t.Import(zip, name));
                // The imported layout is called Imported, not the name passed to Import.
                MdxLayout layout = t.Layouts.Single(l => l.Name == "Imported");
                Assert.Equal(100f, layout.SlidingTop * 25.4f, 2);
                // group-bottom is counted up from the bottom of the 297 mm page: 297 − 47 = 250 mm
                // from the top, while group-top 100 stays as given; both are stored in inches.
                Assert.Equal(250f, layout.SlidingBottom * 25.4f, 2);
            }
            finally
            {
                File.Delete(MdxTemplate.GetFolder() + name + ".pmdx");
            }
        }

        // The template of the ProcessFile tests: output to out/, the copy named by a mask of the
        // template and the number, CSV and XML data beside it.
        static string ProcessTemplate(string dir, out string outDir)
        {
            string templates = Directory.CreateDirectory(Path.Combine(dir, "templates")).FullName;
            outDir = Path.Combine(dir, "out");
            MdxTemplate t = MakeTemplate("Invoice", new SizeF(A4W, A4H), Cond("D", "Title", "INVOICE", "1-$"));
            t.OutputFolder = outDir;
            // For the invoice PDF the mask gives Invoice_4711, the name the licence test checks is
            // never written.
            t.FileName = "%TEMPLATE%_%area-Number%";
            t.OutputLink = "CSV";
            t.OutputXml = true;
            t.IdxSyntax = "%area-Title%%area-Number%";
            t.IdxSep = ";";
            t.IdxHeader = true;
            t.Save(Path.Combine(templates, "Invoice.pmdx"));
            return templates;
        }

        // The call of PDFmdxEditor.Test: the template's layout L1 on pdf, reported into res.
        static void EditorsTest(string templates, string template, string pdf, TestResult res)
        {
            // The template and layout pairs ProcessFile may try; here just one.
            KeyValuePair<string, string>[] array = { new KeyValuePair<string, string>(template, "L1") };
            bool flag = false;
            // The long positional list matches the editor's test call; the TestResult near the end
            // collects per-page results and the templates folder comes last.
            PDFmdxHelper.ProcessFile(new PDFmdxRunner(), array, pdf, "", "", true, "", false, false, false, "", null, null, "",
                template, "L1", SplitOption.none, 0, false, "", null, false, false, "", false, true, false, true, ref flag,
                false, res, null, false, templates);
        }

        [Fact]
        public void ProcessFile_AsTheEditorsTest_MatchesAndReportsTheFieldsWithoutWritingOutput()
        {
            string dir = TestUtil.NewTempDir();
            string outDir;
            string templates = ProcessTemplate(dir, out outDir);
            string pdf = InvoicePdf(dir, "INVOICE");
            // false here; the delete test passes true and reads deleted pages instead.
            TestResult res = new TestResult(false);
            EditorsTest(templates, "Invoice", pdf, res);

            Assert.True(res.Match);
            TestTriade[] page1 = res.GetPage(1).GetTriades();
            Assert.Contains(page1, tr => tr.TestField == "Number" && tr.TestValue == "4711");
            // A test run creates no output folder and leaves the source PDF in place.
            Assert.False(Directory.Exists(outDir));
            Assert.True(File.Exists(pdf));

            // an anchor text missing from the page leaves its field and the fields anchored to it in place
            MdxTemplate anchored = MakeTemplate("Anchored", new SizeF(A4W, A4H), Cond("D", "Number", "4711", "1-$"));
            // Title is located by the anchor text TOTAL, which the invoice lacks, and Number hangs
            // on Title; the D condition on Number's 4711 still matches, so both areas stay where
            // they were drawn.
            anchored.Layouts[0].GetArea("Title").SearchAnchor = true;
            anchored.Layouts[0].GetArea("Title").AnchorText = "TOTAL";
            anchored.Layouts[0].GetArea("Number").Anchor = "Title";
            anchored.Save(Path.Combine(templates, "Anchored.pmdx"));
            res = new TestResult(false);
            EditorsTest(templates, "Anchored", pdf, res);
            Assert.True(res.Match);

            // a whole-page and a wildcard condition over a page range match on a later page
            string two = MdxPdf.Write(Path.Combine(dir, "two.pdf"), A4W, A4H, 2,
                new MdxPdf.Text(1, 20, 20, "CREDIT"), new MdxPdf.Text(2, 20, 20, "TOTAL"));
            MdxCondition later = new MdxCondition("", "AND", "", "", "", false, "");
            // <PAGE> stands for the whole page text; lower-case total matches TOTAL on page 2, so
            // this page-wide test ignores case.
            later.AddCondition(Cond("D", "<PAGE>", "total", "1-$"));
            // Wildcard TOT* on the Title area, met only by page 2's TOTAL.
            later.AddCondition(new MdxCondition("D", "Condition", "TOT*", "1-$", "Title", true, ""));
            MakeTemplate("Later", new SizeF(A4W, A4H), later).Save(Path.Combine(templates, "Later.pmdx"));
            res = new TestResult(false);
            EditorsTest(templates, "Later", two, res);
            Assert.True(res.Match);
        }

        [Fact]
        public void ProcessFile_AsTheEditorsDeleteTest_ReportsThePagesWhereAllRemovalConditionsMatch()
        {
            string dir = TestUtil.NewTempDir();
            string templates = Directory.CreateDirectory(Path.Combine(dir, "templates")).FullName;
            // Pages 1 and 2 contain both words, page 3 only INVOICE.
            string pdf = MdxPdf.Write(Path.Combine(dir, "copies.pdf"), A4W, A4H, 3,
                new MdxPdf.Text(1, 20, 20, "INVOICE COPY"), new MdxPdf.Text(2, 20, 20, "INVOICE COPY"),
                new MdxPdf.Text(3, 20, 20, "INVOICE"));
            MdxCondition and = new MdxCondition("", "AND", "", "", "", false, "");
            // Two removal leaves in an AND group: a page is reported only when both words occur on
            // it.
            and.AddCondition(Cond("DR", "<PAGE>", "invoice", "1-$"));
            and.AddCondition(Cond("DR", "<PAGE>", "copy", "1-$"));
            MakeTemplate("Copies", new SizeF(A4W, A4H), and).Save(Path.Combine(templates, "Copies.pmdx"));
            TestResult res = new TestResult(true);
            EditorsTest(templates, "Copies", pdf, res);

            // Removed pages are reported zero-based: pages 1 and 2 become 0 and 1, and page 3,
            // lacking copy, is kept.
            Assert.Equal(new int[] { 0, 1 }, res.GetDeletedPages());
        }

        [Fact]
        public void ProcessFile_AsAProcessingRunWithoutALicenceWritesNothing()
        {
            // A processing run (XML saved, no TestResult) is the host's call, and the host passes its licence result:
            // here there is none, so the file is refused and no output is written.
            string dir = TestUtil.NewTempDir();
            string outDir;
            string templates = ProcessTemplate(dir, out outDir);
            string pdf = InvoicePdf(dir, "INVOICE");
            KeyValuePair<string, string>[] array = { new KeyValuePair<string, string>("Invoice", "L1") };
            bool flag = false;
            // Differs from EditorsTest's call by passing null instead of a TestResult and flipping
            // two booleans, which turns it into a processing run.
            string error = PDFmdxHelper.ProcessFile(new PDFmdxRunner(), array, pdf, "", "", true, "", false, false, false, "", null, null, "",
                "Invoice", "L1", SplitOption.none, 0, false, "", null, false, true, "", false, false, false, true, ref flag,
                false, null, null, false, templates);

            // ProcessFile reports the refusal as a non-empty error string rather than throwing.
            Assert.NotEqual("", error);
            // Both names come from the template's mask, Invoice_4711, in PDF and XML form.
            Assert.False(File.Exists(Path.Combine(outDir, "Invoice_4711.pdf")));
            Assert.False(File.Exists(Path.Combine(outDir, "Invoice_4711.xml")));
        }

        [Fact]
        public void StandardEngine_FindsTextByWildcard()
        {
            string dir = TestUtil.NewTempDir();
            string pdf = MdxPdf.Write(Path.Combine(dir, "find.pdf"), A4W, A4H, 1,
                new MdxPdf.Text(1, 30, 30, "Order"),
                new MdxPdf.Text(1, 120, 200, "AB-1234"));
            // Engines are looked up by name; Standard has to be registered for this to be
            // non-null.
            MDXTextInterface engine = MDXTextEngines.GetEngine("Standard");
            Assert.NotNull(engine);
            // Open reports success as a bool; Close in the finally block releases the PDF however
            // the test ends.
            Assert.True(engine.Open(pdf));
            try
            {
                // "#" a digit, "*" any run (the pattern covers the whole text of the area), searched near
                // the lower right; the result is narrowed to the centre of the text found
                RectangleF r = engine.GetRectangle("*AB-##*", 0, new SizeF(A4W, A4H), new RectangleF(100, 190, 20, 8), 0f, "eng", 0, 300, true);
                // The plain overload on the exact word gives the reference position that the
                // wildcard hit is compared with.
                RectangleF word = engine.GetRectangle("AB-1234", 0, new RectangleF(100, 190, 20, 8));
                Assert.False(r.IsEmpty);
                // Checks the word sits where it was drawn, at (120, 200), less than 6 high; so it
                // lies past the edges of the search rectangle, which ends at 120 across and 198
                // down.
                Assert.True(word.Left > 119 && word.Top > 199 && word.Bottom < 206, word.ToString());
                // The centres of the wildcard hit and the word agree within half a unit on each
                // axis.
                Assert.InRange(r.Left + r.Width / 2 - (word.Left + word.Width / 2), -0.5f, 0.5f);
                Assert.InRange(r.Top + r.Height / 2 - (word.Top + word.Height / 2), -0.5f, 0.5f);

                // No text fits XY-##, so the result is an empty rectangle.
                Assert.True(engine.GetRectangle("*XY-##*", 0, new SizeF(A4W, A4H), new RectangleF(100, 190, 20, 8), 0f, "eng", 0, 300, true).IsEmpty);

                // an empty search text finds nothing, and returns
                var empty = System.Threading.Tasks.Task.Run(() => engine.GetRectangle("", 0, new SizeF(A4W, A4H),
                    new RectangleF(100, 190, 20, 8), 0f, "eng", 0, 300, false));
                // Running on a task with a 20-second wait makes a hang fail this test instead of
                // blocking the whole run.
                Assert.True(empty.Wait(20000), "GetRectangle hangs on an empty search text");
                Assert.True(empty.Result.IsEmpty);
            }
            finally
            {
                engine.Close();
            }
        }
    }
}
