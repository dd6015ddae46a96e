using System;
using System.Collections.Generic;
using System.IO;

namespace PdfLL
{
    /// <summary>
    /// Reads a PDF file: header, cross-reference tables and streams (following Prev), object
    /// streams and the page tree. The whole file is read into memory, so the file is not held
    /// open.
    /// </summary>
    public class PdfReader : IDisposable
    {
        static readonly PdfName XRefStm = new PdfName("XRefStm"), W = new PdfName("W"), Index = new PdfName("Index"),
            N = new PdfName("N"), First = new PdfName("First"), DecodeParms = new PdfName("DecodeParms"),
            Predictor = new PdfName("Predictor"), Columns = new PdfName("Columns"), Colors = new PdfName("Colors"),
            BitsPerComponent = new PdfName("BitsPerComponent");

        static readonly PdfName[] inheritable = { PdfName.Resources, new PdfName("MediaBox"), new PdfName("CropBox"), new PdfName("Rotate") };

        private byte[] data;

        private PdfDictionary trailer;

        // Object number -> { 1, offset, generation } or { 2, object stream number, index }.
        private Dictionary<int, int[]> xref = new Dictionary<int, int[]>();

        private Dictionary<int, PdfObject> cache = new Dictionary<int, PdfObject>();

        private Dictionary<int, byte[]> objectStreams = new Dictionary<int, byte[]>();

        public PdfReader(string path)
        {
            data = File.ReadAllBytes(path);
            try
            {
                int header = PdfLex.IndexOf(data, "%PDF-", 0);
                // The header must start at offset 1024 or earlier.
                if (header < 0 || header > 1024)
                    throw new PdfException("Not a PDF file");
                // Starting one byte after '%' keeps the lexer from skipping the header as a
                // comment, so it comes back as a token such as "PDF-1.7".
                PdfToken head = new PdfLex(data, header + 1).ReadObject() as PdfToken;
                Version = new PdfVersion(head.Token);
                ReadCrossReferences();
            }
            catch (PdfException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new PdfException("Damaged PDF file: " + e.Message);
            }
        }

        internal PdfVersion Version { get; private set; }

        private void ReadCrossReferences()
        {
            // The last startxref points at the newest section, because incremental updates append
            // new sections at the end.
            int sx = PdfLex.LastIndexOf(data, "startxref", data.Length);
            // 9 is the length of "startxref".
            PdfNumber offset = sx < 0 ? null : new PdfLex(data, sx + 9).ReadObject() as PdfNumber;
            if (offset == null)
                throw new PdfException("startxref not found");
            HashSet<int> seen = new HashSet<int>();
            int next = offset.IntegerValue;
            // seen stops a Prev chain that loops, and a missing or zero Prev ends it.
            while (next > 0 && seen.Add(next))
            {
                PdfDictionary t = ReadXrefSection(next);
                // Sections are read newest first, so the first trailer is kept and later ones only
                // add entries.
                if (trailer == null)
                    trailer = t;
                PdfNumber stm = t[XRefStm] as PdfNumber;
                // In a file with both a table and an XRefStm stream, the stream is read right
                // after its table and before Prev, so its entries outrank older sections. Adding
                // its offset to seen reads it only once.
                if (stm != null && seen.Add(stm.IntegerValue))
                    ReadXrefSection(stm.IntegerValue);
                PdfNumber prev = t[PdfName.Prev] as PdfNumber;
                next = prev == null ? 0 : prev.IntegerValue;
            }
            if (trailer == null || !trailer.ContainsKey(PdfName.Root))
                throw new PdfException("Trailer has no Root");
        }

