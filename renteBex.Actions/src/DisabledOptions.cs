/*
 * Keeps a list of option names and persists them as a single comma-separated value under the key
 * options, inside a disabled-options element when an element is written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NETCommon.DataAccessLayer;
using System.Xml;

namespace renteBex.Actions
{
    public class DisabledOptions : XmlDataObject
    {

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW rw = new ElementRW(el);
            this.optionNames.Clear();
            // Reading replaces the whole list. Empty pieces are dropped, so "a,,b" gives two
            // names.
            this.optionNames.AddRange(rw.GetString("options", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            string r = "";
            foreach (string s in this.optionNames)
            {
                r += s + ",";
            }
            // Removes the trailing comma the loop leaves; for the names a and b the stored value
            // becomes "a,b".
            r = r.Trim(new char[] { ',' });

            using (ElementRW rw = new ElementRW(writer, writeElement ? "disabled-options" : ""))
            {
                rw.WriteString("options", r);
            }
        }

        /// <summary>
        /// Returns an array copy, so changes made through it never reach the stored list.
        /// </summary>
        public IList<string> Options { get { return optionNames.ToArray(); } }

        List<string> optionNames = new List<string>();

        public DisabledOptions()
        {
        }
    }
}
