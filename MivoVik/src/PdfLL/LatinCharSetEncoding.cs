/*
 * Reads a text table of Latin characters on first use and indexes each row by its code in four
 * byte encodings and by its Unicode value. Each row becomes a CharSetEncodingEntry, which parses
 * the octal codes and looks up the glyph name in AdobeGlyphlist, so that table is loaded as well.
 * CharCodeToUnicodeChar maps a code in a named encoding to the row's leading character.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;

#endregion

namespace PdfLL {
    internal static class LatinCharSetEncoding {
        /// <summary>
        /// Keyed by the glyph-list value of the row's name; rows whose name is not in the glyph
        /// list are left out.
        /// </summary>
        static Dictionary<int, CharSetEncodingEntry> unicodeToChar = new Dictionary<int, CharSetEncodingEntry>();
        static Dictionary<int, CharSetEncodingEntry> win = new Dictionary<int, CharSetEncodingEntry>();
        static Dictionary<int, CharSetEncodingEntry> mac = new Dictionary<int, CharSetEncodingEntry>();
        static Dictionary<int, CharSetEncodingEntry> std = new Dictionary<int, CharSetEncodingEntry>();
        static Dictionary<int, CharSetEncodingEntry> pdf = new Dictionary<int, CharSetEncodingEntry>();
        /// <summary>
        /// Maps the four encoding names accepted by CharCodeToUnicodeChar to the dictionaries
        /// above; the name must match exactly.
        /// </summary>
        static Dictionary<string, Dictionary<int, CharSetEncodingEntry>> encodings = new Dictionary<string, Dictionary<int, CharSetEncodingEntry>>();
        static List<CharSetEncodingEntry> entries = new List<CharSetEncodingEntry>();

        static LatinCharSetEncoding() {
            using (StringReader reader = new StringReader(Properties.Resources.encoding_latin)) {
                string line=null;
                while ((line=reader.ReadLine()) != null) {
                    try {
                        CharSetEncodingEntry entry = new CharSetEncodingEntry(line);
                        // A zero code means the row has no code in that encoding, so zero never
                        // becomes a key. Add throws on a repeated key, and the catch then leaves
                        // the row out of the later maps and out of entries, while the maps it has
                        // already joined keep it.
                        if (entry.Unicode != 0)
                            unicodeToChar.Add(entry.Unicode, entry);
                        if (entry.WinAnsi != 0)
                            win.Add(entry.WinAnsi, entry);
                        if (entry.Pdf != 0)
                            pdf.Add(entry.Pdf, entry);
                        if (entry.Standard != 0)
                            std.Add(entry.Standard, entry);
                        if (entry.MacRoman != 0)
                            mac.Add(entry.MacRoman, entry);
                        entries.Add(entry);
                    } catch {
                    }
                }
            }
            encodings["WinAnsiEncoding"] = win;
            encodings["MacRomanEncoding"] = mac;
            encodings["StandardEncoding"] = std;
            encodings["PDFDocEncoding"] = pdf;
        }

        /// <summary>
        /// Each property returns the dictionary itself, so any change a caller makes affects every
        /// later lookup.
        /// </summary>
        public static IDictionary<int, CharSetEncodingEntry> WinAnsi {
            get { return win; }
        }

        public static IDictionary<int, CharSetEncodingEntry> MacRoman {
            get { return mac; }
        }

        public static IDictionary<int, CharSetEncodingEntry> Standard {
            get { return std; }
        }

        public static IDictionary<int, CharSetEncodingEntry> PDF {
            get { return pdf; }
        }

        public static IDictionary<int, CharSetEncodingEntry> UnicodeToChar {
            get { return unicodeToChar; }
        }

        /// <summary>
        /// Returns '\0' for an unknown encoding name and for a code missing from that encoding, so
        /// code 0 always gives '\0'. Otherwise it returns the row's first character, not its
        /// glyph-list value.
        /// </summary>
        public static char CharCodeToUnicodeChar(int charCode, string encoding) {
            if (!encodings.ContainsKey(encoding))
                return '\0';
            var map = encodings[encoding];
            if (map.ContainsKey(charCode))
                return map[charCode].UnicodeChar;
            return '\0';
        }

        #region Char Set Entry

        internal class CharSetEncodingEntry {
            string charName="";
            int winAnsiEncoding;
            int macRomanEncoding;
            int stdEncoding;
            int pdfEncoding;
            int[] unicodes;
            char theChar;

            /// <summary>
            /// A row holds six space-separated fields: the character, the glyph name, then the
            /// Standard, MacRoman, WinAnsi and PDF codes in octal. If the name sits at index 2 and
            /// is space or tilde, the row is rebuilt with ' ' or '~' as its character. Any other
            /// field count throws, and the loader skips the row.
            /// </summary>
            public CharSetEncodingEntry(string line) {
                string[] parts = line.Split(' ');
                if (parts.Length != 6) {
                    if (parts[2] == "space")
                        parts = new string[]{ " ", parts[2], parts[3], parts[4], parts[5], parts[6] };
                    else if (parts[2] == "tilde")
                        parts = new string[] { "~", parts[2], parts[3], parts[4], parts[5], parts[6] };
                    else
                        throw new ArgumentException("line");
                }
                theChar = parts[0][0];
                charName = parts[1];
                stdEncoding = OctStrToDecimal(parts[2]);
                macRomanEncoding = OctStrToDecimal(parts[3]);
                winAnsiEncoding = OctStrToDecimal(parts[4]);
                pdfEncoding = OctStrToDecimal(parts[5]);
                int v = AdobeGlyphlist.NameToUnicode(charName);
                if (v != -1)
                    unicodes = new int[] { v };
                else
                    unicodes = null;
            }

            /// <summary>
            /// Reads the digits right to left in base 8, so "101" gives 1 + 0*8 + 1*64 = 65. A lone
            /// character with code 8212 marks a missing code and gives 0.
            /// </summary>
            static int OctStrToDecimal(string s) {
                if (s.Length == 1 && s[0] == 8212)
                    return 0;
                int v = 0;
                int pow = 0;

                for (int i = s.Length-1; i>=0; i--) {
                    int d = int.Parse(s[i].ToString());
                    v += d * (int)Math.Pow(8, pow++);
                }
                return v;
            }

            public int WinAnsi {
                get { return winAnsiEncoding; }
            }

            public int MacRoman {
                get { return macRomanEncoding; }
            }

            public int Standard {
                get { return stdEncoding; }
            }

            public int Pdf {
                get { return pdfEncoding; }
            }

            public string Name {
                get { return charName; }
            }

            public int[] Unicodes {
                get { return unicodes; }
            }

            public int Unicode {
                // '\0' converts to 0 when the name has no glyph-list value, which keeps such rows
                // out of UnicodeToChar.
                get { return unicodes==null || unicodes.Length==0 ? '\0' : unicodes[0];  }
            }

            public char UnicodeChar {
                get { return theChar; }
            }

        }
        #endregion
    }
}
