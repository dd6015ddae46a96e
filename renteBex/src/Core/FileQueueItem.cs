/*
 * Holds one queued file as a path plus a display label and stores both as string values named
 * FilePath and DisplayName when reading or writing XML.
 */
using System.Text;
using System.Xml;
using NETCommon.DataAccessLayer;

namespace renteBex.Core
{
    public class FileQueueItem : XmlDataObject
    {
        public string FilePath { get; set; }

        public string DisplayName { get; set; }

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW e = new ElementRW(el);
            this.FilePath = e.GetString("FilePath");
            this.DisplayName = e.GetString("DisplayName");
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW e = new ElementRW(writer, writeElement ? "FileQueueItem" : ""))
            {
                e.WriteString("FilePath", this.FilePath);
                e.WriteString("DisplayName", this.DisplayName);
            }
        }


        /// <summary>
        /// Starts both properties as empty strings rather than null.
        /// </summary>
        public FileQueueItem()
        {
            this.FilePath = "";
            this.DisplayName = "";
        }
    }
}
