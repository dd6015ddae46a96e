// Stand-in for the commercial PdfNET library (PdfDocument), written over PDFsharp 6.2.4.
// Page numbers are 1-based, sizes and offsets in millimetres. A file is read into memory when it is
// opened, so a document may be saved over the file it came from.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using SharpDocument = PdfSharp.Pdf.PdfDocument;

namespace PdfNET
{
    public class PdfDocument : IDisposable
    {
        private const double PointsPerMM = 72.0 / 25.4;

        private readonly byte[] data;
        private readonly bool readOnly;
        private SharpDocument doc;
        private readonly List<XPdfForm> forms = new List<XPdfForm>();

        /// <summary>Creator written into documents this library makes or initialises (InitDefaults); set by the host by reflection.</summary>
        internal static string DefaultCreator { get; set; }

        private PdfDocument(string path, bool readOnly)
        {
            this.data = File.ReadAllBytes(path);
            this.readOnly = readOnly;
            this.doc = PdfReader.Open(new MemoryStream(data), PdfDocumentOpenMode.Modify);
            this.PdfExportSettings = new PdfExportSettings();
        }

        public static PdfDocument Open(string path)
        {
            return Open(path, true);
        }

        /// <param name="readOnly">true: the document can be read, measured and extracted from, but not saved</param>
        public static PdfDocument Open(string path, bool readOnly)
        {
            return new PdfDocument(path, readOnly);
        }

        public static PdfDocument OpenWrite(string path)
        {
            return new PdfDocument(path, false);
        }

        public PdfExportSettings PdfExportSettings { get; private set; }

        public int PageCount
        {
            get { return doc.PageCount; }
        }

        public static int GetPageCount(string path)
        {
            using (SharpDocument d = OpenImport(File.ReadAllBytes(path)))
                return d.PageCount;
        }

        /// <summary>Title, Subject, Author, Keywords, Creator and Producer of the file ("" where absent).</summary>
        public static IDictionary<string, string> GetMetadata(string path)
        {
            using (SharpDocument d = OpenImport(File.ReadAllBytes(path)))
            {
                Metadata m = new Metadata(d.Info);
                Dictionary<string, string> result = new Dictionary<string, string>();
                result["Title"] = m.Title ?? "";
                result["Subject"] = m.Subject ?? "";
                result["Author"] = m.Author ?? "";
                result["Keywords"] = m.Keywords ?? "";
                result["Creator"] = m.Creator ?? "";
                result["Producer"] = m.Producer ?? "";
                return result;
            }
        }

        public Metadata GetMetadata()
        {
            return new Metadata(doc.Info);
        }

        /// <param name="rotated">true: the size as shown, after the page's /Rotate; false: the size as stored</param>
        public SizeF GetPageSizeMM(int page, bool rotated)
        {
            return GetSizeMM(doc.Pages[page - 1], rotated);
        }

        /// <summary>Writes pages from..to (inclusive) of the file as opened to outFile.</summary>
        public void ExtractPages(int from, int to, string outFile)
        {
            if (from < 1 || to > PageCount || from > to)
                throw new ArgumentOutOfRangeException("from", "Pages " + from + "-" + to + " are not in 1-" + PageCount + ".");
            using (SharpDocument source = OpenImport(data))
            using (SharpDocument target = new SharpDocument())
            {
                for (int i = from; i <= to; i++)
                    target.AddPage(source.Pages[i - 1]);
                foreach (string key in new string[] { "/Title", "/Subject", "/Author", "/Keywords", "/Creator" })
                {
                    if (source.Info.Elements.ContainsKey(key))
                        target.Info.Elements.SetString(key, source.Info.Elements.GetString(key));
                }
                new PdfExportSettings().Apply(target.Info, DefaultCreator);
                target.Save(outFile);
            }
        }

        /// <summary>Writes src without the given pages (1-based) to dst; false when none of them is in the file.</summary>
        public static bool RemovePages(string src, string dst, int[] pages)
        {
            using (SharpDocument d = PdfReader.Open(new MemoryStream(File.ReadAllBytes(src)), PdfDocumentOpenMode.Modify))
            {
                List<int> sorted = new List<int>(pages);
                sorted.Sort();
                sorted.Reverse();
                bool removed = false;
                int last = -1;
                foreach (int p in sorted)
                {
                    if (p == last || p < 1 || p > d.PageCount)
                        continue;
                    d.Pages.RemoveAt(p - 1);
                    last = p;
                    removed = true;
                }
                if (!removed)
                    return false;
                d.Save(dst);
                return true;
            }
        }

        /// <summary>Lays page 1 of file over or under the pages named by options.</summary>
        public void AddOverlay(string file, OverlayOptions options)
        {
            AddOverlay(file, 1, options);
        }

        public void AddOverlay(string file, int page, OverlayOptions options)
        {
            Overlay(File.ReadAllBytes(file), page, options);
        }

        public void AddOverlay(PdfDocument stationery, int page, OverlayOptions options)
        {
            Overlay(stationery.data, page, options);
        }

