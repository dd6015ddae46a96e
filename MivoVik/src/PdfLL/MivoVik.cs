using System;
using System.Collections.Generic;
using System.Text;

using PdfLL;
using PdfLL.Filters;

namespace PdfLL
{
    /// <summary>
    /// Represents a PDF token.
    /// </summary>
    internal class PdfToken : PdfObject, IEquatable<PdfKeyword>
    {
        /// <summary>
        /// A token holds either a parsed object or a raw keyword string. The constructors set
        /// exactly one of them.
        /// </summary>
        private PdfObject obj;

        private string token;

        /// <summary>
        /// Creates a PdfToken instance that contains a PdfObject.
        /// </summary>
        /// <param name="obj"></param>
        public PdfToken(PdfObject obj)
        {
            this.obj = obj;
        }

        /// <summary>
        /// Creates a PdfToken instance that contains the specified token bytes.
        /// </summary>
        /// <param name="token">A list of bytes</param>
        public PdfToken(string token)
        {
            this.token = token;
        }

        /// <summary>
        /// Gets the inner PdfObject instance this token contains. Returns null if the instance does not contain a PdfObject.
        /// </summary>
        public PdfObject Obj
        {
            get { return obj; }
        }

        /// <summary>
        /// Gets a the value of the inner tokens bytes. Returns null if the instance does not contain a list of token bytes.
        /// </summary>
        public string Token
        {
            get { return token; }
        }

        public override string ToString()
        {
            // The object takes precedence over the raw text. An instance with neither gives the
            // placeholder text.
            if (obj != null)
                return obj.ToString();
            else if (token != null)
                return token;
            else
                return "UNKNOWN TOKEN";
        }

        public bool IsEmpty
        {
            get { return obj == null && String.IsNullOrEmpty(token); }
        }

        public override bool IsString
        {
            get { return obj != null && obj.IsString; }
        }

        public override bool IsName
        {
            get { return obj != null && obj.IsName; }
        }

        public override bool IsNumber
        {
            get { return obj != null && obj.IsNumber; }
        }

        public override bool IsToken
        {
            // An empty string does not count as a token, which matches IsEmpty.
            get { return !String.IsNullOrEmpty(token); }
        }

        public override bool IsArray
        {
            get { return obj != null && obj.IsArray; }
        }

        public override bool IsDictionary
        {
            get { return obj != null && obj.IsDictionary; }
        }

        public override bool IsIndirectReference
        {
            get { return obj != null && obj.IsIndirectReference; }
        }


        /// <summary>
        /// Returns true if this instance is token, and the tokens value equals the PDF keyword parameter value.
        /// </summary>
        /// <param name="other">A PdfKeyword, matched against the token value of this instance.</param>
        /// <returns></returns>
        public bool Equals(PdfKeyword other)
        {
            // The match is ordinal and case-sensitive on the raw text. For example, "Tj" does not
            // match TJ.
            return IsToken && other != null && other.Equals(Token);
        }
    }

    /// <summary>
    /// PDF null.
    /// </summary>
    internal class PdfNull : PdfObject
    {
        public PdfNull()
        {
        }

        public override string ToString()
        {
            return "null";
        }
    }

    /// <summary>
    /// PDF boolean.
    /// </summary>
    internal class PdfBoolean : PdfObject
    {
        private bool value;
        
        /// <summary>
        /// Creates a PDF boolean with the specified value.
        /// </summary>
        /// <param name="value"></param>
        public PdfBoolean(bool value)
        {
            this.value = value;
        }

        /// <summary>
        /// Creates a PDF boolean instance with <code>false</code> value.
        /// </summary>
        public PdfBoolean()
            : this(false)
        { }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    /// <summary>
    /// PDF number object.
    /// </summary>
    internal class PdfNumber : PdfObject
    {
        private double nr;

        private bool isDouble;

        /// <summary>
        /// Creates a PdfNumber instance with the specified double value.
        /// </summary>
        /// <param name="d">A value typed double.</param>
        public PdfNumber(double d)
        {
            nr = d;
            isDouble = true;
        }

        /// <summary>
        /// Creates a PdfNumber instance with the specified double value.
        /// </summary>
        /// <param name="d">The number value.</param>
        /// <param name="isDouble">Indicates whether this number is a double or an integer.</param>
        public PdfNumber(double d, bool isDouble)
            : this(d)
        {
            this.isDouble = isDouble;
        }