        /// <summary>
        /// Reads the table or stream at the offset; the newest entry of an object wins, so an
        /// entry already known is kept. Returns the trailer (the stream's dictionary for a
        /// stream).
        /// </summary>
        private PdfDictionary ReadXrefSection(int offset)
        {
            PdfLex lex = new PdfLex(data, offset);
            PdfToken first = lex.ReadObject() as PdfToken;
            if (first != null && first.Equals(PdfKeywords.xref))
            {
                while (true)
                {
                    PdfObject o = lex.ReadObject();
                    if (o is PdfToken && ((PdfToken)o).Equals(PdfKeywords.trailer))
                    {
                        PdfDictionary t = lex.ReadObject() as PdfDictionary;
                        if (t == null)
                            throw new PdfException("Invalid trailer");
                        return t;
                    }
                    PdfNumber start = o as PdfNumber, count = lex.ReadObject() as PdfNumber;
                    if (start == null || count == null)
                        throw new PdfException("Invalid cross-reference table");
                    for (int i = 0; i < count.IntegerValue; i++)
                    {
                        PdfNumber ofs = lex.ReadObject() as PdfNumber, gen = lex.ReadObject() as PdfNumber;
                        PdfToken kind = lex.ReadObject() as PdfToken;
                        if (ofs == null || gen == null || kind == null)
                            throw new PdfException("Invalid cross-reference table");
                        // Only in-use "n" entries are recorded, and the section read first, the
                        // newest, wins.
                        if (kind.Token == "n" && !xref.ContainsKey(start.IntegerValue + i))
                            xref[start.IntegerValue + i] = new int[] { 1, ofs.IntegerValue, gen.IntegerValue };
                    }
                }
            }

            // The offset does not hold a table, so it must hold a cross-reference stream object.
            PdfStream xs = ReadIndirectObject(offset).Direct as PdfStream;
            if (xs == null || !new PdfName("XRef").Equals(xs[PdfName.Type]))
                throw new PdfException("Cross-reference not found");
            byte[] d = DecodeStream(xs);
            PdfArray w = xs[W] as PdfArray;
            if (d == null || w == null || w.Count != 3)
                throw new PdfException("Invalid cross-reference stream");
            int[] ws = new int[3];
            for (int k = 0; k < 3; k++)
                ws[k] = ((PdfNumber)w[k]).IntegerValue;
            PdfArray index = xs[Index] as PdfArray;
            // Without Index, the stream covers objects 0 to Size-1.
            if (index == null)
            {
                index = new PdfArray();
                index.Add(new PdfNumber(0));
                index.Add(xs[PdfName.Size]);
            }
            int p = 0;
            for (int s = 0; s + 1 < index.Count; s += 2)
            {
                int nr = ((PdfNumber)index[s]).IntegerValue, count = ((PdfNumber)index[s + 1]).IntegerValue;
                // Stops when the data holds no further whole entry.
                for (int i = 0; i < count && p + ws[0] + ws[1] + ws[2] <= d.Length; i++, nr++)
                {
                    int[] f = new int[3];
                    for (int k = 0; k < 3; k++)
                        for (int j = 0; j < ws[k]; j++)
                            f[k] = (f[k] << 8) | d[p++];
                    // A zero-width type field means type 1.
                    int type = ws[0] == 0 ? 1 : f[0];
                    // Type 0 entries, and numbers already set by a newer section, are not
                    // recorded.
                    if ((type == 1 || type == 2) && !xref.ContainsKey(nr))
                        xref[nr] = new int[] { type, f[1], f[2] };
                }
            }
            return xs;
        }

        /// <summary>
        /// Parses "n g obj ... endobj" at the offset, with the stream data if it is a stream.
        /// </summary>
        private PdfIndirectObject ReadIndirectObject(int offset)
        {
            PdfLex lex = new PdfLex(data, offset);
            PdfNumber nr = lex.ReadObject() as PdfNumber, gen = lex.ReadObject() as PdfNumber;
            PdfToken kw = lex.ReadObject() as PdfToken;
            if (nr == null || gen == null || kw == null || !kw.Equals(PdfKeywords.obj))
                throw new PdfException("No object at offset " + offset);
            PdfObject obj = lex.ReadObject();
            PdfDictionary dict = obj as PdfDictionary;
            if (dict != null)
            {
                int save = lex.Position;
                PdfToken next = lex.ReadObject() as PdfToken;
                if (next != null && next.Equals(PdfKeywords.stream))
                    obj = new PdfStream(dict, ReadStreamData(dict, lex.Position), this);
                else
                    lex.Position = save;
            }
            return new PdfIndirectObject(nr.IntegerValue, gen.IntegerValue, obj, offset);
        }

