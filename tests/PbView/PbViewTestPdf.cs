using System;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace renteBex.Tests.PbView
{
    /// <summary>Test PDFs drawn with PDFsharp, rectangles only (no fonts needed).</summary>
    static class PbViewTestPdf
    {
        /// <summary>
        /// One page per size (points). Each page has a black square of 100 pt at (50, 50) from its
        /// top-left corner; page i (zero-based) has i+1 further squares of 20 pt along the bottom.
        /// </summary>
        public static string Make(string dir, params XSize[] sizes)
        {
            string path = Path.Combine(dir, "test_" + Guid.NewGuid().ToString("N") + ".pdf");
            using (PdfDocument doc = new PdfDocument())
            {
                for (int i = 0; i < sizes.Length; i++)
                {
                    PdfPage page = doc.AddPage();
                    page.Width = XUnit.FromPoint(sizes[i].Width);
                    page.Height = XUnit.FromPoint(sizes[i].Height);
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                    {
                        gfx.DrawRectangle(XBrushes.Black, 50, 50, 100, 100);
                        for (int k = 0; k <= i; k++)
                            gfx.DrawRectangle(XBrushes.Black, 50 + 40 * k, sizes[i].Height - 70, 20, 20);
                    }
                }
                doc.Save(path);
            }
            return path;
        }

        public static readonly XSize A4 = new XSize(595, 842);
        public static readonly XSize LetterLandscape = new XSize(792, 612);
    }
}
