/*
 * Holds merge settings: a split string stored as the 'root' attribute, and (folder, sort) pairs
 * stored as 'part' elements under 'parts'. A new instance starts with one field, '%PAGENUMBER%'
 * with sort 2. FromXml starts from null fields and fills them only if a 'parts' element exists.
 * ToXml updates an element in place, reusing an existing root attribute and parts element.
 */
using System.Collections.Generic;
using System.Xml;

namespace PDFmdx
{
    public class MergeSettings
    {
        private string split = "";
        /// <summary>
        /// Null means no parts were read, and ToXml then writes an empty parts element.
        /// </summary>
        private KeyValuePair<string, int>[] fields = null;

        public string Split
        {
            get { return split; }
            set { split = value; }
        }

        public KeyValuePair<string,int>[] Fields
        {
            get { return fields; }
            set { fields = value; }
        }

        public MergeSettings()
        {
            Clear(true);
        }

        public void FromXml(XmlElement xe)
        {
            // Clear(false) sets fields to null, so the constructor's default field does not
            // survive a load.
            Clear(false);
            if (xe.HasAttribute("root")) split = xe.Attributes["root"].Value;
            XmlElement xfields = xe["parts"];
            if (xfields != null)
            {
                List<KeyValuePair<string, int>> lstFields = new List<KeyValuePair<string, int>>();
                // Each part needs a folder attribute and a numeric sort attribute; int.Parse
                // throws otherwise. A non-element child fails the cast.
                foreach (XmlElement xpart in xfields.ChildNodes)
                    lstFields.Add(new KeyValuePair<string, int>(xpart.Attributes["folder"].Value, int.Parse(xpart.Attributes["sort"].Value)));
                fields = lstFields.ToArray();
            }
        }

        public void ToXml(XmlElement xe)
        {
            XmlAttribute attribSplit = xe.Attributes["root"];
            if (attribSplit == null)
            {
                attribSplit = xe.OwnerDocument.CreateAttribute("root");
                xe.Attributes.Append(attribSplit);
            }
            attribSplit.Value = this.split;

            XmlElement xParts = xe["parts"];
            if (xParts == null)
            {
                xParts = xe.OwnerDocument.CreateElement("parts");
                xe.AppendChild(xParts);
            }
            // Old part elements are dropped before the current fields are written, so repeated
            // calls do not pile up duplicates.
            xParts.RemoveAll();
            if (fields != null)
                foreach (KeyValuePair<string,int> field in fields)
                {
                    XmlElement xpart = xe.OwnerDocument.CreateElement("part");
                    xParts.AppendChild(xpart);
                    XmlAttribute attribFolder = xe.OwnerDocument.CreateAttribute("folder");
                    attribFolder.Value = field.Key;
                    xpart.Attributes.Append(attribFolder);
                    XmlAttribute attribSort = xe.OwnerDocument.CreateAttribute("sort");
                    attribSort.Value = field.Value.ToString();
                    xpart.Attributes.Append(attribSort);
                }
        }

        /// <summary>
        /// addedNew set to true seeds the single default field; false leaves fields null.
        /// </summary>
        public void Clear(bool addedNew)
        {
            split = "";
            if (addedNew)
            {
                fields = new KeyValuePair<string, int>[1];
                fields[0] = new KeyValuePair<string, int>("%PAGENUMBER%", 2);
            }
            else fields = null;
        }
    }
}
