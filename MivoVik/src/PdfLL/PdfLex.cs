/*
 * Turns a PDF byte buffer into objects one at a time by advancing a single cursor, pos, which
 * callers can read or reset through Position. ReadObject skips whitespace and comments, then
 * chooses by the first byte: names, literal and hex strings, and arrays and dictionaries, whose
 * elements it reads by calling itself. Stray closing brackets and braces come back as
 * one-character tokens. Any other run of regular bytes becomes a number, an indirect reference, a
 * boolean, null or a token. Inline image data is not object syntax, so the caller must call
 * SkipInlineImage right after reading the ID token.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PdfLL
{
    /// <summary>
    /// Reads PDF objects from a byte buffer, for the file itself and for content streams.
    /// Keywords (obj, stream, R-less operators such as Tj) come back as PdfToken; "n g R" comes
    /// back as PdfIndirectReference.
    /// </summary>
    internal class PdfLex
    {
        /// <summary>
        /// The array reference is kept as passed and only read, never written.
        /// </summary>
        private byte[] data;

        private int pos;

        public PdfLex(byte[] data, int pos)
        {
            this.data = data;
            this.pos = pos;
        }

        public int Position
        {
            get { return pos; }
            set { pos = value; }
        }

        public static bool IsWhiteSpace(byte b)
        {
            switch ((WhiteSpace)b)
            {
                case WhiteSpace.Null:
                case WhiteSpace.Tab:
                case WhiteSpace.LF:
                case WhiteSpace.FF:
                case WhiteSpace.CR:
                case WhiteSpace.SP:
                    return true;
            }
            return false;
        }

        public static bool IsDelimiter(byte b)
        {
            switch ((Delimiter)b)
            {
                case Delimiter.LeftPar:
                case Delimiter.RightPar:
                case Delimiter.LT:
                case Delimiter.GT:
                case Delimiter.LeftSqPar:
                case Delimiter.RightSqPar:
                case Delimiter.LeftBr:
                case Delimiter.RightBr:
                case Delimiter.Slash:
                case Delimiter.Percent:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Skips whitespace and comments.
        /// </summary>
        public void SkipWhiteSpace()
        {
            // A comment runs from % to the end of its line. The CR or LF that ends it is consumed
            // as whitespace on the next pass, so consecutive comments are all skipped.
            while (pos < data.Length)
            {
                if (IsWhiteSpace(data[pos]))
                    pos++;
                else if (data[pos] == (byte)Delimiter.Percent)
                    while (pos < data.Length && data[pos] != '\r' && data[pos] != '\n')
                        pos++;
                else
                    break;
            }
        }

        /// <summary>
        /// Reads the run of regular characters at the position (after whitespace); empty at a
        /// delimiter or the end.
        /// </summary>
        private string ReadRegular()
        {
            SkipWhiteSpace();
            StringBuilder sb = new StringBuilder();
            // Each byte becomes the char of the same value, so no text encoding is involved.
            while (pos < data.Length && !IsWhiteSpace(data[pos]) && !IsDelimiter(data[pos]))
                sb.Append((char)data[pos++]);
            return sb.ToString();
        }

        /// <summary>
        /// Reads the next object, or returns null at the end of the data.
        /// </summary>
        public PdfObject ReadObject()
        {
            SkipWhiteSpace();
            if (pos >= data.Length)
                return null;
            byte b = data[pos];
            switch ((char)b)
            {
                case '/':
                    return ReadName();
                case '(':
                    return ReadLiteralString();
                case '[':
                    {
                        pos++;
                        PdfArray arr = new PdfArray();
                        while (true)
                        {
                            SkipWhiteSpace();
                            // The closing bracket is checked before an element is read; otherwise
                            // ReadObject would return it as a token and it would be added to the
                            // array. Nested arrays recurse and consume their own bracket.
                            if (pos < data.Length && data[pos] == ']')
                            {
                                pos++;
                                return arr;
                            }
                            PdfObject o = ReadObject();
                            // Reaching the end of the data inside an array throws instead of
                            // returning a partial array.
                            if (o == null)
                                throw new PdfException("Unterminated array");
                            arr.Add(o);
                        }
                    }
                case '<':
                    if (pos + 1 < data.Length && data[pos + 1] == '<')
                    {
                        pos += 2;
                        PdfDictionary dict = new PdfDictionary();
                        while (true)
                        {
                            SkipWhiteSpace();
                            if (pos + 1 < data.Length && data[pos] == '>' && data[pos + 1] == '>')
                            {
                                pos += 2;
                                return dict;
                            }
                            // Keys must be names: any other key, or the end of the data before
                            // '>>', throws. A repeated key keeps its last value.
                            PdfName key = ReadObject() as PdfName;
                            PdfObject value = ReadObject();
                            if (key == null || value == null)
                                throw new PdfException("Invalid dictionary");
                            dict[key] = value;
                        }
                    }
                    else
                    {
                        // Every byte up to '>' is collected unchanged, whitespace included.
                        // Turning the digits into bytes is left to PdfString.HexDecode.
                        List<int> hex = new List<int>();
                        pos++;
                        while (pos < data.Length && data[pos] != '>')
                            hex.Add(data[pos++]);
                        pos++;
                        return new PdfString(PdfString.HexDecode(hex), true);
                    }
                case ']':
                case ')':
                case '>':
                case '{':
                case '}':
                    pos++;
                    return new PdfToken(((char)b).ToString());
            }

            string s = ReadRegular();
            double d;
            // Only a run that starts like a number is parsed as one. The invariant culture keeps
            // '.' as the decimal point whatever the machine's locale.
            if ((char.IsDigit(s[0]) || s[0] == '-' || s[0] == '+' || s[0] == '.')
                && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                if (s.IndexOf('.') >= 0)
                    return new PdfNumber(d, true);
                // An integer may start "n g R".
                int save = pos;
                // Looks ahead for a generation number followed by R, so "12 0 R" gives a reference
                // to object 12, generation 0. NumberStyles.None admits digits only, so a signed
                // generation fails.
                string gen = ReadRegular();
                int g;
                if (d >= 0 && gen.Length > 0 && int.TryParse(gen, NumberStyles.None, CultureInfo.InvariantCulture, out g)
                    && ReadRegular() == "R")
                    return new PdfIndirectReference((int)d, g);
                // A failed look-ahead, as in "12 0 Td", moves the cursor back to just after the
                // first number, so the 0 is read again as the next object.
                pos = save;
                return new PdfNumber(d, false);
            }
            if (s == "true" || s == "false")
                return new PdfBoolean(s == "true");
            if (s == "null")
                return new PdfNull();
            // Every other run, such as obj, BT or Tj, comes back as a keyword token.
            return new PdfToken(s);
        }

        private PdfName ReadName()
        {
            pos++;
            StringBuilder sb = new StringBuilder("/");
            while (pos < data.Length && !IsWhiteSpace(data[pos]) && !IsDelimiter(data[pos]))
            {
                int v;
                // A '#' followed by two hex digits stands for one byte, so /A#20B reads as "/A B".
                // A '#' without two valid digits is kept as it is.
                if (data[pos] == '#' && pos + 2 < data.Length
                    && int.TryParse(Encoding.ASCII.GetString(data, pos + 1, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out v))
                {
                    sb.Append((char)v);
                    pos += 3;
                }
                else
                    sb.Append((char)data[pos++]);
            }
            return new PdfName(sb.ToString());
        }

        private PdfString ReadLiteralString()
        {
            pos++;
            List<int> bytes = new List<int>();
            // depth counts unescaped parentheses so that balanced pairs inside the string are
            // kept: (a(b)c) gives a(b)c.
            int depth = 1;
            while (pos < data.Length)
            {
                byte c = data[pos++];
                // A backslash as the last byte of the data is kept as an ordinary byte.
                if (c == '\\' && pos < data.Length)
                {
                    c = data[pos++];
                    switch ((char)c)
                    {
                        case 'n': bytes.Add('\n'); break;
                        case 'r': bytes.Add('\r'); break;
                        case 't': bytes.Add('\t'); break;
                        case 'b': bytes.Add('\b'); break;
                        case 'f': bytes.Add('\f'); break;
                        // A backslash at a line end continues the string and adds nothing; for CR
                        // LF, both bytes are skipped.
                        case '\r':
                            if (pos < data.Length && data[pos] == '\n')
                                pos++;
                            break;
                        case '\n':
                            break;
                        default:
                            // Up to three octal digits form one byte: \101 gives 65, and \0053
                            // gives 5 followed by '3'. The mask keeps the low eight bits, so \777
                            // gives 255.
                            if (c >= '0' && c <= '7')
                            {
                                int v = c - '0';
                                for (int k = 0; k < 2 && pos < data.Length && data[pos] >= '0' && data[pos] <= '7'; k++)
                                    v = v * 8 + (data[pos++] - '0');
                                bytes.Add(v & 0xFF);
                            }
                            else
                                bytes.Add(c);
                            break;
                    }
                }
                else if (c == '(')
                {
                    depth++;
                    bytes.Add(c);
                }
                else if (c == ')')
                {
                    if (--depth == 0)
                        break;
                    bytes.Add(c);
                }
                else
                    bytes.Add(c);
            }
            // Data that ends before the closing parenthesis yields the bytes read so far, with no
            // error.
            return new PdfString(bytes.ToArray(), false);
        }

        /// <summary>
        /// Skips an inline image's data, after the ID operator, up to and including its EI.
        /// </summary>
        public void SkipInlineImage()
        {
            // Steps over the single byte that follows the ID token.
            pos++;
            while (pos + 1 < data.Length)
            {
                // EI counts only with whitespace before it and whitespace or the end of data after
                // it, which keeps the letters EI inside image bytes from ending the skip in most
                // cases.
                if (data[pos] == 'E' && data[pos + 1] == 'I' && IsWhiteSpace(data[pos - 1])
                    && (pos + 2 >= data.Length || IsWhiteSpace(data[pos + 2])))
                {
                    pos += 2;
                    return;
                }
                pos++;
            }
            // With no matching EI, the rest of the data is skipped and the next ReadObject returns
            // null.
            pos = data.Length;
        }

        /// <summary>
        /// Index of the last occurrence of the ASCII text, or -1.
        /// </summary>
        public static int LastIndexOf(byte[] data, string text, int from)
        {
            // A match must end at or before from, so passing data.Length finds the last whole
            // occurrence.
            for (int i = from - text.Length; i >= 0; i--)
                if (Matches(data, i, text))
                    return i;
            return -1;
        }

        public static int IndexOf(byte[] data, string text, int from)
        {
            for (int i = from; i + text.Length <= data.Length; i++)
                if (Matches(data, i, text))
                    return i;
            return -1;
        }

        public static bool Matches(byte[] data, int at, string text)
        {
            // Out-of-range positions give false instead of throwing. Each byte is compared with
            // the char's code, so only characters up to 255 can ever match.
            if (at < 0 || at + text.Length > data.Length)
                return false;
            for (int j = 0; j < text.Length; j++)
                if (data[at + j] != text[j])
                    return false;
            return true;
        }
    }
}
