/*
 * Exercises the PDFmdx editor controls on STA threads. TemplateControl copies MdxTemplate settings
 * into its controls with FromTemplate and back out with ToTemplate. AreasControl tracks which
 * fields have an area on a page, and PDFmdxEditor.ComputeShiftPages decides whether page shifts
 * are kept. Templates go through Save and Load to check that what the control writes reads back
 * the same.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PDFmdx;
using Xunit;

namespace renteBex.Tests.PDFmdxEditor
{
    /// <summary>The rules behind the template editor (021, RalveLia.dll), run on an STA thread with the controls in a form.</summary>
    public class EditorTests
    {
        /// <summary>
        /// Runs body on a new STA thread and waits for it; an exception from body is rethrown on
        /// the test thread, wrapped, with the original as inner exception.
        /// </summary>
        static void OnSta(Action body)
        {
            Exception error = null;
            var t = new Thread(() =>
            {
                // MdxTemplate and TemplateControl read the first two letters of the culture's name
                if (Thread.CurrentThread.CurrentCulture.Name.Length < 2)
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                try { body(); }
                catch (Exception e) { error = e; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
                throw new Exception("on the STA thread: " + error.Message, error);
        }

        /// <summary>
        /// Creates a field and adds it to the template, so GetFields returns fields in the order
        /// this is called.
        /// </summary>
        static MdxField Field(MdxTemplate t, string name)
        {
            MdxField f = t.CreateField(name);
            t.AddField(f);
            return f;
        }

        [Fact]
        public void TemplateWrittenByToTemplateReadsBackThroughFromTemplate()
        {
            string dir = TestUtil.NewTempDir();
            OnSta(() =>
            {
                var t = new MdxTemplate();
                t.Name = "Invoice";
                MdxField number = Field(t, "Number");
                number.Type = MdxFieldType.number;
                number.Regex = "[0-9]+";
                number.Replace.Add("O", "0");
                Field(t, "Customer").DefValue = "unknown";
                t.OutputLink = "CSV";
                t.FileName = "%TEMPLATE%_%AREA-Number%";
                t.Tolerance = 2.5f;
                t.HorzPosition = 2;
                t.OcrLanguage = "German";
                t.StationeryMethod = 2;
                t.StationeryPages = 3;
                // 0 stands for the last page, as the assertion below notes; -1 is the first page
                // in the next test.
                t.CertPage = 0;
                t.CertMode = 4;
                t.CertPerc = 80;
                t.MetaCreator = "";
                t.MetaTitle = "%SOURCE-METADATA%";
                t.EmailSettings.To = new[] { "a@example.com", "b@example.com" };
                t.EmailSettings.HtmlBody = "<html><body><p>Dear &amp; customer</p></body></html>";

                // The control sits in a form, as it would inside the editor.
                using (var form = new Form())
                {
                    var tc = new TemplateControl();
                    form.Controls.Add(tc);
                    // The template goes into the control and is written out into a fresh template,
                    // so only what the control keeps reaches the saved file.
                    tc.FromTemplate(t);
                    var written = new MdxTemplate();
                    written.Name = "Invoice";
                    tc.ToTemplate(written);
                    string path = Path.Combine(dir, "Invoice.pmdx");
                    // Saving and loading again means the asserts check what the file holds and not
                    // the object in memory.
                    written.Save(path);

                    var read = new MdxTemplate();
                    read.Load("Invoice", path);
                    Assert.Equal("CSV", read.OutputLink);
                    Assert.Equal("%TEMPLATE%_%AREA-Number%", read.FileName);
                    Assert.Equal(2.5f, read.Tolerance);
                    Assert.Equal(2, read.HorzPosition);
                    Assert.Equal("German", read.OcrLanguage);
                    Assert.Equal(2, read.StationeryMethod);
                    Assert.Equal(3, read.StationeryPages);
                    Assert.Equal(0, read.CertPage);      // last page
                    Assert.Equal(4, read.CertMode);
                    Assert.Equal(80, read.CertPerc);
                    Assert.Equal("%SOURCE-METADATA%", read.MetaTitle);
                    Assert.Equal(new[] { "a@example.com", "b@example.com" }, read.EmailSettings.To);
                    // Asserted on the template the control wrote, before any saving.
                    Assert.Equal("Dear & customer", written.EmailSettings.TextBody);   // the plain body comes from the HTML editor
                    MdxField[] fields = read.GetFields();
                    // Fields keep their order as well as their type, pattern, replacement and
                    // default value.
                    Assert.Equal(new[] { "Number", "Customer" }, Array.ConvertAll(fields, f => f.Name));
                    Assert.Equal(MdxFieldType.number, fields[0].Type);
                    Assert.Equal("[0-9]+", fields[0].Regex);
                    Assert.Equal("0", fields[0].Replace["O"]);
                    Assert.Equal("unknown", fields[1].DefValue);

                    // the read template shows the same in the control again
                    tc.FromTemplate(read);
                    var again = new MdxTemplate();
                    again.Name = "Invoice";
                    tc.ToTemplate(again);
                    Assert.Equal(read.Tolerance, again.Tolerance);
                    Assert.Equal(read.OcrLanguage, again.OcrLanguage);
                    Assert.Equal(read.CertPage, again.CertPage);
                }
            });
        }

        [Fact]
        public void ToleranceOffAndFirstPageSignatureAreWrittenAsTheirCodes()
        {
            OnSta(() =>
            {
                var t = new MdxTemplate();
                t.Name = "Letter";
                t.Tolerance = 1000;    // above 999: off
                t.CertPage = -1;       // first page
                t.OutputLink = null;   // anything but IDX / CSV: Excel
                using (var form = new Form())
                {
                    var tc = new TemplateControl();
                    form.Controls.Add(tc);
                    tc.FromTemplate(t);
                    var written = new MdxTemplate();
                    written.Name = "Letter";
                    tc.ToTemplate(written);
                    // 1000 comes back as 1000 and -1 as -1, so the off and first-page codes pass
                    // through the control unchanged.
                    Assert.Equal(1000f, written.Tolerance);
                    Assert.Equal(-1, written.CertPage);
                    Assert.Equal("XLS", written.OutputLink);
                    // With no recipients set, To stays null and does not become an empty array.
                    Assert.Null(written.EmailSettings.To);
                }
            });
        }

        [Fact]
        public void AreaListTellsPlacedFromUnplacedAndRestoresAreas()
        {
            OnSta(() =>
            {
                var t = new MdxTemplate();
                MdxField number = Field(t, "Number");
                MdxField customer = Field(t, "Customer");
                var layout = new MdxLayout("Invoice");
                // UpdateAreas gives the layout one area per field, looked up by name below.
                layout.UpdateAreas(t.GetFields());
                layout.GetArea("Number").Page = 1;
                layout.GetArea("Number").Rect = new RectangleF(1, 1, 2, 0.5f);
                layout.GetArea("Customer").Page = 1;   // a page but no rectangle: not placed

                using (var form = new Form())
                {
                    var ac = new AreasControl();
                    form.Controls.Add(ac);
                    int removeRequests = 0;
                    // Counts the RemoveArea events raised by RemoveSelected.
                    ac.RemoveArea += () => removeRequests++;
                    ac.Areas.AddRange(t.GetFields());
                    // SetAreas returns only the placed areas, those with both a page and a
                    // rectangle, while GetFieldLayouts holds one per field.
                    List<MdxFieldLayout> placed = ac.SetAreas(layout);
                    Assert.Equal(new[] { "Number" }, placed.ConvertAll(a => a.Name).ToArray());
                    Assert.Equal(2, ac.GetFieldLayouts().Count);

                    // an unplaced selection has nothing to remove
                    ac.SelectAnnotation("Customer");
                    // Selecting by name gives back the same field object that was added.
                    Assert.Same(customer, ac.GetSelectedArea());
                    Assert.False(ac.RemoveSelected());
                    Assert.Equal(0, removeRequests);

                    // drawn on page 2
                    ac.AreaChanged("Customer", new RectangleF(0.5f, 3, 2, 0.4f), 2, new SizeF(210, 297));
                    MdxFieldLayout cl = layout.GetArea("Customer");
                    Assert.Equal(2, cl.Page);
                    Assert.Equal(new RectangleF(0.5f, 3, 2, 0.4f), cl.Rect);
                    Assert.Equal(new SizeF(210, 297), cl.PageSize);
                    // The area is now placed, so RemoveSelected succeeds and raises RemoveArea
                    // once.
                    Assert.True(ac.RemoveSelected());
                    Assert.Equal(1, removeRequests);

                    // dropped back on the list: not placed any more
                    ac.RestoreArea("Customer");
                    // RestoreArea sets the page to 0 and empties the rectangle on the same area
                    // object.
                    Assert.Equal(0, cl.Page);
                    Assert.True(cl.Rect.IsEmpty);
                    // After RestoreArea, Customer is left out of the placed list again.
                    Assert.Equal(new[] { "Number" }, ac.SetAreas(layout).ConvertAll(a => a.Name).ToArray());

                    // An empty name leaves no area selected.
                    ac.SelectAnnotation("");
                    Assert.Null(ac.GetSelectedArea());
                }
            });
        }

        [Fact]
        public void ComputeShiftPagesDropsStaleShiftsWhenNothingCanBeDeleted()
        {
            string dir = TestUtil.NewTempDir();
            // A two-page A4 PDF with text on page 1 only, used as the layout's prototype.
            string pdf = renteBex.Tests.PDFmdx.MdxPdf.Write(Path.Combine(dir, "two.pdf"), 210, 297, 2,
                new renteBex.Tests.PDFmdx.MdxPdf.Text(1, 20, 20, "INVOICE 4711"));
            OnSta(() =>
            {
                var t = new MdxTemplate();
                t.Name = "Invoice";
                Field(t, "Number");
                var layout = new MdxLayout("Invoice");
                // The layout points at the generated PDF and is added to the template that the
                // editor gets through GetTemplate.
                layout.Prototype = pdf;
                t.Layouts.Add(layout);
                using (var form = new Form())
                {
                    var editor = new global::PDFmdx.PDFmdxEditor();
                    form.Controls.Add(editor);
                    // The editor fetches the template through this callback.
                    editor.GetTemplate += () => t;
                    editor.SetContext(layout, t.GetFields(), MDXTextEngines.GetEngine("Standard"));

                    // a condition without D (delete): the shifts of an earlier run are dropped
                    t.Condition.AddCondition(new MdxCondition("S", "Number", "4711", "1-$", "Number", false, "Invoice"));
                    layout.PageShifts = new[] { 0, 1, 0 };
                    editor.ComputeShiftPages();
                    Assert.Null(layout.PageShifts);
                }
            });
        }
    }
}
