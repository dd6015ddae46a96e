/*
 * Builds a minimal PDF in memory and writes it to the given path. Object 1 is the catalog, 2 the
 * page tree and 3 the font. Each page i gets a page object 4+2i and a content stream 5+2i. The
 * objects are then written in order and followed by an xref table of their byte offsets and a
 * trailer.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace renteBex.Tests.Core
{
    /// <summary>
    /// Writes small PDF files for the tests: one page per entry, each with its width (points) and one
    /// line of text in the standard Helvetica font, so the files need no font files to make.
    /// </summary>
    static class TestPdf
    {
        /// <summary>
        /// Every page gets the A4 width of 595 points.
        /// </summary>
        public static string Write(string path, params string[] pageTexts)
        {
            float[] widths = new float[pageTexts.Length];
            for (int i = 0; i < widths.Length; i++)
                widths[i] = 595;
            return Write(path, widths, pageTexts);
        }

        public static string Write(string path, float[] widths, string[] pageTexts)
        {
            int n = pageTexts.Length;
            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            StringBuilder kids = new StringBuilder();
            // With two pages, Kids becomes "4 0 R 6 0 R", and the contents are objects 5 and 7.
            for (int i = 0; i < n; i++)
                kids.AppendFormat("{0} 0 R ", 4 + 2 * i);
            objects.Add("<< /Type /Pages /Count " + n + " /Kids [" + kids + "] >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>");
            for (int i = 0; i < n; i++)
            {
                // Backslashes are escaped first, so the backslashes added for the parentheses are
                // not escaped again.
                string text = pageTexts[i].Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                string content = "BT /F1 8 Tf 10 700 Td (" + text + ") Tj ET";
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + widths[i].ToString(System.Globalization.CultureInfo.InvariantCulture) +
                    " 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                // /Length must be the stream's byte count. The content is ASCII, so the count is
                // taken with the same encoding that Put uses.
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(content) + " >>\nstream\n" + content + "\nendstream");
            }

            MemoryStream ms = new MemoryStream();
            List<long> offsets = new List<long>();
            Put(ms, "%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                // The offset is taken before the "n 0 obj" header, because each xref entry must
                // point at the start of its object.
                offsets.Add(ms.Position);
                Put(ms, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = ms.Position;
            StringBuilder sb = new StringBuilder();
            // Entry 0 is the free-list head, so both the xref count and /Size are one more than
            // the number of objects.
            sb.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets)
                sb.Append(o.ToString("D10") + " 00000 n \n");
            sb.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            Put(ms, sb.ToString());
            File.WriteAllBytes(path, ms.ToArray());
            return path;
        }

        static void Put(Stream s, string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            s.Write(b, 0, b.Length);
        }
    }
}
