/*
 * Three PdfFilter subclasses turn stream bytes to and from encoded form: Flate compression, ASCII
 * hex and ASCII base-85. Each overrides the protected Encode and Decode hooks and hands its input
 * bytes to the base constructor, and PdfFilter decides when the hooks run. The two ASCII decoders
 * stop at their end marker ('>' or '~') and skip whitespace. They throw ArgumentException on a
 * character outside their alphabet. The Flate decoder instead falls back to a byte-at-a-time read
 * that keeps whatever was inflated before an error.
 */
#region Using Directives

using System;
using System.IO;
using System.Text;

#endregion

namespace PdfLL.Filters {
    #region Filter Types

    #region FlateDecodeFilter

    class FlateDecodeFilter:PdfFilter {
        protected override byte[] Encode(byte[] data) {
            return FlateEncode(data);
        }

        /// <summary>
        /// A strict inflate returns null only if it threw; the data is then inflated again one byte
        /// at a time, and the output produced before the failure is returned, so damaged streams
        /// still give a partial result.
        /// </summary>
        protected override byte[] Decode(byte[] data) {
            byte[] flatedecoded = FlateDecode(data, true);
            if (flatedecoded==null)
                return FlateDecode(data, false);
            return flatedecoded;
        }

        static byte[] FlateDecode(byte[] inp, bool strict) {
            using (MemoryStream mIn = new MemoryStream(inp)) {
                using (Utils.Zlib.ZInflaterInputStream zIn = new Utils.Zlib.ZInflaterInputStream(mIn)) {
                    using (MemoryStream memStreamIn = new MemoryStream()) {
                        // In lenient mode the one-byte buffer means every byte read before an
                        // exception has already been written to memStreamIn, where a larger buffer
                        // could lose the bytes of the failing call.
                        byte[] buffer = new byte[strict ? 4092 : 1];
                        try {
                            int l;
                            while((l=zIn.Read(buffer, 0, buffer.Length))>0) {
                                memStreamIn.Write(buffer, 0, l);
                            }
                            zIn.Close();
                            // ToArray still works on a closed MemoryStream, so closing first does
                            // not lose the data.
                            memStreamIn.Close();
                            return memStreamIn.ToArray();
                        }catch {
                            if (strict) return null;
                            return memStreamIn.ToArray();
                        }
                    }
                }
            }
        }

        static byte[] FlateEncode(byte[] data) {
            using (MemoryStream stream = new MemoryStream()) {
                Utils.Zlib.ZDeflaterOutputStream deflaterStream = new Utils.Zlib.ZDeflaterOutputStream(stream);
                deflaterStream.Write(data, 0, data.Length);
                // Finish is called before ToArray so that the compressed data is complete when it
                // is read.
                deflaterStream.Finish();
                return stream.ToArray();
            }
        }

        public FlateDecodeFilter(byte[] data)
            : base(data) {
        }
    }
    #endregion

    #region AsciiHexDecodeFilter

    class ASCIIHexDecodeFilter : PdfFilter {
        /// <summary>
        /// Writes two upper-case hex digits per byte and the closing '>'.
        /// </summary>
        protected override byte[] Encode(byte[] data) {
            StringBuilder sb = new StringBuilder(data.Length * 2 + 1);
            foreach (byte b in data)
                sb.Append(b.ToString("X2"));
            sb.Append('>');
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        /// <summary>
        /// Reads hex digit pairs up to '>', skipping whitespace; a last odd digit counts as if
        /// followed by 0.
        /// </summary>
        protected override byte[] Decode(byte[] data) {
            MemoryStream memStream = new MemoryStream();
            int high = -1;
            foreach (byte b in data) {
                if (b == '>')
                    break;
                if (PdfLex.IsWhiteSpace(b))
                    continue;
                // Uri.IsHexDigit accepts 0-9, a-f and A-F.
                int v = Uri.IsHexDigit((char)b) ? Uri.FromHex((char)b) : -1;
                if (v < 0)
                    throw new ArgumentException("Illegal character in ASCIIHexDecode.");
                // high holds the first digit of a pair, or -1 when none is pending; for input "4A
                // 6" the bytes are 0x4A and then 0x60.
                if (high < 0)
                    high = v;
                else {
                    memStream.WriteByte((byte)(high * 16 + v));
                    high = -1;
                }
            }
            if (high >= 0)
                memStream.WriteByte((byte)(high * 16));
            return memStream.ToArray();
        }

        public ASCIIHexDecodeFilter(byte[] data)
            : base(data) {
        }
    }
    #endregion

