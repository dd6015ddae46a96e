/*
 * Each test builds stationery and document PDFs in a fresh temporary folder and points the
 * engine's stationery folder at its "Stationeries" subfolder. It creates the action from XML and
 * runs it, most often through an ActionCollection, which rewrites the document PDF at its own
 * path. The result is then read back with PdfPig to check which stationery page lies under or over
 * which document page, and where. The constructor saves the three config values it overwrites
 * together with the thread culture, and Dispose puts them back, so tests that share
 * Application.Current do not see each other's settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Xml;
using PDFmdx;
using renteBex.Actions;
using renteBex.Actions.Stationery;
using renteBex.Core;
using renteBex.Tests.Core;
using renteBex.Tests.PDFmdx;
using UglyToad.PdfPig.Content;
using Xunit;

namespace renteBex.Tests.StationeryTests
{
    /// <summary>
    /// The Stationery action (012) as the engine runs it: created by the ActionManager, read from its XML,
    /// run in an ActionCollection (or as the client / a batch does) with a context holding the stationeries.
    /// The engine's config (stationery folder = PDFmdx templates, auto-select, auto-detect) is set per test
    /// and restored afterwards; Application.Current is shared with tests/Core, hence the collection.
    /// </summary>
    [Collection(CoreFixture.Name)]
    public class StationeryActionTests : IDisposable
    {
        /// <summary>
        /// A4 in millimetres, used for the template fields' page size and for the pages MdxPdf
        /// writes.
        /// </summary>
        const float A4W = 210f, A4H = 297f;

        readonly renteBexConfig config;
        readonly string oldFolder;
        readonly bool oldAutoSelect, oldAutoDetect;
        /// <summary>
        /// Captured when the field is initialised, before the constructor may replace the culture,
        /// so Dispose restores the culture the test runner had.
        /// </summary>
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        readonly string dir, statDir;

        /// <summary>
        /// The stationery folder starts empty for each test, so only the forms a test writes are
        /// read. Auto-select and auto-detect start off, and a test turns one on only when it needs
        /// it.
        /// </summary>
        public StationeryActionTests(CoreFixture fx)
        {
            // PDFmdx reads the first two letters of the culture's name
            if (culture.Name.Length == 0)
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            config = Application.Current.Config;
            oldFolder = config.StationeryFolder;
            oldAutoSelect = config.AutoSelectStationery;
            oldAutoDetect = config.AutoDetectDocument;

            dir = TestUtil.NewTempDir();
            // Documents are written into dir itself, outside this folder, so reading the
            // stationery folder never picks them up as forms.
            statDir = Directory.CreateDirectory(Path.Combine(dir, "Stationeries")).FullName;
            config.StationeryFolder = statDir;
            config.AutoSelectStationery = false;
            config.AutoDetectDocument = false;
        }

        public void Dispose()
        {
            config.StationeryFolder = oldFolder;
            config.AutoSelectStationery = oldAutoSelect;
            config.AutoDetectDocument = oldAutoDetect;
            Thread.CurrentThread.CurrentCulture = culture;
        }

        // ---- helpers ----

        string Stat(string fileName, params string[] pages)
        {
            // The form is later found by its file name without the extension, as FindByName("Duo")
            // shows for Duo.pdf.
            return TestPdf.Write(Path.Combine(statDir, fileName), pages);
        }

        string Doc(params string[] pages)
        {
            // Every call writes the same doc.pdf, so a second call in one test replaces the first
            // document.
            return TestPdf.Write(Path.Combine(dir, "doc.pdf"), pages);
        }

        // The stationery folder read as the engine reads it; every form is set to plain defaults
        // (no page-2 template, underlay, no offsets), the tests set what they need.
        StationeryCollection Stationeries()
        {
            // A fresh StationeryDefaults is used here, unlike config.CreateStationeryDefaults(),
            // which turns "use 2nd page" on.
            StationeryCollection stats = new StationeryCollection(statDir);
            stats.ReadFiles(new StationeryDefaults());
            foreach (renteBex.Actions.Stationery.Stationery s in stats)
            {
                // A chained assignment that sets all four second-page flags to false.
                s.UseSecondPage = s.UseSecondPageBw = s.UseSecondPageColor = s.UseSecondPageLogo = false;
                s.HAlign = HAlign.Left;
                s.VAlign = VAlign.Top;
            }
            return stats;
        }

        static IAction CreateAction(string xml)
        {
            // The same type name as the XML's <type> element.
            IAction action = Application.Current.ActionManager.CreateInstanceOf("stationery");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            action.ReadFromXml(doc.DocumentElement);
            return action;
        }

        /// <summary>
        /// Names a listed form only, with no file path, so the form's settings come from the
        /// collection entry. The tests change those settings on the entry (for example duo.Overlay)
        /// and the run honours the changes.
        /// </summary>
        static string FormXml(string formName)
        {
            return "<action><type>stationery</type><enabled>true</enabled><stationery><name>" + formName +
                "</name><actions/></stationery></action>";
        }

        // A folder's action list run on the file, as renteBexFolder / the client do it.
        static ActionContext RunInCollection(IAction action, string pdf, StationeryCollection stats)
        {
            // Not a batch, so the action uses the settings it read from XML rather than
            // ctx.ActionDefinition.
            ActionContext ctx = new ActionContext();
            ctx.IsBatch = false;
            ctx.Stationeries = stats;
            new ActionCollection(new IAction[] { action }).Run(pdf, ctx, null);
            return ctx;
        }

        static Page[] Pages(UglyToad.PdfPig.PdfDocument doc)
        {
            return doc.GetPages().ToArray();
        }

        static string[] PageTexts(string pdf)
        {
            using (UglyToad.PdfPig.PdfDocument doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
                return Pages(doc).Select(p => p.Text).ToArray();
        }

        static void NoErrors(ActionContext ctx)
        {
            // The joined error texts become the failure message, so a failing test shows why the
            // action failed.
            Assert.True(ctx.Errors.Count == 0, string.Join(" | ", ctx.Errors.Select(e => e.ToString())));
        }

        static string Res(string name)
        {
            // The string is read in the current culture, the same one the action uses for its
            // message, so the prefix comparison holds whichever language is active.
            return new ResourceManager("renteBex.Actions.Stationery.Properties.Resources",
                typeof(StationeryAction).Assembly).GetString(name);
        }

        // ---- tests ----

        [Fact]
        public void CustomStationeryIsLaidUnderEveryPageButTheSkippedLastOne()
        {
            // Written outside the stationery folder, so it is not a listed form. The action
            // reaches it only through <filepath> under the name Custom.
            string stat = TestPdf.Write(Path.Combine(dir, "head.pdf"), "HEAD PAPER");
            string pdf = Doc("Body one", "Body two", "Body three");
            // "$" stands for the last page, so of three pages only page 3 is skipped.
            IAction action = CreateAction("<action><type>stationery</type><enabled>true</enabled><stationery>" +
                "<name>Custom</name><filepath>" + stat + "</filepath><overlay>false</overlay>" +
                "<usesecondpage>false</usesecondpage><skip-page-range>$</skip-page-range><actions/></stationery></action>");

            ActionContext ctx = RunInCollection(action, pdf, Stationeries());

            NoErrors(ctx);
            string[] texts = PageTexts(pdf);
            Assert.Equal(3, texts.Length);
            // underlay: the stationery is drawn first, the page's own text over it
            Assert.StartsWith("HEAD PAPER", texts[0]);
            Assert.Contains("Body one", texts[0]);
            Assert.StartsWith("HEAD PAPER", texts[1]);
            // Exact equality: the skipped page has no stationery text at all.
            Assert.Equal("Body three", texts[2]);
        }

        [Fact]
        public void OnePageFormWithTheDefaultSettingsIsLaidOnPageOneOnly()
        {
            Stat("Head.pdf", "HEAD PAPER");
            string pdf = Doc("Body one", "Body two", "Body three");
            // read as the engine reads it: "use 2nd page" is on by default
            StationeryCollection stats = new StationeryCollection(statDir);
            // Unlike Stationeries(), these defaults leave "use 2nd page" on. A one-page form then
            // has no page for pages 2 and later, and those pages stay bare.
            stats.ReadFiles(config.CreateStationeryDefaults());

            ActionContext ctx = RunInCollection(CreateAction(FormXml("Head")), pdf, stats);

            NoErrors(ctx);
            string[] texts = PageTexts(pdf);
            Assert.Equal(3, texts.Length);
            Assert.Contains("HEAD PAPER", texts[0]);
            // Page 2 carries only its own text.
            Assert.Equal("Body two", texts[1]);
            Assert.Equal("Body three", texts[2]);
        }

        [Fact]
        public void TwoPageFormIsLaidOverWithItsSecondPageFromPageTwoOnAtItsOffset()
        {
            Stat("Duo.pdf", "DUO ONE", "DUO TWO");
            string pdf = Doc("Body one", "Body two", "Body three");
            StationeryCollection stats = Stationeries();
            renteBex.Actions.Stationery.Stationery duo = stats.FindByName("Duo");
            // With two pages and the second page in use, page 1 takes DUO ONE and every later page
            // takes DUO TWO.
            duo.UseSecondPage = true;
            duo.Overlay = true;
            duo.OffsetX = 30;
            duo.OffsetY = 40;

            ActionContext ctx = RunInCollection(CreateAction(FormXml("Duo")), pdf, stats);

            NoErrors(ctx);
            using (UglyToad.PdfPig.PdfDocument doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
            {
                Page[] pages = Pages(doc);
                Assert.Equal(3, pages.Length);
                // overlay: the stationery's text comes after the page's own
                Assert.StartsWith("Body one", pages[0].Text);
                Assert.EndsWith("DUO ONE", pages[0].Text);
                Assert.EndsWith("DUO TWO", pages[1].Text);
                Assert.EndsWith("DUO TWO", pages[2].Text);
                // Page 3 must not fall back to the form's first page.
                Assert.DoesNotContain("DUO ONE", pages[2].Text);

                // TestPdf puts its text at x 10 pt, baseline 700 pt; the form moves by 30 mm right, 40 mm down
                Word w = pages[1].GetWords().First(x => x.Text == "DUO");
                Assert.InRange(w.BoundingBox.Left, 10 + 85.04 - 1, 10 + 85.04 + 1);
                Assert.InRange(w.BoundingBox.Bottom, 700 - 113.39 - 1, 700 - 113.39 + 1);
                // The page's own text stays at 10 pt: only the stationery is shifted.
                Word body = pages[1].GetWords().First(x => x.Text == "Body");
                Assert.InRange(body.BoundingBox.Left, 9, 11);
            }
        }

        [Fact]
        public void NarrowerPagesAreLaidOneByOneOnTheFormsPages()
        {
            Stat("Duo.pdf", "DUO ONE", "DUO TWO");
            // 500 pt wide pages on a 595 pt wide stationery: page by page, each onto its stationery page
            string pdf = TestPdf.Write(Path.Combine(dir, "narrow.pdf"), new float[] { 500, 500, 500 },
                new string[] { "Body one", "Body two", "Body three" });
            StationeryCollection stats = Stationeries();
            renteBex.Actions.Stationery.Stationery duo = stats.FindByName("Duo");
            duo.UseSecondPage = true;
            // Page 1 is skipped, so it keeps its own 500 pt width and shows the case where no
            // stationery is applied.
            duo.SkipPageRange = "1";

            ActionContext ctx = RunInCollection(CreateAction(FormXml("Duo")), pdf, stats);

            NoErrors(ctx);
            using (UglyToad.PdfPig.PdfDocument doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
            {
                Page[] pages = Pages(doc);
                Assert.Equal(3, pages.Length);
                Assert.Equal("Body one", pages[0].Text);
                // Precision 0 rounds both values, so 500 must come back as 500.
                Assert.Equal(500, pages[0].Width, 0);
                // the page goes over (underlay) the stationery page, which gives the page its size
                Assert.StartsWith("DUO TWO", pages[1].Text);
                Assert.Contains("Body two", pages[1].Text);
                Assert.StartsWith("DUO TWO", pages[2].Text);
                // A4's 595.28 pt rounds to 595: pages 2 and 3 took the stationery page's size
                // instead of their own 500 pt.
                Assert.Equal(595, pages[2].Width, 0);
            }
        }

        [Fact]
        public void TheClientsSubtypeChoosesTheBlackAndWhiteVariant()
        {
            Stat("Paper.pdf", "PAPER PLAIN");
            // Paper_02 and Paper_03 are read as variants of Paper, not as forms of their own.
            Stat("Paper_02.pdf", "PAPER COLOR");
            Stat("Paper_03.pdf", "PAPER BW");
            string pdf = Doc("Body one");
            StationeryCollection stats = Stationeries();
            renteBex.Actions.Stationery.Stationery paper = stats.FindByName("Paper");
            ActionContext ctx = new ActionContext();
            ctx.IsBatch = false;
            ctx.Stationeries = stats;

            // Called directly, as the client does, with the subtype "bw", which picks Paper_03's
            // text.
            Application.Current.AddStationery(pdf, ctx, paper, "bw");

            NoErrors(ctx);
            Assert.StartsWith("PAPER BW", PageTexts(pdf)[0]);
            // The chosen subtype is not left on the shared form after the call.
            Assert.Equal("", paper.Subtype);
        }

        // A template whose layout is named after a stationery; its D condition asks for the title
        // (and its S condition starts a document where the marker stands).
        static void Template(string folder, string layout, string title)
        {
            MdxTemplate t = new MdxTemplate();
            t.Name = layout + "Template";
            // A tolerance of 1 allows a little misalignment when matching texts against the field
            // areas.
            t.Tolerance = 1;
            t.Layouts.Add(new MdxLayout(layout));
            // The fields lie at 15, 35 and 55 mm down, each 12 mm high, so texts written at 20, 40
            // and 60 mm down fall into Title, Number and Marker.
            AddField(t, "Title", 15, 15);
            AddField(t, "Number", 15, 35);
            AddField(t, "Marker", 15, 55);
            // Either condition is enough: the D condition on page 1 identifies the document type,
            // and the S condition on any page starts a new document.
            MdxCondition or = new MdxCondition("", "OR", "", "", "", false, "");
            or.AddCondition(new MdxCondition("D", "Condition", title, "1", "Title", false, ""));
            or.AddCondition(new MdxCondition("S", "Condition", "FIRST PAGE", "1-$", "Marker", false, ""));
            t.Condition.AddCondition(or);
            t.SplitDocument = true;
            t.SplitOnCondition = true;
            // Saved next to the form PDFs in the stationery folder.
            t.Save(Path.Combine(folder, t.Name + ".pmdx"));
        }

        static void AddField(MdxTemplate t, string name, float xMm, float yMm)
        {
            MdxField f = t.CreateField(name);
            f.Type = MdxFieldType.none;
            t.AddField(f);
            MdxFieldLayout fl = t.Layouts[0].GetArea(name);
            fl.Page = 1;
            // The area is given in inches: 15 mm / 25.4 = 0.59 in, in a box 90 mm wide and 12 mm
            // high.
            fl.Rect = new RectangleF(xMm / 25.4f, yMm / 25.4f, 90 / 25.4f, 12 / 25.4f);
            fl.PageSize = new SizeF(A4W, A4H);
        }

        [Fact]
        public void AutoSelectTakesTheFormOfTheMatchingTemplateAndPublishesItsFields()
        {
            Stat("Plain.pdf", "PLAIN PAPER");
            Stat("Invoice.pdf", "INVOICE PAPER");
            Template(statDir, "Invoice", "INVOICE");
            string pdf = MdxPdf.Write(Path.Combine(dir, "invoice.pdf"), A4W, A4H, 1,
                new MdxPdf.Text(1, 20, 20, "INVOICE"), new MdxPdf.Text(1, 20, 40, "4711"));
            // The action names Plain, but with auto-select on, the matching template's form
            // Invoice replaces it.
            config.AutoSelectStationery = true;

            ActionContext ctx = RunInCollection(CreateAction(FormXml("Plain")), pdf, Stationeries());

            NoErrors(ctx);
            string text = PageTexts(pdf)[0];
            Assert.StartsWith("INVOICE PAPER", text);
            Assert.DoesNotContain("PLAIN", text);
            // The chosen form's name is published in the AppDomain under "AutoSelectStat".
            Assert.Equal("Invoice", AppDomain.CurrentDomain.GetData("AutoSelectStat"));
            // Extracted fields appear as variables named "ExtrVar." plus the field name, so Number
            // carries the 4711 read from its area.
            Variable number = ctx.Variables.Cast<Variable>().First(v => v.Name == "ExtrVar.Number");
            Assert.Equal("4711", number.Value);
        }

        [Fact]
        public void AutoDetectSplitsTheFileAndGivesEachDocumentItsForm()
        {
            Stat("Plain.pdf", "PLAIN PAPER");
            Stat("Invoice.pdf", "INVOICE PAPER");
            Stat("Credit.pdf", "CREDIT PAPER");
            Template(statDir, "Invoice", "INVOICE");
            Template(statDir, "Credit", "CREDIT NOTE");
            // Pages 1 and 3 carry FIRST PAGE, so the file splits into pages 1–2 and 3–4. Pages 2
            // and 4 hold only "continued" and take the form of the document they belong to.
            string pdf = MdxPdf.Write(Path.Combine(dir, "batch.pdf"), A4W, A4H, 4,
                new MdxPdf.Text(1, 20, 20, "INVOICE"), new MdxPdf.Text(1, 20, 40, "1001"), new MdxPdf.Text(1, 20, 60, "FIRST PAGE"),
                new MdxPdf.Text(2, 20, 80, "continued"),
                new MdxPdf.Text(3, 20, 20, "CREDIT NOTE"), new MdxPdf.Text(3, 20, 40, "2001"), new MdxPdf.Text(3, 20, 60, "FIRST PAGE"),
                new MdxPdf.Text(4, 20, 80, "continued"));
            config.AutoDetectDocument = true;

            ActionContext ctx = RunInCollection(CreateAction(FormXml("Plain")), pdf, Stationeries());

            NoErrors(ctx);
            string[] texts = PageTexts(pdf);
            Assert.Equal(4, texts.Length);
            Assert.StartsWith("INVOICE PAPER", texts[0]);
            // With the second page off in Stationeries(), page 2 gets the same Invoice page as
            // page 1.
            Assert.StartsWith("INVOICE PAPER", texts[1]);
            Assert.StartsWith("CREDIT PAPER", texts[2]);
            Assert.Contains("CREDIT NOTE", texts[2]);
            Assert.StartsWith("CREDIT PAPER", texts[3]);
        }

        [Fact]
        public void SettingsWrittenThroughTheEditorReadBackTheSame()
        {
            string xml = "<action><type>stationery</type><enabled>true</enabled><displayname>Head</displayname><stationery>" +
                "<name>Custom</name><filepath>/x/head.pdf</filepath><halign>right</halign><valign>bottom</valign>" +
                "<offsetx>12.5</offsetx><offsety>-3</offsety><printer-margins><left>5</left><top>6</top><right>7.5</right>" +
                "<bottom>8</bottom></printer-margins><overlay>true</overlay><usesecondpage>true</usesecondpage>" +
                "<skip-page-range>2-$</skip-page-range><skip-different-orientation>true</skip-different-orientation>" +
                "<force-margins>true</force-margins><actions/></stationery></action>";
            StationeryAction action = (StationeryAction)CreateAction(xml);

            // Writes the action back to XML and reads that XML into a new action; every value read
            // first must come back unchanged.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb))
                action.WriteToXml(w, true);
            StationeryAction again = (StationeryAction)CreateAction(sb.ToString());

            renteBex.Actions.Stationery.Stationery s = again.Stationery;
            Assert.Equal("Head", again.DisplayName);
            Assert.Equal("Custom", s.FormName);
            Assert.Equal("/x/head.pdf", s.FilePath);
            Assert.Equal(HAlign.Right, s.HAlign);
            Assert.Equal(VAlign.Bottom, s.VAlign);
            Assert.Equal(12.5f, s.OffsetX);
            Assert.Equal(-3f, s.OffsetY);
            Assert.Equal(new float[] { 5, 6, 7.5f, 8 },
                new float[] { s.PrinterMargins.Left, s.PrinterMargins.Top, s.PrinterMargins.Right, s.PrinterMargins.Bottom });
            Assert.True(s.Overlay);
            Assert.True(s.UseSecondPage);
            Assert.Equal("2-$", s.SkipPageRange);
            Assert.True(s.SkipDifferentOrientation);
            Assert.True(s.ForcePageMargins);

            // reading a step of a listed form leaves the listed form's own second-page setting alone
            renteBex.Actions.Stationery.Stationery letter = Application.Current.Stationeries.First(f => f.FormName == "Letter");
            bool own = letter.UseSecondPage;
            // Asks for the opposite of the listed form's value, so any change reading makes would
            // show in the assertion below.
            CreateAction("<action><type>stationery</type><enabled>true</enabled><stationery><name>Letter</name><usesecondpage>" +
                (own ? "false" : "true") + "</usesecondpage><actions/></stationery></action>");
            Assert.Equal(own, letter.UseSecondPage);
        }

        [Fact]
        public void BatchDefinitionNamingAFormWhoseFileIsGoneFailsWithErrLoadStatFile()
        {
            string gone = Stat("Gone.pdf", "GONE");
            string pdf = Doc("Body one");
            StationeryCollection stats = Stationeries();
            // Deleted after the folder was read, so the collection still lists Gone while its file
            // is missing.
            File.Delete(gone);
            string before = File.ReadAllText(pdf);
            IAction action = Application.Current.ActionManager.CreateInstanceOf("stationery");
            ActionContext ctx = new ActionContext();
            // In a batch run, the action takes its settings from ctx.ActionDefinition instead of
            // from ReadFromXml, which this test never calls.
            ctx.IsBatch = true;
            ctx.Stationeries = stats;
            ctx.ActionDefinition = FormXml("Gone");

            Exception ex = Assert.ThrowsAny<Exception>(() => action.Run(pdf, ctx));

            // The message is the localised error text, then ": ", then the missing file's path.
            Assert.StartsWith(Res("strErrLoadStatFile") + ": ", ex.Message);
            Assert.EndsWith("Gone.pdf", ex.Message);
            // The failed run leaves the document's content exactly as it was.
            Assert.Equal(before, File.ReadAllText(pdf));
        }
    }
}
