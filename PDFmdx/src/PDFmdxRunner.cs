/*
 * Loads a template layout into a RunnerTemplate and applies it to a PDF's pages. GdPicture
 * supplies page sizes in millimeters. Each template area is moved by the page-size difference, the
 * horizontal and vertical position mode and the anchor offsets, and the text read through
 * MDXTextInterface is then cleaned by TrimField. ApplyOffsets clears and refills the per-page
 * offsets that the reading methods add through GetOffset. Condition trees decide whether the
 * template fits the document (MatchTemplate, kind "D") and which pages are dropped (DeletePages,
 * type "R"). MatchWild turns wildcard text into an anchored regular expression.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using GdPicture10;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Text.RegularExpressions;

namespace PDFmdx {
    /// <summary>
    /// Glue class between template and PDF
    /// </summary>
    public class PDFmdxRunner {
        /// <summary>
        /// Cache for the Templates property; null means the folder has not been scanned yet, and
        /// once filled it is never refreshed.
        /// </summary>
        private string[] mdxTemplates = null;
        /// <summary>
        /// Folder that Templates scans for ".pmx" files, set by the constructor.
        /// </summary>
        private string mdxPath = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public PDFmdxRunner() {
            // Builds the path with a literal backslash under the machine-wide application data
            // folder, so every user of the machine shares the same template folder.
            mdxPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFmdx";
        }

        /// <summary>
        /// Get page sizes from PDF in millimeters
        /// </summary>
        /// <param name="pdfPath">Path to PDF</param>
        /// <returns>Returns array of page sizes</returns>
        public PageSize[] GetPageSizes(string pdfPath) {
            // The using block disposes the GdPicturePDF object even if loading or reading throws;
            // CloseDocument below only runs on success.
            using (GdPicturePDF pdf = new GdPicturePDF()) {
                pdf.LoadFromFile(pdfPath, false);
                PageSize[] result = new PageSize[pdf.GetPageCount()];
                for (int i = 0; i < pdf.GetPageCount(); i++) {
                    // GdPicture pages are selected by 1-based number, while the result array is
                    // zero-based, so page i+1 fills result[i].
                    pdf.SelectPage(i + 1);
                    int rot = pdf.GetPageRotation();
                    PageSize ps = new PageSize();
                    ps.Rotation = rot;
                    // For a page rotated by 90 or 270 degrees, width and height are swapped so
                    // Size describes the page as displayed. Example: a 612 x 792 pt page rotated
                    // 90 gives 279.4 x 215.9 mm.
                    if (rot == 90 || rot == 270) {
                        // Points are converted to millimeters: 72 points per inch and 25.4 mm per
                        // inch, so 612 pt / 72 * 25.4 = 215.9 mm.
                        ps.Size = new SizeF(pdf.GetPageHeight() / 72.0f * 25.4f, pdf.GetPageWidth() / 72.0f * 25.4f);
                    } else {
                        ps.Size = new SizeF(pdf.GetPageWidth() / 72.0f * 25.4f, pdf.GetPageHeight() / 72.0f * 25.4f);
                    }
                    result[i] = ps;
                }
                pdf.CloseDocument();
                return result;
            }
        }

        /// <summary>
        /// Get result of text extraction
        /// </summary>
        /// <param name="mdxText">Reference to extraction object</param>
        /// <param name="pageSizes">Page sizes list</param>
        /// <param name="filename">Filename (for substitution)</param>
        /// <param name="inputFolder">Input folder (for substitution)</param>
        /// <param name="outputFolder">Output folder (for substitution)</param>
        /// <param name="inputPath">Input path (for substitution)</param>
        /// <param name="outputPath">Output path (for substitution)</param>
        /// <param name="rt">Template</param>
        /// <param name="includeHidden">Include hidden text if true</param>
        /// <param name="minHeight">Minimum character height</param>
        /// <param name="group">Return only grouped values if true, return only non-grouped values if false</param>
        /// <param name="language">OCR language</param>
        /// <param name="resolution">OCR resolution</param>
        /// <param name="page">Page number</param>
        /// <param name="pageShifts">Removed pages</param>
        /// <returns>Returns dictionary of results (key: area name, value: pair of processed/original text) </returns>
        public Dictionary<string, KeyValuePair<string, string>> GetResult(MDXTextInterface mdxText, PageSize[] pageSizes, string filename, string inputFolder, string outputFolder, string inputPath, string outputPath, RunnerTemplate rt, bool includeHidden, float minHeight, bool group, string language, int resolution, int page, int[] pageShifts) {
            // Key is the area name; value pairs the TrimField result (Key) with the trimmed raw
            // text (Value).
            Dictionary<string, KeyValuePair<string, string>> result = new Dictionary<string, KeyValuePair<string, string>>();
            foreach (RunnerArea ra in rt.AreaList) {
                // A single call returns either the sliding-group areas or the fixed ones, never
                // both; callers make two passes to get all fields.
                if (group) {
                    if (!ra.Group) continue;
                } else {
                    if (ra.Group) continue;
                }

                // Stays empty when the area has a page that lies beyond the document, because
                // neither branch below assigns it then.
                string txt = "";
                int pg = ra.Page;
                // pageShifts is indexed by 1-based page and holds 1-based target pages. Example:
                // area Page 1 (second page) reads pageShifts[2]; a value of 3 moves it to
                // zero-based page 2. A shorter array leaves the page unchanged.
                if (pageShifts != null) {
                    if (pageShifts.Length > pg + 1) {
                        pg = pageShifts[pg + 1] - 1;
                    }
                }
                // An explicit page overrides both the template page and the shift.
                if (page >= 0) {
                    pg = page;
                }

                // A negative pg is handled like an area without a page, so it falls to the
                // substituted default text instead of reading the PDF.
                if (ra.HasArea && pg >= 0) {
                    if (pg < pageSizes.Length) {
                        float xOffset = 0;
                        float yOffset = 0;
                        // The offset is the size difference between the actual page and the
                        // template page. Example: actual height 297 against template height 279.4
                        // gives yOffset 17.6 mm; with center this becomes 8.8, and with near it
                        // becomes 0.
                        if (rt.PageSizes.ContainsKey(pg)) {
                            SizeF size = pageSizes[pg].Size;
                            SizeF tmpl = rt.PageSizes[pg];
                            xOffset = size.Width - tmpl.Width;
                            yOffset = size.Height - tmpl.Height;
                        }

                        // near keeps the area at the template position, center moves it by half
                        // the difference, and any other setting moves it by the full difference,
                        // so the area stays tied to the far edge.
                        if (rt.HorzPosition == TemplatePosition.near) {
                            xOffset = 0;
                        }

                        if (rt.HorzPosition == TemplatePosition.center) {
                            xOffset /= 2;
                        }

                        if (rt.VertPosition == TemplatePosition.near) {
                            yOffset = 0;
                        }

                        if (rt.VertPosition == TemplatePosition.center) {
                            yOffset /= 2;
                        }


                        // RectangleF is a struct, so Offset changes only this local copy and
                        // ra.Rect keeps the template coordinates for the next call.
                        RectangleF rect = ra.Rect;
                        rect.Offset(xOffset, yOffset);
                        // Adds the anchor shift found by ApplyOffsets for this page on top of the
                        // page-size shift.
                        rect.Offset(ra.GetOffset(pg));
                        txt = mdxText.GetText(pg, rect, includeHidden, minHeight, language, ra.OcrSettings, resolution);
                        txt = txt.Trim();
                    }
                } else {
                    // Areas without a page yield their default text with the %...% placeholders
                    // filled in; they still pass through TrimField below.
                    txt = Substitute(ra.DefaultText, filename, inputFolder, inputPath, rt.TemplateName, rt.LayoutName);
                }

                // txt1 is the cleaned value; the raw text is kept alongside it so callers can see
                // both.
                string txt1 = TrimField(txt, rt, ra);
                // When several areas share a name, the first non-empty cleaned value wins. A later
                // area replaces an entry only while the stored cleaned value is empty.
                if (result.ContainsKey(ra.Name)) {
                    if (result[ra.Name].Key.Length == 0) {
                        result[ra.Name] = new KeyValuePair<string, string>(txt1, txt);
                    }
                } else {
                    result.Add(ra.Name, new KeyValuePair<string, string>(txt1, txt));
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a given list of areas (one sliding group) from a single page, moving each area
        /// down by vertShift in addition to the usual offsets. Unlike GetResult, it ignores page
        /// shifts and each area's own page, and reads everything from page.
        /// </summary>
        public Dictionary<string, KeyValuePair<string, string>> GetGroupResult(List<RunnerArea> groupList, RunnerTemplate rt, MDXTextInterface mdxText, PageSize[] pageSizes, string filename, string inputFolder, string outputFolder, string inputPath, string outputPath, string templateName, string layoutName, bool includeHidden, float minHeight, int page, float vertShift, string language, int resolution) {
            Dictionary<string, KeyValuePair<string, string>> result = new Dictionary<string, KeyValuePair<string, string>>();
            // A null template gives an empty dictionary, not an exception.
            if (rt != null) {

                foreach (RunnerArea ra in groupList) {

                    string txt = "";

                    if (ra.HasArea) {
                        if (page < pageSizes.Length) {
                            float xOffset = 0;
                            float yOffset = 0;
                            // The template size is looked up by the area's own page while the
                            // actual size comes from the page being read, so a group defined on
                            // one page can be read on any page.
                            if (rt.PageSizes.ContainsKey(ra.Page)) {
                                SizeF size = pageSizes[page].Size;
                                SizeF tmpl = rt.PageSizes[ra.Page];
                                xOffset = size.Width - tmpl.Width;
                                yOffset = size.Height - tmpl.Height;
                            }

                            if (rt.HorzPosition == TemplatePosition.near) {
                                xOffset = 0;
                            }

                            if (rt.HorzPosition == TemplatePosition.center) {
                                xOffset /= 2;
                            }

                            if (rt.VertPosition == TemplatePosition.near) {
                                yOffset = 0;
                            }

                            if (rt.VertPosition == TemplatePosition.center) {
                                yOffset /= 2;
                            }


                            RectangleF rect = ra.Rect;
                            // vertShift moves the area to the current repetition of the sliding
                            // group; it is added only to the vertical offset.
                            rect.Offset(xOffset, yOffset + vertShift);
                            rect.Offset(ra.GetOffset(page));

                            txt = mdxText.GetText(page, rect, includeHidden, minHeight, language, ra.OcrSettings, resolution);
                            txt = txt.Trim();
                        }
                    } else {
                        txt = Substitute(ra.DefaultText, filename, inputFolder, inputPath, templateName, layoutName);
                    }
                    // Dictionary.Add rejects a repeated key, so area names in groupList must be
                    // unique, unlike GetResult, which merges duplicates.
                    result.Add(ra.Name, new KeyValuePair<string, string>(TrimField(txt, rt, ra), txt));
                }
            }
            return result;
        }

        /// <summary>
        /// Substitute variables
        /// </summary>
        /// <param name="str">String object to substitute</param>
        /// <param name="filename">Filename value</param>
        /// <param name="inputFolder">Input folder value</param>
        /// <param name="inputPath">Input path value</param>
        /// <param name="template">Template value</param>
        /// <param name="layout">Layout value</param>
        /// <returns>Returns processed string</returns>
        private string Substitute (string str, string filename, string inputFolder, string inputPath, string template, string layout) {
            // DateTime.Now is read once so %TIME% and %DATE% come from the same instant.
            DateTime dtn = DateTime.Now;
            // "hh" is the 12-hour clock with no AM/PM marker, so 1 pm and 1 am both give "01".
            str = str.Replace("%TIME%", dtn.ToString("hh:mm:ss"));
            // In a .NET custom format, "/" is the current culture's date separator, so the output
            // is not always slash-separated.
            str = str.Replace("%DATE%", dtn.ToString("yyyy/MM/dd"));

            str = str.Replace("%FILENAME%", filename);
            str = str.Replace("%INPUT-FOLDER%", inputFolder);
            // The output placeholders are replaced by empty strings; the output values passed to
            // GetResult are not used here.
            str = str.Replace("%OUTPUT-FOLDER%", "");
            str = str.Replace("%INPUT-PATH%", inputPath);
            str = str.Replace("%OUTPUT-PATH%", "");
            str = str.Replace("%TEMPLATE%", template);
            str = str.Replace("%LAYOUT%", layout);

            return str;
        }

        /// <summary>
        /// Names of the ".pmx" files in the shared template folder, without extensions. The list is
        /// built on first access and cached for the life of the object.
        /// </summary>
        public string[] Templates {
            get {
                // The first read scans the folder; later reads return the same array, so files
                // added afterwards are not seen.
                if (mdxTemplates == null) {
                    List<string> lst = new List<string>();

                    // load mdx templates
                    string[] allfiles = Directory.GetFiles(mdxPath);
                    foreach (string filename in allfiles) {
                        // The extension is lower-cased before comparison, so ".PMX" is listed too.
                        if (Path.GetExtension(filename).ToLower() == ".pmx") {
                            lst.Add(Path.GetFileNameWithoutExtension(filename));
                        }
                    }
                    mdxTemplates = lst.ToArray();
                }
                return mdxTemplates;
            }
        }



        #region Condition functions

        /// <summary>
        /// Cut unrequired conditions off
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        private bool TrimCondition(Dictionary<string, bool> tags, MdxCondition condition) {
            // Returns whether any descendant refers to a field in tags, and leaves only those
            // branches in the tree.
            bool tagged = false;
            foreach (MdxCondition cond in condition.Conditions) {
                // A child is kept when its own Field is a tag key or, when it is not, when the
                // recursive call kept something below it. Because of short-circuiting, a matching
                // child's own subtree is not trimmed.
                if (tags.ContainsKey(cond.Field) || TrimCondition(tags, cond)) {
                    tagged = true;
                    cond.Tagged = true;
                    condition.Tagged = true;
                }
            }
            // Children are collected first and then re-added after Clear, because the Conditions
            // collection is read while it is rebuilt. Children already marked Tagged before this
            // call are kept as well.
            List<MdxCondition> conds = new List<MdxCondition>();

            foreach (MdxCondition cond in condition.Conditions) {
                if (cond.Tagged) {
                    conds.Add(cond);
                }
            }
            condition.Clear();
            foreach (MdxCondition itm in conds) {
                condition.AddCondition(itm);
            }

            return tagged;
        }

        /// <summary>
        /// Keeps Condition leaves whose type holds "S" for splitting, or "D" otherwise. Group nodes
        /// are trimmed the same way and kept when a descendant is kept. The tree is changed in place.
        /// </summary>
        private bool TrimSplit(MdxCondition condition, bool split) {
            bool tagged = false;
            foreach (MdxCondition it in condition.Conditions) {
                if (it.Name == "Condition") {
                    // && binds tighter than ||, so this reads (split and type holds "S") or (not
                    // split and type holds "D") or a descendant was kept. The check is
                    // case-sensitive.
                    if (split && it.Type.Contains("S") || !split && it.Type.Contains("D") || TrimSplit(it, split)) {
                        tagged = true;
                        it.Tagged = true;
                        condition.Tagged = true;
                    }
                } else if (TrimSplit(it, split)) {
                    tagged = true;
                    it.Tagged = true;
                }
            }
            // The surviving children replace the old list, so the tree is changed in place.
            List<MdxCondition> conds = new List<MdxCondition>();

            foreach (MdxCondition it in condition.Conditions) {
                if (it.Tagged) {
                    conds.Add(it);
                }
            }
            condition.Clear();
            foreach (MdxCondition itm in conds) {
                condition.AddCondition(itm);
            }

            return tagged;
        }

        #endregion


        #region Template functions


        /// <summary>
        /// Loads a template and builds the runner template for the given layout.
        /// </summary>
        /// <param name="templateName">Template name</param>
        /// <param name="layoutName">Layout name</param>
        /// <param name="folder">Location of templates</param>
        /// <returns>Returns loaded template, or null if the template could not be loaded.</returns>
        public RunnerTemplate LoadRunnerTemplate(string templateName, string layoutName, string folder) {
            RunnerTemplate rt = new RunnerTemplate(templateName, layoutName);
            MdxTemplate tmpl = new MdxTemplate();
            string path = "";
            // The template file path is built only when a folder is given; otherwise an empty path
            // goes to Load.
            if (folder.Length > 0) {
                path = folder + "\\" + templateName + ".pmdx";
            }
            // Load returns an empty string on success; any other text means failure, and the
            // method then returns null.
            if (tmpl.Load(templateName, path).Length == 0) {
                tmpl.UseDefault();

                MdxLayout layout = null;

                // A layout is found by exact, case-sensitive name match. If none matches, the
                // returned template carries only its names and has no areas.
                foreach (MdxLayout lay in tmpl.Layouts) {
                    if (lay.Name == layoutName) {
                        layout = lay;
                        break;
                    }
                }

                if (layout != null) {

                    MdxField[] fields = tmpl.GetFields();
                    Dictionary<MdxField, MdxFieldLayout> areas = new Dictionary<MdxField, MdxFieldLayout>();

                    foreach (MdxField field in fields) {
                        MdxFieldLayout fl = layout.GetArea(field.Name);
                        // One field with SearchAnchor is enough to switch on per-area anchor
                        // search in ApplyOffsets.
                        if (fl.SearchAnchor) {
                            rt.Anchors.SearchAnchorage = true;
                        }
                        areas.Add(field, fl);
                    }

                    List<Anchor> anchors = new List<Anchor>();

                    // Layout measures are multiplied by 25.4, the inch-to-millimeter factor, to
                    // match the millimeter page sizes from GetPageSizes.
                    rt.BottomGroup = layout.SlidingBottom * 25.4f;
                    rt.CertAlignement = tmpl.CertAlignement;
                    rt.CertContactInfo = tmpl.CertContactInfo;
                    rt.Certificate = tmpl.Certificate;
                    rt.CertImage = tmpl.CertImage;
                    rt.CertLocation = tmpl.CertLocation;
                    rt.CertMode = tmpl.CertMode;
                    rt.CertPage = tmpl.CertPage;
                    rt.CertPerc = tmpl.CertPerc;
                    rt.CertPosition = tmpl.CertPosition;
                    rt.CertReason = tmpl.CertReasson;
                    rt.CertSize = tmpl.CertSize;
                    rt.CertVisible = tmpl.CertVisible;
                    // The copies must be made before Conditions is trimmed in place.
                    // SplitConditions keeps the "S" leaves, Conditions keeps the "D" leaves, and
                    // GroupConditions is trimmed later to sliding fields.
                    rt.Conditions = tmpl.Condition;
                    rt.Conditions.CopyTo(rt.SplitConditions);
                    rt.Conditions.CopyTo(rt.GroupConditions);
                    TrimSplit(rt.SplitConditions, true);
                    TrimSplit(rt.Conditions, false);

                    Dictionary<string, bool> dgroups = new Dictionary<string, bool>();

                    rt.CsvName = tmpl.CsvName;
                    rt.DataFolder = tmpl.DataFolder;
                    rt.SkipGroup = tmpl.SkipGroup;
                    // A stored value of 0 gives "."; any other value gives ",".
                    rt.DecimalSeparator = tmpl.DecimalSeparator == 0 ? "." : ",";
                    rt.HorzPosition = (TemplatePosition)tmpl.HorzPosition;
                    rt.IdxDelim = tmpl.IdxDelim;
                    rt.IdxExt = tmpl.IdxExt;
                    rt.IdxHeader = tmpl.IdxHeader;
                    rt.IdxSep = tmpl.IdxSep;
                    rt.IdxSyntax = tmpl.IdxSyntax;
                    rt.MetaAuthor = tmpl.MetaAuthor;
                    rt.MetaCreator = tmpl.MetaCreator;
                    rt.MetaKeywords = tmpl.MetaKeywords;
                    rt.MetaSubject = tmpl.MetaSubject;
                    rt.MetaTitle = tmpl.MetaTitle;
                    rt.MinHeight = tmpl.MinHeight;
                    rt.OcrLanguage = tmpl.OcrLanguage;
                    rt.OcrResolution = tmpl.OcrResolution;
                    rt.OcrSettings = tmpl.OcrSettings;
                    rt.OutputFolder = tmpl.OutputFolder;
                    rt.MergeResult = tmpl.MergeResult;
                    rt.FileName = tmpl.FileName;
                    rt.OutputLink = tmpl.OutputLink;
                    rt.OutputXml = tmpl.OutputXml;
                    rt.EMailSettings = tmpl.EmailSettings;
                    rt.SendEmail = tmpl.EmailSettings.EnableEmail;
                    rt.SignDocument = tmpl.SignDocument;
                    rt.SingleCsv = tmpl.SingleCsv;
                    rt.SplitArea = tmpl.SplitArea;
                    rt.SplitCount = tmpl.SplitCount;
                    rt.SplitDocument = tmpl.SplitDocument;
                    rt.SplitOnChange = tmpl.SplitOnChange;
                    rt.SplitOnCondition = tmpl.SplitOnCondition;
                    rt.SplitPages = tmpl.SplitPages;
                    rt.StationeryMethod = tmpl.StationeryMethod;
                    rt.StationeryPages = tmpl.StationeryPages;
                    // A stored value of 0 means no thousands separator, 1 gives ".", and any other
                    // value gives ",".
                    rt.ThousandsSeparator = tmpl.ThousandsSeparator == 0 ? "" : (tmpl.ThousandsSeparator == 1 ? "." : ",");
                    rt.Tolerance = tmpl.Tolerance;
                    rt.StopOnError = tmpl.StopOnError;
                    rt.TopGroup = layout.SlidingTop * 25.4f;
                    rt.MultiStationery = tmpl.MultiStationery;
                    rt.MultiStationaries = tmpl.MultiStationaries;
                    rt.MultiError = tmpl.MultiError;
                    rt.OverlayPath = tmpl.OverlayPath;
                    rt.UnderlayPath = tmpl.UnderlayPath;
                    rt.UseOverlay = tmpl.UseOverlay;
                    rt.UseUnderlay = tmpl.UseUnderlay;
                    rt.VertPosition = (TemplatePosition)tmpl.VertPosition;
                    // GroupTop and GroupBottom start at opposite extremes so the loop can take the
                    // minimum top and maximum bottom of the sliding fields. With no sliding field
                    // they stay 1000 and 0, which become 25400 and 0 after scaling.
                    rt.GroupTop = 1000;
                    rt.GroupBottom = 0;
                    rt.PageShifts = layout.PageShifts;

                    // The field index i becomes the area Id and the key in every per-field
                    // dictionary on rt, which TrimField and MatchCondition read back by a.Id.
                    for (int i = 0; i < fields.Length; i++) {
                        MdxField field = fields[i];
                        if (field.Sliding) {
                            rt.DefineGroup = true;
                            // Dictionary.Add needs sliding field names to be unique.
                            dgroups.Add(field.Name, field.Sliding);
                        }

                        MdxFieldLayout fl = areas[field];
                        RunnerArea ra = new RunnerArea(i);
                        ra.DefaultText = fl.Value;
                        ra.Group = field.Sliding;
                        // Layout pages are 1-based and 0 means no area, so HasArea is false and
                        // Page becomes -1 for fields that only carry a default value.
                        ra.HasArea = fl.Page > 0;
                        ra.Name = field.Name;
                        ra.OcrSettings = tmpl.OcrSettings;
                        ra.Page = fl.Page - 1;
                        ra.PageSize = fl.PageSize;
                        // The rectangle is converted to millimeters here, while fl.PageSize is
                        // stored unscaled just below.
                        ra.Rect = new RectangleF(fl.Rect.Left * 25.4f, fl.Rect.Top * 25.4f, fl.Rect.Width * 25.4f, fl.Rect.Height * 25.4f);
                        ra.Regex = field.Regex;
                        ra.Resolution = tmpl.OcrResolution;
                        
                        rt.AreaList.Add(ra);
                        // These dictionaries are filled for every field, so TrimField's date
                        // branch can index DateIn and DateOut directly.
                        rt.Allowed.Add(i, field.Additional);
                        rt.BlockEnd.Add(i, field.BlockEnd);
                        rt.BlockStart.Add(i, field.BlockStart);
                        rt.IgnoreCase.Add(i, field.IgnoreCase);
                        rt.Regex.Add(i, field.Regex);
                        rt.RemoveSpaces.Add(i, field.RemoveSpaces);
                        rt.RemoveZero.Add(i, field.RemoveZero);
                        rt.Replace.Add(i, field.Replace);
                        rt.Substring.Add(i, field.Substring);
                        rt.SubstringFrom.Add(i, field.SubstringFrom);
                        rt.SubstringTo.Add(i, field.SubstringTo);
                        rt.TrimEnd.Add(i, field.TrimEnd);
                        rt.TrimStart.Add(i, field.TrimStart);
                        rt.Types.Add(i, field.Type);
                        rt.DateIn.Add(i, field.DateIn);
                        rt.DateOut.Add(i, field.DateOut);

                        if (fl.Page > 0) {
                            // The PageSizes keys are zero-based pages, as their readers look them up.
                            rt.PageSizes[fl.Page - 1] = new SizeF(fl.PageSize.Width, fl.PageSize.Height);
                        }

                        if (fl.SearchAnchor) {
                            Anchor anchor = new Anchor();
                            anchor.Area = field.Name;
                            anchor.Text = fl.AnchorText;
                            anchor.AnchorWild = fl.AnchorWild;
                            anchor.Pages = fl.Pages;
                            // Collects every field whose layout names this field as its anchor.
                            // ApplyOffsets moves them by the same shift as the anchor area.
                            List<string> anc = new List<string>();
                            for (int ii = 0; ii < fields.Length; ii++) {
                                MdxField field1 = fields[ii];
                                MdxFieldLayout fl1 = areas[field1];
                                if (fl1.Anchor == field.Name) {
                                    anc.Add(field1.Name);
                                }
                            }
                            anchor.Anchored = anc.ToArray();
                            anchors.Add(anchor);
                        }

                        // Only one page anchor is kept; if several fields have PageAnchor, the
                        // last one in field order wins.
                        if (fl.PageAnchor) {
                            rt.Anchors.PageArea = field.Name;
                            rt.Anchors.PageText = fl.AnchorText;
                            rt.Anchors.PageWild = fl.AnchorWild;
                        }

                        // Records the vertical band spanned by all sliding fields, still in layout
                        // units until the scaling after the loop.
                        if (field.Sliding) {
                            if (fl.Rect.Top < rt.GroupTop) {
                                rt.GroupTop = fl.Rect.Top;
                            }
                            if (fl.Rect.Bottom > rt.GroupBottom) {
                                rt.GroupBottom = fl.Rect.Bottom;
                            }
                        }
                    }
                    // The band is scaled once, after all fields are seen, because the comparisons
                    // above use unscaled values.
                    rt.GroupBottom *= 25.4f;
                    rt.GroupTop *= 25.4f;

                    rt.Anchors.SearchAnchors = anchors.ToArray();

                    // Leaves in GroupConditions survive only if they refer to a sliding field.
                    TrimCondition(dgroups, rt.GroupConditions);
                }
            } else {
                return null;
            }

            return rt;
        }

        /// <summary>
        /// Load conditions from XML
        /// </summary>
        /// <param name="el">Element to parse</param>
        private void LoadConditions(XmlElement el, MdxCondition cond) {
            // Rebuilds the condition tree from XML recursively: Condition elements become leaves,
            // and any other element becomes a group node.
            foreach (XmlNode nd in el.ChildNodes) {
                XmlElement ele = nd as XmlElement;

                // A Condition element must carry type, text, pages and area attributes; layout and
                // wildcards are optional.
                if (ele.Name == "Condition") {
                    bool wild = false;
                    if (ele.HasAttribute("wildcards")) {
                        // Only the exact value "yes" turns wildcards on.
                        if (ele.Attributes["wildcards"].Value == "yes") {
                            wild = true;
                        }
                    }
                    string layout = "";
                    if (ele.HasAttribute("layout")) {
                        layout = ele.Attributes["layout"].Value;
                    }
                    cond.AddCondition(new MdxCondition(ele.Attributes["type"].Value, "Condition", ele.Attributes["text"].Value, ele.Attributes["pages"].Value, ele.Attributes["area"].Value, wild, layout));
                }else{
                    // Group nodes take the element name in upper case, so <and> and <or> become
                    // the "AND" and "OR" names that MatchCondition and MatchDelete test.
                    MdxCondition newcond = new MdxCondition("", ele.Name.ToUpper(), "", "", "", false, "");
                    cond.AddCondition(newcond);
                    LoadConditions(ele, newcond);
                }
            }
        }




        /// <summary>
        /// Extract text from the area
        /// </summary>
        /// <param name="mdxText">Reference to extraction object</param>
        /// <param name="area">Area</param>
        /// <param name="pageSize">Page sizes</param>
        /// <param name="page">Page number</param>
        /// <param name="rt">Template</param>
        /// <returns>Returns extracted text</returns>
        public string GetText(MDXTextInterface mdxText, string area, PageSize pageSize, int page, RunnerTemplate rt) {
            string result = "";
            // Only the first area with the given name is used; an unknown name returns an empty
            // string.
            foreach (RunnerArea ra in rt.AreaList) {
                if (ra.Name == area) {
                    // An area without a page returns its default text as stored, without
                    // placeholder substitution or TrimField.
                    if (ra.Page < 0) {
                        result = ra.DefaultText;
                    } else {
                        float xOffset = 0;
                        float yOffset = 0;
                        // The template size is looked up by the page being read, not by the area's
                        // own page.
                        if (rt.PageSizes.ContainsKey(page)) {
                            SizeF size = pageSize.Size;
                            SizeF tmpl = rt.PageSizes[page];
                            xOffset = size.Width - tmpl.Width;
                            yOffset = size.Height - tmpl.Height;
                        }

                        if (rt.HorzPosition == TemplatePosition.near) {
                            xOffset = 0;
                        }

                        if (rt.HorzPosition == TemplatePosition.center) {
                            xOffset /= 2;
                        }

                        if (rt.VertPosition == TemplatePosition.near) {
                            yOffset = 0;
                        }

                        if (rt.VertPosition == TemplatePosition.center) {
                            yOffset /= 2;
                        }
                        RectangleF rect = ra.Rect;
                        rect.Offset(xOffset, yOffset);
                        rect.Offset(ra.GetOffset(page));
                        // Always includes hidden text and uses the template's own minimum height,
                        // language and resolution instead of caller settings.
                        result = mdxText.GetText(page, rect, true, rt.MinHeight, rt.GetLangId(), ra.OcrSettings, rt.OcrResolution);
                        result = result.Trim();
                        // Runs of spaces are collapsed to one, so "a    b" becomes "a b".
                        while (result.Contains("  ")) {
                            result = result.Replace("  ", " ");
                        }
                    }
                    break;
                }
            }
            return result.Trim();
        }

        /// <summary>
        /// Check if any condition is matched
        /// </summary>
        /// <param name="mdxText">Reference to extraction object</param>
        /// <param name="cond">Condition to check</param>
        /// <param name="pageSizes">Page sizes</param>
        /// <param name="rt">Template</param>
        /// <param name="includeHidden">Include hidden text if true</param>
        /// <param name="minHeight">Minimum height of the characters</param>
        /// <returns>Returns match result text or empty string is condition is matched</returns>
        public string MatchCondition(List<RunnerArea> areaList, MDXTextInterface mdxText, MdxCondition cond, PageSize[] pageSizes, RunnerTemplate rt, bool includeHidden, float minHeight, float yShift, int forcedPage, int thisPage, string kind, string layout) {
            // Returns "" when the condition holds. Any other string gives a reason, and
            // Resources.condMatch is the value for "not matched here".
            if (cond == null) {
                return Resources.condErr;
            }
            // Only the first child of the root is evaluated, so several top-level nodes must be
            // wrapped in one AND or OR to count.
            if (cond.Name == "Root") {
                if (cond.Conditions.Length == 0) {
                    return "";
                } else return MatchCondition(areaList, mdxText, cond.Conditions[0], pageSizes, rt, includeHidden, minHeight, yShift, forcedPage, thisPage, kind, layout);
            }
            if (pageSizes == null) {
                return Resources.cannotRead;
            }

            // OR succeeds on the first child that returns "". It stops early on a child that
            // returns anything other than condMatch, such as a range error, and returns that text.
            // An empty OR returns condMatch.
            if (cond.Name == "OR") {
                string result = Resources.condMatch;
                foreach (MdxCondition sub in cond.Conditions) {
                    string res = MatchCondition(areaList, mdxText, sub, pageSizes, rt, includeHidden, minHeight, yShift, forcedPage, thisPage, kind, layout);
                    if (res == "") {
                        return "";
                    }
                    if (res != Resources.condMatch) {
                        result = res;
                        break;
                    }
                }
                return result;
            }
            // AND returns the first non-empty child result, so the first failing child gives the
            // reason; an empty AND matches.
            if (cond.Name == "AND") {
                foreach (MdxCondition sub in cond.Conditions) {
                    string res = MatchCondition(areaList, mdxText, sub, pageSizes, rt, includeHidden, minHeight, yShift, forcedPage, thisPage, kind, layout);
                    if (res != "") {
                        return res;
                    }
                }
                return "";
            }
            // A leaf bound to another layout counts as not matched for this layout.
            if (cond.Layout.Length > 0 && layout != cond.Layout) {
                return Resources.condMatch;
            }

            List<RunnerPair> pages = new List<RunnerPair>();
            // With thisPage set, only that page is checked, written as a 1-based range "n-n".
            if (thisPage >= 0) {
                RunnerPair pair = new RunnerPair();
                pair.SetPair((thisPage + 1).ToString() + "-" + (thisPage + 1).ToString());
                pages.Add(pair);
            } else {
                // Page lists use ',' or ';' as separators. An empty list falls back to the 1-based
                // page of the area named by the condition.
                string[] pgs = cond.Pages.Split(new char[] { ',', ';' });
                if (pgs[0].Length == 0 && cond.Field.Length > 0) {
                    foreach (Area ara in areaList) {
                        if (ara.Name == cond.Field) {
                            pgs = new string[1];
                            pgs[0] = (ara.Page + 1).ToString();
                            break;
                        }
                    }
                }
                if (pgs[0].Length == 0) {
                    return "no page selected";
                }
                for (int i = 0; i < pgs.Length; i++) {
                    // "$" stands for the last page. Example: with 5 pages, "2-$" becomes "2-5".
                    pgs[i] = pgs[i].Replace("$", pageSizes.Length.ToString());
                }
                foreach (string pg in pgs) {
                    RunnerPair pair = new RunnerPair();
                    if (!pair.SetPair(pg)) {
                        return Resources.outOfRange;
                    }
                    pages.Add(pair);
                }
            }

            bool typeMatch = false;
            // The leaf applies when its type and kind share any letter, ignoring case. Example:
            // type "DS" with kind "d" matches; type "S" with kind "D" does not and counts as not
            // matched.
            foreach (char t in cond.Type.ToLower()) {
                foreach (char t1 in kind.ToLower()) {
                    if (t == t1) {
                        typeMatch = true;
                        break;
                    }
                }
                if (typeMatch) break;
            }
            if (!typeMatch) {
                return Resources.condMatch; ;
            }

            for (int j = 0; j < pageSizes.Length; j++) {
                if (thisPage >= 0 && j != thisPage) continue;

                foreach (RunnerPair pair in pages) {
                    if (pair.Check(j)) {
                        // forcedPage narrows the check to one zero-based page; negative means any
                        // page in the ranges.
                        if (forcedPage < 0 || j == forcedPage) {
                            // "<PAGE>" matches against the whole page text in lower case. A page
                            // that does not match goes on to the next page in range.
                            if (cond.Field == "<PAGE>") {
                                string page = mdxText.GetText(j, new RectangleF(new PointF(0, 0), pageSizes[j].Size), includeHidden, minHeight, rt.GetLangId(), rt.OcrSettings, rt.OcrResolution).ToLower();
                                string value = cond.Text.ToLower();
                                if (cond.Wild) {
                                    if (MatchWild(value, page)) {
                                        return "";
                                    }
                                    continue;
                                } else {
                                    if (page.Contains(value)) {
                                        return "";
                                    }
                                    continue;
                                }
                            }

                            // The same near/center/far offset rules as GetResult, based on page
                            // j's size against the template size for j.
                            float xOffset = 0;
                            float yOffset = 0;
                            if (rt.PageSizes.ContainsKey(j)) {
                                SizeF size = pageSizes[j].Size;
                                SizeF tmpl = rt.PageSizes[j];
                                xOffset = size.Width - tmpl.Width;
                                yOffset = size.Height - tmpl.Height;
                            }

                            if (rt.HorzPosition == TemplatePosition.near) {
                                xOffset = 0;
                            }

                            if (rt.HorzPosition == TemplatePosition.center) {
                                xOffset /= 2;
                            }

                            if (rt.VertPosition == TemplatePosition.near) {
                                yOffset = 0;
                            }

                            if (rt.VertPosition == TemplatePosition.center) {
                                yOffset /= 2;
                            }


                            // Every area with the condition's field name is tried; the first that
                            // matches on any page ends the search with "".
                            foreach (RunnerArea ra in areaList) {
                                if (cond.Field == ra.Name) {
                                    RectangleF rect = ra.Rect;

                                    rect.Offset(xOffset, yOffset + yShift);
                                    rect.Offset(ra.GetOffset(j));

                                    string field = mdxText.GetText(j, rect, includeHidden, minHeight, rt.GetLangId(), ra.OcrSettings, rt.OcrResolution).Trim();
                                    field = TrimField(field, rt, ra);

                                    // An area that reads as empty counts as not matched on this
                                    // page, even when the condition text is empty.
                                    if (field.Length == 0) {
                                        continue;
                                    }

                                    string text = cond.Text.Trim();

                                    // Case is ignored only when the area's field has IgnoreCase
                                    // set.
                                    if (rt.IgnoreCase.ContainsKey(ra.Id) && rt.IgnoreCase[ra.Id]) {
                                        field = field.ToLower();
                                        text = text.ToLower();
                                    }

                                    if (cond.Wild) {
                                        if (MatchWild(text, field)) {
                                            return "";
                                        }
                                    } else {
                                        // Without wildcards, an empty condition text matches any
                                        // non-empty value; otherwise the whole cleaned value must
                                        // equal the text.
                                        if ((text.Length == 0 && field.Length > 0) || field == text) {
                                            return "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no page in range and no area gave a match.
            return Resources.condMatch;
        }

        /// <summary>
        /// Tells whether page page should be removed. Leaves count only if their type holds "R".
        /// Unlike MatchCondition, it uses page-text or area containment rather than equality,
        /// always ignores case in the plain comparison, and excludes hidden text with a minimum
        /// height of 1.
        /// </summary>
        public bool MatchDelete(List<RunnerArea> areaList, MDXTextInterface mdxText, MdxCondition cond, PageSize pageSize, RunnerTemplate rt, int page) {
            if (cond == null) {
                return false;
            }
            // As in MatchCondition, only the root's first child is evaluated.
            if (cond.Name == "Root") {
                if (cond.Conditions.Length == 0) {
                    return false;
                } else return MatchDelete(areaList, mdxText, cond.Conditions[0], pageSize, rt, page);
            }

            // OR returns true on the first matching child. Otherwise it does not return here and
            // falls through to the leaf checks below.
            if (cond.Name == "OR") {
                foreach (MdxCondition sub in cond.Conditions) {
                    if (MatchDelete(areaList, mdxText, sub, pageSize, rt, page)) {
                        return true;
                    }
                }
            }
            // In AND, any child that does not match returns false; when all match, true.
            if (cond.Name == "AND") {
                foreach (MdxCondition sub in cond.Conditions) {
                    if (!MatchDelete(areaList, mdxText, sub, pageSize, rt, page)) {
                        return false;
                    }
                }
                return true;
            }

            // Leaves whose type lacks "R" never mark a page for removal; the test is
            // case-sensitive.
            if (!cond.Type.Contains("R")) {
                return false;
            }

            // "<PAGE>" searches the whole page text of this page.
            if (cond.Field == "<PAGE>") {
                string pg = mdxText.GetText(page, new RectangleF(new PointF(0, 0), pageSize.Size), false, 1f, rt.GetLangId(), rt.OcrSettings, rt.OcrResolution);
                string value = cond.Text.Trim();

                pg = pg.ToLower();
                value = value.ToLower();

                if (cond.Wild) {
                    if (MatchWild(value, pg)) {
                        return true;
                    }
                } else {
                    // The plain test uses the untrimmed condition text, so surrounding spaces in
                    // the text must also appear in the page text.
                    if (pg.ToLower().Contains(cond.Text.ToLower())) {
                        return true;
                    }
                }
            } else {
                RunnerArea ra = null;
                // The first area with the condition's field name is used.
                foreach (RunnerArea area in areaList) {
                    if (cond.Field == area.Name) {
                        ra = area;
                        break;
                    }
                }


                SizeF size = pageSize.Size;
                // An area without a page is tested against its default text, without placeholder
                // substitution.
                string field = ra.DefaultText;
                if (ra.Page >= 0) {
                    float xOffset = 0;
                    float yOffset = 0;
                    // Position offsets apply only when the template has a size for the area's own
                    // page; the anchor offset below is added in either case.
                    if (rt.PageSizes.ContainsKey(ra.Page)) {
                        SizeF tmpl = rt.PageSizes[ra.Page];
                        xOffset = size.Width - tmpl.Width;
                        yOffset = size.Height - tmpl.Height;
                        if (rt.HorzPosition == TemplatePosition.near) {
                            xOffset = 0;
                        }

                        if (rt.HorzPosition == TemplatePosition.center) {
                            xOffset /= 2;
                        }

                        if (rt.VertPosition == TemplatePosition.near) {
                            yOffset = 0;
                        }

                        if (rt.VertPosition == TemplatePosition.center) {
                            yOffset /= 2;
                        }
                    }

                    RectangleF rect = ra.Rect;
                    rect.Offset(xOffset, yOffset);
                    rect.Offset(ra.GetOffset(page));

                    field = mdxText.GetText(page, rect, false, 1.0f, rt.GetLangId(), ra.OcrSettings, rt.OcrResolution).Trim();
                }
                
                field = TrimField(field, rt, ra);

                if (field.Length == 0) {
                    return false;
                }

                string text = cond.Text.Trim();

                if (rt.IgnoreCase.ContainsKey(ra.Id) && rt.IgnoreCase[ra.Id]) {
                    field = field.ToLower();
                    text = text.ToLower();
                }

                if (cond.Wild) {
                    if (MatchWild(text, field)) {
                        return true;
                    }
                } else {
                    // The plain test is a case-insensitive substring check against the cleaned
                    // value, so "INV" matches a field reading "inv-12".
                    if (field.ToLower().Contains(cond.Text.ToLower())) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rotate area based on the page rotation
        /// </summary>
        /// <param name="pageSize">Page size and rotation</param>
        /// <param name="rect">Area to rotate</param>
        /// <returns>Returns rotated area</returns>
        public RectangleF Rotate(PageSize pageSize, RectangleF rect) {
            RectangleF rf = rect;
            // Maps a template rectangle into the frame of a page rotated 90 degrees. Size is
            // already swapped for display. Example: Size 297 x 210, rect (10,20,50,5) gives X =
            // 210-20-5 = 185, Y = 10, width 5, height 50.
            if (pageSize.Rotation == 90) {
                rf.X = pageSize.Size.Height - rect.Y - rect.Height;
                rf.Y = rect.X;
                rf.Width = rect.Height;
                rf.Height = rect.Width;
            }
            // At 180 degrees the rectangle is mirrored on both axes. Example: Size 210 x 297, rect
            // (10,20,50,5) gives X = 150, Y = 272, with the size unchanged.
            if (pageSize.Rotation == 180) {
                rf.X = pageSize.Size.Width - rect.X - rect.Width;
                rf.Y = pageSize.Size.Height - rect.Y - rect.Height;
            }
            // At 270 degrees X and Y swap roles the other way; any other rotation returns the
            // rectangle unchanged.
            if (pageSize.Rotation == 270) {
                rf.X = rect.Y;
                rf.Y = pageSize.Size.Width - rect.X - rect.Width;
                rf.Width = rect.Height;
                rf.Height = rect.Width;
            }
            return rf;
        }

        /// <summary>
        /// Check anchorage and calculate offsets
        /// </summary>
        /// <param name="mdxText">Reference to extraction object</param>
        /// <param name="rt">Template</param>
        /// <param name="pageSizes">Page sizes</param>
        public void ApplyOffsets(MDXTextInterface mdxText, RunnerTemplate rt, PageSize[] pageSizes) {
            // Offsets from an earlier document are cleared first, so areas without a found anchor
            // read at the plain template position.
            foreach (RunnerArea area in rt.AreaList) {
                area.ClearOffsets();
            }

            // check whole page anchorage
            if (rt.Anchors.PageArea != null && rt.Anchors.PageArea.Length > 0) {
                foreach (RunnerArea area in rt.AreaList) {
                    if (area.Name == rt.Anchors.PageArea) {
                        for (int i = 0; i < pageSizes.Length; i++) {
                            RectangleF rect = area.Rect;
                            // The area rectangle is rotated into the page's frame before the
                            // search, and the anchor text is trimmed.
                            RectangleF res = mdxText.GetRectangle(rt.Anchors.PageText.Trim(), i, pageSizes[i].Size, Rotate(pageSizes[i], rect), rt.MinHeight, rt.GetLangId(), rt.OcrSettings, rt.OcrResolution, rt.Anchors.PageWild);

                            // If the page anchor is missing on any page, the method returns at
                            // once. That page and all later pages keep cleared offsets, and
                            // per-area anchors are not searched at all.
                            if (res.IsEmpty) {
                                return;
                            }

                            // The offset is found center minus template center. Example: template
                            // (10,10,20,10) has center (20,15); found (12,14,20,10) has center
                            // (22,19), so the offset is (2,4).
                            PointF pt = new PointF((res.Left + res.Width / 2) - (rect.Left + rect.Width / 2), (res.Top + res.Height / 2) - (rect.Top + rect.Height / 2));
                            foreach (RunnerArea area1 in rt.AreaList) {
                                area1.SetOffset(i, pt);
                            }

                        }
                    }
                }
            }

            // check single area anchorage

            if (rt.Anchors.SearchAnchorage && rt.Anchors.SearchAnchors.Length > 0) {
                // Area names must be unique here, because Dictionary.Add rejects a repeated key.
                Dictionary<string, RunnerArea> dic = new Dictionary<string, RunnerArea>();
                foreach (RunnerArea area in rt.AreaList) {
                    dic.Add(area.Name, area);
                }

                foreach (Anchor anc in rt.Anchors.SearchAnchors) {
                    RunnerArea area = dic[anc.Area];
                    if (anc.Text.Trim().Length > 0) {
                        RectangleF rect = area.Rect;
                        if (!rect.IsEmpty) {
                            for (int i = 0; i < pageSizes.Length; i++) {
                                // The anchor's page list uses 1-based pages with "$" for the last
                                // page, so page index i is checked as i+1.
                                if (PDFmdxHelper.CheckPage(i + 1, anc.Pages.Replace("$", pageSizes.Length.ToString()))) {
                                    RectangleF res = mdxText.GetRectangle(anc.Text.Trim(), i, pageSizes[i].Size, Rotate(pageSizes[i], rect), rt.MinHeight, rt.GetLangId(), rt.OcrSettings, rt.OcrResolution, anc.AnchorWild);
                                    // An anchor that is not found gives an empty rectangle; its
                                    // page keeps the offsets it has.
                                    if (res.IsEmpty) {
                                        continue;
                                    }
                                    // The shift is set on the anchor area and on every area
                                    // anchored to it, only for page i and after the page-anchor
                                    // pass.
                                    PointF pt = new PointF((res.Left + res.Width / 2) - (rect.Left + rect.Width / 2), (res.Top + res.Height / 2) - (rect.Top + rect.Height / 2));
                                    dic[anc.Area].SetOffset(i, pt);
                                    foreach (string anc1 in anc.Anchored) {
                                        dic[anc1].SetOffset(i, pt);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Trim extracted text according to datatype, formating etc.
        /// </summary>
        /// <param name="str">Text to process</param>
        /// <param name="rt">Template</param>
        /// <param name="a">Area</param>
        /// <returns>Trimmed text</returns>
        public string TrimField(string str, RunnerTemplate rt, RunnerArea a) {
            // Cleans raw text in this order: collapse spaces, then either the longest regex match
            // or replacements, space removal, prefix and suffix trimming, type filtering, zero
            // stripping, date reformatting and substring.
            if (str.Length == 0) {
                return "";
            }

            // Runs of spaces are collapsed before any rule is applied, so trim strings and
            // replacements see single spaces.
            str = str.Trim();
            while (str.Contains("  ")) {
                str = str.Replace("  ", " ");
            }

            MdxFieldType fieldType = MdxFieldType.none;

            // Each setting falls back to a neutral default when the area Id has no entry.
            if (rt.Types.ContainsKey(a.Id)) {
                fieldType = rt.Types[a.Id];
            }
            string allowed = "";
            if (rt.Allowed.ContainsKey(a.Id)) {
                allowed = rt.Allowed[a.Id];
            }
            string regex = "";
            if (rt.Regex.ContainsKey(a.Id)) {
                regex = rt.Regex[a.Id];
            }
            string trimStart = "";
            if (rt.TrimStart.ContainsKey(a.Id)) {
                trimStart = rt.TrimStart[a.Id];
            }
            string trimEnd = "";
            if (rt.TrimEnd.ContainsKey(a.Id)) {
                trimEnd = rt.TrimEnd[a.Id];
            }
            bool blockStart = false;
            if (rt.BlockStart.ContainsKey(a.Id)) {
                blockStart = rt.BlockStart[a.Id];
            }
            bool blockEnd = false;
            if (rt.BlockEnd.ContainsKey(a.Id)) {
                blockEnd = rt.BlockEnd[a.Id];
            }
            bool ignoreCase = false;
            if (rt.IgnoreCase.ContainsKey(a.Id)) {
                ignoreCase = rt.IgnoreCase[a.Id];
            }
            bool removeZero = false;
            if (rt.RemoveZero.ContainsKey(a.Id)) {
                removeZero = rt.RemoveZero[a.Id];
            }
            bool removeSpaces = false;
            if (rt.RemoveSpaces.ContainsKey(a.Id)) {
                removeSpaces = rt.RemoveSpaces[a.Id];
            }

            Dictionary<string, string> repl = new Dictionary<string, string>();
            if (rt.Replace.ContainsKey(a.Id)) {
                repl = rt.Replace[a.Id];
            }

            // A regex replaces all other rules: the longest match is returned, the first one on
            // ties, or "" when nothing matches.
            if (regex.Length > 0) {
                string result = "";
                Regex rx = new Regex(regex);
                foreach (Match m in rx.Matches(str)) {
                    if (m.Value.Length > result.Length) {
                        result = m.Value;
                    }
                }
                return result;
            } else {
                // Replacements run in dictionary key order, and each one sees the output of the
                // previous one.
                foreach (string key in repl.Keys) {
                    str = str.Replace(key, repl[key]);
                }

                // Removes every space, not only runs of spaces.
                if (removeSpaces) {
                    while (str.IndexOf(' ') >= 0) {
                        str = str.Replace(" ", "");
                    }
                }

                bool substring = false;

                int subFrom = 0;
                int subTo = 0;
                // SubstringFrom and SubstringTo are read only when a Substring entry exists for
                // this Id.
                if (rt.Substring.ContainsKey(a.Id)) {
                    substring = rt.Substring[a.Id];
                    subFrom = rt.SubstringFrom[a.Id];
                    subTo = rt.SubstringTo[a.Id];
                }

                string pattern = "";
                string dateout = "";

                // Date fields must have DateIn and DateOut entries, since they are indexed without
                // a check.
                if (fieldType == MdxFieldType.date) {
                    pattern = rt.DateIn[a.Id].Trim();
                    dateout = rt.DateOut[a.Id].Trim();

                    // Upper-case year and day tokens and lower-case month tokens become .NET
                    // tokens. Example: "DD.mm.YYYY" becomes "dd.MM.yyyy". This happens only when
                    // both formats are set.
                    if (pattern.Length > 0 && dateout.Length > 0) {
                        pattern = pattern.Replace("YYYY", "yyyy");
                        pattern = pattern.Replace("mm", "MM");
                        pattern = pattern.Replace("DD", "dd");

                        dateout = dateout.Replace("YYYY", "yyyy");
                        dateout = dateout.Replace("mm", "MM");
                        dateout = dateout.Replace("DD", "dd");
                    }

                    // For dates, the allowed characters are the separators left in the pattern
                    // plus digits. Example: "dd.MM.yyyy" gives ".0123456789", replacing the
                    // field's own allowed set.
                    allowed = pattern;
                    allowed = allowed.Replace("yyyy", "");
                    allowed = allowed.Replace("MM", "");
                    allowed = allowed.Replace("dd", "");
                    allowed += "0123456789";
                }
                if (trimStart.Length > 0) {
                    // The block mode removes the exact prefix only when the text is longer than
                    // it. Example: "Nr: 5" with "Nr: " gives "5", but "Nr: " alone is kept whole.
                    if (blockStart) {
                        if (str.Length > trimStart.Length) {
                            bool found = false;
                            if (ignoreCase) {

                                if (trimStart.ToLower() == str.Substring(0, trimStart.Length).ToLower()) {
                                    found = true;

                                }
                            } else {
                                if (trimStart == str.Substring(0, trimStart.Length)) {
                                    found = true;
                                }
                            }
                            if (found) {
                                str = str.Substring(trimStart.Length);
                            }
                        }
                    } else {
                        // Without block mode, trimStart is a character set. Example: trimStart
                        // "No" on "None" removes 'N' and 'o' and gives "ne".
                        str = str.TrimStart(trimStart.ToCharArray());
                    }
                }
                // Same as the prefix rule, applied to the end of the text.
                if (trimEnd.Length > 0) {
                    if (blockEnd) {
                        if (str.Length > trimEnd.Length) {
                            bool found = false;
                            if (ignoreCase) {
                                if (trimEnd.ToLower() == str.Substring(str.Length - trimEnd.Length).ToLower()) {
                                    found = true;
                                }
                            } else {
                                if (trimEnd == str.Substring(str.Length - trimEnd.Length)) {
                                    found = true;
                                }
                            }
                            if (found) {
                                str = str.Substring(0, str.Length - trimEnd.Length);
                            }
                        }
                    } else {
                        str = str.TrimEnd(trimEnd.ToCharArray());
                    }
                }

                // Numbers lose all spaces before filtering, so "1 234" becomes "1234".
                if (fieldType == MdxFieldType.number) {
                    str = str.Replace(" ", "");

                }

                // Each character is kept if it is in the allowed set or fits the type: digits for
                // number and both, separators only for number, and letters for text and both.
                // Anything else is dropped.
                if (fieldType != MdxFieldType.none) {
                    string s = "";
                    foreach (char uu in str) {
                        if (allowed.IndexOf(uu) >= 0) {
                            s += uu;
                        } else {
                            if (fieldType == MdxFieldType.number || fieldType == MdxFieldType.both) {
                                if (Char.IsDigit(uu)) {
                                    s += uu;
                                    continue;
                                } else {
                                    if (fieldType == MdxFieldType.number) {
                                        // Only the first character of each separator string is
                                        // accepted.
                                        if (rt.ThousandsSeparator.Length > 0 && uu == rt.ThousandsSeparator[0]) {
                                            s += uu;
                                            continue;
                                        }
                                        if (rt.DecimalSeparator.Length > 0 && uu == rt.DecimalSeparator[0]) {
                                            s += uu;
                                            continue;
                                        }
                                    }
                                }
                            }
                            if (fieldType == MdxFieldType.text || fieldType == MdxFieldType.both) {
                                if (Char.IsLetter(uu)) {
                                    s += uu;
                                }
                            }
                        }
                    }

                    // Separators left at either end are trimmed, decimal first and then thousands.
                    // Example: with "," and ".", ",50." gives "50".
                    if (fieldType != MdxFieldType.date) {
                        if (rt.DecimalSeparator.Length > 0) {
                            s = s.Trim(rt.DecimalSeparator[0]);
                        }
                        if (rt.ThousandsSeparator.Length > 0) {
                            s = s.Trim(rt.ThousandsSeparator[0]);
                        }
                    }

                    str = s;
                }

                // Strips every leading zero. Example: "007" gives "7", and "000" gives "".
                if (removeZero) {
                    while (str.Length > 0 && str[0] == '0') {
                        str = str.Substring(1);
                    }
                }

                // If parsing fails, the filtered text is returned unchanged rather than an error.
                if (fieldType == MdxFieldType.date) {
                    if (pattern.Length > 0 && dateout.Length > 0) {
                        DateTime dt = DateTime.Now;
                        // Parsing uses the invariant culture and must match the converted input
                        // pattern exactly.
                        if (DateTime.TryParseExact(str, pattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)) {
                            str = dt.ToString(dateout);
                        }
                    }
                }

                // From and to are 1-based and inclusive. Example: 2 to 4 on "ABCDEF" gives "BCD";
                // 2 to 5 on "ABC" gives "BC". Text no longer than subFrom is left as is.
                if (substring && subFrom < subTo) {
                    if (str.Length > subFrom && subFrom > 0) {
                        if (subTo > str.Length) {
                            str = str.Substring(subFrom - 1);
                        } else {
                            str = str.Substring(subFrom - 1, subTo - subFrom + 1);
                        }
                    }
                }

                return str;
            }
        }

        /// <summary>
        /// Expand/format array wildcards
        /// </summary>
        /// <param name="key">Key with expandable arrays</param>
        /// <returns>Expanded key</returns>
        private string ProcessRepeaters(string key) {
            // Literal braces are escaped first, so only the braces inserted below act as regex
            // quantifiers.
            key = key.Replace("{", "\\{");
            key = key.Replace("}", "\\}");

            int s = 0;
            // Turns "[x,n]" into "x{n}" and "[x,from,to]" into "x{from,to}", where x is one
            // character. Example: "[#,3]" becomes "#{3}", which MatchWild makes "[0-9]{3}".
            while (s < key.Length) {
                int i = key.IndexOf('[', s);

                if (i < 0)
                    break;

                int j = key.IndexOf(']', i + 1);

                if (j > i) {
                    string ss = key.Substring(i + 1, j - i - 1);
                    string[] ssa = ss.Split(new char[] { ',' });
                    // In the three-part form an empty bound defaults to 1 or 999. Example:
                    // "[#,2,]" becomes "#{2,999}". It requires 0 < from < to < 1000; the two-part
                    // count must be 1 to 998.
                    if (ssa.Length == 2 || ssa.Length == 3) {
                        if (ssa[0].Length == 1) {
                            int from = 1;
                            int to = 999;
                            if (ssa.Length == 2) {
                                if (ssa[1].Length > 0) {
                                    if (int.TryParse(ssa[1], out to)) {
                                        if (to > 0 && to < 999) {
                                            key = key.Substring(0, i) + ssa[0] + "{" + ssa[1] + "}" + key.Substring(j + 1);
                                            // Scanning resumes just after the inserted "x{n}",
                                            // which is 3 characters plus the digits of n long.
                                            s = i + 3 + ssa[1].Length;
                                            continue;
                                        }
                                    }
                                }
                            } else {
                                if (ssa[1].Length > 0 || ssa[2].Length > 0) {
                                    if (ssa[1].Length == 0) ssa[1] = "1";
                                    if (ssa[2].Length == 0) ssa[2] = "999";
                                    if (int.TryParse(ssa[1], out from) && int.TryParse(ssa[2], out to)) {
                                        if (from > 0 && to < 1000 && from < to) {
                                            key = key.Substring(0, i) + ssa[0] + "{" + ssa[1] + "," + ssa[2] + "}" + key.Substring(j + 1);
                                            // Skips "x{from,to}", which is 4 characters plus both
                                            // numbers long.
                                            s = i + 4 + ssa[1].Length + ssa[2].Length;
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The first bracket that is not a valid repeater stops the scan; it and any later
                // brackets are left for MatchWild to escape as literal text.
                break;
            }
            return key;
        }

        /// <summary>
        /// Match text with wild string
        /// </summary>
        /// <param name="key">Wildcarded string</param>
        /// <param name="text">Text to match</param>
        /// <returns>Returns true if matching found</returns>
        private bool MatchWild(string key, string text) {
            // Repeaters are expanded before escaping, so their braces survive, while literal "["
            // and "]" are escaped further down.
            key = ProcessRepeaters(key);
            key = key.Replace(".", "\\.");
            // "++" becomes "*" before "*" becomes ".*", so both mean any sequence; a single "+" is
            // escaped later as a literal.
            key = key.Replace("++", "*");
            // "." is escaped before "?" is turned into ".", so "?" matches any single character
            // while a typed "." stays literal.
            key = key.Replace("?", ".");
            key = key.Replace("*", ".*");
            key = key.Replace("^", "\\^");
            key = key.Replace("$", "\\$");
            key = key.Replace("[", "\\[");
            key = key.Replace("]", "\\]");
            key = key.Replace("(", "\\(");
            key = key.Replace(")", "\\)");
            key = key.Replace("+", "\\+");
            key = key.Replace("|", "\\|");
            key = key.Replace("<", "\\<");
            key = key.Replace(">", "\\>");
            key = key.Replace("&", "\\&");
            key = key.Replace("-", "\\-");
            // "#" becomes a digit class last, so its brackets are not escaped. Example: "inv-####"
            // matches "inv-1234".
            key = key.Replace("#", "[0-9]");
            // The pattern is anchored, so the whole text must match. Example: "ab*" matches "abc"
            // but not "xabc".
            string wild = "^" + key + "$";
            Regex rx = new Regex(wild);
            return rx.IsMatch(text);
        }

        /// <summary>
        /// Get array of pages numbers for deletion
        /// </summary>
        /// <param name="areaList">Area list</param>
        /// <param name="mdxText">Reference to text extraction object</param>
        /// <param name="pageSizes">Page sizes</param>
        /// <param name="rt">Template</param>
        /// <returns>Array of page numbers to delete</returns>
        public int[] DeletePages(List<RunnerArea> areaList, MDXTextInterface mdxText, PageSize[] pageSizes, RunnerTemplate rt) {
            // Returns zero-based indices of pages where MatchDelete holds. As built by
            // LoadRunnerTemplate, rt.Conditions keeps only leaves whose type holds "D", so a leaf
            // takes effect here only if its type holds both "D" and "R".
            List<int> num = new List<int>();
            for (int i = 0; i < pageSizes.Length; i++) {
                if (MatchDelete(areaList, mdxText, rt.Conditions, pageSizes[i], rt, i)) {
                    num.Add(i);
                }
            }
            return num.ToArray();
        }


        /// <summary>
        /// Check if template matches the PDF document
        /// </summary>
        /// <param name="mdxText">Reference to extraction object</param>
        /// <param name="pageSizes">Page sizes</param>
        /// <param name="rt">Template</param>
        /// <param name="force">force flag</param>
        /// <param name="includeHidden">Include hidden text if true</param>
        /// <param name="minHeight">Minimum character height</param>
        /// <param name="error">Returns error description</param>
        /// <param name="redirectFolder">Target folder if any</param>
        /// <param name="page">Page number</param>
        /// <param name="layout">Layout name</param>
        /// <returns>Returns output folder or empty if no match</returns>
        public string MatchTemplate(MDXTextInterface mdxText, PageSize[] pageSizes, RunnerTemplate rt, bool force, bool includeHidden, float minHeight, ref string error, string redirectFolder, int page, string layout) {
            // Each page that has a template size must lie within Tolerance of it in both width and
            // height. Example: with tolerance 2, 211.5 against 210 passes and 212.5 fails. page
            // limits the check to one zero-based page.
            for (int i = 0; i < pageSizes.Length; i++) {
                if (page >= 0 && page != i) continue;
                if (rt.PageSizes.ContainsKey(i)) {
                    SizeF tmpl = rt.PageSizes[i];
                    if (Math.Abs(pageSizes[i].Size.Width - tmpl.Width) > rt.Tolerance || Math.Abs(pageSizes[i].Size.Height - tmpl.Height) > rt.Tolerance) {
                        error = Resources.pageSize;
                        return "";
                    }
                }
            }

            // force or an empty condition tree skips matching; a redirect folder takes precedence
            // over the template's output folder.
            if (force || rt.Conditions.Conditions.Length == 0) {
                if (redirectFolder.Length > 0) {
                    return redirectFolder;
                } else {
                    if (rt.OutputFolder.Length == 0) {
                        // An empty output folder is returned as a single space, so a successful
                        // match is never the empty string that means no match.
                        return " ";
                    } else return rt.OutputFolder;
                }
            }

            if (rt.Conditions.Conditions.Length > 0) {
                // Only the first top-level condition node is checked, with kind "D", no vertical
                // shift and no forced page.
                if (MatchCondition(rt.AreaList, mdxText, rt.Conditions.Conditions.Length == 0 ? null : rt.Conditions.Conditions[0], pageSizes, rt, includeHidden, minHeight, 0, -1, page, "D", layout) == "") {
                    error = "";
                    if (redirectFolder.Length > 0) {
                        return redirectFolder;
                    }
                    if (rt.OutputFolder.Length == 0) {
                        return " ";
                    }
                    return rt.OutputFolder;
                }
            }
            // Any failure text from MatchCondition, such as a page-range error, is replaced here
            // by the generic no-match message.
            error = Resources.noMatch;
            return "";
        }

        #endregion

    }
}