        /// <summary>
        /// Creates a PdfNumber instance with the specified integer value.
        /// </summary>
        /// <param name="d">An value typed integer.</param>
        public PdfNumber(int d)
            : this((double)d)
        {
        }

        public double DoubleValue
        {
            get { return nr; }
            set { nr = value; }
        }

        public int IntegerValue
        {
            // The cast truncates toward zero: 2.7 gives 2 and -2.7 gives -2. Values outside the
            // int range do not give a meaningful result.
            get { return (int)nr; }
            // Setting the value this way leaves the isDouble flag unchanged.
            set { nr = value; }
        }


        public bool IsInteger
        {
            get { return !isDouble; }
        }

        public bool IsDouble
        {
            get { return isDouble; }
        }

        public bool IsPositiveInteger
        {
            get { return IsInteger && IntegerValue > 0; }
        }

        public bool IsPositiveIntegerOrZero
        {
            get { return IsInteger && IntegerValue >= 0; }
        }


        /// <summary>
        /// Derived PdfNumber classes may return false here.
        /// </summary>
        public bool IsValid
        {
            // The check compares exact types, so only InvalidPdfNumber itself reports false, not
            // types derived from it.
            get { return !(GetType() == typeof(InvalidPdfNumber)); }
        }

        public override string ToString()
        {
            if (isDouble)
                return String.Format("{0} (floating point)", nr);
            else
                return String.Format("{0} (integer)", (int)nr);
        }

        public override int GetHashCode()
        {
            return nr.GetHashCode();
        }

        /// <summary>
        /// Only the numeric value is compared, not the integer/double flag, so 3 and 3.0 are equal.
        /// The hash is taken from the same value, which keeps it consistent with Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj is PdfNumber && ((PdfNumber)obj).nr == nr;
        }

        /// <summary>
        /// This returns one shared instance. Its value is 0, so it also compares equal to any other
        /// zero PdfNumber.
        /// </summary>
        public static PdfNumber Invalid
        {
            get { return invalidNumber; }
        }

        private static InvalidPdfNumber invalidNumber = new InvalidPdfNumber();
    }

    internal class InvalidPdfNumber : PdfNumber
    {
        public InvalidPdfNumber()
            : base(0)
        { }
    }


    /// <summary>
    /// PDF string object.
    /// </summary>
    internal class PdfString : PdfObject
    {
        private List<int> raw;

        private bool isHex;

        /// <summary>
        /// Returns a decoded representation of a sequence of bytes in ASCII-HEX encoding.
        /// </summary>
        /// <param name="raw">A list of bytes in ASCII-HEX encoding.</param>
        /// <returns></returns>
        internal static string HexDecodeStr(List<int> raw)
        {
            // Non-whitespace bytes are taken in pairs and each pair becomes one char. For example,
            // "4 1 6 2" gives the pairs "41" and "62", which become 0x41 and 0x62. A trailing
            // unpaired digit is dropped.
            string str = "";
            int j = 0;
            char c = '\0';
            char d = '\0';
            foreach (var n in raw)
            {
                byte b = (byte)n;
                if (PdfLex.IsWhiteSpace(b))
                    continue;

                if (j % 2 == 0)
                {
                    c = (char)b;
                }
                else
                {
                    d = (char)b;

                    string hex = c.ToString();
                    hex += d.ToString();

                    // Unlike HexDecode, a pair that is not valid hex lets the FormatException from
                    // int.Parse propagate.
                    char q = (char)int.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                    str += q;
                }

                j++;
            }

            return str;
        }

        /// <summary>
        /// Returns a decoded representation of a sequence of bytes in ASCII-HEX encoding.
        /// </summary>
        /// <param name="raw">A list of bytes in ASCII-HEX encoding.</param>
        /// <returns></returns>
        internal static int[] HexDecode(List<int> raw)
        {
            List<int> ls = new List<int>();

            int j = 0;
            char c = '\0';
            char d = '\0';
            foreach (var n in raw)
            {
                byte b = (byte)n;
                if (PdfLex.IsWhiteSpace(b))
                    continue;

                if (j % 2 == 0)
                {
                    c = (char)b;
                }
                else
                {
                    d = (char)b;

                    string hex = c.ToString();
                    hex += d.ToString();

                    // A pair that fails to parse is silently skipped, so the output can be shorter
                    // than half the digit count.
                    try
                    {
                        char q = (char)int.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                        ls.Add(q);
                    }
                    catch (Exception)
                    { }
                }

                j++;
            }

            return ls.ToArray();
        }

