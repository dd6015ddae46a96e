/*
 * Holds one category's extraction settings and its list of areas, and moves both to and from XML.
 * The field initializers supply the defaults. FromXml clears the areas, overwrites only the
 * settings whose attributes are present, then rebuilds an MdxCatArea from each child element.
 * ToXml writes every setting and area back as attributes and child elements. New area ids come
 * from GetNextId, one above the highest id held. CreateArea does not store the area, so AddArea
 * must follow it. Static helpers locate the shared data folder and list the '.cmx' files there as
 * category names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace PDFmdx
{
    public class MdxCat
    {
        private bool dataOnly = false;
        private string name = "";
        private string outputFolder = "";
        private string dataFolder = "";
        /// <summary>
        /// FromXml keeps only 'XLS', 'IDX' or 'CSV' and turns any other stored value into 'XLS'.
        /// The property setter does not check the value.
        /// </summary>
        private string outputLink = "XLS";
        private bool outputXml = true;
        private string idxSyntax = "";
        private string idxExt = "csv";
        private string idxSep = ";";
        private string idxDelim = "\"";
        private bool idxHeader = true;
        private string csvName = "";
        private bool singleCsv = false;
        private string fileName = "%FILENAME%";
        private string decimalSeparator = ".";
        private string thousandsSeparator = "<none>";
        private int ocrResolution = 300;
        private string ocrLanguage = "eng";
        /// <summary>
        /// Areas in insertion order. FromXml appends them in document order, and CompareTo compares
        /// position by position, so this order matters.
        /// </summary>
        private List<MdxCatArea> catList = new List<MdxCatArea>();

        public bool DataOnly
        {
            get { return dataOnly; }
            set { dataOnly = value; }
        }

        public string Name
        {
            get { return name; }
            // The setter trims, but FromXml assigns the field directly, so a name read from XML
            // keeps its surrounding spaces.
            set { name = value.Trim(); }
        }

        public string OutputFolder
        {
            get { return outputFolder; }
            set { outputFolder = value; }
        }

        public string DataFolder
        {
            get { return dataFolder; }
            set { dataFolder = value; }
        }

        public string OutputLink
        {
            get { return outputLink; }
            set { outputLink = value; }
        }

        public bool OutputXml
        {
            get { return outputXml; }
            set { outputXml = value; }
        }

        public string IdxSyntax
        {
            get { return idxSyntax; }
            set { idxSyntax = value; }
        }

        public string IdxExt
        {
            get { return idxExt; }
            set { idxExt = value; }
        }

        public string IdxSep
        {
            get { return idxSep; }
            set { idxSep = value; }
        }

        public string IdxDelim
        {
            get { return idxDelim; }
            set { idxDelim = value; }
        }

        public bool IdxHeader
        {
            get { return idxHeader; }
            set { idxHeader = value; }
        }

        public string CsvName
        {
            get { return csvName; }
            set { csvName = value; }
        }

        public bool SingleCsv
        {
            get { return singleCsv; }
            set { singleCsv = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string DecimalSeparator
        {
            get { return decimalSeparator; }
            set { decimalSeparator = value; }
        }

        public string ThousandsSeparator
        {
            get { return thousandsSeparator; }
            set { thousandsSeparator = value; }
        }
        
        public int OcrResolution
        {
            get { return ocrResolution; }
            set { ocrResolution = value; }
        }

        public string OcrLanguage
        {
            get { return ocrLanguage; }
            set { ocrLanguage = value; }
        }

        /// <summary>
        /// Joins the common application data folder and 'PDFmdx' with a backslash. MdxCounter and
        /// Settings build paths under the same folder.
        /// </summary>
        public static string GetMdxPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFmdx";
        }

        /// <summary>
        /// Lists only files directly in that folder. The extension match ignores case, so
        /// 'Invoice.CMX' yields 'Invoice'. Directory.GetFiles throws if the folder does not exist.
        /// </summary>
        public static string[] GetMdxCategories()
        {
            List<string> lst = new List<string>();
            string mdxPath = GetMdxPath();
            string[] allFiles = Directory.GetFiles(mdxPath);
            foreach (string one in allFiles)
                if (Path.GetExtension(one).ToLower() == ".cmx") lst.Add(Path.GetFileNameWithoutExtension(one));
            return lst.ToArray();
        }

        /// <summary>
        /// Returns a new array, so adding to or removing from it does not change the category's own
        /// list.
        /// </summary>
        public MdxCatArea[] GetAreas()
        {
            return catList.ToArray();
        }

        /// <summary>
        /// Returns one above the highest id present, or 1 when there are no areas. Gaps are not
        /// reused: ids 1, 2 and 5 give 6.
        /// </summary>
        private int GetNextId()
        {
            int retVal = 0;
            foreach (MdxCatArea area in catList)
                if (area.Id > retVal) retVal = area.Id;
            return retVal + 1;
        }

        /// <summary>
        /// Builds an area with the next id but does not add it. Two calls before AddArea therefore
        /// hand out the same id.
        /// </summary>
        public MdxCatArea CreateArea(string name)
        {
            return new MdxCatArea(GetNextId(), name.Trim());
        }

        /// <summary>
        /// No check is made for a duplicate id or for the same area being added twice.
        /// </summary>
        public void AddArea(MdxCatArea area)
        {
            catList.Add(area);
        }

        /// <summary>
        /// List.Remove does not throw when the area is absent, so this returns true whether or not
        /// anything was removed.
        /// </summary>
        public bool RemoveCat(MdxCatArea cat)
        {
            bool retVal = false;
            try
            {
                catList.Remove(cat);
                retVal = true;
            }
            catch { }
            return retVal;
        }

        public void Clear()
        {
            catList.Clear();
        }

        /// <summary>
        /// Compares OcrLanguage, ignoring case, with the Name of each entry from
        /// Languages.GetLanguages and returns that entry's Id. If nothing matches, it returns
        /// 'eng'.
        /// </summary>
        public string GetLangId()
        {
            foreach (Language lang in Languages.GetLanguages())
                if (lang.Name.ToLower() == ocrLanguage.ToLower()) return lang.Id;
            return "eng";
        }

        /// <summary>
        /// Only the area list is reset. Absent attributes leave the current field values as they
        /// were, so loading into a reused instance keeps its earlier settings.
        /// </summary>
        public void FromXml(XmlElement el)
        {
            Clear();
            if (el.HasAttribute("name")) name = el.Attributes["name"].Value;
            if (el.HasAttribute("output")) outputFolder = el.Attributes["output"].Value;
            if (el.HasAttribute("data")) dataFolder = el.Attributes["data"].Value;
            if (el.HasAttribute("output-link"))
            {
                outputLink = el.Attributes["output-link"].Value.ToString();
                // The comparison is case-sensitive, so a stored 'csv' becomes 'XLS', not 'CSV'.
                if (outputLink != "XLS" && outputLink != "IDX" && outputLink != "CSV") outputLink = "XLS";
            }
            if (el.HasAttribute("data-only"))
                dataOnly = el.Attributes["data-only"].Value == "yes";
            if (el.HasAttribute("output-xml"))
                outputXml = el.Attributes["output-xml"].Value == "yes";
            if (el.HasAttribute("idx-syntax")) idxSyntax = el.Attributes["idx-syntax"].Value;
            if (el.HasAttribute("idx-extension")) idxExt = el.Attributes["idx-extension"].Value;
            if (el.HasAttribute("idx-separator")) idxSep = el.Attributes["idx-separator"].Value;
            if (el.HasAttribute("idx-delimiter")) idxDelim = el.Attributes["idx-delimiter"].Value;
            if (el.HasAttribute("idx-header"))
                idxHeader = el.Attributes["idx-header"].Value == "yes";
            if (el.HasAttribute("single-csv"))
                singleCsv = el.Attributes["single-csv"].Value == "yes";
            if (el.HasAttribute("csv-name")) csvName = el.Attributes["csv-name"].Value;
            if (el.HasAttribute("file")) fileName = el.Attributes["file"].Value;
            if (el.HasAttribute("decimal-separator")) decimalSeparator = el.Attributes["decimal-separator"].Value;
            if (el.HasAttribute("thousands-separator")) thousandsSeparator = el.Attributes["thousands-separator"].Value;
            // int.Parse throws on non-numeric text. That stops the load part way, after the areas
            // have already been cleared.
            if (el.HasAttribute("ocr-resolution")) ocrResolution = int.Parse(el.Attributes["ocr-resolution"].Value);
            if (el.HasAttribute("ocr-language")) ocrLanguage = el.Attributes["ocr-language"].Value;
            // Every child node is cast to XmlElement, so a comment child throws. Elements lacking
            // either id or name are skipped.
            foreach (XmlNode node in el.ChildNodes)
            {
                XmlElement xel = (XmlElement)node;
                if (xel.HasAttribute("id") && xel.HasAttribute("name"))
                {
                    // The stored id is kept as it is, so GetNextId later continues above the
                    // highest id loaded.
                    MdxCatArea area = new MdxCatArea(
                        int.Parse(xel.Attributes["id"].Value.ToString()),
                        xel.Attributes["name"].Value);
                    // Enum.Parse here is case-sensitive and throws on a name that is not an
                    // MdxFieldType member.
                    if (xel.HasAttribute("type")) area.Type = (MdxFieldType)Enum.Parse(typeof(MdxFieldType), xel.Attributes["type"].Value);
                    if (xel.HasAttribute("additional-characters")) area.Additional = xel.Attributes["additional-characters"].Value;
                    if (xel.HasAttribute("regex")) area.Regex = xel.Attributes["regex"].Value;
                    if (xel.HasAttribute("trim-start")) area.TrimStart = xel.Attributes["trim-start"].Value;
                    if (xel.HasAttribute("trim-end")) area.TrimEnd = xel.Attributes["trim-end"].Value;
                    if (xel.HasAttribute("block-start")) area.BlockStart = xel.Attributes["block-start"].Value == "yes";
                    if (xel.HasAttribute("block-end")) area.BlockEnd = xel.Attributes["block-end"].Value == "yes";
                    if (xel.HasAttribute("ignore-case")) area.IgnoreCase = xel.Attributes["ignore-case"].Value == "yes";
                    if (xel.HasAttribute("remove-zero")) area.RemoveZero = xel.Attributes["remove-zero"].Value == "yes";
                    if (xel.HasAttribute("remove-spaces")) area.RemoveSpaces = xel.Attributes["remove-spaces"].Value == "yes";
                    if (xel.HasAttribute("ocr-settings")) area.OcrSettings = int.Parse(xel.Attributes["ocr-settings"].Value);
                    XmlElement xelrep = xel["replace"];
                    // Replace is emptied first, so only the pairs under this element remain. Each
                    // pair element needs both key and value attributes.
                    area.Replace.Clear();
                    if (xelrep != null)
                    {
                        foreach (XmlElement xelpart in xelrep.ChildNodes)
                            area.Replace.Add(xelpart.Attributes["key"].Value, xelpart.Attributes["value"].Value);
                    }
                    XmlElement xelsub = xel["substring"];
                    // When the element is present, enable, from and to are all required. A from or
                    // to below 1 is raised to 1, so from=0 and to=-3 become 1 and 1. The code does
                    // not check that from is at most to.
                    if (xelsub != null)
                    {
                        area.Substring = xelsub.Attributes["enable"].Value == "yes";
                        area.SubstringFrom = int.Parse(xelsub.Attributes["from"].Value);
                        area.SubstringTo = int.Parse(xelsub.Attributes["to"].Value);
                        if (area.SubstringFrom < 1) area.SubstringFrom = 1;
                        if (area.SubstringTo < 1) area.SubstringTo = 1;
                    }
                    catList.Add(area);
                    if (xel.HasAttribute("date-input")) area.DateIn = xel.Attributes["date-input"].Value;
                    if (xel.HasAttribute("date-output")) area.DateOut = xel.Attributes["date-output"].Value;
                }
            }
        }

        /// <summary>
        /// Appends to el without removing what it already holds, so writing twice into the same
        /// element duplicates the areas. Every setting is written, empty strings included, and
        /// booleans become 'yes' or 'no', the values FromXml reads back.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlElement el)
        {
            XmlAttribute attName = doc.CreateAttribute("name");
            attName.Value = name;
            el.Attributes.Append(attName);
            XmlAttribute attOut = doc.CreateAttribute("output");
            attOut.Value = outputFolder;
            el.Attributes.Append(attOut);
            XmlAttribute attData = doc.CreateAttribute("data");
            attData.Value = dataFolder;
            el.Attributes.Append(attData);
            XmlAttribute attOutLink = doc.CreateAttribute("output-link");
            attOutLink.Value = outputLink;
            el.Attributes.Append(attOutLink);
            XmlAttribute attDtOnly = doc.CreateAttribute("data-only");
            attDtOnly.Value = dataOnly ? "yes" : "no"; ;
            el.Attributes.Append(attDtOnly);
            XmlAttribute attOutXml = doc.CreateAttribute("output-xml");
            attOutXml.Value = outputXml ? "yes" : "no"; ;
            el.Attributes.Append(attOutXml);
            XmlAttribute attIdxSyntax = doc.CreateAttribute("idx-syntax");
            attIdxSyntax.Value = idxSyntax;
            el.Attributes.Append(attIdxSyntax);
            XmlAttribute attIdxExt = doc.CreateAttribute("idx-extension");
            attIdxExt.Value = idxExt;
            el.Attributes.Append(attIdxExt);
            XmlAttribute attIdxSep = doc.CreateAttribute("idx-separator");
            attIdxSep.Value = idxSep;
            el.Attributes.Append(attIdxSep);
            XmlAttribute attIdxDelim = doc.CreateAttribute("idx-delimiter");
            attIdxDelim.Value = idxDelim;
            el.Attributes.Append(attIdxDelim);
            XmlAttribute attIdxHeader = doc.CreateAttribute("idx-header");
            attIdxHeader.Value = idxHeader ? "yes" : "no"; ;
            el.Attributes.Append(attIdxHeader);
            XmlAttribute attSinCSV = doc.CreateAttribute("single-csv");
            attSinCSV.Value = singleCsv ? "yes" : "no";
            el.Attributes.Append(attSinCSV);
            XmlAttribute attCsvName = doc.CreateAttribute("csv-name");
            attCsvName.Value = csvName;
            el.Attributes.Append(attCsvName);
            XmlAttribute attFile = doc.CreateAttribute("file");
            attFile.Value = fileName;
            el.Attributes.Append(attFile);
            XmlAttribute attDCSep = doc.CreateAttribute("decimal-separator");
            attDCSep.Value = decimalSeparator;
            el.Attributes.Append(attDCSep);
            XmlAttribute attTHSep = doc.CreateAttribute("thousands-separator");
            attTHSep.Value = thousandsSeparator;
            el.Attributes.Append(attTHSep);
            XmlAttribute attOCRResolution = doc.CreateAttribute("ocr-resolution");
            attOCRResolution.Value = ocrResolution.ToString();
            el.Attributes.Append(attOCRResolution);
            XmlAttribute attOCRLanguage = doc.CreateAttribute("ocr-language");
            attOCRLanguage.Value = ocrLanguage;
            el.Attributes.Append(attOCRLanguage);
            foreach (MdxCatArea area in catList)
            {
                // Area attribute names match those FromXml looks for, so a saved category reloads
                // with the same ids, names and options.
                XmlElement xarea = doc.CreateElement("area");
                attName = doc.CreateAttribute("name");
                attName.Value = area.Name;
                xarea.Attributes.Append(attName);
                XmlAttribute attId = doc.CreateAttribute("id");
                attId.Value = area.Id.ToString();
                xarea.Attributes.Append(attId);
                XmlAttribute attType = doc.CreateAttribute("type");
                attType.Value = area.Type.ToString();
                xarea.Attributes.Append(attType);
                XmlAttribute attAdd = doc.CreateAttribute("additional-characters");
                attAdd.Value = area.Additional;
                xarea.Attributes.Append(attAdd);
                XmlAttribute attRegex = doc.CreateAttribute("regex");
                attRegex.Value = area.Regex;
                xarea.Attributes.Append(attRegex);
                XmlAttribute attTrmSt = doc.CreateAttribute("trim-start");
                attTrmSt.Value = area.TrimStart;
                xarea.Attributes.Append(attTrmSt);
                XmlAttribute attTrmEnd = doc.CreateAttribute("trim-end");
                attTrmEnd.Value = area.TrimEnd;
                xarea.Attributes.Append(attTrmEnd);
                XmlAttribute attStart = doc.CreateAttribute("block-start");
                attStart.Value = area.BlockStart ? "yes" : "no"; ;
                xarea.Attributes.Append(attStart);
                XmlAttribute attEnd = doc.CreateAttribute("block-end");
                attEnd.Value = area.BlockEnd ? "yes" : "no";
                xarea.Attributes.Append(attEnd);
                XmlAttribute attIgnCase = doc.CreateAttribute("ignore-case");
                attIgnCase.Value = area.IgnoreCase ? "yes" : "no"; ;
                xarea.Attributes.Append(attIgnCase);
                XmlAttribute attRemIgn = doc.CreateAttribute("remove-zero");
                attRemIgn.Value = area.RemoveZero ? "yes" : "no";
                xarea.Attributes.Append(attRemIgn);
                XmlAttribute attOCRSet = doc.CreateAttribute("ocr-settings");
                attOCRSet.Value = area.OcrSettings.ToString();
                xarea.Attributes.Append(attOCRSet);
                XmlAttribute attRemSpaces = doc.CreateAttribute("remove-spaces");
                attRemSpaces.Value = area.RemoveSpaces ? "yes" : "no"; ;
                xarea.Attributes.Append(attRemSpaces);
                // A replace element is written even when it has no pairs, so after reloading, such
                // an area's Replace is empty.
                XmlElement xrep = doc.CreateElement("replace");
                foreach (string key in area.Replace.Keys)
                {
                    XmlElement xpair = doc.CreateElement("pair");
                    XmlAttribute attKey = doc.CreateAttribute("key");
                    attKey.Value = key;
                    xpair.Attributes.Append(attKey);
                    XmlAttribute attValue = doc.CreateAttribute("value");
                    attValue.Value = area.Replace[key];
                    xpair.Attributes.Append(attValue);
                    xrep.AppendChild(xpair);
                }
                xarea.AppendChild(xrep);
                XmlElement xsub = doc.CreateElement("substring");
                XmlAttribute attEnable = doc.CreateAttribute("enable");
                attEnable.Value = area.Substring ? "yes" : "no";
                xsub.Attributes.Append(attEnable);
                XmlAttribute attFrom = doc.CreateAttribute("from");
                attFrom.Value = area.SubstringFrom.ToString();
                xsub.Attributes.Append(attFrom);
                XmlAttribute attTo = doc.CreateAttribute("to");
                attTo.Value = area.SubstringTo.ToString();
                xsub.Attributes.Append(attTo);
                // The date formats go on the area element itself. From and to go on the substring
                // child, which is appended after them.
                XmlAttribute attDTIn = doc.CreateAttribute("date-input");
                attDTIn.Value = area.DateIn;
                xarea.Attributes.Append(attDTIn);
                XmlAttribute attDTOut = doc.CreateAttribute("date-output");
                attDTOut.Value = area.DateOut;
                xarea.Attributes.Append(attDTOut);
                xarea.AppendChild(xsub);
                el.AppendChild(xarea);
            }
        }

        /// <summary>
        /// True only when both categories have the same number of areas with matching id and name
        /// at each position. The same areas in another order compare unequal, and all other
        /// settings are ignored.
        /// </summary>
        public bool CompareTo(MdxCat cat)
        {
            MdxCatArea[] a1 = GetAreas();
            MdxCatArea[] a2 = cat.GetAreas();
            if (a1.Length != a2.Length) return false;
            for (int i = 0; i < a1.Length; i++)
            {
                if (a1[i].Id != a2[i].Id) return false;
                if (a1[i].Name != a2[i].Name) return false;
            }
            return true;
        }
    }
}
