/*
 * Builds a code-to-value table from the text of a PDF CMap and uses it to turn encoded strings
 * into text. Every constructor passes its input to the string constructor. That constructor walks
 * the text line by line with a small state machine over bfchar/cidchar and bfrange/cidrange blocks
 * and fills one dictionary. The toUnicode flag chosen at construction decides whether destinations
 * are read as hex Unicode values or as decimal CIDs. The Decode overloads read only that
 * dictionary, first trying one-byte codes and falling back to two-byte codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PdfLL
{
    class CMap
    {
        enum GroupType
        {
            None,
            Char,
            Range,
        }
        const string beginbfrange = "beginbfrange";
        const string endbfrange = "endbfrange";

        const string begincidrange = "begincidrange";
        const string endcidrange = "endcidrange";

        const string beginbfchar = "beginbfchar";
        const string endbfchar = "endbfchar";

        const string begincidchar = "begincidchar";
        const string endcidchar = "endcidchar";

        const string begincodespacerange = "begincodespacerange";
        const string endcodespacerange = "endcodespacerange";
        /// <summary>
        /// Parses a hex word into an int; eight digits fit, and a value with the top bit set comes
        /// out negative. A non-hex word or a value too large for 32 bits throws, and the exception
        /// propagates to the constructor or Decode caller.
        /// </summary>
        private int HexToInt(string hex)
        {
            try
            {
                return int.Parse( hex,
                    System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Maps each source code to its destination; only the constructor fills it, and every
        /// Decode overload reads it through ToUnicode.
        /// </summary>
        private Dictionary<int, int> cidToUnicode = new Dictionary<int, int>();

        private CMap(bool toUnicode)
        {
            this.toUnicode = toUnicode;
        }
        private bool toUnicode;
        /// <summary>
        /// Parsing fails with InvalidOperationException on a begin inside an open block, an end
        /// with no open block, or a data line with the wrong number of words; lines outside any
        /// block, such as codespace ranges and headers, are ignored.
        /// </summary>
        public CMap(string data, bool toUnicode)
            : this(toUnicode)
        {
            StringReader reader = new StringReader(data);
            string line = null;
            GroupType process = GroupType.None;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Contains(beginbfchar) || line.Contains(begincidchar))
                {
                    if (process != GroupType.None)
                    {
                        throw new InvalidOperationException();
                    }
                    process = GroupType.Char;
                }
                else if (line.Contains(beginbfrange) || line.Contains(begincidrange))
                {
                    if (process != GroupType.None)
                    {
                        throw new InvalidOperationException();
                    }
                    process = GroupType.Range;
                }
                else if (line.Contains(endbfchar) || line.Contains(endbfrange)
                    || line.Contains(endcidchar) || line.Contains(endcidrange))
                {
                    if (process == GroupType.None)
                    {
                        throw new InvalidOperationException();
                    }
                    process = GroupType.None;
                }
                else
                {
                    string[] words = null;
                    if (process != GroupType.None)
                    {
                        // Splitting on '>' as well as whitespace lets both "<01> <0041>" and
                        // "<01><0041>" yield two words; the leading '<' is stripped in the loop
                        // below.
                        words = line.Split(new char[] { ' ', '\t', '>' },
                            StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < words.Length; i++)
                        {
                            words[i] = words[i].TrimStart(new char[] { '<' }).TrimEnd(new char[] { '>' }).Trim();
                        }
                    }
                    switch (process)
                    {
                        // A char entry maps one source code; without toUnicode the destination is
                        // a decimal CID, e.g. "<0003> 17" maps code 3 to 17.
                        case GroupType.Char:
                            if (words.Length != 2)
                            {
                                throw new InvalidOperationException();
                            }

                            // A later entry for the same code overwrites an earlier one. A longer
                            // destination keeps its first two UTF-16 units.
                            cidToUnicode[HexToInt(words[0])] = toUnicode
                                ? HexToInt(words[1].Length > 8 ? words[1].Substring(0, 8) : words[1])
                                : int.Parse(words[1]);
                            break;
                        case GroupType.Range:
                            if (words.Length != 3)
                            {
                                throw new InvalidOperationException();
                            }
                            // Consecutive codes get consecutive values: <0020> <0022> <0041> maps
                            // 0x20, 0x21 and 0x22 to 0x41, 0x42 and 0x43; an end below start adds
                            // nothing.
                            int start = HexToInt(words[0]);
                            int end = HexToInt(words[1]);
                            // a range covers at most the codes of a two-byte code space.
                            if ((long)end - start > 0xFFFF)
                            {
                                throw new InvalidOperationException();
                            }
                            // special case, because of int.Parse.
                            // <0023><0030><04B67271>
                            int uni = toUnicode
                                ? HexToInt(words[2]) : int.Parse(words[2]);

                            // A long counter keeps i <= end from wrapping around when end is
                            // int.MaxValue.
                            for (long i = start; i <= end; i++)
                            {
                                cidToUnicode[(int)i] =
                                    uni++;
                            }
                            break;
                        default:
                            continue;
                    }

                }
            }
        }
        /// <summary>
        /// Bytes are read as ASCII, one character per byte.
        /// </summary>
        public CMap(byte[] data, bool toUnicode)
            : this(Encoding.ASCII.GetString(data), toUnicode)
        {
        }
        public CMap(Stream stm, bool toUnicode)
            : this(new StreamReader(stm).ReadToEnd(), toUnicode)
        {
        }
        /// <summary>
        /// Returns the same dictionary instance, not a copy, so changes made through it affect
        /// later Decode calls.
        /// </summary>
        public IDictionary<int, int> ToUnicode
        {
            get
            {
                return cidToUnicode;
            }
        }
        /// <summary>
        /// Tries each byte as a one-byte code; at the first unmapped byte it discards that attempt
        /// and rereads the data as big-endian byte pairs, skipping unmapped pairs and any odd
        /// trailing byte. E.g. with 0x01 unmapped, bytes 01 41 become code 0x0141. Each value is
        /// cast to char, so only its low 16 bits survive: 0x04B67271 yields U+7271.
        /// </summary>
        public string Decode(byte[] data)
        {
            string result = "";
            bool onetwo = false;
            for (int i = 0; i < data.Length; i++)
            {
                // Formatting to hex and parsing back yields the byte's own value, e.g. 0x4A
                // becomes "4A", which parses to 74.
                string t = string.Format("{0:X}", data[i]);
                int c = HexToInt( t );
                if (ToUnicode.ContainsKey(c))
                {
                    result = result + (char)(ToUnicode[c]);
                }
                else
                {
                    result = result + "";
                    onetwo = true;
                    break;
                }
            }
            if (onetwo)
            {
                result = "";
                for (int i = 0; i < data.Length - 1; i += 2)
                {
                    string t = string.Format("{0:X2}{1:X2}", data[i], data[i + 1]);
                    int c =  HexToInt( t );
                    if (ToUnicode.ContainsKey(c))
                    {
                        result = result + (char)(ToUnicode[c]);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Uses the same two-pass scheme over integer codes. In the pair pass each int is written
        /// as at least two hex digits and the two are joined, so 0x01 and 0x41 give 0x0141, while
        /// ints above 0xFF widen the joined string.
        /// </summary>
        public string Decode(int[] data)
        {
            string result = "";
            bool onetwo = false;
            for (int i = 0; i < data.Length; i++)
            {
                int c = data[i];
                if (ToUnicode.ContainsKey(c))
                {
                    result = result + (char)(ToUnicode[c]);
                }
                else
                {
                    result = result + "";
                    onetwo = true;
                    break;
                }
            }
            if (onetwo)
            {
                result = "";
                for (int i = 0; i < data.Length - 1; i += 2)
                {
                    string t = string.Format("{0:X2}{1:X2}", data[i], data[i + 1]);
                    int c = HexToInt(t);
                    if (ToUnicode.ContainsKey(c))
                    {
                        result = result + (char)(ToUnicode[c]);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Each character becomes one ASCII byte before decoding, so this suits strings that hold
        /// raw code bytes.
        /// </summary>
        public string Decode(string data)
        {
            return Decode(Encoding.ASCII.GetBytes(data));
        }
    }
}
