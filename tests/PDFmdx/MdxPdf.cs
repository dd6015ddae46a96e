/*
 * Write loops over the pages from 1 and draws on each one the Texts whose Page matches, converting
 * millimetres to points through XUnit. A Text whose page lies outside 1 to pages is never drawn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace renteBex.Tests.PDFmdx
{
    /// <summary>
    /// Makes the test PDFs with PDFsharp: pages of a size in mm with texts placed by their top left
    /// corner in mm, in DejaVu Sans (TestFonts).
    /// </summary>
    static class MdxPdf
    {
        /// <summary>
        /// One string to place; X and Y stay in millimetres until drawing.
        /// </summary>
        public class Text
        {
            public int Page;
            public double X, Y;
            public string Value;

            public Text(int page, double xMm, double yMm, string value)
            {
                Page = page;
                X = xMm;
                Y = yMm;
                Value = value;
            }
        }

        public static string Write(string path, double widthMm, double heightMm, int pages, params Text[] texts)
        {
            // Runs before the XFont below is created, since that font asks for DejaVu Sans by
            // family name.
            TestFonts.UseDejaVu();
            using (PdfDocument doc = new PdfDocument())
            {
                XFont font = new XFont("DejaVu Sans", 12);
                for (int p = 1; p <= pages; p++)
                {
                    PdfPage page = doc.AddPage();
                    // XUnit.FromMillimeter turns millimetres into points, so 210 mm gives about
                    // 595 pt.
                    page.Width = XUnit.FromMillimeter(widthMm);
                    page.Height = XUnit.FromMillimeter(heightMm);
                    using (XGraphics g = XGraphics.FromPdfPage(page))
                    {
                        foreach (Text t in texts)
                        {
                            if (t.Page == p)
                                g.DrawString(t.Value, font, XBrushes.Black, XUnit.FromMillimeter(t.X).Point, XUnit.FromMillimeter(t.Y).Point, XStringFormats.TopLeft);
                        }
                    }
                }
                doc.Save(path);
            }
            // Returns the path it was given so the call can be used inline, as the editor tests
            // do.
            return path;
        }
    }
}