        private byte[] ReadStreamData(PdfDictionary dict, int start)
        {
            // Only one end of line after "stream" is skipped: CR LF, LF or a lone CR.
            if (start < data.Length && data[start] == '\r')
                start++;
            if (start < data.Length && data[start] == '\n')
                start++;
            // Length may be an indirect reference. While the cross-reference is still being read,
            // its object may not be known yet; it then resolves to null and the data is found by
            // searching for endstream.
            PdfNumber length = GetPdfObject(dict[PdfName.Length]) as PdfNumber;
            int len = length == null ? -1 : length.IntegerValue;
            PdfLex after = new PdfLex(data, start + Math.Max(len, 0));
            if (len >= 0 && start + len <= data.Length)
                after.SkipWhiteSpace();
            // A wrong Length is recovered by looking for endstream.
            if (len < 0 || start + len > data.Length || !PdfLex.Matches(data, after.Position, "endstream"))
            {
                int end = PdfLex.IndexOf(data, "endstream", start);
                if (end < 0)
                    throw new PdfException("endstream not found");
                len = end - start;
                // The end of line before endstream is not part of the data, so a trailing CR LF,
                // LF or CR is removed.
                if (len > 0 && data[start + len - 1] == '\n')
                    len--;
                if (len > 0 && data[start + len - 1] == '\r')
                    len--;
            }
            byte[] result = new byte[len];
            Array.Copy(data, start, result, 0, len);
            return result;
        }

        /// <summary>
        /// The stream's data with its filters and a PNG predictor undone; null for filters this
        /// reader does not know.
        /// </summary>
        internal byte[] DecodeStream(PdfStream stream)
        {
            if (stream.RawData == null || stream.RawData.Length == 0)
                return new byte[0];
            byte[] d = stream.Decode();
            PdfObject parms = GetPdfObject(stream[DecodeParms]);
            // With a DecodeParms array, only the last entry is used.
            if (parms is PdfArray && ((PdfArray)parms).Count > 0)
                parms = GetPdfObject(((PdfArray)parms)[((PdfArray)parms).Count - 1]);
            PdfDictionary dp = parms as PdfDictionary;
            PdfNumber predictor = dp == null ? null : dp[Predictor] as PdfNumber;
            // Predictors below 10 are returned as decoded, and only PNG predictors are undone
            // here.
            if (d == null || predictor == null || predictor.IntegerValue < 10)
                return d;
            int colors = dp[Colors] is PdfNumber ? ((PdfNumber)dp[Colors]).IntegerValue : 1;
            int bpc = dp[BitsPerComponent] is PdfNumber ? ((PdfNumber)dp[BitsPerComponent]).IntegerValue : 8;
            int columns = dp[Columns] is PdfNumber ? ((PdfNumber)dp[Columns]).IntegerValue : 1;
            // Each row is one filter-type byte followed by rowLen bytes. With Columns 5, Colors 1
            // and BitsPerComponent 8, rowLen is 5 and a row takes 6 bytes. bpp is at least 1.
            int bpp = Math.Max(1, colors * bpc / 8), rowLen = (columns * colors * bpc + 7) / 8;
            MemoryStream result = new MemoryStream();
            byte[] prev = new byte[rowLen];
            for (int p = 0; p < d.Length; p += rowLen + 1)
            {
                byte[] row = new byte[rowLen];
                // A short last row is padded with zeros.
                Array.Copy(d, p + 1, row, 0, Math.Min(rowLen, d.Length - p - 1));
                for (int i = 0; i < rowLen; i++)
                {
                    // left comes from the row being decoded, and up and upLeft from the previous
                    // decoded row. All three are zero for the first row.
                    int left = i >= bpp ? row[i - bpp] : 0, up = prev[i], upLeft = i >= bpp ? prev[i - bpp] : 0;
                    // Filter type 0 and unknown types leave the row as it is. The byte additions
                    // wrap modulo 256.
                    switch (d[p])
                    {
                        case 1: row[i] += (byte)left; break;
                        case 2: row[i] += (byte)up; break;
                        case 3: row[i] += (byte)((left + up) / 2); break;
                        case 4:
                            int pa = Math.Abs(up - upLeft), pb = Math.Abs(left - upLeft), pc = Math.Abs(left + up - 2 * upLeft);
                            // This is the Paeth choice: the neighbour closest to left + up -
                            // upLeft, with ties going to left, then up.
                            row[i] += (byte)(pa <= pb && pa <= pc ? left : pb <= pc ? up : upLeft);
                            break;
                    }
                }
                result.Write(row, 0, rowLen);
                prev = row;
            }
            return result.ToArray();
        }

        internal PdfObject GetCatalog()
        {
            return GetPdfObject(trailer[PdfName.Root]);
        }