        internal static string UtfDecode(List<int> raw)
        {
            // Each int is cast to byte, so only its low 8 bits survive. For example, 0x141 becomes
            // 0x41.
            byte[] rw = new byte[raw.Count];
            for (int j = 0; j < raw.Count; j++)
                rw[j] = (byte)raw[j];

            // Bytes starting with the FE FF marker are read as UTF-16BE; other bytes map one to one
            // to chars (Latin-1, as PdfPage reads plain text).
            if (rw.Length >= 2 && rw[0] == 0xFE && rw[1] == 0xFF)
                return Encoding.BigEndianUnicode.GetString(rw, 2, rw.Length - 2);
            return Encoding.GetEncoding(28591).GetString(rw);
        }

        /// <summary>
        /// Internal.
        /// </summary>
        internal PdfString(int[] rawBytes, bool hex)
        {
            // The bytes are copied into a new list, so later changes to the caller's array do not
            // affect this string.
            raw = new List<int>(rawBytes);
            isHex = hex;
        }

        /// <summary>
        /// Gets a list of the raw bytes of this string.
        /// </summary>
        public int[] RawBytes
        {
            get
            {
                // Each call returns a fresh copy, so changes to the result do not alter the
                // string.
                return raw.ToArray();
            }
        }

        /// <summary>
        /// Gets a .NET string equal to the value of the PDF string.
        /// </summary>
        /// <returns></returns>
        public string GetDecoded()
        {
            // The decoding does not depend on isHex. It only uses the stored bytes, which the
            // caller must already have hex-decoded if needed.
            return UtfDecode(raw);
        }

        public byte[] ToByteArray()
        {
            byte[] ret = new byte[raw.Count];
            for (int j = 0; j < ret.Length; j++)
                ret[j] = (byte)raw[j];
            return ret;
        }
    }


    /// <summary>
    /// PDF name object.
    /// </summary>
    internal class PdfName : PdfObject
    {
        /// <summary>
        /// Creates a PdfName instance with the specified name.
        /// </summary>
        /// <param name="name">A non-empty .NET string.</param>
        public PdfName(string name)
        {
            // Null or empty input throws. A name made only of slashes passes this check and stores
            // "/".
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            // Every leading slash is trimmed and exactly one slash is prepended, so "Type",
            // "/Type" and "//Type" all store "/Type" and compare equal.
            this.name = '/' + name.TrimStart(new char[] { '/' });
        }
        private string name = "";

        public override string ToString()
        {
            return name;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj is PdfName && ((PdfName)obj).name == name;
        }

        public override int GetHashCode()
        {
            return name.GetHashCode();
        }

        public static PdfName Type = new PdfName("Type");
        public static PdfName Kids = new PdfName("Kids");
        public static PdfName Page = new PdfName("Page");
        public static PdfName Pages = new PdfName("Pages");
        public static PdfName Count = new PdfName("Count");
        public static PdfName Info = new PdfName("Info");
        public static PdfName Root = new PdfName("Root");
        public static PdfName Size = new PdfName("Size");
        public static PdfName Prev = new PdfName("Prev");
        public static PdfName Length = new PdfName("Length");
        public static PdfName Filter = new PdfName("Filter");
        public static PdfName FFilter = new PdfName("FFilter");
        public static PdfName FlateDecode = new PdfName("FlateDecode");
        public static PdfName F = new PdfName("F");
        public static PdfName Subtype = new PdfName("Subtype");
        public static PdfName S = new PdfName("S");

        public static PdfName Contents = new PdfName("Contents");
        public static PdfName Resources = new PdfName("Resources");
        public static PdfName Font = new PdfName("Font");
        public static PdfName ToUnicode = new PdfName("ToUnicode");
        public static PdfName Encoding = new PdfName("Encoding");
        public static PdfName MacRomanEncoding = new PdfName("MacRomanEncoding");
        public static PdfName MacExpertEncoding = new PdfName("MacExpertEncoding");
        public static PdfName WinAnsiEncoding = new PdfName("WinAnsiEncoding");
        public static PdfName Differences = new PdfName("Differences");
        public static PdfName IdentityH = new PdfName("Identity-H");
        public static PdfName IdentityV = new PdfName("Identity-V");

