/*
 * Builds PDFs in two ways and reads their text back with PdfReader. One way is PDFsharp with
 * compressed or uncompressed streams and a Unicode or WinAnsi DejaVu Sans font. The other is byte
 * by byte through HandMadePdf, with Zlib and Ascii85 filling the streams. Text is read per page
 * with ExtractText in one of two ways: DecodeOptions.RawText chunks joined with nothing between
 * them, or DecodeOptions.Default, whose RawText puts a newline between lines. The last test
 * damages a good PDFsharp file in three ways and expects PdfException each time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using PdfLL;
using PdfSharp.Drawing;
using Xunit;

namespace renteBex.Tests.PdfLL
{
    /// <summary>
    /// PdfLL reading PDFs made here: by PDFsharp with an embedded TrueType font (Unicode with a
    /// ToUnicode map, or WinAnsi), and by hand with a standard Type1 font, an object stream and a
    /// cross-reference stream (PDFsharp writes only cross-reference tables).
    /// </summary>
    public class PdfReaderTests
    {
        static PdfReaderTests()
        {
            // Runs once before any test, so DejaVu Sans is available to PDFsharp before
            // WritePdfSharp creates an XFont.
            TestFonts.UseDejaVu();
        }

        static string WritePdfSharp(string dir, bool compress, PdfSharp.Pdf.PdfFontEncoding encoding, params string[][] pages)
        {
            var doc = new PdfSharp.Pdf.PdfDocument();
            doc.Options.CompressContentStreams = compress;
            // Both options follow compress, so false leaves the streams uncompressed, as the
            // WinAnsi test checks by looking for /FlateDecode in the file.
            doc.Options.NoCompression = !compress;
            var font = new XFont("DejaVu Sans", 10, XFontStyleEx.Regular, new XPdfFontOptions(encoding));
            foreach (string[] lines in pages)
            {
                var page = doc.AddPage();
                using (XGraphics gfx = XGraphics.FromPdfPage(page))
                    for (int i = 0; i < lines.Length; i++)
                        gfx.DrawString(lines[i], font, XBrushes.Black, new XPoint(40, 50 + 14 * i));
            }
            // A fresh GUID name keeps files from several calls in one folder apart.
            string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".pdf");
            doc.Save(path);
            return path;
        }

        /// <summary>Per page, the chunks' text joined, read the way Application.ExtractBatchFromPdf reads it.</summary>
        static List<string> PageTexts(string path, DecodeOptions options)
        {
            var texts = new List<string>();
            using (PdfReader reader = new PdfReader(path))
                foreach (PdfPage page in reader.GetPages())
                {
                    ExtractedContent ex = page.Contents.ExtractText(options);
                    // Chunks are joined with no separator, so separate lines run straight into
                    // each other, as the expected strings show.
                    texts.Add(string.Concat(ex.TextChunks.Select(tc => tc.ToString())));
                }
            return texts;
        }

        [Fact]
        public void BatchXmlSpanningPagesIsReadThroughToUnicodeMapOfEmbeddedFont()
        {
            string dir = TestUtil.NewTempDir();
            string path = WritePdfSharp(dir, true, PdfSharp.Pdf.PdfFontEncoding.Unicode,
                new[] { "Invoice 4711 – Grüße", "<batch>", "<job name=\"mail\" to=\"a@b.de\"/>" },
                new[] { "<job name=\"print\"/>", "</batch>" });
            // Latin-1 maps each byte to one char, so the raw file bytes can be searched as text.
            Assert.Contains("/ToUnicode", File.ReadAllText(path, Encoding.GetEncoding(28591)));

            List<string> texts = PageTexts(path, DecodeOptions.RawText);

            Assert.Equal(2, texts.Count);
            Assert.Equal("Invoice 4711 – Grüße<batch><job name=\"mail\" to=\"a@b.de\"/>", texts[0]);
            string all = string.Concat(texts);
            // end is the index just past "</batch>", its start plus the tag's 8 characters. The
            // substring therefore spans the whole block across the page break.
            int begin = all.IndexOf("<batch>"), end = all.IndexOf("</batch>") + "</batch>".Length;
            Assert.Equal("<batch><job name=\"mail\" to=\"a@b.de\"/><job name=\"print\"/></batch>", all.Substring(begin, end - begin));
        }

        [Fact]
        public void VariablesFromUncompressedWinAnsiFontAndLineBreaksInRawText()
        {
            string dir = TestUtil.NewTempDir();
            string path = WritePdfSharp(dir, false, PdfSharp.Pdf.PdfFontEncoding.WinAnsi,
                new[] { "@@BEGIN_VAR@@", "@@Customer{Müller & Söhne}@@", "@@Total{€ 12,50}@@", "@@END_VAR@@" });
            Assert.DoesNotContain("/FlateDecode", File.ReadAllText(path, Encoding.GetEncoding(28591)));

            // RawText chunks join the four lines with nothing between them. The Default reading
            // below gives the same text with a newline between lines.
            Assert.Equal("@@BEGIN_VAR@@@@Customer{Müller & Söhne}@@@@Total{€ 12,50}@@@@END_VAR@@",
                PageTexts(path, DecodeOptions.RawText)[0]);
            using (PdfReader reader = new PdfReader(path))
                Assert.Equal("@@BEGIN_VAR@@\n@@Customer{Müller & Söhne}@@\n@@Total{€ 12,50}@@\n@@END_VAR@@",
                    reader.GetPages()[0].Contents.ExtractText(DecodeOptions.Default).RawText);
        }

        [Fact]
        public void StandardFontInObjectStreamWithXrefStreamAndInheritedResources()
        {
            // This is 12 pt Helvetica with leading 14, starting at (72, 720). \002 is code 2,
            // which the font's Differences map to germandbls, giving "Straße". T* and the ' and "
            // operators each move down one leading. In the TJ array, 30 is a small adjustment,
            // while -400 comes out as a space in Default text. \374 is octal 252, the WinAnsi ü.
            string content = "BT\n/F1 12 Tf 14 TL 72 720 Td\n(Hello Stra\\002e) Tj\nT* [(Wor) 30 (ld) -400 (again)] TJ\n"
                + "(Line \\(3\\)) '\n2 1 <4C696E652034> \"\n0 -20 Td (@@City{M\\374nchen}@@) Tj\nET\n";
            string path = Path.Combine(TestUtil.NewTempDir(), "xrefstream.pdf");
            File.WriteAllBytes(path, HandMadePdf(content));

            ExtractedContent def, raw;
            using (PdfReader reader = new PdfReader(path))
            {
                PdfPage[] pages = reader.GetPages();
                Assert.Single(pages);
                def = pages[0].Contents.ExtractText(DecodeOptions.Default);
                raw = pages[0].Contents.ExtractText(DecodeOptions.RawText);
            }
            Assert.Equal("Hello Straße\nWorld again\nLine (3)\nLine 4\n@@City{München}@@", def.RawText);
            Assert.Equal(new[] { "Hello Straße", "Worldagain", "Line (3)", "Line 4", "@@City{München}@@" },
                raw.TextChunks.Select(c => c.ToString()).ToArray());
            // Three line moves of 14 from 720, then Td 0 -20, put the last chunk at y 720 - 42 -
            // 20 = 658.
            Assert.Equal(720 - 14 * 3 - 20, raw.TextChunks[4].Y);
        }

        [Fact]
        public void DamagedFilesGivePdfException()
        {
            string dir = TestUtil.NewTempDir();
            byte[] good = File.ReadAllBytes(WritePdfSharp(dir, true, PdfSharp.Pdf.PdfFontEncoding.Unicode, new[] { "text" }));

            string truncated = Path.Combine(dir, "truncated.pdf");
            // Keeping only the first two thirds cuts off at least the final startxref and %%EOF.
            File.WriteAllBytes(truncated, good.Take(good.Length * 2 / 3).ToArray());
            Assert.Throws<PdfException>(() => new PdfReader(truncated));

            // startxref pointing into the middle of an object.
            string text = Encoding.GetEncoding(28591).GetString(good);
            // The last startxref is the one the reader follows; everything from it on is replaced
            // by an offset of 20.
            int sx = text.LastIndexOf("startxref");
            string badOffset = Path.Combine(dir, "badoffset.pdf");
            File.WriteAllBytes(badOffset, Encoding.GetEncoding(28591).GetBytes(text.Substring(0, sx) + "startxref\n20\n%%EOF\n"));
            Assert.Throws<PdfException>(() => new PdfReader(badOffset));

            string notPdf = Path.Combine(dir, "note.pdf");
            File.WriteAllText(notPdf, "just some text, no PDF at all\n");
            Assert.Throws<PdfException>(() => new PdfReader(notPdf));
        }

        static byte[] Zlib(byte[] data)
        {
            var ms = new MemoryStream();
            // Two zlib header bytes precede the data, because DeflateStream writes raw deflate
            // without a zlib wrapper.
            ms.WriteByte(0x78);
            ms.WriteByte(0x9C);
            // leaveOpen true keeps ms usable after the DeflateStream is disposed, and the dispose
            // flushes the last block.
            using (var z = new DeflateStream(ms, CompressionMode.Compress, true))
                z.Write(data, 0, data.Length);
            uint a = 1, b = 0;
            // Adler-32 over the uncompressed data, modulo 65521. For the single byte 1, a = 2 and
            // b = 2, giving 0x00020002; empty data gives 1.
            foreach (byte x in data) { a = (a + x) % 65521; b = (b + a) % 65521; }
            uint adler = (b << 16) | a;
            // The checksum follows the deflate data, most significant byte first.
            ms.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
            return ms.ToArray();
        }

        static string Ascii85(byte[] data)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < data.Length; i += 4)
            {
                // n is the count of real bytes in this group, 1 to 4, and any missing bytes are
                // padded with zero.
                int n = Math.Min(4, data.Length - i);
                uint v = 0;
                for (int k = 0; k < 4; k++)
                    v = (v << 8) | (k < n ? data[i + k] : 0u);
                var group = new char[5];
                // Five base-85 digits, most significant first, each offset by 33. A group of four
                // zero bytes becomes five '!' because the 'z' shorthand is never used.
                for (int k = 4; k >= 0; k--) { group[k] = (char)(v % 85 + 33); v /= 85; }
                // A partial group of n bytes writes only its first n + 1 digits, so 2 trailing
                // bytes give 3 characters.
                sb.Append(group, 0, n + 1);
            }
            return sb.Append("~>").ToString();
        }

        /// <summary>
        /// Objects 1-4 (catalog, page tree holding the inherited Resources, page, Helvetica with
        /// Differences) in object stream 6; the content (5) as ASCII85 of Flate; cross-reference
        /// stream 7 with W [1 2 1], Flate and PNG Up predictor.
        /// </summary>
        static byte[] HandMadePdf(string content)
        {
            var latin1 = Encoding.GetEncoding(28591);
            string[] objs =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> >>",
                "<< /Type /Page /Parent 2 0 R /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding << /Type /Encoding /BaseEncoding /WinAnsiEncoding /Differences [ 1 /Adieresis /germandbls ] >> >>",
            };
            var header = new StringBuilder();
            var body = new StringBuilder();
            for (int i = 0; i < objs.Length; i++)
            {
                // Each header pair is an object number and its offset into body. The offset is
                // taken before the object is appended, because body grows with each object.
                header.Append(i + 1).Append(' ').Append(body.Length).Append(' ');
                body.Append(objs[i]).Append('\n');
            }
            // header comes right before body, so /First below equals header.Length and the offsets
            // count from there.
            byte[] objStm = Zlib(latin1.GetBytes(header.ToString() + body));

            var file = new MemoryStream();
            Action<string> write = s => { byte[] b = latin1.GetBytes(s); file.Write(b, 0, b.Length); };
            // Indexed by object number. Only 5, 6 and 7 get file offsets, because 1 to 4 live
            // inside object stream 6.
            var offsets = new int[8];
            write("%PDF-1.5\n%\xE2\xE3\xCF\xD3\n");
            offsets[5] = (int)file.Length;
            string a85 = Ascii85(Zlib(latin1.GetBytes(content)));
            // /Length counts only the ASCII85 text; the newline before endstream is outside it.
            // The filters are listed in decoding order, ASCII85 then Flate, the reverse of how the
            // data was built.
            write("5 0 obj\n<< /Length " + a85.Length + " /Filter [/ASCII85Decode /FlateDecode] >>\nstream\n" + a85 + "\nendstream\nendobj\n");
            offsets[6] = (int)file.Length;
            write("6 0 obj\n<< /Type /ObjStm /N 4 /First " + header.Length + " /Length " + objStm.Length + " /Filter /FlateDecode >>\nstream\n");
            file.Write(objStm, 0, objStm.Length);
            write("\nendstream\nendobj\n");
            offsets[7] = (int)file.Length;

            // Object 0 as a type 0 (free) entry.
            var rows = new List<byte[]> { new byte[] { 0, 0, 0, 255 } };
            for (int i = 1; i <= 4; i++)
                rows.Add(new byte[] { 2, 0, 6, (byte)(i - 1) });
            for (int i = 5; i <= 7; i++)
                rows.Add(new byte[] { 1, (byte)(offsets[i] >> 8), (byte)offsets[i], 0 });
            var xref = new MemoryStream();
            byte[] prev = new byte[4];
            foreach (byte[] row in rows)
            {
                // PNG Up predictor: each row starts with filter byte 2 and stores each byte minus
                // the one above it, wrapping at 256, with the first row diffed against zeros. For
                // example, row {2,0,6,1} after {2,0,6,0} is stored as {0,0,0,1}.
                xref.WriteByte(2);
                for (int k = 0; k < 4; k++)
                    xref.WriteByte((byte)(row[k] - prev[k]));
                prev = row;
            }
            byte[] xs = Zlib(xref.ToArray());
            write("7 0 obj\n<< /Type /XRef /Size 8 /Root 1 0 R /W [1 2 1] /Filter /FlateDecode /DecodeParms << /Columns 4 /Predictor 12 >> /Length " + xs.Length + " >>\nstream\n");
            file.Write(xs, 0, xs.Length);
            // startxref points at cross-reference stream object 7, which carries /Root in place of
            // a trailer dictionary.
            write("\nendstream\nendobj\nstartxref\n" + offsets[7] + "\n%%EOF\n");
            return file.ToArray();
        }
    }
}
