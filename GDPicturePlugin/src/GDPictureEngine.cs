/*
 * Implements MDXTextInterface on top of GdPicture. Open extracts every page's words with
 * millimetre rectangles once, and later calls read that array. GetText joins the words lying
 * inside a region and can force or fall back to Tesseract OCR of a rendered page, depending on the
 * ocr mode. The wildcard GetRectangle finds a search string by repeatedly quartering the page
 * around matches and then probing 0.25 mm shifts, calling GetText many times, so the OCR path
 * relies on GetOcrText's cache of the last region's text and of the last rendered page image. Open
 * must come before any lookup, and Close releases the image and the document.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;
using PDFmdx;
using GdPicture10;

namespace GDPicturePlugin
{
    public class GDPictureEngine : MDXTextInterface
    {
        /// <summary>
        /// Single GdPicture document shared by all calls; Open loads it, Close closes it, and
        /// SelectPage changes its current page as a side effect.
        /// </summary>
        private GdPicturePDF pdf = new GdPicturePDF();
        private GdPictureImaging img = new GdPictureImaging();
        /// <summary>
        /// Extracted words per page, indexed by zero-based page number; null before Open and after
        /// Close, so GetText and the exact GetRectangle need an open document.
        /// </summary>
        private GDPicturePageText[] pageTexts;
        /// <summary>
        /// Key and value of the one-entry OCR text cache in GetOcrText: a repeated request for the
        /// same page, rectangle, language and resolution returns cachedText without running OCR.
        /// </summary>
        private string cachedText = "";
        private int cachedPage = -1;
        private RectangleF cachedRect = RectangleF.Empty;
        private string cachedLanguage = "";
        /// <summary>
        /// cachedPageId is the GdPicture image of the last rendered page (0 when none),
        /// cachedPageNr and cachedRes the page and dpi it was rendered at; cachedRes is also the
        /// resolution key of the text cache.
        /// </summary>
        private int cachedPageId, cachedPageNr, cachedRes;
        private int cachedResolution;

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public GDPictureEngine()
        {
            LicenseManager lm = new LicenseManager();
            lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-1");
            lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-2");
            lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-3");
        }

        #region MDXTextInterface Member

        /// <summary>
        /// Gets the name of the text engine.
        /// </summary>
        /// <value>The name of the engine.</value>
        public string EngineName
        {
            get
            {
                return "Standard";
            }
        }

        public bool HandleVisibility
        {
            get { return false; }
        }

        /// <summary>
        /// True because GetText drops words shorter than minHeight.
        /// </summary>
        public bool HandleMinHeight
        {
            get { return true; }
        }

        /// <summary>
        /// Opens the specified PDF document.
        /// </summary>
        /// <param name="path">The path to the PDF document.</param>
        /// <returns><c>true</c> if the PDF document can be opened; otherwise, <c>false</c>.</returns>
        public bool Open(string path)
        {
            // Resets the OCR text cache before loading, so text from a previous document is not
            // returned for the same page and rectangle.
            ClearCache();
            GdPictureStatus status = pdf.LoadFromFile(path, true);
            if (status != GdPictureStatus.OK)
            {
                return false;
            }
            int pageCount = pdf.GetPageCount();
            // A document without pages is closed again and reported as not opened.
            if (pageCount == 0)
            {
                pdf.CloseDocument();
                return false;
            }
            pageTexts = new GDPicturePageText[pageCount];
            // Passed to GetPageTextWithCoords and split on by GetPageTexts; both must use the same
            // string.
            string sep = "#!$!#";
            for (int i = 0; i < pageCount; i++)
            {
                pageTexts[i] = new GDPicturePageText(i);
                // GdPicture page numbers start at 1, while pageTexts is zero-based.
                pdf.SelectPage(i + 1);
                // Points are converted to millimetres, the unit of every rectangle in this engine.
                pageTexts[i].PageSize = new SizeF(ConvertToMM(pdf.GetPageWidth()), ConvertToMM(pdf.GetPageHeight()));
                string pageText = pdf.GetPageTextWithCoords(sep);
                // A null text result counts as an empty page, giving an empty word array.
                if (pageText == null)
                {
                    pageText = "";
                }
                pageTexts[i].TextArray = GetPageTexts(pageText, sep);
            }
            return true;
        }

        /// <summary>
        /// Parses GetPageTextWithCoords output, one item per line made of eight
        /// separator-terminated numbers followed by the text, into GDPictureText entries with
        /// millimetre rectangles, then removes near-identical duplicates.
        /// </summary>
        private GDPictureText[] GetPageTexts(string content, string sep)
        {
            List<GDPictureText> list = new List<GDPictureText>();
            // Splitting on both CR and LF with RemoveEmptyEntries treats CRLF and LF line ends
            // alike.
            string[] parts = content.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string t in parts)
            {
                float[] f = new float[8];
                string text1 = t;
                // Each of the eight numbers must be followed by the separator; otherwise IndexOf
                // returns -1 and Substring throws. float.Parse uses the current culture.
                for (int i = 0; i < 8; i++)
                {
                    int p = text1.IndexOf(sep);
                    f[i] = float.Parse(text1.Substring(0, p));
                    text1 = text1.Substring(p + sep.Length);
                }
                // Anything after a further separator is dropped, so only the text field remains.
                int index = text1.IndexOf(sep);
                if (index >= 0)
                {
                    text1 = text1.Substring(0, index);
                }

                // Blank or whitespace-only items are skipped.
                if (text1.Trim().Length > 0)
                {
                    // Left and top come from f[0] and f[1], width from f[2]-f[0] and height from
                    // f[5]-f[1]; e.g. f0=72, f1=144, f2=216, f5=288 points give X 25.4, Y 50.8,
                    // width 50.8 and height 50.8 mm.
                    list.Add(new GDPictureText(text1, new RectangleF(ConvertToMM(f[0]), ConvertToMM(f[1]), ConvertToMM(f[2] - f[0]), ConvertToMM(f[5] - f[1]))));
                }
            }
            
            // Doppelte Texte entfernen
            List<GDPictureText> removers = new List<GDPictureText>();
            // Two items are duplicates when their texts are equal and all four edges lie within 1
            // mm; the earlier one is queued and the inner loop stops, so the last of a run
            // survives: for copies A, B, C, A matches B and B matches C, leaving C.
            for (int i = 0; i < list.Count - 1; i++)
            {
                for (int j = i + 1; j < list.Count; j++)
                {
                    GDPictureText t1 = list[i];
                    GDPictureText t2 = list[j];
                    if (t1.Text == t2.Text)
                    {
                        if (Math.Abs(t1.TextRect.Left - t2.TextRect.Left) < 1f)
                        {
                            if (Math.Abs(t1.TextRect.Right - t2.TextRect.Right) < 1f)
                            {
                                if (Math.Abs(t1.TextRect.Top - t2.TextRect.Top) < 1f)
                                {
                                    if (Math.Abs(t1.TextRect.Bottom - t2.TextRect.Bottom) < 1f)
                                    {
                                        removers.Add(t1);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // List.Remove finds the queued items by reference, since GDPictureText does not
            // override Equals.
            foreach (GDPictureText t in removers)
            {
                list.Remove(t);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 72 points per inch and 25.4 mm per inch; e.g. 595 pt becomes about 209.9 mm.
        /// </summary>
        private float ConvertToMM(float points)
        {
            return points / 72f * 25.4f;
        }

        /// <summary>
        /// Closes the current PDF document.
        /// </summary>
        public void Close()
        {
            // Releases the page image rendered by GetOcrText and resets its id, so a later
            // GetOcrText renders again.
            if (cachedPageId > 0)
            {
                using (GdPictureImaging img = new GdPictureImaging())
                {
                    img.ReleaseGdPictureImage(cachedPageId);
                    cachedPageId = 0;
                }
            }
            // After this, GetText and the exact GetRectangle need a new Open.
            pageTexts = null;
            pdf.CloseDocument();
        }

        /// <summary>
        /// Inits the text engine.
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="rect">The region.</param>
        /// <param name="language">The OCR language.</param>
        /// <param name="ocr">The OCR mode: 0: no OCR, 1: always OCR, 2: OCR when no results.</param>
        /// <param name="resolution">The OCR resolution.</param>
        /// <returns>The resulting text.</returns>
        public string GetText(int page, RectangleF rect, bool includeHidden, float minHeight, string language, int ocr, int resolution)
        {
            // Each word is appended with a leading space and the result trimmed, giving
            // single-space separation in extraction order.
            string sOut = "";
            // Normale Texterkennung
            if (ocr == 0 || ocr == 2)
            {
                foreach (GDPictureText t in pageTexts[page].TextArray)
                {
                    RectangleF r = t.TextRect;
                    // Only words at least minHeight mm tall and wholly inside rect count; a word
                    // crossing the edge of rect is left out.
                    if (r.Height >= minHeight)
                    {
                        if (rect.Contains(r))
                        {
                            sOut += " " + t.Text;
                        }
                    }
                }
            }
            sOut = sOut.Trim();
            // Mode 1 always replaces the word text with OCR, mode 2 uses OCR only when no word was
            // found, mode 0 never runs OCR.
            if (ocr == 1 || (ocr == 2 && sOut.Length == 0))
            {
                // OCR-Erkennung
                sOut = GetOcrText(page, rect, language, resolution);
            }
            return sOut.Trim();
        }

        /// <summary>
        /// Rewrites repeater brackets into regex quantifiers: [c,n] becomes c{n} and [c,m,n]
        /// becomes c{m,n}, with an empty m read as 1 and an empty n as 999. Literal braces are
        /// escaped first. Processing stops at the first bracket that does not fit, and MatchWild
        /// later escapes any brackets left over.
        /// </summary>
        private string ProcessRepeaters(string key)
        {
            key = key.Replace("{", "\\{");
            key = key.Replace("}", "\\}");
            int i = 0;
            while (i < key.Length)
            {
                int p = key.IndexOf('[', i);
                if (p < 0)
                {
                    break;
                }
                int e = key.IndexOf(']', p + 1);
                if (e <= p)
                {
                    break;
                }
                string text = key.Substring(p + 1, e - p - 1);
                string[] parts = text.Split(',');
                // The bracket must hold two or three comma-separated fields, the first exactly one
                // character.
                if (parts.Length != 2 && parts.Length != 3)
                {
                    break;
                }
                if (parts[0].Length != 1)
                {
                    break;
                }
                int mn = 1, mx = 999;
                if (parts.Length == 2)
                {
                    if (parts[1].Length <= 0)
                    {
                        break;
                    }
                    if (!int.TryParse(parts[1], out mx))
                    {
                        break;
                    }
                    // A fixed count must be 1 to 998.
                    if (mx <= 0 || mx >= 999)
                    {
                        break;
                    }
                    // Example: a[#,3]b becomes a#{3}b, which MatchWild turns into a[0-9]{3}b.
                    key = key.Substring(0, p) + parts[0] + "{" + parts[1] + "}" + key.Substring(e + 1);
                    // The inserted c{n} is 3 plus the length of n characters long, so the scan
                    // resumes just after its closing brace.
                    i = p + 3 + parts[1].Length;
                }
                else
                {
                    if (parts[1].Length <= 0 && parts[2].Length <= 0)
                    {
                        break;
                    }
                    if (parts[1].Length == 0)
                    {
                        parts[1] = "1";
                    }
                    if (parts[2].Length == 0)
                    {
                        parts[2] = "999";
                    }
                    if (!int.TryParse(parts[1], out mn))
                    {
                        break;
                    }
                    if (!int.TryParse(parts[2], out mx))
                    {
                        break;
                    }
                    // A range needs a minimum of at least 1, a maximum below 1000 and a minimum
                    // below the maximum; [x,,5] becomes x{1,5}.
                    if (mn <= 0 || mx >= 1000)
                    {
                        break;
                    }
                    if (mn >= mx)
                    {
                        break;
                    }
                    key = key.Substring(0, p) + parts[0] + "{" + parts[1] + "," + parts[2] + "}" + key.Substring(e + 1);
                    // The inserted c{m,n} is 4 plus both number lengths long; the lengths fit
                    // because empty fields were already replaced by 1 and 999.
                    i = p + 4 + parts[1].Length + parts[2].Length;
                }
            }
            return key;
        }

        /// <summary>
        /// Matches the whole text against a wildcard key: * and ++ match any run of characters, ?
        /// matches one character, # matches one digit, repeater brackets set counts, and the other
        /// listed regex characters are escaped.
        /// </summary>
        private bool MatchWild(string key, string text)
        {
            // The order matters: dots are escaped before ? becomes a dot, ++ becomes * before
            // single + is escaped, and # becomes [0-9] only after brackets and dashes are escaped,
            // so its own class stays active.
            string regexp = ProcessRepeaters(key);
            regexp = regexp.Replace(".", "\\."); // Punkt nur als Punkt zulassen
            regexp = regexp.Replace("++", "*"); // Wilde Karte ++ durch * ersetzen
            regexp = regexp.Replace("?", "."); // Fragezeichen in einzelne Punkte (= ein einzelnes beliebiges Zeichen)
            regexp = regexp.Replace("*", ".*"); // Ein * durch .* = unendlich viele beliebige Zeichen Ersetzen
            regexp = regexp.Replace("^", "\\^");
            regexp = regexp.Replace("$", "\\$");
            regexp = regexp.Replace("[", "\\[");
            regexp = regexp.Replace("]", "\\]");
            regexp = regexp.Replace("(", "\\(");
            regexp = regexp.Replace(")", "\\)");
            regexp = regexp.Replace("+", "\\+");
            regexp = regexp.Replace("|", "\\|");
            regexp = regexp.Replace("<", "\\<");
            regexp = regexp.Replace(">", "\\>");
            regexp = regexp.Replace("&", "\\&");
            regexp = regexp.Replace("-", "\\-");
            regexp = regexp.Replace("#", "[0-9]");
            // Anchoring requires the key to cover the entire text; key inv* matches invoice 12,
            // while key voice does not match invoice.
            return new Regex("^" + regexp + "$").IsMatch(text);
        }

        /// <summary>
        /// Distance between the centres of two rectangles.
        /// </summary>
        private float Dist(RectangleF r1, RectangleF r2)
        {
            float x1 = r1.X + r1.Width / 2 - r2.X - r2.Width / 2;
            float y1 = r1.Y + r1.Height / 2 - r2.Y - r2.Height / 2;
            return (float)Math.Sqrt(x1 * x1 + y1 * y1);
        }

        /// <summary>
        /// Wild keys must match the whole text through MatchWild; plain keys need only occur as a
        /// substring. Every caller lower-cases both strings first.
        /// </summary>
        private bool MatchText(string text, string key, bool wild)
        {
            if (wild)
            {
                if (MatchWild(key, text))
                {
                    return true;
                }
            }
            else
            {
                if (text.Contains(key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Splits rect into quarters (top-left, top-right, bottom-right, bottom-left), widens each
        /// by half the proxy size per side, and returns the widened matching quarter whose centre
        /// lies nearest the proxy centre, or Empty. E.g. a 200 x 100 mm rect with a 20 x 10 proxy
        /// gives 120 x 60 quarters, the first at (-10, -5).
        /// </summary>
        private RectangleF GetRectangle(string text, int page, RectangleF rect, RectangleF proxy, float minHeight, string language, int ocr, int resolution, bool wild)
        {
            RectangleF[] recs = new RectangleF[4];
            recs[0] = new RectangleF(rect.X, rect.Y, rect.Width / 2, rect.Height / 2);
            recs[1] = new RectangleF(rect.X + rect.Width / 2, rect.Y, rect.Width / 2, rect.Height / 2);
            recs[2] = new RectangleF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2, rect.Width / 2, rect.Height / 2);
            recs[3] = new RectangleF(rect.X, rect.Y + rect.Height / 2, rect.Width / 2, rect.Height / 2);
            RectangleF rOut = RectangleF.Empty;
            for (int i = 0; i < 4; i++)
            {
                recs[i].Inflate(proxy.Width / 2, proxy.Height / 2);
                string sText = GetText(page, recs[i], true, minHeight, language, ocr, resolution);
                sText = sText.ToLower();
                if (MatchText(sText, text, wild))
                {
                    // The first match is kept; a later one replaces it only when strictly closer
                    // to the proxy, so ties keep the earlier quarter.
                    if (rOut.IsEmpty)
                    {
                        rOut = recs[i];
                    }
                    else
                    {
                        if (Distc(recs[i], proxy) < Distc(rOut, proxy))
                        {
                            rOut = recs[i];
                        }
                    }
                }
            }
            return rOut;
        }

        /// <summary>
        /// Centre-to-centre distance, used to rank quarters against the proxy.
        /// </summary>
        private float Distc(RectangleF r1, RectangleF r2)
        {
            float xr1 = r1.Left + r1.Width / 2;
            float yr1 = r1.Top + r1.Height / 2;
            float xr2 = r2.Left + r2.Width / 2;
            float yr2 = r2.Top + r2.Height / 2;
            xr1 = xr2 - xr1;
            yr1 = yr2 - yr1;
            return (float)Math.Sqrt(xr1 * xr1 + yr1 * yr1);
        }

        /// <summary>
        /// Gets the rectangle for a given search string.
        /// </summary>
        /// <param name="text">The search a search string.
        /// This can contain the wildcards &quot;*&quot; and &quot;?&quot;.</param>
        /// <param name="page">The page number to search at (starting with 0).</param>
        /// <param name="pageSize">The page size in mm.</param>
        /// <param name="language">The language for OCR.</param>
        /// <param name="ocr">The OCR mode: 0 - no OCR, 1 - always OCR, 2 - OCR when no results.</param>
        /// <param name="resolution">The OCR resolution in dpi.</param>
        /// <param name="wild">if set to <c>true</c> the text is a wild search text.</param>
        /// <returns>The resulting rectangle in mm from the page's top left corner.</returns>
        public RectangleF GetRectangle(string text, int page, SizeF pageSize, RectangleF proxy, float minHeight, string language, int ocr, int resolution, bool wild)
        {
            // Collapses double spaces and lower-cases the key to fit the single-spaced,
            // lower-cased text GetText returns.
            while (text.Contains("  "))
            {
                text = text.Replace("  ", " ");
            }
            text = text.ToLower();
            // Checks the whole page first; without a match there, the search is skipped and Empty
            // is returned.
            string s = GetText(page, new RectangleF(0, 0, pageSize.Width, pageSize.Height), true, minHeight, language, ocr, resolution);
            s = s.ToLower();
            bool found = false;
            if (wild)
            {
                if (MatchWild(text, s))
                {
                    found = true;
                }
            }
            else
            {
                if (s.Contains(text))
                {
                    found = true;
                }
            }
            RectangleF r = RectangleF.Empty;
            // An empty key is never located, although any text would contain it.
            if (found && text.Length > 0)
            {
                r = new RectangleF(0, 0, pageSize.Width, pageSize.Height);
                // Each pass keeps the matching quarter nearest the proxy. While it is too wide,
                // the proxy margin is removed and it is quartered again. A pass with no matching
                // quarter ends the search with Empty.
                while (true)
                {
                    r = GetRectangle(text, page, r, proxy, minHeight, language, ocr, resolution, wild);
                    if (r.IsEmpty)
                    {
                        break;
                    }
                    // r is the quarter widened by proxy.Width, so this holds once the bare quarter
                    // is under 0.25 mm wide; from a 210 mm page the width halves 105, 52.5, and so
                    // on, reaching 0.205 mm after ten passes.
                    if (r.Width < proxy.Width + 0.25)
                    {
                        // Slides the window in 0.25 mm steps left, right, up and down while the
                        // key still matches; x1/x2 and y1/y2 keep the furthest matching offset
                        // each way, 0 when the first shift already fails.
                        float x1 = 0, x2 = 0, y1 = 0, y2 = 0;
                        float dx = 0;
                        while (true)
                        {
                            RectangleF r2 = r;
                            r2.Offset(dx, 0);
                            string s2 = GetText(page, r2, true, minHeight, language, ocr, resolution);
                            s2 = s2.ToLower();
                            if (!MatchText(s2, text, wild))
                            {
                                break;
                            }
                            x1 = dx;
                            dx -= 0.25f;
                        }
                        float dx2 = 0;
                        while (true)
                        {
                            RectangleF r2 = r;
                            r2.Offset(dx2, 0);
                            string s2 = GetText(page, r2, true, minHeight, language, ocr, resolution);
                            s2 = s2.ToLower();
                            if (!MatchText(s2, text, wild))
                            {
                                break;
                            }
                            x2 = dx2;
                            dx2 += 0.25f;
                        }
                        float dy = 0;
                        while (true)
                        {
                            RectangleF r2 = r;
                            r2.Offset(0, dy);
                            string s2 = GetText(page, r2, true, minHeight, language, ocr, resolution);
                            s2 = s2.ToLower();
                            if (!MatchText(s2, text, wild))
                            {
                                break;
                            }
                            y1 = dy;
                            dy -= 0.25f;
                        }
                        float dy2 = 0;
                        while (true)
                        {
                            RectangleF r2 = r;
                            r2.Offset(0, dy2);
                            string s2 = GetText(page, r2, true, minHeight, language, ocr, resolution);
                            s2 = s2.ToLower();
                            if (!MatchText(s2, text, wild))
                            {
                                break;
                            }
                            y2 = dy2;
                            dy2 += 0.25f;
                        }
                        // Removing the proxy margin and moving by the midpoint of the matching
                        // offsets centres the window on the range where the key is found; offsets
                        // from -1.0 to +0.5 give a shift of -0.25 mm.
                        r.Inflate(-proxy.Width / 2f, -proxy.Height / 2f);
                        r.Offset((x1 + x2) / 2, (y1 + y2) / 2);
                        // Pulls both sides in by delta per step while the key still matches; at
                        // the first failure the last matching delta is restored by adding 0.25
                        // back, so a failure at delta 0.25 leaves r unchanged.
                        float delta = 0.25f;
                        while (true)
                        {
                            RectangleF r2 = new RectangleF(r.Left + delta, r.Top, r.Width - 2 * delta, r.Height);
                            string s2 = GetText(page, r2, true, minHeight, language, ocr, resolution);
                            s2 = s2.ToLower();
                            if (MatchText(s2, text, wild) == false)
                            {
                                if (delta > 0)
                                {
                                    r = new RectangleF(r.Left + delta - 0.25f, r.Top, r.Width - 2 * delta + 0.5f, r.Height);
                                }
                                break;
                            }
                            delta += 0.25f;
                        }
                        // Applies the same trimming to top and bottom.
                        delta = 0.25f;
                        while (true)
                        {
                            RectangleF r2 = new RectangleF(r.Left, r.Top + delta, r.Width, r.Height - 2 * delta);
                            string s2 = GetText(page, r2, true, minHeight, language, ocr, resolution);
                            s2 = s2.ToLower();
                            if (MatchText(s2, text, wild) == false)
                            {
                                if (delta > 0)
                                {
                                    r = new RectangleF(r.Left, r.Top + delta - 0.25f, r.Width, r.Height - 2 * delta + 0.5f);
                                }
                                break;
                            }
                            delta += 0.25f;
                        }
                        // Only one refinement is done, and the outer loop ends here.
                        break;
                    }
                    else
                    {
                        // Still too wide: the margin is removed so the next pass quarters the bare
                        // region.
                        r.Inflate(-proxy.Width / 2f, -proxy.Height / 2f);
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// Gets the rectangle for a search text using exact text comparison. This works only for local search.
        /// </summary>
        /// <param name="text">the text to search for.</param>
        /// <param name="page">The page.</param>
        /// <param name="proxy">The proxy.</param>
        /// <returns>The locating rectangle.</returns>
        public RectangleF GetRectangle(string text, int page, RectangleF proxy)
        {
            // Compares the space-separated words of text case-sensitively with consecutive
            // extracted words, the first after Trim and the rest as stored. text must hold at
            // least one word, otherwise parts[0] throws as soon as the page has words.
            RectangleF recOut = RectangleF.Empty;
            PointF px = new PointF(proxy.Left + proxy.Width / 2, proxy.Top + proxy.Height / 2);
            string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < pageTexts[page].TextArray.Length; i++)
            {
                if (pageTexts[page].TextArray[i].Text.Trim() == parts[0])
                {
                    bool found = true;
                    RectangleF r = pageTexts[page].TextArray[i].TextRect;
                    if (parts.Length > 1)
                    {
                        for (int j = 1; j < parts.Length; j++)
                        {
                            if (i + j >= pageTexts[page].TextArray.Length)
                            {
                                found = false;
                                break;
                            }
                            if (parts[j] != pageTexts[page].TextArray[i + j].Text)
                            {
                                found = false;
                                break;
                            }
                            RectangleF r2 = RectangleF.Union(r, pageTexts[page].TextArray[i + j].TextRect);
                            // A following word whose union would more than double the height
                            // counts as being on another line, and this start is rejected.
                            if (r2.Height > r.Height * 2)
                            {
                                found = false;
                                break;
                            }
                            r = RectangleF.Union(r, r2);
                        }
                    }
                    // Among all matching starts, the union whose centre is nearest the proxy
                    // centre wins, and ties keep the earlier one. Returns Empty when none matches.
                    if (found)
                    {
                        if (recOut.IsEmpty)
                        {
                            recOut = r;
                        }
                        else
                        {
                            PointF px1 = new PointF(recOut.Left + recOut.Width / 2, recOut.Top + recOut.Height / 2);
                            PointF px2 = new PointF(r.Left + r.Width / 2, r.Top + r.Height / 2);
                            double dist1 = Math.Sqrt((px1.X - px.X) * (px1.X - px.X) + (px1.Y - px.Y) * (px1.Y - px.Y));
                            double dist2 = Math.Sqrt((px2.X - px.X) * (px2.X - px.X) + (px2.Y - px.Y) * (px2.Y - px.Y));
                            if (dist2 < dist1)
                            {
                                recOut = r;
                            }
                        }
                    }
                }
            }
            return recOut;
        }

        /// <summary>
        /// Gets a value indicating whether this engine can do OCR.
        /// </summary>
        /// <value><c>true</c> if this instance can do OCR; otherwise, <c>false</c>.</value>
        public bool CanOcr
        {
            get { return true; }
        }

        /// <summary>
        /// cachedPage -1 alone makes the next GetOcrText miss the text cache; the rendered image
        /// fields stay as they are.
        /// </summary>
        private void ClearCache()
        {
            cachedText = "";
            cachedPage = -1;
            cachedRect = RectangleF.Empty;
            cachedLanguage = "";
            cachedResolution = 0;
        }

        /// <summary>
        /// Returns the OCR text of rect (mm) on the zero-based page at res dpi, with line breaks
        /// and repeated spaces folded to single spaces.
        /// </summary>
        public string GetOcrText(int page, RectangleF rect, string language, int res)
        {
            // The repeated identical requests made by the 0.25 mm probing in GetRectangle return
            // the previous text without running OCR.
            if ((cachedPage == page) &&
                (cachedRect == rect) &&
                (cachedLanguage == language) &&
                (cachedRes == res))
            {
                return cachedText;
            }
            string sOut = "";
            pdf.SelectPage(page + 1);
            using (GdPictureImaging img = new GdPictureImaging())
            {
                int pageId = 0;
                // Reuses the rendered page for another rect on the same page at the same dpi;
                // otherwise releases the old image before rendering, so only one rendered image is
                // held.
                if (page == cachedPageNr && cachedPageId > 0 && cachedRes == res)
                {
                    pageId = cachedPageId;
                }
                else
                {
                    if (cachedPageId > 0)
                    {
                        img.ReleaseGdPictureImage(cachedPageId);
                        cachedPageId = 0;
                    }
                    pageId = pdf.RenderPageToGdPictureImage(res, true, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    cachedPageId = pageId;
                    cachedPageNr = page;
                    cachedRes = res;
                }
                try
                {
                    // Millimetres become pixels as mm * dpi / 25.4, truncated; e.g. 25.4 mm at 300
                    // dpi is 300 px.
                    img.SetROI((int)(rect.Left * res / 25.4), (int)(rect.Top * res / 25.4), (int)(rect.Width * res / 25.4), (int)(rect.Height * res / 25.4));
                    // Tesseract language data is read from Engines\Languages beside the entry
                    // assembly.
                    sOut = img.OCRTesseractDoOCR(pageId, language, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Engines\\Languages"), "");
                }
                catch (Exception x)
                {
                    // An exception is shown in a message box and leaves sOut empty, and that empty
                    // text is then cached like a result.
                    System.Windows.Forms.MessageBox.Show(x.Message);
                }
            }
            sOut = sOut.Trim();
            sOut = sOut.Replace('\n', ' ');
            sOut = sOut.Replace('\r', ' ');
            while (sOut.IndexOf("  ") >= 0)
            {
                sOut = sOut.Replace("  ", " ");
            }
            // Stores this request as the text cache key and value.
            cachedPage = page;
            cachedRect = rect;
            cachedLanguage = language;
            cachedRes = res;
            cachedText = sOut;
            return sOut;
        }
        #endregion
    }
}