        public static PdfName Encrypt = new PdfName("Encrypt");
        public static PdfName Standard = new PdfName("Standard");
        public static PdfName V = new PdfName("V");
        public static PdfName R = new PdfName("R");
        public static PdfName O = new PdfName("O");
        public static PdfName P = new PdfName("P");
        public static PdfName U = new PdfName("U");
        public static PdfName EncryptMetadata = new PdfName("EncryptMetadata");
        public static PdfName ID = new PdfName("ID");

        public static PdfName Metadata = new PdfName("Metadata");
    }


    /// <summary>
    /// PDF array.
    /// </summary>
    internal class PdfArray : PdfObject, IList<PdfObject>
    {
        private List<PdfObject> items = new List<PdfObject>();

        #region IList<PdfObject> Members

        public int IndexOf(PdfObject item)
        {
            return items.IndexOf(item);
        }

        public void Insert(int index, PdfObject item)
        {
            items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public PdfObject this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                items[index] = value;
            }
        }

        #endregion

        #region ICollection<PdfObject> Members

        public void Add(PdfObject item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(PdfObject item)
        {
            return items.Contains(item);
        }

        public void CopyTo(PdfObject[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(PdfObject item)
        {
            return items.Remove(item);
        }

        #endregion

        #region IEnumerable<PdfObject> Members

        public IEnumerator<PdfObject> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion
    }


    /// <summary>
    /// PDF stream object.
    /// </summary>
    internal class PdfStream : PdfDictionary
    {
        /// <summary>
        /// Creates an empty PdfStream instance.
        /// </summary>
        public PdfStream()
        { }

        /// <summary>
        /// Creates an empty PdfStream instance with the specified dictionary values.
        /// </summary>
        /// <param name="dict"></param>
        public PdfStream(PdfDictionary dict)
        {
            // The dictionary entries are copied in, but no data or reader is set, so Decode on a
            // compressed stream made this way cannot resolve the filters.
            this.CopyFrom(dict);
        }

        /// <summary>
        /// Creates a PdfStream instance.
        /// </summary>
        /// <param name="dict">The streams dictionary contents.</param>
        /// <param name="data">The streams, possibly filter-encoded, data.</param>
        /// <param name="reader">The reader associated with the stream instance.</param>
        public PdfStream(PdfDictionary dict, byte[] data, PdfReader reader)
            : this(dict)
        {
            rawData = data;
            this.reader = reader;
        }

        private byte[] rawData;

        private PdfReader reader;

        /// <summary>
        /// Gets or sets the raw data of this PDF stream instance.
        /// </summary>
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        /// <summary>
        /// Get the decoded representation of the streams data.
        /// </summary>
        /// <returns></returns>
        public byte[] Decode()
        {
            // Raw data must be compressed.
            if (IsCompressed)
            {
                // Get filters applied to the data.
                if (ContainsKey(PdfName.Filter))
                {
                    // The Filter value may be an indirect reference, so it is resolved through the
                    // reader first. This requires a reader, which only the three-argument
                    // constructor sets.
                    var filtObj = reader.GetPdfObject(this[PdfName.Filter]);
                    if (filtObj == null)
                    {
                        return null;
                    }

                    // Apply an array of filters.
                    var filters = filtObj as PdfArray;
                    // Array filters run left to right, and each output feeds the next filter. For
                    // example, [/ASCII85Decode /FlateDecode] first undoes ASCII85 and then
                    // inflates the result.
                    if (filters != null)
                    {
                        byte[] dat = rawData;
                        // Every element is cast to PdfName, so a non-name element throws
                        // InvalidCastException instead of being skipped.
                        foreach (PdfName name in filters)
                        {
                            if (name.Equals(PdfName.FlateDecode))
                            {
                                // New flate decode filter instance.
                                FlateDecodeFilter filt = new FlateDecodeFilter(dat);
                                // The filter constructor throws ArgumentNullException when the
                                // current data is null or empty, including when an earlier filter
                                // produced no bytes.
                                dat = filt.Decode();
                            }
                            else if (name.Equals(new PdfName("ASCII85Decode")))
                            {
                                ASCII85DecodeFilter filt = new ASCII85DecodeFilter(dat);
                                dat = filt.Decode();
                            }
                            else
                            {
                                // A single unrecognised name in the array discards all work done
                                // so far and yields null, not partially decoded data.
                                return null; // Unsupported filter.
                            }
                        }

                        return dat;
                    }
                    else if (filtObj.IsName)
                    {
                        // Apply one filter.
                        if (filtObj.Equals(PdfName.FlateDecode))
                        {
                            // A lone filter name other than FlateDecode falls through to the final
                            // null, so ASCII85Decode is only honoured inside an array.
                            FlateDecodeFilter filt = new FlateDecodeFilter(rawData);
                            return filt.Decode();
                        }
                    }
                }
            }
            else
            {
                return rawData;
            }

            // This is reached when the stream is compressed but has no usable Filter, for example
            // when only FFilter is present.
            return null;
        }

        public bool IsCompressed
        {
            // The presence of either key counts as compressed, even when its value is an empty
            // array.
            get { return ContainsKey(PdfName.Filter) || ContainsKey(PdfName.FFilter); }
        }

        public bool IsExternal
        {
            get
            {
                // The F key marks the data as held in an external file, so rawData is not
                // necessarily the content.
                return ContainsKey(PdfName.F);
            }
        }
    }


    /// <summary>
    /// PDF indirect reference.
    /// </summary>
    internal class PdfIndirectReference : PdfObject
    {
        private int nr;

        private int gen;

        /// <summary>
        /// Creates a new PdfIndirectReference instance.
        /// </summary>
        /// <param name="nr">The reference number.</param>
        /// <param name="gen">The generation number.</param>
        public PdfIndirectReference(int nr, int gen)
        {
            this.nr = nr;
            this.gen = gen;
        }

        public override string ToString()
        {
            // This is the "nr gen R" reference form. For example, 12 0 gives "12 0 R".
            return String.Format("{0} {1} R", nr, gen);
        }

        public int Number
        {
            get { return nr; }
        }

        public int Generation
        {
            get { return gen; }
        }
    }


    /// <summary>
    /// PDF indirect object.
    /// </summary>
    internal class PdfIndirectObject : PdfObject
    {
        private int nr, gen;

        private PdfObject inner;

        private long offset;

        private bool isread = true;

        /// <summary>
        /// Creates a new indirect object with the specified values.
        /// </summary>
        /// <param name="nr">The reference number of this object.</param>
        /// <param name="gen">The generation number of this object.</param>
        public PdfIndirectObject(int nr, int gen)
        {
            this.nr = nr;
            this.gen = gen;
        }

        public PdfIndirectObject(int nr, int gen, PdfObject inner, long offset)
            : this(nr, gen)
        {
            this.inner = inner;
            this.offset = offset;
        }

        public PdfIndirectObject(long offset)
        {
            this.offset = offset;
            // An instance created from only an offset is a placeholder whose number, generation
            // and content are filled in later through CopyFrom.
            isread = false;
        }

        internal bool IsRead
        {
            get { return isread; }
        }

        internal void CopyFrom(PdfIndirectObject other)
        {
            this.nr = other.nr;
            this.gen = other.gen;
            offset = other.offset;
            inner = other.inner;
            // Copying always marks the target as read, whatever the source's state.
            this.isread = true;
        }

        public int Number
        {
            get { return nr; }
        }

        public int Generation
        {
            get { return gen; }
        }

        public long Offset
        {
            get { return offset; }
        }

        /// <summary>
        /// A direct object.
        /// </summary>
        public PdfObject Direct
        {
            get { return inner; }
            internal set { inner = value; }
        }

        public override string ToString()
        {
            return String.Format("{0} {1} obj", nr, gen);
        }

        /// <summary>
        /// The hash uses only the object number. Equal objects share nr, so this stays consistent
        /// with Equals, which also checks the generation.
        /// </summary>
        public override int GetHashCode()
        {
            return nr.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            PdfIndirectObject o = obj as PdfIndirectObject;
            return o != null && o.gen == gen && o.nr == nr;
        }
    }


    /// <summary>
    /// PDF keyword.
    /// </summary>
    internal class PdfKeyword : IEquatable<string>
    {
        /// <summary>
        /// Creates a PdfKeyword instance that matches the specified .NET string.
        /// </summary>
        /// <param name="key">A string value that will match tokens defined in PDF documents.</param>
        public PdfKeyword(string key)
        {
            // An empty key is rejected, so Length is always at least 1.
            if (String.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            this.key = key;
        }

        private string key = "";

        public override string ToString()
        {
            return key;
        }

        public override int GetHashCode()
        {
            return key.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj is PdfKeyword && ((PdfKeyword)obj).key == key;
        }

        /// <summary>
        /// Gets the length of the key/match.
        /// </summary>
        public int Length
        {
            get { return key.Length; }
        }

        /// <summary>
        /// Returns true if this keyword equals the parameter string value.
        /// </summary>
        /// <param name="other">String to match this keyword against.</param>
        public bool Equals(string other)
        {
            // Null or empty input is never equal, even though the key can never be empty.
            return !String.IsNullOrEmpty(other) && key == other;
        }
    }

    /// <summary>
    /// Set of common PDF keywords. A subset of keywords are implemented.
    /// </summary>
    internal static class PdfKeywords
    {
        // Common keywords.
        public static PdfKeyword startxref = new PdfKeyword("startxref");
        public static PdfKeyword eof = new PdfKeyword("%%EOF");
        public static PdfKeyword trailer = new PdfKeyword("trailer");
        public static PdfKeyword xref = new PdfKeyword("xref");
        public static PdfKeyword stream = new PdfKeyword("stream");
        public static PdfKeyword endstream = new PdfKeyword("endstream");
        public static PdfKeyword obj = new PdfKeyword("obj");
        public static PdfKeyword endobj = new PdfKeyword("endobj");

        // Text showing operators.
        public static PdfKeyword Tc = new PdfKeyword("Tc");
        public static PdfKeyword Tw = new PdfKeyword("Tw");
        public static PdfKeyword Tz = new PdfKeyword("Tz");
        public static PdfKeyword TL = new PdfKeyword("TL");
        public static PdfKeyword Tr = new PdfKeyword("Tr");
        public static PdfKeyword Tf = new PdfKeyword("Tf");
        public static PdfKeyword Ts = new PdfKeyword("Ts");
        public static PdfKeyword Td = new PdfKeyword("Td");
        public static PdfKeyword TD = new PdfKeyword("TD");
        public static PdfKeyword Tm = new PdfKeyword("Tm");
        public static PdfKeyword TAsterisk = new PdfKeyword("T*");
        public static PdfKeyword Tj = new PdfKeyword("Tj");
        public static PdfKeyword Quote = new PdfKeyword("'");
        public static PdfKeyword DoubleQuote = new PdfKeyword("\"");
        public static PdfKeyword TJ = new PdfKeyword("TJ");

        // Others.
        public static PdfKeyword BT = new PdfKeyword("BT");
        public static PdfKeyword ET = new PdfKeyword("ET");
    }
}
namespace PdfLL.Filters
{
    internal abstract class PdfFilter
    {
        private byte[] data;

        protected abstract byte[] Encode(byte[] data);
        protected abstract byte[] Decode(byte[] data);

        /// <summary>
        /// Creates a new PdfFilter instance.
        /// </summary>
        /// <param name="data">The data to filter.</param>
        public PdfFilter(byte[] data)
        {
            // Null and empty data both throw ArgumentNullException, so a filter always has at
            // least one byte.
            if (data == null || data.Length == 0)
                throw new ArgumentNullException("data");
            this.data = data;
        }

        /// <summary>
        /// Gets the data this filter contains by reference.
        /// </summary>
        public byte[] Data
        {
            // This is the caller's array itself, not a copy, so later changes by the caller are
            // seen by Encode and Decode.
            get { return data; }
        }

        /// <summary>
        /// Encodes the internal dataset.
        /// </summary>
        /// <returns></returns>
        public byte[] Encode()
        {
            return Encode(Data);
        }

        /// <summary>
        /// Decodes the internal dataset.
        /// </summary>
        /// <returns></returns>
        public byte[] Decode()
        {
            return Decode(Data);
        }
    }
}