        /// <summary>
        /// Resolves indirect references; other objects are returned as they are. A reference to an
        /// object not in the file gives null.
        /// </summary>
        internal PdfObject GetPdfObject(PdfObject obj)
        {
            // At most 32 hops are followed, and a longer chain is returned still as a reference.
            for (int depth = 0; obj is PdfIndirectReference && depth < 32; depth++)
                obj = GetObject(((PdfIndirectReference)obj).Number);
            return obj;
        }

        private PdfObject GetObject(int nr)
        {
            PdfObject obj;
            if (cache.TryGetValue(nr, out obj))
                return obj;
            int[] entry;
            if (!xref.TryGetValue(nr, out entry))
                return null;
            // A null placeholder is cached before the read, so a reference that leads back to this
            // object while it is being read gives null instead of recursing without end.
            cache[nr] = null;
            obj = entry[0] == 1 ? ReadIndirectObject(entry[1]).Direct : ReadFromObjectStream(entry[1], entry[2]);
            // A keyword, such as endobj for an empty object, or the null object resolves to null
            // like a missing object.
            if (obj is PdfToken || obj is PdfNull)
                obj = null;
            cache[nr] = obj;
            return obj;
        }

        private PdfObject ReadFromObjectStream(int streamNr, int index)
        {
            PdfStream stm = GetObject(streamNr) as PdfStream;
            if (stm == null)
                throw new PdfException("Object stream " + streamNr + " not found");
            byte[] d;
            if (!objectStreams.TryGetValue(streamNr, out d))
                objectStreams[streamNr] = d = DecodeStream(stm);
            PdfNumber n = stm[N] as PdfNumber, first = stm[First] as PdfNumber;
            if (d == null || n == null || first == null)
                throw new PdfException("Invalid object stream " + streamNr);
            PdfLex lex = new PdfLex(d, 0);
            // The header holds pairs of object number and offset. index is the position in this
            // header, not an object number, and offsets count from First.
            for (int i = 0; i < n.IntegerValue; i++)
            {
                PdfNumber objNr = lex.ReadObject() as PdfNumber, offset = lex.ReadObject() as PdfNumber;
                if (objNr == null || offset == null)
                    break;
                if (i == index)
                {
                    lex.Position = first.IntegerValue + offset.IntegerValue;
                    return lex.ReadObject();
                }
            }
            throw new PdfException("Object not in object stream " + streamNr);
        }

        /// <summary>
        /// The pages in document order; each page carries the Resources, MediaBox, CropBox and
        /// Rotate it inherits from its ancestors unless it sets them itself.
        /// </summary>
        public PdfPage[] GetPages()
        {
            PdfDictionary catalog = GetCatalog() as PdfDictionary;
            PdfDictionary root = catalog == null ? null : GetPdfObject(catalog[PdfName.Pages]) as PdfDictionary;
            if (root == null)
                throw new PdfException("Page tree not found");
            List<PdfPage> pages = new List<PdfPage>();
            AddPages(root, new PdfDictionary(), pages, new HashSet<PdfDictionary>());
            return pages.ToArray();
        }

        private void AddPages(PdfDictionary node, PdfDictionary inherited, List<PdfPage> pages, HashSet<PdfDictionary> seen)
        {
            // A node met again, through a Kids cycle or a repeated kid, is skipped.
            if (!seen.Add(node))
                return;
            PdfDictionary attributes = new PdfDictionary();
            // Each node gets a fresh dictionary, so values set here do not leak to siblings, and
            // the node's own values override inherited ones.
            attributes.CopyFrom(inherited);
            foreach (PdfName key in inheritable)
                if (node.ContainsKey(key))
                    attributes[key] = node[key];
            PdfArray kids = GetPdfObject(node[PdfName.Kids]) as PdfArray;
            // A node with no Kids, or one typed Page, is taken as a page.
            if (kids == null || PdfName.Page.Equals(node[PdfName.Type]))
            {
                PdfDictionary page = new PdfDictionary();
                page.CopyFrom(node);
                // attributes already hold the node's own inheritable values, so copying them last
                // only adds inherited ones.
                page.CopyFrom(attributes);
                pages.Add(new PdfPage(this, page));
                return;
            }
            foreach (PdfObject kid in kids)
            {
                PdfDictionary child = GetPdfObject(kid) as PdfDictionary;
                if (child != null)
                    AddPages(child, attributes, pages, seen);
            }
        }

        public void Dispose()
        {
            data = null;
            cache.Clear();
            objectStreams.Clear();
        }
    }
}
