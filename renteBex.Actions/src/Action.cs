/*
 * Holds an action's type name, read from the "type" value of an XML element through ElementRW; a
 * new instance starts with an empty type.
 */
using System;
using System.Xml;
using System.Text;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions
{
    public class Action : XmlDataObject
    {
        public string Type { get; set; }

        public Action()
        {
            Type = "";
        }

        public override void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW ers = new ElementRW(el);
            Type = ers.GetString("type");
        }

        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
        }
    }
}