        private void Overlay(byte[] stationery, int stationeryPage, OverlayOptions options)
        {
            bool statLandscape;
            using (SharpDocument s = OpenImport(stationery))
            {
                // A page the stationery does not have is laid on no page.
                if (stationeryPage < 1 || stationeryPage > s.PageCount)
                    return;
                statLandscape = IsLandscape(s.Pages[stationeryPage - 1]);
            }
            XPdfForm form = NewForm(stationery, stationeryPage);
            XPdfForm alternate = null;

            List<int> pages = new List<int>();
            if (options.PageRange == null || options.PageRange.Length == 0)
            {
                for (int i = 1; i <= PageCount; i++)
                    pages.Add(i);
            }
            else
                pages.AddRange(options.PageRange);

            foreach (int p in pages)
            {
                if (p < 1 || p > PageCount)
                    throw new ArgumentOutOfRangeException("PageRange", "Page " + p + " is not in 1-" + PageCount + ".");
                PdfPage target = doc.Pages[p - 1];
                XPdfForm use = form;
                if (IsLandscape(target) != statLandscape)
                {
                    if (!string.IsNullOrEmpty(options.AlternateStatFile) && File.Exists(options.AlternateStatFile))
                    {
                        if (alternate == null)
                        {
                            byte[] alt = File.ReadAllBytes(options.AlternateStatFile);
                            int altCount;
                            using (SharpDocument a = OpenImport(alt))
                                altCount = a.PageCount;
                            alternate = NewForm(alt, Math.Min(stationeryPage, altCount));
                        }
                        use = alternate;
                    }
                    else if (options.SkipDifferentOrientation)
                    {
                        options.AddSkipped(p);
                        continue;
                    }
                }
                Draw(target, use, options);
            }
        }

        private XPdfForm NewForm(byte[] pdf, int page)
        {
            XPdfForm form = XPdfForm.FromStream(new MemoryStream(pdf));
            form.PageNumber = page;
            forms.Add(form);
            return form;
        }

        private void Draw(PdfPage page, XPdfForm form, OverlayOptions options)
        {
            using (XGraphics gfx = XGraphics.FromPdfPage(page, options.Underlay ? XGraphicsPdfPageOptions.Prepend : XGraphicsPdfPageOptions.Append))
            {
                gfx.DrawImage(form, options.X * PointsPerMM, options.Y * PointsPerMM);
                double alpha = options.Alpha;
                if (alpha < 1)
                {
                    // The laid page is drawn through an ExtGState with that alpha: "/GSn gs" goes just
                    // before the form's "/Fm Do", inside the q..Q that XGraphics puts around it. The form
                    // becomes a transparency group, so the alpha applies to it as a whole even where its
                    // own content sets an alpha.
                    PdfExtGState state = new PdfExtGState(doc);
                    state.StrokeAlpha = alpha;
                    state.NonStrokeAlpha = alpha;
                    string name = page.Resources.AddExtGState(state);
                    System.Text.StringBuilder content = gfx.Internals.ContentStringBuilder;
                    string text = content.ToString();
                    int end = text.LastIndexOf(" Do");
                    int formName = text.LastIndexOf('/', end);
                    content.Insert(formName, name + " gs ");
                    PdfDictionary xobject = page.Resources.Elements.GetDictionary("/XObject").Elements.GetDictionary(text.Substring(formName, end - formName));
                    if (!xobject.Elements.ContainsKey("/Group"))
                    {
                        PdfDictionary group = new PdfDictionary(doc);
                        group.Elements.SetName("/S", "/Transparency");
                        xobject.Elements["/Group"] = group;
                    }
                }
            }
        }

        /// <summary>Draws PdfDemo's demo text on every page of the file; nothing happens while it is not set.</summary>
        public static void Stamp(string path)
        {
            string text = PdfDemo.DemoText;
            if (string.IsNullOrEmpty(text))
                return;
            DejaVuFontResolver.Register();
            using (SharpDocument d = OpenQuietly(path))
            {
                if (d == null)
                    return;
                XFont font = new XFont("DejaVu Sans", 10, XFontStyleEx.Bold);
                foreach (PdfPage page in d.Pages)
                {
                    using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                    {
                        gfx.DrawString(text, font, XBrushes.Red, new XRect(0, 6, gfx.PageSize.Width, 20), XStringFormats.TopCenter);
                    }
                }
                d.Save(path);
            }
        }

        /// <summary>Writes DefaultCreator as the file's Creator; nothing happens while it is not set.</summary>
        public static void InitDefaults(string path)
        {
            if (string.IsNullOrEmpty(DefaultCreator))
                return;
            using (SharpDocument d = OpenQuietly(path))
            {
                if (d == null)
                    return;
                d.Info.Creator = DefaultCreator;
                d.Save(path);
            }
        }

        /// <summary>
        /// Stamp and InitDefaults leave a file that is no readable PDF alone: the host finds out about it when it
        /// opens the file for its actions, and reports it there.
        /// </summary>
        private static SharpDocument OpenQuietly(string path)
        {
            try
            {
                return PdfReader.Open(new MemoryStream(File.ReadAllBytes(path)), PdfDocumentOpenMode.Modify);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Saves with PdfExportSettings' metadata. Only once, and not for a document opened read-only.</summary>
        public void Save(string path)
        {
            if (readOnly)
                throw new InvalidOperationException("The document was opened read-only.");
            PdfExportSettings.Apply(doc.Info, null);
            doc.Save(path);
        }

        public void Dispose()
        {
            foreach (XPdfForm form in forms)
                form.Dispose();
            forms.Clear();
            if (doc != null)
                doc.Dispose();
            doc = null;
        }

        internal static SharpDocument OpenImport(byte[] pdf)
        {
            return PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import);
        }

        private static SizeF GetSizeMM(PdfPage page, bool rotated)
        {
            PdfRectangle box = page.MediaBox;
            double w = box.Width, h = box.Height;
            int rotate = ((page.Rotate % 360) + 360) % 360;
            if (rotated && (rotate == 90 || rotate == 270))
            {
                double t = w; w = h; h = t;
            }
            return new SizeF((float)(w / PointsPerMM), (float)(h / PointsPerMM));
        }

        private static bool IsLandscape(PdfPage page)
        {
            SizeF s = GetSizeMM(page, true);
            return s.Width > s.Height;
        }
    }
}
