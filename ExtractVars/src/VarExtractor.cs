/*
 * Reads a PDF with GdPicture and, for each variable definition, gathers text from the pages that
 * definition selects. Callers set FilePath and VarDefs, then call Process. Process checks both,
 * walks the pages in order and appends results to each VarDef's Instances, PageNumbers and
 * PageNumberInstances lists. The text is either the whole page or a rectangle given in
 * millimetres, and ExtrVarsDelim can cut it into pieces between delimiters. A static license
 * manager is registered on first construction.
 */
using GdPicture10;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace ExtractVars
{
    public class VarExtractor : IDisposable
    {
        /// <summary>
        /// Shared by all instances; InitLicense sets it at most once and nothing resets it.
        /// </summary>
        static LicenseManager lm;

        public string FilePath { get; set; }

        public VarDef[] VarDefs { get; set; }

        public VarExtractor()
        {
            FilePath = "";
            VarDefs = new VarDef[0];

            InitLicense();
        }

        /// <summary>
        /// Synchronized locks the type, so concurrent constructors cannot register twice, and the
        /// null check makes later calls return at once. Exceptions are swallowed; if one occurs
        /// after lm is assigned, later calls do not retry.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void InitLicense()
        {
            try
            {
                if (lm != null)
                    return;
                lm = new LicenseManager();
                lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-1");
                lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-2");
                lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-3");
            }
            catch
            { }
        }

        public void Dispose()
        {
        }

        public void Process()
        {
            try
            {
                if (string.IsNullOrEmpty(FilePath))
                    throw new InvalidOperationException("The FilePath property should not be empty.");
                if (!File.Exists(FilePath))
                    throw new InvalidOperationException("The file identified by the FilePath does not exist.");
                if (VarDefs == null)
                    throw new InvalidOperationException("The SearchOptions property should be set.");

                // Only the per-page lists are reset; Instances keeps values from earlier Process
                // calls, so repeated runs append to it.
                foreach (var vd in VarDefs)
                {
                    vd.PageNumberInstances.Clear();
                    vd.PageNumbers.Clear();
                }

                using (var g = new GdPicturePDF())
                {
                    var stat = g.LoadFromFile(this.FilePath, false);
                    if (stat != GdPictureStatus.OK)
                        throw new Exception("Failed to load the file:'" + this.FilePath + "'");

                    try
                    {
                        var pagecount = g.GetPageCount();
                        string txt;
                        // Pages run from 1 to the page count, inclusive.
                        for (int i = 1; i <= pagecount; i++)
                        {
                            g.SelectPage(i);
                            if (g.GetStat() != GdPictureStatus.OK)
                                throw new Exception("Failed to select the page no." + i);

                            var first = i == 1;
                            var last = i == pagecount;

                            // The full page text is read once per page and shared by every
                            // definition that does not use an area.
                            txt = g.GetPageText();
                            foreach (var vd in VarDefs)
                            {
                                // A page is taken if it is the first and FirstPageOnly is set, the
                                // last and LastPageOnly is set, or, when neither flag is set,
                                // CheckPageRange accepts it (the range stays stored while first or
                                // last page is chosen).
                                if (!(vd.FirstPageOnly && first) && !(vd.LastPageOnly && last) && (vd.FirstPageOnly || vd.LastPageOnly || !vd.CheckPageRange(i, pagecount)))
                                    continue;

                                string vdTxt;
                                // Dividing millimetres by 25.4 gives inches; for example, an
                                // AreaLeft of 50.8 becomes 2.
                                if (vd.Area)
                                    vdTxt = g.GetPageTextArea(vd.AreaLeft / 25.4F, vd.AreaTop / 25.4F, vd.AreaWidth / 25.4F, vd.AreaHeight / 25.4F);
                                else
                                    vdTxt = txt;

                                if (vd.HasDelim())
                                {
                                    // The page is recorded even when no delimited value is found;
                                    // its joined instance is then an empty string.
                                    var values = ExtrVarsDelim(vdTxt, vd.StartDelim, vd.EndDelim);
                                    vd.Instances.AddRange(values);
                                    vd.PageNumbers.Add(i);
                                    vd.PageNumberInstances.Add(string.Join(" ", values));
                                }
                                else
                                {
                                    vd.Instances.Add(vdTxt);
                                    vd.PageNumbers.Add(i);
                                    vd.PageNumberInstances.Add(vdTxt);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Closing in finally releases the document even when page selection
                        // throws.
                        g.CloseDocument();
                    }

                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Scans left to right for non-overlapping startDelim...endDelim pairs and returns the text
        /// inside each pair, without delimiters or nesting. For example, "a[x]b[y" with "[" and "]"
        /// gives ["x"], because the second start has no end.
        /// </summary>
        public static string[] ExtrVarsDelim(string text, string startDelim, string endDelim)
        {
            int p1 = -1;
            int p2 = -1;
            var items = new List<string>();
            while (true)
            {
                p1 = text.IndexOf(startDelim);
                if (p1 < 0)
                    break;
                // Cutting past each match makes the next search start after the previous end
                // delimiter.
                text = text.Substring(p1 + startDelim.Length);
                p2 = text.IndexOf(endDelim);
                if (p2 < 0)
                    break;
                var s = text.Substring(0, p2);
                items.Add(s);
                text = text.Substring(p2 + endDelim.Length);
            }
            return items.ToArray();
        }
    }
}
