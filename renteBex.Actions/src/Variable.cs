/*
 * Stores one name/value pair as XML: ReadFromXml takes "name" and "value" through ElementRW, and
 * WriteToXml writes them under the same names so the output reads back into an equal pair.
 */
using System.Xml;
using System.Text;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions
{
    public class Variable : XmlDataObject
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public Variable()
        {
            Name = Value = "";
        }

        public override void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW ers = new ElementRW(el);
            Name = ers.GetString("name");
            Value = ers.GetString("value");
        }

        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            // writeElement chooses between a "variable" element name and an empty name passed to
            // ElementRW.
            using (ElementRW ers = new ElementRW(writer, writeElement ? "variable" : ""))
            {
                ers.WriteString("name", Name);
                ers.WriteString("value", Value);
            }
        }
    }
}
