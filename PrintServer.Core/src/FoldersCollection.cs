/*
 * Holds the list of watched folders and maps it to and from a <Folders> element with one <Folder>
 * child each. AppSettings calls it to load and save the Folders section.
 */
using NETCommon;
using NETCommon.DataAccessLayer;
using System.Xml;

namespace PrintServer.Core
{
    /// <summary>
	/// Folder (monitored) collection
	/// </summary>
    public class FoldersCollection : XmlDataObjectCollection<Folder>
	{
        #region XML Serialization

        public override void ReadFromXml(XmlElement el)
        {
            // Reading replaces the whole list; if an exception occurs, the folders read before it
            // are kept.
            this.Clear();

            try
            {
                foreach (XmlNode n in el.ChildNodes)
                {
                    // Only <Folder> elements are read; text, comments and other elements are
                    // skipped.
                    if (n.NodeType == XmlNodeType.Element)
                    {
                        if (n.Name == "Folder")
                        {
                            Folder f = new Folder();
                            f.ReadFromXml(n as XmlElement);
                            this.Add(f);
                        }
                    }
                }
            }
            catch { }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // Always writes the <Folders> wrapper, which AppSettings.Load looks up by name.
            writer.WriteStartElement("Folders");
            foreach (Folder f in this)
            {
                f.WriteToXml(writer, true);
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
