using System;
using System.IO;
using System.Text;
using System.Xml;

namespace NETCommon.DataAccessLayer
{
    /// <summary>An object that reads itself from an XML element and writes itself to an XmlWriter.</summary>
    public interface IXmlDataObject
    {
        void ReadFromXml(XmlElement el);

        /// <summary>With writeElement the object writes its own element around its fields.</summary>
        void WriteToXml(XmlWriter writer, bool writeElement);
    }

    /// <summary>Base of the objects stored as XML: adds text and file round trips.</summary>
    public abstract class XmlDataObject : IXmlDataObject
    {
        public abstract void ReadFromXml(XmlElement el);

        public abstract void WriteToXml(XmlWriter writer, bool writeElement);

        /// <summary>The object's XML as text, without an XML declaration.</summary>
        public string ToXml(ConformanceLevel conformanceLevel, bool writeElement)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = conformanceLevel;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                WriteToXml(writer, writeElement);
            }
            return sb.ToString();
        }

        /// <summary>Reads the object from the document element of an XML file.</summary>
        public void FromFile(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            ReadFromXml(doc.DocumentElement);
        }

        /// <summary>Writes the object, with its own element as document element, to an XML file.</summary>
        public void ToFile(string filePath)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
            {
                writer.WriteStartDocument();
                WriteToXml(writer, true);
                writer.WriteEndDocument();
            }
        }
    }
}