    #region AsciiDecodeFilter

    class ASCII85DecodeFilter : PdfFilter {
        /// <summary>
        /// These are the same six byte values as the WhiteSpace enum.
        /// </summary>
        private static bool IsWhitespace(int ch) {
            switch (ch) {
                case 0:
                case 9:
                case 10:
                case 12:
                case 13:
                case ' ':
                    return true;

                default:
                    return false;
            }
        }

        protected override byte[] Decode(byte[] data) {
            MemoryStream memStream = new MemoryStream();

            int tildaChar = (byte)'~';
            int z = (byte)'z';
            int state = 0;
            int[] tmp=new int[5];
            int i, j, k;

            for (i = 0; i<data.Length; i++) {
                j = data[i] & 0xFF;
                if (j == tildaChar)
                    break;
                if (IsWhitespace(j))
                    continue;
                // 'z' expands to four zero bytes only at a group boundary; inside a group it
                // reaches the range check and, being 122, throws.
                if (j == z && state == 0) {
                    memStream.WriteByte(0x00);
                    memStream.WriteByte(0x00);
                    memStream.WriteByte(0x00);
                    memStream.WriteByte(0x00);
                    continue;
                } else if (j < 33 || j > 117)
                    throw new ArgumentException("Illegal character in ASCII85Decode.");

                // Characters '!' (33) through 'u' (117) become digits 0 to 84.
                tmp[state++] = j - 33;

                // Five digits form a base-85 number written as four big-endian bytes; for example,
                // digits 0,0,0,1,0 give 85, which is written as 00 00 00 55.
                if (state == 5) {
                    state = 0;
                    var t = 0;
                    for (k=0; k<5; k++)
                        t = t*85 + tmp[k];
                    memStream.WriteByte((byte)(t >> 24));
                    memStream.WriteByte((byte)(t >> 16));
                    memStream.WriteByte((byte)(t >> 8));
                    memStream.WriteByte((byte)t);
                }
            }
            // A leftover group of n digits (2 to 4) yields n-1 bytes taken from the top of a value
            // in which each missing place gets 85 added; a single leftover digit cannot form a
            // byte and throws.
            var t2 = 0;
            if (state == 1)
                throw new ArgumentException("Illegal length in ASCII85Decode.");
            if (state == 2) {
                t2 = tmp[0]*85*85*85*85 + tmp[1]*85*85*85 + 85*85*85 + 85*85 + 85;
                memStream.WriteByte((byte)(t2 >> 24));
            } else if (state == 3) {
                t2 = tmp[0]*85*85*85*85 + tmp[1]*85*85*85 + tmp[2]*85*85 + 85*85 + 85;
                memStream.WriteByte((byte)(t2 >> 24));
                memStream.WriteByte((byte)(t2 >> 16));
            } else if (state == 4) {
                t2 = tmp[0]*85*85*85*85 + tmp[1]*85*85*85 + tmp[2]*85*85 + tmp[3]*85 + 85;
                memStream.WriteByte((byte)(t2 >> 24));
                memStream.WriteByte((byte)(t2 >> 16));
                memStream.WriteByte((byte)(t2 >> 8));
            }

            return memStream.ToArray();
        }

        /// <summary>
        /// Writes each four bytes as five characters from '!' to 'u' ('z' for four zero bytes); a
        /// last group of n bytes gives n+1 characters; the data ends with "~>".
        /// </summary>
        protected override byte[] Encode(byte[] data) {
            StringBuilder sb = new StringBuilder();
            char[] group = new char[5];
            for (int i = 0; i < data.Length; i += 4) {
                int n = Math.Min(4, data.Length - i);
                uint v = 0;
                // A short last group is padded with zero bytes, and only n+1 of its five
                // characters are kept; a single 0x00 byte gives "!!".
                for (int k = 0; k < 4; k++)
                    v = (v << 8) | (k < n ? data[i + k] : 0u);
                // 'z' is written only for a full group of four zero bytes, so a short zero group
                // is spelled out.
                if (v == 0 && n == 4) {
                    sb.Append('z');
                    continue;
                }
                // Digits come out least significant first, so the group is filled from its end.
                for (int k = 4; k >= 0; k--) {
                    group[k] = (char)(v % 85 + 33);
                    v /= 85;
                }
                sb.Append(group, 0, n + 1);
            }
            sb.Append("~>");
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        public ASCII85DecodeFilter(byte[] data)
            : base(data) {
        }
    }
    #endregion

    #endregion
}
