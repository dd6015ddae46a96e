using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PdfLL
{
    /// <summary>
    /// One page of the page tree, its dictionary holding the attributes it inherits.
    /// </summary>
    public class PdfPage
    {
        private PdfContents contents;

        internal PdfPage(PdfReader reader, PdfDictionary dict)
        {
            Dictionary = dict;
            contents = new PdfContents(reader, this);
        }

        internal PdfDictionary Dictionary { get; private set; }

        /// <summary>
        /// The page's content streams; a page without any has empty contents.
        /// </summary>
        public PdfContents Contents
        {
            get { return contents; }
        }
    }

    /// <summary>
    /// A page's content streams, read as one.
    /// </summary>
    public class PdfContents
    {
        private PdfReader reader;

        private PdfPage page;

        internal PdfContents(PdfReader reader, PdfPage page)
        {
            this.reader = reader;
            this.page = page;
        }

        private byte[] GetData()
        {
            PdfObject c = reader.GetPdfObject(page.Dictionary[PdfName.Contents]);
            List<PdfObject> parts = new List<PdfObject>();
            if (c is PdfArray)
                parts.AddRange((PdfArray)c);
            else if (c != null)
                parts.Add(c);
            MemoryStream ms = new MemoryStream();
            foreach (PdfObject part in parts)
            {
                PdfStream s = reader.GetPdfObject(part) as PdfStream;
                byte[] d = s == null ? null : reader.DecodeStream(s);
                if (d == null)
                    continue;
                ms.Write(d, 0, d.Length);
                ms.WriteByte((byte)'\n');
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Extracts the text the page's text-showing operators draw, in content-stream order.
        /// Each Tj, TJ, ' and " gives one TextChunk. RawText joins the chunks with a line break
        /// where the baseline changes and, except with DecodeOptions.RawText, a space where the
        /// text was moved along the line; likewise TJ offsets wider than a fifth of an em become
        /// spaces except with DecodeOptions.RawText. Strings are decoded through the font (see
        /// PdfFont); DecodeOptions.None takes each byte as a character.
        /// </summary>
        public ExtractedContent ExtractText(DecodeOptions options)
        {
            ExtractedContent result = new ExtractedContent();
            PdfDictionary resources = reader.GetPdfObject(page.Dictionary[PdfName.Resources]) as PdfDictionary;
            PdfDictionary fonts = resources == null ? null : reader.GetPdfObject(resources[PdfName.Font]) as PdfDictionary;
            Dictionary<PdfName, PdfFont> fontCache = new Dictionary<PdfName, PdfFont>();
            StringBuilder raw = new StringBuilder();
            List<PdfObject> operands = new List<PdfObject>();
            double[] tm = { 1, 0, 0, 1, 0, 0 }, tlm = tm;
            double leading = 0, lastY = double.NaN;
            bool moved = false;
            PdfFont font = null;

            Func<int, double> num = i => i < operands.Count && operands[i] is PdfNumber ? ((PdfNumber)operands[i]).DoubleValue : 0;
            Action<double, double> moveLine = (tx, ty) =>
            {
                tlm = new double[] { tlm[0], tlm[1], tlm[2], tlm[3], tlm[4] + tx * tlm[0] + ty * tlm[2], tlm[5] + tx * tlm[1] + ty * tlm[3] };
                tm = tlm;
                moved = true;
            };
            Func<PdfString, string> decode = s => options == DecodeOptions.None || font == null
                ? Encoding.GetEncoding(28591).GetString(s.ToByteArray()) : font.Decode(s.ToByteArray(), options);
            Action<PdfObject> show = arg =>
            {
                StringBuilder text = new StringBuilder();
                if (arg is PdfString)
                    text.Append(decode((PdfString)arg));
                else if (arg is PdfArray)
                    foreach (PdfObject e in (PdfArray)arg)
                    {
                        if (e is PdfString)
                            text.Append(decode((PdfString)e));
                        else if (e is PdfNumber && ((PdfNumber)e).DoubleValue < -200 && options != DecodeOptions.RawText
                            && text.Length > 0 && text[text.Length - 1] != ' ')
                            text.Append(' ');
                    }
                if (text.Length == 0)
                    return;
                if (raw.Length > 0)
                {
                    if (Math.Abs(tm[5] - lastY) > 1)
                        raw.Append("\n");
                    else if (moved && options != DecodeOptions.RawText && raw[raw.Length - 1] != ' ' && text[0] != ' ')
                        raw.Append(' ');
                }
                result.TextChunks.Add(new TextChunk(text.ToString(), tm[4], tm[5]));
                raw.Append(text);
                lastY = tm[5];
                moved = false;
            };

            PdfLex lex = new PdfLex(GetData(), 0);
            PdfObject o;
            while ((o = lex.ReadObject()) != null)
            {
                PdfToken op = o as PdfToken;
                if (op == null || !op.IsToken)
                {
                    operands.Add(o);
                    continue;
                }
                switch (op.Token)
                {
                    case "BT":
                        tm = tlm = new double[] { 1, 0, 0, 1, 0, 0 };
                        moved = true;
                        break;
                    case "Tf":
                        PdfName name = operands.Count > 0 ? operands[0] as PdfName : null;
                        if (name != null && !fontCache.TryGetValue(name, out font))
                        {
                            PdfDictionary fd = fonts == null ? null : reader.GetPdfObject(fonts[name]) as PdfDictionary;
                            fontCache[name] = font = fd == null ? null : new PdfFont(reader, fd);
                        }
                        break;
                    case "TL":
                        leading = num(0);
                        break;
                    case "Td":
                        moveLine(num(0), num(1));
                        break;
                    case "TD":
                        leading = -num(1);
                        moveLine(num(0), num(1));
                        break;
                    case "Tm":
                        tm = tlm = new double[] { num(0), num(1), num(2), num(3), num(4), num(5) };
                        moved = true;
                        break;
                    case "T*":
                        moveLine(0, -leading);
                        break;
                    case "Tj":
                    case "TJ":
                        if (operands.Count > 0)
                            show(operands[operands.Count - 1]);
                        break;
                    case "'":
                    case "\"":
                        moveLine(0, -leading);
                        if (operands.Count > 0)
                            show(operands[operands.Count - 1]);
                        break;
                    case "ID":
                        lex.SkipInlineImage();
                        break;
                }
                operands.Clear();
            }
            result.RawText = raw.ToString();
            return result;
        }
    }

    /// <summary>
    /// The text of a page: RawText as a whole, and one chunk per text-showing operator.
    /// </summary>
    public class ExtractedContent
    {
        private List<TextChunk> textChunks = new List<TextChunk>();

        public string RawText { get; internal set; }

        public List<TextChunk> TextChunks
        {
            get { return textChunks; }
        }
    }

    /// <summary>
    /// Text shown by one operator, with the text-space origin it was shown at.
    /// </summary>
    public class TextChunk
    {
        internal TextChunk(string text, double x, double y)
        {
            Text = text;
            X = x;
            Y = y;
        }

        public string Text { get; private set; }

        public double X { get; private set; }

        public double Y { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// Maps a font's character codes to Unicode: the ToUnicode CMap first, then the encoding's
    /// Differences (glyph names through the Adobe glyph list), then the base encoding (the font's
    /// own, else the one DecodeOptions names, else StandardEncoding). Type0 fonts use two-byte
    /// codes. A code nothing maps stays as that character.
    /// </summary>
    internal class PdfFont
    {
        private bool twoByte;

        private IDictionary<int, int> toUnicode;

        private Dictionary<int, string> differences = new Dictionary<int, string>();

        private string baseEncoding;

        internal PdfFont(PdfReader reader, PdfDictionary font)
        {
            twoByte = new PdfName("Type0").Equals(font[PdfName.Subtype]);
            PdfStream tu = reader.GetPdfObject(font[PdfName.ToUnicode]) as PdfStream;
            byte[] cmap = tu == null ? null : reader.DecodeStream(tu);
            try
            {
                if (cmap != null)
                    toUnicode = new CMap(cmap, true).ToUnicode;
            }
            catch (Exception)
            {
                // A CMap this parser cannot read leaves the encoding to decode.
            }
            PdfObject enc = reader.GetPdfObject(font[PdfName.Encoding]);
            PdfDictionary encDict = enc as PdfDictionary;
            if (encDict != null)
            {
                enc = reader.GetPdfObject(encDict[new PdfName("BaseEncoding")]);
                PdfArray diffs = reader.GetPdfObject(encDict[PdfName.Differences]) as PdfArray;
                int code = 0;
                if (diffs != null)
                    foreach (PdfObject d in diffs)
                    {
                        if (d is PdfNumber)
                            code = ((PdfNumber)d).IntegerValue;
                        else if (d is PdfName)
                            differences[code++] = d.ToString().Substring(1);
                    }
            }
            if (enc is PdfName)
                baseEncoding = enc.ToString().Substring(1);
        }

        internal string Decode(byte[] bytes, DecodeOptions options)
        {
            StringBuilder sb = new StringBuilder();
            string encoding = baseEncoding ?? (options > DecodeOptions.RawText ? options.ToString() : "StandardEncoding");
            for (int i = 0; i < bytes.Length; i++)
            {
                int code = bytes[i], u;
                string glyph;
                if (twoByte && i + 1 < bytes.Length)
                    code = (code << 8) | bytes[++i];
                if (toUnicode != null && toUnicode.TryGetValue(code, out u))
                    Append(sb, u);
                else if (twoByte)
                    sb.Append((char)code);
                else if (differences.TryGetValue(code, out glyph) && (u = GlyphToUnicode(glyph)) > 0)
                    Append(sb, u);
                else
                {
                    char c = LatinCharSetEncoding.CharCodeToUnicodeChar(code, encoding);
                    sb.Append(c != '\0' ? c : (char)code);
                }
            }
            return sb.ToString();
        }

        private static int GlyphToUnicode(string glyph)
        {
            int u = AdobeGlyphlist.NameToUnicode(glyph);
            if (u < 0 && glyph.Length == 7 && glyph.StartsWith("uni")
                && !int.TryParse(glyph.Substring(3), System.Globalization.NumberStyles.AllowHexSpecifier, null, out u))
                u = -1;
            return u;
        }

        /// <summary>
        /// ToUnicode values are UTF-16BE: a value wider than 16 bits holds two UTF-16 units (a
        /// surrogate pair or two characters).
        /// </summary>
        private static void Append(StringBuilder sb, int u)
        {
            if ((uint)u > 0xFFFF)
                sb.Append((char)((uint)u >> 16));
            if (u != 0)
                sb.Append((char)(u & 0xFFFF));
        }
    }
}
