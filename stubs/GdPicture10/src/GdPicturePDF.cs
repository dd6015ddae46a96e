// Stand-in for GdPicture.NET 10 (GdPicture10.GdPicturePDF), document part: text and word positions
// through PdfPig, page rendering through PDFium, page deletion and saving through PDFsharp,
// printing through System.Drawing.Printing. Pages are numbered from 1; sizes and word
// coordinates are in points, from the top left corner of the page as stored (unrotated);
// text areas are given in inches.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Exceptions;
using UglyToad.PdfPig.DocumentLayoutAnalysis.WordExtractor;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace GdPicture10
{
    public partial class GdPicturePDF : IDisposable
    {
        private byte[] data;
        private PigDocument doc;
        private Pdfium.Document pdfium;
        private bool encrypted;
        private int pageCount;
        private int currentPage;
        private Page page;
        private GdPictureStatus stat = GdPictureStatus.OK;

        private string printerName;
        private string printDocumentName = "";
        private bool printShowProgress = true;
        private int printFrom, printTo;

        public GdPictureStatus GetStat()
        {
            return stat;
        }

        /// <summary>
        /// Opens a PDF. The file's bytes are read at once in both modes, so the file is not held
        /// open and may be overwritten by SaveToFile.
        /// </summary>
        public GdPictureStatus LoadFromFile(string filePath, bool loadInMemory)
        {
            CloseDocument();
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return stat = GdPictureStatus.FileNotFound;
            try
            {
                return stat = Open(File.ReadAllBytes(filePath));
            }
            catch (Exception)
            {
                CloseDocument();
                return stat = GdPictureStatus.GenericError;
            }
        }

        private GdPictureStatus Open(byte[] bytes)
        {
            data = bytes;
            try
            {
                doc = PigDocument.Open(data);
            }
            catch (PdfDocumentEncryptedException)
            {
                // Opened, but its pages can't be read without the password.
                encrypted = true;
                pageCount = 0;
                currentPage = 0;
                return GdPictureStatus.OK;
            }
            encrypted = doc.IsEncrypted;
            pageCount = doc.NumberOfPages;
            currentPage = 0;
            page = null;
            if (pageCount > 0)
                SelectPage(1);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus CloseDocument()
        {
            if (doc != null)
                doc.Dispose();
            doc = null;
            if (pdfium != null)
                pdfium.Dispose();
            pdfium = null;
            data = null;
            page = null;
            encrypted = false;
            pageCount = 0;
            currentPage = 0;
            return stat = GdPictureStatus.OK;
        }

        public bool IsEncrypted()
        {
            stat = data == null ? GdPictureStatus.NotInitialized : GdPictureStatus.OK;
            return encrypted;
        }

        public int GetPageCount()
        {
            stat = data == null ? GdPictureStatus.NotInitialized : GdPictureStatus.OK;
            return pageCount;
        }

        public GdPictureStatus SelectPage(int pageNo)
        {
            if (doc == null)
                return stat = GdPictureStatus.NotInitialized;
            if (pageNo < 1 || pageNo > pageCount)
                return stat = GdPictureStatus.InvalidParameter;
            try
            {
                page = doc.GetPage(pageNo);
                currentPage = pageNo;
                return stat = GdPictureStatus.OK;
            }
            catch (Exception)
            {
                return stat = GdPictureStatus.GenericError;
            }
        }

        private bool HasPage()
        {
            if (page == null)
            {
                stat = GdPictureStatus.NotInitialized;
                return false;
            }
            stat = GdPictureStatus.OK;
            return true;
        }

        /// <summary>Width of the selected page in points (crop box, unrotated).</summary>
        public float GetPageWidth()
        {
            return HasPage() ? (float)page.CropBox.Bounds.Width : 0f;
        }

        /// <summary>Height of the selected page in points (crop box, unrotated).</summary>
        public float GetPageHeight()
        {
            return HasPage() ? (float)page.CropBox.Bounds.Height : 0f;
        }

        /// <summary>The /Rotate of the selected page: 0, 90, 180 or 270.</summary>
        public int GetPageRotation()
        {
            return HasPage() ? page.Rotation.Value : 0;
        }

        public bool PageHasText()
        {
            return HasPage() && page.Letters.Any(l => !string.IsNullOrWhiteSpace(l.Value));
        }

        /// <summary>The text of the selected page, line by line (lines end with CR LF).</summary>
        public string GetPageText()
        {
            if (!HasPage())
                return "";
            try
            {
                return ComposeText(page.Letters);
            }
            catch (Exception)
            {
                stat = GdPictureStatus.GenericError;
                return "";
            }
        }

        /// <summary>
        /// The text of the letters whose middle lies in the area (inches from the page's top left
        /// corner).
        /// </summary>
        public string GetPageTextArea(float left, float top, float width, float height)
        {
            if (!HasPage())
                return "";
            try
            {
                RectangleF area = new RectangleF(left * 72f, top * 72f, width * 72f, height * 72f);
                List<Letter> inside = new List<Letter>();
                foreach (Letter l in page.Letters)
                {
                    RectangleF r = ToPageRect(LetterBox(l));
                    if (area.Contains(r.Left + r.Width / 2f, r.Top + r.Height / 2f))
                        inside.Add(l);
                }
                return ComposeText(inside);
            }
            catch (Exception)
            {
                stat = GdPictureStatus.GenericError;
                return "";
            }
        }

        /// <summary>
        /// One line per word: the four corners (top left, top right, bottom right, bottom left;
        /// x and y in points from the page's top left corner) and the word, separated by sep.
        /// </summary>
        public string GetPageTextWithCoords(string sep)
        {
            if (!HasPage())
                return "";
            StringBuilder sb = new StringBuilder();
            try
            {
                foreach (Word w in page.GetWords(NearestNeighbourWordExtractor.Instance))
                {
                    if (string.IsNullOrWhiteSpace(w.Text))
                        continue;
                    RectangleF r = ToPageRect(WordBox(w));
                    float[] c = { r.Left, r.Top, r.Right, r.Top, r.Right, r.Bottom, r.Left, r.Bottom };
                    foreach (float f in c)
                        sb.Append(f.ToString("0.###")).Append(sep);
                    sb.Append(w.Text).Append("\r\n");
                }
            }
            catch (Exception)
            {
                stat = GdPictureStatus.GenericError;
                return "";
            }
            return sb.ToString();
        }

        /// <summary>
        /// Renders the selected page (as displayed) at dpi into a new image and answers its id
        /// for GdPictureImaging (0 on failure).
        /// </summary>
        public int RenderPageToGdPictureImage(int dpi, bool renderFormFields, PixelFormat pixelFormat)
        {
            if (!HasPage())
                return 0;
            try
            {
                Bitmap bmp = GetPdfium().RenderPage(currentPage - 1, dpi, dpi, renderFormFields, false, pixelFormat);
                stat = GdPictureStatus.OK;
                return GdPictureImaging.AddImage(bmp);
            }
            catch (Exception)
            {
                stat = GdPictureStatus.GenericError;
                return 0;
            }
        }

        /// <summary>Removes a page (1-based) with PDFsharp; the document is read anew.</summary>
        public GdPictureStatus DeletePage(int pageNo)
        {
            if (doc == null)
                return stat = GdPictureStatus.NotInitialized;
            if (pageNo < 1 || pageNo > pageCount)
                return stat = GdPictureStatus.InvalidParameter;
            try
            {
                byte[] bytes;
                using (PdfSharp.Pdf.PdfDocument sharp = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(data), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify))
                {
                    sharp.Pages.RemoveAt(pageNo - 1);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        sharp.Save(ms, false);
                        bytes = ms.ToArray();
                    }
                }
                int keep = currentPage;
                CloseDocument();
                Open(bytes);
                if (keep > 0 && keep <= pageCount)
                    SelectPage(Math.Min(keep, pageCount));
                return stat = GdPictureStatus.OK;
            }
            catch (Exception)
            {
                return stat = GdPictureStatus.GenericError;
            }
        }

        public GdPictureStatus SaveToFile(string filePath)
        {
            if (data == null)
                return stat = GdPictureStatus.NotInitialized;
            try
            {
                File.WriteAllBytes(filePath, data);
                return stat = GdPictureStatus.OK;
            }
            catch (Exception)
            {
                return stat = GdPictureStatus.GenericError;
            }
        }

        #region Printing

        /// <summary>Answers whether the printer is installed; if so, prints go to it.</summary>
        public bool PrintSetActivePrinter(string printerName)
        {
            try
            {
                // The installed list is read anew: mono caches it, and IsValid alone still answers
                // true for a queue removed since.
                bool installed = false;
                foreach (string p in PrinterSettings.InstalledPrinters)
                    if (string.Equals(p, printerName, StringComparison.OrdinalIgnoreCase))
                        installed = true;
                if (!installed)
                    return false;
                PrinterSettings ps = new PrinterSettings();
                ps.PrinterName = printerName;
                if (!ps.IsValid)
                    return false;
                this.printerName = printerName;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void PrintSetDocumentName(string documentName)
        {
            printDocumentName = documentName ?? "";
        }

        public void PrintSetShowPrintingProgress(bool show)
        {
            printShowProgress = show;
        }

        public void PrintSetFromToPage(int from, int to)
        {
            printFrom = from;
            printTo = to;
        }

        /// <summary>
        /// Prints the pages (all, or those of PrintSetFromToPage) to the active printer (else the
        /// default one), each page rendered by PDFium and fitted into the paper.
        /// </summary>
        public GdPictureStatus PrintFit()
        {
            if (data == null || encrypted || pageCount == 0)
                return stat = GdPictureStatus.NotInitialized;
            int from = printFrom > 0 ? printFrom : 1;
            int to = printTo > 0 ? Math.Min(printTo, pageCount) : pageCount;
            if (from > to)
                return stat = GdPictureStatus.InvalidParameter;
            try
            {
                Pdfium.Document pd = GetPdfium();
                int next = from;
                using (PrintDocument pdoc = new PrintDocument())
                {
                    if (!string.IsNullOrEmpty(printerName))
                        pdoc.PrinterSettings.PrinterName = printerName;
                    pdoc.DocumentName = printDocumentName;
                    pdoc.PrintController = printShowProgress
                        ? (PrintController)new PrintControllerWithStatusDialog(new StandardPrintController())
                        : new StandardPrintController();
                    pdoc.PrintPage += (s, e) =>
                    {
                        using (Bitmap bmp = pd.RenderPage(next - 1, 200, 200, true, true, PixelFormat.Format24bppRgb))
                        {
                            // Fit the page into the paper (hundredths of an inch), keeping its
                            // proportions, centred.
                            RectangleF paper = e.PageBounds;
                            float pw = bmp.Width / 2f, ph = bmp.Height / 2f;
                            float scale = Math.Min(paper.Width / pw, paper.Height / ph);
                            float w = pw * scale, h = ph * scale;
                            e.Graphics.DrawImage(bmp, paper.Left + (paper.Width - w) / 2f, paper.Top + (paper.Height - h) / 2f, w, h);
                        }
                        next++;
                        e.HasMorePages = next <= to;
                    };
                    pdoc.Print();
                }
                return stat = GdPictureStatus.OK;
            }
            catch (Exception)
            {
                return stat = GdPictureStatus.PrintingError;
            }
        }

        #endregion

        public void Dispose()
        {
            CloseDocument();
        }

        #region Helpers

        private Pdfium.Document GetPdfium()
        {
            if (pdfium == null)
                pdfium = new Pdfium.Document(data);
            return pdfium;
        }

        /// <summary>
        /// PdfPig gives letters on a rotated page as displayed (turned about the crop box's size);
        /// this turns a point back into the page's own user space.
        /// </summary>
        private PdfPoint ToUserSpace(PdfPoint p)
        {
            PdfRectangle crop = page.CropBox.Bounds;
            switch (page.Rotation.Value)
            {
                case 90: return new PdfPoint(crop.Width - p.Y, p.X);
                case 180: return new PdfPoint(crop.Width - p.X, crop.Height - p.Y);
                case 270: return new PdfPoint(p.Y, crop.Height - p.X);
                default: return p;
            }
        }

        /// <summary>
        /// The letter's box from its font's ascent and descent, axis-aligned in the page's user
        /// space.
        /// </summary>
        private PdfRectangle LetterBox(Letter l)
        {
            PdfRectangle g = l.GlyphRectangleLoose;
            PdfPoint[] c = { ToUserSpace(g.TopLeft), ToUserSpace(g.TopRight), ToUserSpace(g.BottomLeft), ToUserSpace(g.BottomRight) };
            return new PdfRectangle(c.Min(q => q.X), c.Min(q => q.Y), c.Max(q => q.X), c.Max(q => q.Y));
        }

        private PdfRectangle WordBox(Word w)
        {
            double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
            foreach (Letter l in w.Letters)
            {
                PdfRectangle b = LetterBox(l);
                x0 = Math.Min(x0, b.Left); x1 = Math.Max(x1, b.Right);
                y0 = Math.Min(y0, b.Bottom); y1 = Math.Max(y1, b.Top);
            }
            return new PdfRectangle(x0, y0, x1, y1);
        }

        /// <summary>PDF user space (y up) to points from the crop box's top left corner (y down).</summary>
        private RectangleF ToPageRect(PdfRectangle r)
        {
            PdfRectangle crop = page.CropBox.Bounds;
            return new RectangleF((float)(r.Left - crop.Left), (float)(crop.Top - r.Top), (float)r.Width, (float)r.Height);
        }

        /// <summary>
        /// Words of the letters gathered into lines as the page is displayed (by baseline in each
        /// word's reading direction), first line first, each line in reading order; words are
        /// joined by a space, lines by CR LF.
        /// </summary>
        private static string ComposeText(IEnumerable<Letter> letters)
        {
            List<Letter> list = letters.ToList();
            if (list.Count == 0)
                return "";
            var words = NearestNeighbourWordExtractor.Instance.GetWords(list)
                .Where(w => !string.IsNullOrWhiteSpace(w.Text))
                .Select(w =>
                {
                    // Baseline position across the reading direction (larger = earlier line) and
                    // position along it (smaller = earlier word).
                    PdfPoint b = w.Letters[0].StartBaseLine;
                    double across = b.Y, along = b.X;
                    int group = 0;
                    switch (w.TextOrientation)
                    {
                        case TextOrientation.Rotate90: across = b.X; along = -b.Y; group = 1; break;
                        case TextOrientation.Rotate180: across = -b.Y; along = -b.X; group = 2; break;
                        case TextOrientation.Rotate270: across = -b.X; along = b.Y; group = 3; break;
                    }
                    return new { Word = w, Group = group, Across = across, Along = along, Size = Math.Max(1.0, w.Letters[0].PointSize) };
                })
                .OrderBy(x => x.Group).ThenByDescending(x => x.Across).ThenBy(x => x.Along)
                .ToList();
            var lines = new List<List<KeyValuePair<double, string>>>();
            int lineGroup = -1;
            double lineAcross = 0, lineSize = 0;
            foreach (var w in words)
            {
                if (lines.Count > 0 && w.Group == lineGroup && Math.Abs(lineAcross - w.Across) <= Math.Min(lineSize, w.Size) * 0.5)
                {
                    lines[lines.Count - 1].Add(new KeyValuePair<double, string>(w.Along, w.Word.Text));
                    continue;
                }
                lines.Add(new List<KeyValuePair<double, string>> { new KeyValuePair<double, string>(w.Along, w.Word.Text) });
                lineGroup = w.Group;
                lineAcross = w.Across;
                lineSize = w.Size;
            }
            return string.Join("\r\n", lines.Select(l => string.Join(" ", l.OrderBy(k => k.Key).Select(k => k.Value))));
        }

        #endregion
    }
}
