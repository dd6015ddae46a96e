/*
 * Holds the settings for one named field of a pdf format and copies them to and from an xml
 * element. FromXml builds a new instance from the element's attributes and its replace and
 * substring child elements. It keeps the property defaults for every attribute that is absent.
 * SaveXml writes every setting back in a form FromXml can read again. Flags are stored as the text
 * "yes" or "no", and the field type as its enum member name.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace PDFmdx
{
    /// <summary>
    /// Provides information on one field of a pdf format
    /// </summary>
    public class MdxField
    {
        /// <summary>
        /// The constructor sets this field directly, so a name passed there keeps its surrounding
        /// whitespace, while the Name setter trims it.
        /// </summary>
        private string name;

        public string Name
        {
            get { return name; }
            // Trimming makes " Total " and "Total" the same name, which matters because MdxLayout
            // matches areas to fields by exact name. A null value throws NullReferenceException
            // from Trim.
            set { name = value.Trim(); }
        }

        /// <summary>
        /// This and the defaults below apply to every field the constructor builds, and they stay
        /// in place when FromXml finds no matching attribute.
        /// </summary>
        private MdxFieldType type = MdxFieldType.text;

        public MdxFieldType Type
        {
            get { return type; }
            set { type = value; }
        }

        private string defValue = "";

        public string DefValue
        {
            get { return defValue; }
            set { defValue = value; }
        }

        private bool sliding = false;

        /// <summary>
        /// If true, this field may slide up or down if another field is larger than needed
        /// </summary>
        public bool Sliding
        {
            get { return sliding; }
            set { sliding = value; }
        }

        private bool delete = false;

        /// <summary>
        /// If true, the whole area will be deleted/made transparent if the field value is empty
        /// </summary>
        public bool Delete
        {
            get { return delete; }
            set { delete = value; }
        }

        private string regex = "";
       
        /// <summary>
        /// Checks this regular expression with a .NET regex match for each value. If the value doesn't match, it will be deleted.
        /// </summary>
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

        /// <summary>
        /// If true, TrimStart and TrimEnd will be case-insensitive
        /// </summary>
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

        /// <summary>
        /// If true, all spaces will be removed from all values of this field
        /// </summary>
        public bool RemoveSpaces
        {
            get { return removeSpaces; }
            set { removeSpaces = value; }
        }

        private bool substring = false;

        /// <summary>
        /// If true, only a part between From and To will be extracted per field value as "substring"
        /// </summary>
        public bool Substring
        {
            get { return substring; }
            set { substring = value; }
        }

        /// <summary>
        /// SubstringFrom and SubstringTo start at 1. FromXml raises any value below 1 read from xml
        /// to 1, but the setters accept any int.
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
        /// DateIn and DateOut are kept as plain text, and nothing in this class checks or applies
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
        /// There is no setter, so callers change the pairs through this one dictionary instance
        /// instead of replacing it. Keys are unique, as Dictionary requires.
        /// </summary>
        private Dictionary<string, string> replace = new Dictionary<string, string>();

        public Dictionary<string, string> Replace
        {
            get { return replace; }
        }

        /// <summary>
        /// Only the name is set, and every other setting takes its field default.
        /// </summary>
        public MdxField(string name)
        {
            this.name = name;
        }


        /// <summary>
        /// Returns the name as stored, so an instance shows as its name wherever it is turned into
        /// text.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Loads a new field information instance from an xml element.
        /// </summary>
        public static MdxField FromXml(XmlElement e)
        {
            // The name attribute is required: without it Attributes["name"] is null and reading
            // Value throws NullReferenceException.
            MdxField result = new MdxField(e.Attributes["name"].Value);

            if (e.HasAttribute("type"))
            {
                // Enum.Parse matches member names case-sensitively and throws ArgumentException
                // for an unknown name. It also accepts a numeric string.
                result.Type = (MdxFieldType)Enum.Parse(typeof(MdxFieldType), e.Attributes["type"].Value);
            }

            if (e.HasAttribute("default-value"))
            {
                result.DefValue = e.Attributes["default-value"].Value;
            }

            if (e.HasAttribute("sliding"))
            {
                // Only the exact text "yes" gives true, so "Yes", "true" or "1" all give false.
                // The same holds for every yes/no attribute below.
                result.Sliding = e.Attributes["sliding"].Value == "yes" ? true : false;
            }

            if (e.HasAttribute("delete"))
            {
                result.Delete = e.Attributes["delete"].Value == "yes" ? true : false;
            }

            if (e.HasAttribute("additional-characters"))
            {
                result.Additional = e.Attributes["additional-characters"].Value;
            }

            if (e.HasAttribute("regex"))
            {
                result.Regex = e.Attributes["regex"].Value;
            }

            if (e.HasAttribute("trim-start"))
            {
                result.TrimStart = e.Attributes["trim-start"].Value;
            }

            if (e.HasAttribute("trim-end"))
            {
                result.TrimEnd = e.Attributes["trim-end"].Value;
            }

            if (e.HasAttribute("block-start"))
            {
                result.BlockStart = e.Attributes["block-start"].Value == "yes" ? true : false;
            }

            if (e.HasAttribute("block-end"))
            {
                result.BlockEnd = e.Attributes["block-end"].Value == "yes" ? true : false;
            }

            if (e.HasAttribute("ignore-case"))
            {
                result.IgnoreCase = e.Attributes["ignore-case"].Value == "yes" ? true : false;
            }

            if (e.HasAttribute("remove-zero"))
            {
                result.RemoveZero = e.Attributes["remove-zero"].Value == "yes" ? true : false;
            }

            if (e.HasAttribute("remove-spaces"))
            {
                result.RemoveSpaces = e.Attributes["remove-spaces"].Value == "yes" ? true : false;
            }

            // The indexer returns the first child element named replace, or null when there is
            // none.
            XmlElement replaceElement = e["replace"];

            // Clearing leaves only pairs that come from xml; on a new instance the dictionary is
            // already empty.
            result.Replace.Clear();
            if (replaceElement != null)
            {
                // Every child node of replace is read as a pair element and must carry key and
                // value attributes. Dictionary.Add throws ArgumentException if two pairs share a
                // key, so the first duplicate stops the load.
                foreach (XmlElement pairElement in replaceElement.ChildNodes)
                {
                    result.Replace.Add(pairElement.Attributes["key"].Value, pairElement.Attributes["value"].Value);
                }
            }

            // When there is no substring element, Substring stays false and From and To stay 1.
            XmlElement subElement = e["substring"];

            if (subElement != null)
            {
                // When the substring element is present, its enable, from and to attributes are
                // all required. int.Parse throws FormatException on text that is not a whole
                // number.
                result.Substring = subElement.Attributes["enable"].Value == "yes" ? true : false;
                result.SubstringFrom = int.Parse(subElement.Attributes["from"].Value);
                result.SubstringTo = int.Parse(subElement.Attributes["to"].Value);

                // Clamping keeps both bounds at 1 or more, e.g. from="0" and to="-3" give From 1
                // and To 1. No order between From and To is enforced here.
                if (result.SubstringFrom < 1)
                {
                    result.SubstringFrom = 1;
                }

                if (result.SubstringTo < 1)
                {
                    result.SubstringTo = 1;
                }
            }
            
            
            if (e.HasAttribute("date-input"))
            {
                result.DateIn = e.Attributes["date-input"].Value;
            }

            if (e.HasAttribute("date-output"))
            {
                result.DateOut = e.Attributes["date-output"].Value;
            }

            return result;
        }

        /// <summary>
        /// Writes every setting, including empty strings and false flags, so reading it back needs
        /// no defaults. The replace and substring children are added with AppendChild, so the
        /// element should start without them, because FromXml reads only the first replace and the
        /// first substring child.
        /// </summary>
        public void SaveXml(XmlElement e)
        {
            XmlAttribute name = e.OwnerDocument.CreateAttribute("name");
            name.Value = this.Name;
            e.Attributes.Append(name);

            XmlAttribute type = e.OwnerDocument.CreateAttribute("type");
            // The type is written as the enum member name, which is the form Enum.Parse in FromXml
            // reads back.
            type.Value = this.Type.ToString();
            e.Attributes.Append(type);

            XmlAttribute defValue = e.OwnerDocument.CreateAttribute("default-value");
            defValue.Value = this.DefValue;
            e.Attributes.Append(defValue);

            XmlAttribute sliding = e.OwnerDocument.CreateAttribute("sliding");
            sliding.Value = this.Sliding ? "yes" : "no";
            e.Attributes.Append(sliding);

            XmlAttribute delete = e.OwnerDocument.CreateAttribute("delete");
            delete.Value = this.Delete ? "yes" : "no";
            e.Attributes.Append(delete);

            XmlAttribute additional = e.OwnerDocument.CreateAttribute("additional-characters");
            additional.Value = this.Additional;
            e.Attributes.Append(additional);

            XmlAttribute regex = e.OwnerDocument.CreateAttribute("regex");
            regex.Value = this.Regex;
            e.Attributes.Append(regex);

            XmlAttribute trimStart = e.OwnerDocument.CreateAttribute("trim-start");
            trimStart.Value = this.TrimStart;
            e.Attributes.Append(trimStart);

            XmlAttribute trimEnd = e.OwnerDocument.CreateAttribute("trim-end");
            trimEnd.Value = this.TrimEnd;
            e.Attributes.Append(trimEnd);

            XmlAttribute blockStart = e.OwnerDocument.CreateAttribute("block-start");
            blockStart.Value = this.BlockStart ? "yes" : "no";
            e.Attributes.Append(blockStart);

            XmlAttribute blockEnd = e.OwnerDocument.CreateAttribute("block-end");
            blockEnd.Value = this.BlockEnd ? "yes" : "no";
            e.Attributes.Append(blockEnd);

            XmlAttribute ignoreCase = e.OwnerDocument.CreateAttribute("ignore-case");
            ignoreCase.Value = this.IgnoreCase ? "yes" : "no";
            e.Attributes.Append(ignoreCase);

            XmlAttribute removeZero = e.OwnerDocument.CreateAttribute("remove-zero");
            removeZero.Value = this.RemoveZero ? "yes" : "no";
            e.Attributes.Append(removeZero);

            XmlAttribute removeSpaces = e.OwnerDocument.CreateAttribute("remove-spaces");
            removeSpaces.Value = this.RemoveSpaces ? "yes" : "no";
            e.Attributes.Append(removeSpaces);

            // The replace element is always written, even with no pairs, and an empty one loads
            // back as an empty dictionary.
            XmlElement replaceElement = e.OwnerDocument.CreateElement("replace");

            foreach (string key in this.Replace.Keys)
            {
                XmlElement pairElement = e.OwnerDocument.CreateElement("pair");

                XmlAttribute keyAttr = e.OwnerDocument.CreateAttribute("key");
                keyAttr.Value = key;
                pairElement.Attributes.Append(keyAttr);

                XmlAttribute valueAttr = e.OwnerDocument.CreateAttribute("value");
                valueAttr.Value = this.Replace[key];
                pairElement.Attributes.Append(valueAttr);

                replaceElement.AppendChild(pairElement);
            }

            e.AppendChild(replaceElement);

            // The substring element is built here but appended only at the end, after the date
            // attributes. Attribute and child order have no effect on FromXml.
            XmlElement subElement = e.OwnerDocument.CreateElement("substring");

            XmlAttribute subEnable = e.OwnerDocument.CreateAttribute("enable");
            subEnable.Value = this.Substring ? "yes" : "no";
            subElement.Attributes.Append(subEnable);

            XmlAttribute subFrom = e.OwnerDocument.CreateAttribute("from");
            subFrom.Value = this.SubstringFrom.ToString();
            subElement.Attributes.Append(subFrom);

            XmlAttribute subTo = e.OwnerDocument.CreateAttribute("to");
            subTo.Value = this.SubstringTo.ToString();
            subElement.Attributes.Append(subTo);


            XmlAttribute dateIn = e.OwnerDocument.CreateAttribute("date-input");
            dateIn.Value = this.DateIn;
            e.Attributes.Append(dateIn);

            XmlAttribute dateOut = e.OwnerDocument.CreateAttribute("date-output");
            dateOut.Value = this.DateOut;
            e.Attributes.Append(dateOut);


            e.AppendChild(subElement);
        }
    }
}
