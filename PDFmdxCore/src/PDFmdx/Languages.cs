/*
 * Defines settings types and how they map to XML. Languages builds a fixed list once in its static
 * constructor and gives each entry a German display name, which Language.ToString picks when the
 * UI culture's language part is "de". Area and MdxFieldLayout each read one XML element and parse
 * floats with the invariant culture, so files read the same on any locale; MdxFieldLayout also
 * writes itself back. MdxCondition.LoadConditions and SaveConditions recurse over nested elements,
 * turning Condition elements into leaves and other elements into groups. MdxCatArea holds
 * per-field options in memory only.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace PDFmdx
{
    /// <summary>
    /// Pairs a language code with an English name and a map from lowercase UI language prefixes to
    /// localized display names. The map starts empty and is filled only through AddDisplay.
    /// </summary>
    public class Language
    {
        private string id;

        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// Keys are stored lowercased by AddDisplay so that ToString can look them up by the
        /// culture prefix.
        /// </summary>
        Dictionary<string, string> langDisplay = new Dictionary<string,string>();

        string name = "";
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Neither argument is checked. name is the text ToString falls back to when no display
        /// entry matches.
        /// </summary>
        public Language(string name, string id)
        {
            this.name = name;
            this.id = id;            
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if a display for the same language, compared
        /// after lowercasing, already exists. Each language can therefore hold only one entry.
        /// </summary>
        public void AddDisplay(string lang, string display)
        {
            langDisplay.Add(lang.ToLower(), display);
        }

        /// <summary>
        /// Chooses the display text from the calling thread's UI culture. For "de-DE" the hyphen is
        /// at index 2, so the prefix "de" is looked up and the German entry is returned. For a
        /// culture with no matching entry the English name is returned.
        /// </summary>
        public override string ToString()
        {
            string lang = Thread.CurrentThread.CurrentUICulture.ToString();

            // idx > 0 means there is a prefix before the hyphen. A culture name without a hyphen
            // is looked up whole and is not lowercased.
            int idx = lang.IndexOf('-');
            if (idx > 0)
                lang = lang.Substring(0, idx).ToLower();
            if (langDisplay.ContainsKey(lang))
                return langDisplay[lang];
            else
                return name;
        }
    }


    /// <summary>
    /// Static registry of the supported languages. The list is built once and shared by every
    /// caller.
    /// </summary>
    public static class Languages
    {
        static List<Language> languages;

        /// <summary>
        /// Builds the list in display order, then gives every Language one "de" display entry.
        /// AddDisplay rejects duplicates, so adding "de" a second time anywhere would throw.
        /// </summary>
        static Languages()
        {
            languages = new List<Language>();
            // Each entry pairs an English name with a code. The English name is also the key into
            // germanMap below, so renaming it here needs the same change there, or the entry falls
            // back to English.
            languages.Add(new Language( "Afrikaans", "afr" ));
            languages.Add( new Language( "Albanian", "sqi" ));
            languages.Add( new Language( "Arabic", "ara" ));
            languages.Add( new Language( "Azerbaijani", "aze" ));
            languages.Add( new Language( "Basque", "eus" ));
            languages.Add( new Language( "Belarusian", "bel" ));
            languages.Add( new Language( "Bengali", "ben" ));
            languages.Add( new Language( "Catalan", "cat" ));
            languages.Add( new Language( "Cherokee", "chr" ));
            languages.Add( new Language( "Chineze simplified", "chi_sim" ));
            languages.Add( new Language( "Chineze traditional", "chi_tra" ));
            languages.Add( new Language( "Croatian", "hrv" ));
            languages.Add( new Language( "Czech", "ces" ));
            languages.Add( new Language( "Danish", "dan" ));
            languages.Add( new Language( "Dutch", "nld" ));
            languages.Add( new Language( "Galician", "glg" ));
            languages.Add( new Language( "German", "deu" ));
            languages.Add( new Language( "Greek", "ell" ));
            languages.Add( new Language( "English", "eng" ));
            languages.Add( new Language( "Esperanto", "epo" ));
            languages.Add( new Language( "Estonian", "est" ));
            languages.Add( new Language( "Finnish", "fin" ));
            languages.Add( new Language( "French", "fra" ));
            languages.Add( new Language( "Hebrew", "heb" ));
            languages.Add( new Language( "Hindi", "hin" ));
            languages.Add( new Language( "Hungarian", "hun" ));
            languages.Add( new Language( "Icelandic", "isl" ));
            languages.Add( new Language( "Indonesian", "ind" ));
            languages.Add( new Language( "Italian", "ita" ));
            languages.Add( new Language( "Italian old", "ita_old" ));
            languages.Add( new Language( "Japanese", "jpn" ));
            languages.Add( new Language( "Kannada", "kan" ));
            languages.Add( new Language( "Korean", "kor" ));            
            languages.Add( new Language( "Latvian", "lav" ));
            languages.Add( new Language( "Lithuanian", "lit" ));
            languages.Add( new Language( "Macedonian", "mkd" ));
            languages.Add( new Language( "Malay", "mal" ));
            languages.Add( new Language( "Maltese", "mlt" ));
            languages.Add( new Language( "Norwegian", "nor" ));
            languages.Add( new Language( "Polish", "pol" ));
            languages.Add( new Language( "Portuguese", "por" ));
            languages.Add( new Language( "Quequa", "que" ));
            languages.Add( new Language( "Romanian", "ron" ));
            languages.Add( new Language( "Russian", "rus" ));
            languages.Add( new Language( "Serbian latin", "srp" ));
            languages.Add( new Language( "Slovakian", "slk" ));
            languages.Add( new Language( "Slovenian", "slv" ));
            languages.Add( new Language( "Spanish", "spa" ));
            languages.Add( new Language( "Swahili", "swa" ));
            languages.Add( new Language( "Swedish", "swe" ));
            languages.Add( new Language( "Tagalog", "tgl" ));
            languages.Add( new Language( "Tamil", "tam" ));
            languages.Add( new Language( "Telugu", "tel" ));
            languages.Add( new Language( "Thai", "tha" ));
            languages.Add( new Language( "Turkish", "tur" ));
            languages.Add( new Language( "Ukrainian", "ukr" ));
            languages.Add( new Language( "Vietnamese", "vie" ));

            // add German names
            Dictionary<string /* englisch name */, string /* german name */> germanMap 
                = new Dictionary<string,string>();
            germanMap.Add( "Arabic", "Arabisch" );
            germanMap.Add( "Bulgarian", "Bulgarisch" );
            germanMap.Add( "Catalan", "Catalan" );
            germanMap.Add( "Czech", "Tschechisch" );
            germanMap.Add( "Chineze simplified", "Chinesisch (vereinfacht)" );
            germanMap.Add( "Chineze traditional", "Chinesisch (traditionell)" );
            germanMap.Add( "Croatian", "Kroatisch" );
            germanMap.Add( "Danish", "Dänisch" );
            germanMap.Add( "Dutch", "Holländisch" );
            germanMap.Add( "German", "Deutsch" );
            germanMap.Add( "Greek", "Griechisch" );
            germanMap.Add( "English", "Englisch" );
            germanMap.Add( "Finnish", "Finnisch" );
            germanMap.Add( "French", "Französisch" );
            germanMap.Add( "Hebrew", "Hebräisch" );
            germanMap.Add( "Hindi", "Hindi" );
            germanMap.Add( "Hungarian", "Ungarisch" );
            germanMap.Add( "Indonesian", "Indonesisch" );
            germanMap.Add( "Italian", "Italienisch" ); 
            germanMap.Add( "Japanese", "Japanisch" );
            germanMap.Add( "Korean", "Koreanisch" );
            germanMap.Add( "Latvian", "Lettisch" );
            germanMap.Add( "Lithuanian", "Litauisch" );
            germanMap.Add( "Norwegian", "Norwegisch " );
            germanMap.Add( "Polish", "Polnisch" );
            germanMap.Add( "Portuguese", "Portugiesisch" );
            germanMap.Add( "Romanian", "Rumänisch" );
            germanMap.Add( "Russian", "Russisch" );
            germanMap.Add( "Serbian latin", "Serbisch (Latein)" );
            germanMap.Add( "Slovakian", "Slowakisch" );
            germanMap.Add( "Slovenian", "Slowenisch" );
            germanMap.Add( "Swedish", "Schwedisch" );
            germanMap.Add( "Tagalog", "Tagalog (philippinisch)" );
            germanMap.Add( "Thai", "Thai" );
            germanMap.Add( "Turkish", "Türkisch" );
            germanMap.Add( "Ukrainian", "Ukrainisch" );
            germanMap.Add( "Vietnamese", "Vietnamesisc" );



            // Every language gets exactly one "de" entry: the mapped German name, or the English
            // name when the map has none. For example, "Afrikaans" stays "Afrikaans" under a
            // German UI.
            foreach (Language l in languages)
            {
                if (germanMap.ContainsKey(l.Name))
                {
                    l.AddDisplay("de", germanMap[l.Name]);
                }
                else
                {
                    l.AddDisplay("de", l.Name);
                }
                
            }
        }

        /// <summary>
        /// Returns a new array on each call, so callers may reorder or replace its slots. The
        /// Language objects inside it are the shared instances.
        /// </summary>
        public static Language [] GetLanguages()
        {
            return languages.ToArray();
        }

    }

    /// <summary>
    /// Describes one region of a page together with its text and settings. Marked Serializable so
    /// instances can go through .NET serialization with their fields.
    /// </summary>
    [Serializable]
    public class Area
    {
        private bool group = false;
        public bool Group
        {
            get { return group; }
            set { group = value; }
        }

        private string name;

        private string text = "";
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private string defaultText = "";
        public string DefaultText
        {
            get { return defaultText; }
            set { defaultText = value; }
        }

        private bool hasArea = false;
        public bool HasArea
        {
            get { return hasArea; }
            set { hasArea = value; }
        }

        private int ocrSettings = 0;
        public int OcrSettings
        {
            get { return ocrSettings; }
            set { ocrSettings = value; }
        }

        /// <summary>
        /// Defaults to 300. The XML constructor does not read it, so loaded areas keep this value
        /// until it is set.
        /// </summary>
        private int resolution = 300;
        public int Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }


        private string regex = "";
        public string Regex
        {
            get { return regex; }
            set { regex = value; }
        }

        /// <summary>
        /// Starts as RectangleF.Empty, all zero, until it is assigned or loaded.
        /// </summary>
        private System.Drawing.RectangleF rect = System.Drawing.RectangleF.Empty;
        public System.Drawing.RectangleF Rect
        {
            get { return rect; }
            // Clamps a negative X or Y to zero and leaves width and height as given: (-5, 3, 10,
            // 10) is stored as (0, 3, 10, 10). value is a struct copy, so changing it does not
            // affect the caller's rectangle.
            set { 
                if (value.X < 0)
                    value.X = 0;
                if (value.Y < 0)
                    value.Y = 0;

                rect = value; 
            }
        }
        /// <summary>
        /// Zero-based. The XML constructor subtracts one from the stored page number.
        /// </summary>
        private int page;
        public int Page
        {
            get { return page; }
            set { page = value; }
        }


        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private System.Drawing.SizeF pageSize = System.Drawing.SizeF.Empty;
        public System.Drawing.SizeF PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        public Area()
        {
        }

        /// <summary>
        /// Reads an area from the element's attributes and from its rectangle and page-size
        /// children. Absent attributes leave the field defaults. A present but malformed number
        /// makes int.Parse or float.Parse throw, so the constructor fails.
        /// </summary>
        public Area(System.Xml.XmlElement area)
        {
            System.Xml.XmlAttribute attr = area.Attributes["name"];
            if (attr != null)
                name = attr.Value;

            attr = area.Attributes["page"];
            // The page in XML is one-based: page="3" becomes Page 2.
            if (attr != null)
                page = int.Parse(attr.Value) - 1;

            // The local rect shadows the field, which is why the field is written as this.rect.
            // The same local is reused for the page-size element below.
            System.Xml.XmlElement rect = area["rectangle"];
            if (rect != null)
            {
                System.Xml.XmlAttribute left, top, width, height;
                left = rect.Attributes["x"];
                top = rect.Attributes["y"];
                width = rect.Attributes["width"];
                height = rect.Attributes["height"];

                // All four attributes are required; if any is missing the rectangle stays empty.
                // Values are parsed with the invariant culture, so "12.5" reads as twelve and a
                // half on any locale. The field is set directly rather than through Rect, so the
                // setter's clamping does not apply here.
                if (left != null && top != null && width != null && height != null)
                {
                    this.rect = new System.Drawing.RectangleF(
                        float.Parse(left.Value, System.Globalization.NumberFormatInfo.InvariantInfo),
                        float.Parse(top.Value, System.Globalization.NumberFormatInfo.InvariantInfo),
                        float.Parse(width.Value, System.Globalization.NumberFormatInfo.InvariantInfo),
                        float.Parse(height.Value, System.Globalization.NumberFormatInfo.InvariantInfo));
                }
            }


            rect = area["page-size"];
            if (rect != null)
            {
                System.Xml.XmlAttribute width, height;

                width = rect.Attributes["width"];
                height = rect.Attributes["height"];

                if (width != null && height != null)
                {

                    this.pageSize = new System.Drawing.SizeF(
                        float.Parse(width.Value, System.Globalization.NumberFormatInfo.InvariantInfo),
                        float.Parse(height.Value, System.Globalization.NumberFormatInfo.InvariantInfo));
                }
            }

            attr = area.Attributes["has-area"];
            // Only the exact lowercase string "true" turns the flag on; "True" or "1" leave it
            // false.
            if (attr != null)
            {
                if (attr.Value == "true")
                    hasArea = true;
            }

            attr = area.Attributes["default-text"];
            if (attr != null)
                defaultText = attr.Value;

            // int.Parse uses the current culture and throws on a non-integer value.
            if (area.HasAttribute("ocr-settings"))
                ocrSettings = int.Parse(area.Attributes["ocr-settings"].Value);

            if (area.HasAttribute("regex"))
                regex = area.Attributes["regex"].Value;

        }
    }

    /// <summary>
    /// A node in a condition tree. Leaf nodes have Name "Condition" and carry type, text, pages,
    /// field and wildcard settings. Any other node groups child conditions under its own Name.
    /// </summary>
    public class MdxCondition
    {
        private string layout = "";
        public string Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        private bool tagged = false;

        public bool Tagged
        {
            get { return tagged; }
            set { tagged = value; }
        }

        private string type = "";
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Defaults to "1-$", the same text MdxFieldLayout uses as its default Pages.
        /// </summary>
        private string pages = "1-$";
        public string Pages
        {
            get { return pages; }
            set { pages = value; }
        }

        private string text = "";
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private string field = "";
        public string Field
        {
            get { return field; }
            set { field = value; }
        }

        private bool wild = false;
        public bool Wild
        {
            get { return wild; }
            set { wild = value; }
        }

        /// <summary>
        /// Children are kept in insertion order, which is also the order SaveConditions writes
        /// them.
        /// </summary>
        private List<MdxCondition> conditions = new List<MdxCondition>();
        public MdxCondition[] Conditions
        {
            // Returns a fresh array, so adding to it does not change this node. Use AddCondition
            // to add a child.
            get { return conditions.ToArray(); }
        }

        /// <summary>
        /// Deep-copies this node into cond. cond's existing children are dropped first and its
        /// scalar fields are overwritten. Each child is then copied recursively into a new node, so
        /// the two trees share no MdxCondition instances.
        /// </summary>
        public void CopyTo(MdxCondition cond)
        {
            cond.Clear();
            cond.Field = Field;
            cond.Name = name;
            cond.Pages = pages;
            cond.Text = text;
            cond.Type = type;
            cond.Wild = wild;
            cond.layout = layout;

            foreach (MdxCondition c in conditions)
            {
                MdxCondition nc = new MdxCondition("", "", "", "", "", false,"");
                c.CopyTo(nc);
                cond.AddCondition(nc);
            }
        }

        public void AddCondition(MdxCondition condition)
        {
            conditions.Add(condition);
        }

        /// <summary>
        /// The area argument is stored in Field, matching the area attribute used when loading and
        /// saving.
        /// </summary>
        public MdxCondition(string type, string name, string text, string pages, string area, bool wild, string layout)
        {
            this.type = type;
            this.name = name;
            this.pages = pages;
            this.text = text;
            this.field = area;
            this.wild = wild;
            this.Layout = layout;
        }

        public void Clear()
        {
            conditions.Clear();
        }

        /// <summary>
        /// read catalog - conditions from settings
        /// </summary>
        /// <param name="el"></param>
        /// <param name="cond"></param>
        public static void LoadConditions(System.Xml.XmlElement el, MdxCondition cond)
        {
            // Walks el's child nodes in document order and appends the results to cond. Every
            // child node is expected to be an element: the as-cast gives null for a comment or
            // text node, and reading its Name then throws.
            foreach (System.Xml.XmlNode nd in el.ChildNodes)
            {
                System.Xml.XmlElement e = nd as System.Xml.XmlElement;
                // The comparison is case-sensitive, so only elements named exactly Condition
                // become leaves.
                if (e.Name == "Condition")
                {
                    bool wild = false;

                    // wildcards must be exactly "yes" to set Wild. Any other value, or no
                    // attribute at all, leaves it false.
                    if (e.HasAttribute("wildcards"))
                    {
                        if (e.Attributes["wildcards"].Value == "yes")
                            wild = true;
                    }

                    string layout = "";
                    if (e.HasAttribute("layout"))
                    {
                        layout = e.Attributes["layout"].Value;
                    }

                    // A Condition element missing any of type, text, pages or area is skipped
                    // silently: no node is added and no error is raised.
                    if (e.HasAttribute("type") && e.HasAttribute("text") && e.HasAttribute("pages") && e.HasAttribute("area"))
                        cond.AddCondition(
                            new MdxCondition(
                                e.Attributes["type"].Value,
                                e.Name,
                                e.Attributes["text"].Value,
                                e.Attributes["pages"].Value,
                                e.Attributes["area"].Value,
                                wild,
                                layout)
                            );
                }
                else
                {
                    // Any other element becomes a group node named by the element name in upper
                    // case, so <or> gives "OR". Its children are loaded into it recursively.
                    MdxCondition mine = new MdxCondition("", e.Name.ToUpper(), "", "", "", false, "");
                    cond.AddCondition(mine);
                    LoadConditions(e, mine);
                }
            }
        }

        /// <summary>
        /// get field fromACT form
        /// </summary>
        /// <param name="s"></param>
        /// <param name="keys"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetParam(string s, string[] keys, int index)
        {
            // Extracts the text between keys[index] and the next later key found in s. With keys
            // {"A:", "B:"} and s "xA:1B:2", index 0 gives i = 1, finds B: at 4, and returns the
            // one character at 3, "1". For index 1 no later key exists, so the result runs to the
            // end of s: "2".
            string key = keys[index];
            int i = s.IndexOf(key);
            // A key found at position 0 is treated like a missing key, so an empty string is
            // returned for it.
            if (i > 0)
            {
                // for ACT masks, text is last - always
                if (index == 3)
                {
                    // Index 3 returns a single space whenever its key is present, without reading
                    // anything after the key.
                    return " ";
                }
                else
                {
                    int j = s.Length;
                    // search the next index from the rest
                    for (int r = index + 1; r < keys.Length; r++)
                    {
                        // Later keys are searched from the start of the current key. The first
                        // later key in keys order that is found ends the value, even if another
                        // later key occurs earlier in s.
                        int q = s.IndexOf(keys[r], i);
                        if (q > 0)
                        {
                            j = q;
                            break;
                        }
                    }
                    
                    return s.Substring(i + key.Length, j - i - key.Length);
                }
            }
            else
                return "";
        }


        /// <summary>
        /// save conditions to xml node
        /// </summary>
        /// <param name="el"></param>
        /// <param name="cond"></param>
        public static void SaveConditions(System.Xml.XmlElement el, MdxCondition cond)
        {
            // Writes the tree under cond as children of el. el must belong to a document, because
            // every node is created through el.OwnerDocument.
            foreach (MdxCondition c in cond.Conditions)
            {
                if (c.Name == "Condition")
                {
                    // Leaf nodes become Condition elements, and all six attributes are written
                    // every time. Wild is written as "yes" or "no", which is the form
                    // LoadConditions reads back.
                    System.Xml.XmlElement e = el.OwnerDocument.CreateElement("Condition");
                    System.Xml.XmlAttribute type = el.OwnerDocument.CreateAttribute("type");
                    type.Value = c.Type.ToString();
                    e.Attributes.Append(type);

                    System.Xml.XmlAttribute text = el.OwnerDocument.CreateAttribute("text");
                    text.Value = c.Text;
                    e.Attributes.Append(text);

                    System.Xml.XmlAttribute pg = el.OwnerDocument.CreateAttribute("pages");
                    pg.Value = c.Pages;
                    e.Attributes.Append(pg);

                    System.Xml.XmlAttribute area = el.OwnerDocument.CreateAttribute("area");
                    area.Value = c.Field;
                    e.Attributes.Append(area);

                    System.Xml.XmlAttribute wild = el.OwnerDocument.CreateAttribute("wildcards");
                    wild.Value = c.Wild ? "yes" : "no";
                    e.Attributes.Append(wild);

                    System.Xml.XmlAttribute layout = el.OwnerDocument.CreateAttribute("layout");
                    layout.Value = c.Layout; // c.Layout == "" is default, no need to check here
                    e.Attributes.Append(layout);


                    el.AppendChild(e);
                }
                else
                {
                    // Group names are written in lower case, so a node loaded from <Or> as "OR" is
                    // saved as <or>. LoadConditions uppercases it again when reading.
                    System.Xml.XmlElement e = el.OwnerDocument.CreateElement(c.Name.ToLower());
                    el.AppendChild(e);
                    SaveConditions(e, c);
                }
            }
        }

    }

    /// <summary>
    /// Holds one catalog field's options: name, type, trimming, substring bounds, date formats and
    /// text replacements. Only Id and Name are given at construction; the rest keep their defaults
    /// until set.
    /// </summary>
    public class MdxCatArea
    {
        private int id;
        private string name;
        public int Id
        {
            get { return id; }
        }
        public string Name
        {
            get { return name; }
            // The setter trims, but the constructor stores name unchanged. A name with surrounding
            // spaces keeps them until Name is assigned.
            set { name = value.Trim(); }
        }
        private MdxFieldType type = MdxFieldType.text;
        public MdxFieldType Type
        {
            get { return type; }
            set { type = value; }
        }
        private string regex = "";
        public string Regex
        {
            get { return regex; }
            set { regex = value; }
        }
        private string additional = "";
        public string Additional
        {
            get { return additional; }
            set { additional = value; }
        }
        private string trimStart = "";
        public string TrimStart
        {
            get { return trimStart; }
            set { trimStart = value; }
        }
        private bool blockStart = false;
        public bool BlockStart
        {
            get { return blockStart; }
            set { blockStart = value; }
        }
        private string trimEnd = "";
        public string TrimEnd
        {
            get { return trimEnd; }
            set { trimEnd = value; }
        }
        private bool blockEnd = false;
        public bool BlockEnd
        {
            get { return blockEnd; }
            set { blockEnd = value; }
        }
        private bool ignoreCase = false;
        public bool IgnoreCase
        {
            get { return ignoreCase; }
            set { ignoreCase = value; }
        }
        private bool removeZero = false;
        public bool RemoveZero
        {
            get { return removeZero; }
            set { removeZero = value; }
        }
        private bool removeSpaces = false;
        public bool RemoveSpaces
        {
            get { return removeSpaces; }
            set { removeSpaces = value; }
        }

        private int ocrSettings = 0;
        public int OcrSettings
        {
            get { return ocrSettings; }
            set { ocrSettings = value; }
        }

        private bool substring = false;
        public bool Substring
        {
            get { return substring; }
            set { substring = value; }
        }

        /// <summary>
        /// Both substring bounds start at 1. This class does not check that they are positive or in
        /// order.
        /// </summary>
        private int from = 1;

        public int SubstringFrom
        {
            get { return from; }
            set { from = value; }
        }

        private int to = 1;
        public int SubstringTo
        {
            get { return to; }
            set { to = value; }
        }

        /// <summary>
        /// The date formats are kept as plain text; nothing in this class validates or applies
        /// them.
        /// </summary>
        private string dateIn = "dd.mm.yyyy";
        public string DateIn
        {
            get { return dateIn; }
            set { dateIn = value; }
        }
        private string dateOut = "yyyymmdd";
        public string DateOut
        {
            get { return dateOut; }
            set { dateOut = value; }
        }

        /// <summary>
        /// Maps text to find onto its replacement. The Replace property exposes this dictionary by
        /// reference, so callers add and remove pairs on this instance directly.
        /// </summary>
        private Dictionary<string /* from */, string /* to */> replace = new Dictionary<string, string>();

        public Dictionary<string, string> Replace
        {
            get { return replace; }
        }

        public MdxCatArea(int id, string name)
        {
            this.id = id;
            this.name = name;
        }
        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Describes where one field sits on a page, with an optional anchor, and loads from and saves
    /// to the attributes of a single XML element. Rectangle values are multiplied by 25.4 when
    /// saved and divided by 25.4 when read; page size is stored unscaled.
    /// </summary>
    public class MdxFieldLayout
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value.Trim(); }
        }
        
        private string val = "";
        public string Value
        {
            get { return val; }
            set { val = value; }
        }
        private string pages = "1-$";
        public string Pages
        {
            get { return pages; }
            set { pages = value; }
        }
        private string anchor = "";
        public string Anchor
        {
            get { return anchor; }
            set { anchor = value; }
        }
        private bool pageAnchor = false;
        public bool PageAnchor
        {
            get { return pageAnchor; }
            set { pageAnchor = value; }
        }

        private bool searchAnchor = false;
        public bool SearchAnchor
        {
            get { return searchAnchor; }
            set { searchAnchor = value; }
        }

        private string anchorText = "";
        public string AnchorText
        {
            get { return anchorText; }
            set { anchorText = value; }
        }
        
        private bool anchorWild = false;
        public bool AnchorWild
        {
            get { return anchorWild; }
            set { anchorWild = value; }
        }

        

        private System.Drawing.RectangleF rect = System.Drawing.RectangleF.Empty;
        public System.Drawing.RectangleF Rect
        {
            get { return rect; }
            set { rect = value; }
        }
        private System.Drawing.SizeF pageSize = System.Drawing.SizeF.Empty;
        public System.Drawing.SizeF PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
        private int page = 0;
        public int Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// read the layout settings from a xml element
        /// </summary>
        /// <param name="e"></param>
        public void LoadXml(System.Xml.XmlElement e)
        {
            // Each attribute is optional. A missing one leaves the current field value, so loading
            // into an object already in use keeps its earlier values for any omitted attributes.
            if (e.HasAttribute("name"))
                name = e.Attributes["name"].Value;

            if (e.HasAttribute("value"))
                val= e.Attributes["value"].Value;

            if (e.HasAttribute("pages"))
                pages = e.Attributes["pages"].Value;

            if (e.HasAttribute("anchor"))
                anchor = e.Attributes["anchor"].Value;

            // These flags become true only for the exact text "yes", which is what SaveXml writes.
            if (e.HasAttribute("page-anchor"))
                pageAnchor = e.Attributes["page-anchor"].Value == "yes";

            if (e.HasAttribute("search-anchor"))
                searchAnchor = e.Attributes["search-anchor"].Value == "yes";

            if (e.HasAttribute("anchor-text"))
                anchorText = e.Attributes["anchor-text"].Value;

            if (e.HasAttribute("anchor-wild"))
                anchorWild = e.Attributes["anchor-wild"].Value == "yes";

            // page is taken as written, with no one-based offset as in Area. int.Parse throws on a
            // non-integer value.
            if (e.HasAttribute("page"))
                page = int.Parse(e.Attributes["page"].Value);

            // get rectangles
            if (e.HasAttribute("left") && e.HasAttribute("top") &&
                e.HasAttribute("width") && e.HasAttribute("height"))
            {
                // All four attributes must exist for the rectangle to be read. Each is divided by
                // 25.4, so left="25.4" becomes X 1. An unparsable value reads as 0 instead of
                // throwing.
                this.rect = new System.Drawing.RectangleF(
                    GetFloatAttribute(e, "left") / 25.4f,
                    GetFloatAttribute(e, "top") / 25.4f,
                    GetFloatAttribute(e, "width") / 25.4f,
                    GetFloatAttribute(e, "height") / 25.4f);

            }
            // get page size
            if (e.HasAttribute("page-width") && e.HasAttribute("page-height"))
            {
                this.pageSize = new System.Drawing.SizeF(
                    GetFloatAttribute(e, "page-width"),
                    GetFloatAttribute(e, "page-height"));
            }
        }

        /// <summary>
        /// Formats with the invariant culture so the decimal separator is always a point, matching
        /// how GetFloatAttribute parses.
        /// </summary>
        private void AddFloatAttribute(System.Xml.XmlElement e, string name, float value)
        {
            System.Xml.XmlAttribute attr = e.OwnerDocument.CreateAttribute(name);
            attr.Value = value.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            e.Attributes.Append(attr);
        }

        /// <summary>
        /// Returns 0 when the attribute is missing or cannot be parsed, since TryParse sets the out
        /// value to 0 on failure. NumberStyles.Any also accepts signs, thousands separators and
        /// currency symbols in invariant form.
        /// </summary>
        private float GetFloatAttribute(System.Xml.XmlElement e, string name)
        {
            float val = 0;
            if (e.HasAttribute(name))
            {
                float.TryParse(
                    e.Attributes[name].Value,
                    System.Globalization.NumberStyles.Any,
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    out val);
            }

            return val;
        }


        /// <summary>
        /// save the layout settings to xml
        /// </summary>
        /// <param name="e"></param>
        public void SaveXml(System.Xml.XmlElement e)
        {
            // Writes every attribute, defaults included, so LoadXml on the result restores every
            // field it reads without relying on initial values.
            System.Xml.XmlAttribute name = e.OwnerDocument.CreateAttribute("name");
            name.Value = this.name;
            e.Attributes.Append(name);

            System.Xml.XmlAttribute val = e.OwnerDocument.CreateAttribute("value");
            val.Value = this.val;
            e.Attributes.Append(val);

            System.Xml.XmlAttribute p = e.OwnerDocument.CreateAttribute("pages");
            p.Value = pages;
            e.Attributes.Append(p);

            System.Xml.XmlAttribute anchor = e.OwnerDocument.CreateAttribute("anchor");
            anchor.Value = this.anchor;
            e.Attributes.Append(anchor);

            System.Xml.XmlAttribute page_anchor = e.OwnerDocument.CreateAttribute("page-anchor");
            page_anchor.Value = this.pageAnchor ? "yes" : "no";
            e.Attributes.Append(page_anchor);

            System.Xml.XmlAttribute search_anchor = e.OwnerDocument.CreateAttribute("search-anchor");
            search_anchor.Value = this.searchAnchor ? "yes" : "no";
            e.Attributes.Append(search_anchor);

            System.Xml.XmlAttribute anchor_text = e.OwnerDocument.CreateAttribute("anchor-text");
            anchor_text.Value = this.anchorText;
            e.Attributes.Append(anchor_text);

            System.Xml.XmlAttribute anchor_wild = e.OwnerDocument.CreateAttribute("anchor-wild");
            anchor_wild.Value = this.anchorWild ? "yes" : "no";
            e.Attributes.Append(anchor_wild);

            System.Xml.XmlAttribute page = e.OwnerDocument.CreateAttribute("page");
            page.Value = this.page.ToString();
            e.Attributes.Append(page);

            // Multiplying by 25.4 reverses the division in LoadXml, so a rectangle with X 1 is
            // written as left="25.4". Floating-point rounding can make a value differ slightly
            // after a save and reload.
            AddFloatAttribute(e, "left", this.rect.Left * 25.4f);
            AddFloatAttribute(e, "top", this.rect.Top * 25.4f);
            AddFloatAttribute(e, "width", this.rect.Width * 25.4f);
            AddFloatAttribute(e, "height", this.rect.Height * 25.4f);

            // Page size is written unscaled, just as LoadXml reads it.
            AddFloatAttribute(e, "page-width", this.pageSize.Width);
            AddFloatAttribute(e, "page-height", this.pageSize.Height);
        }

    }
}
