/*
 * Holds one attachment as a file path plus an optional display name, and reads and writes both as
 * "displayname" and "filepath". The name it shows falls back to the file's name when no display
 * name is set.
 */
using System.Text;
using NETCommon.DataAccessLayer;
using System.Xml;

namespace renteBex.Actions.Email
{
    public class Attachment : XmlDataObject
    {
        /// <summary>
        /// يعيد و يضبط اسم العرض 
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// يعيد و يضبط مسار الملف 
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// يعيد اسم العرض 
        /// </summary>
        public string GetDisplayName()
        {
            // An empty or null DisplayName falls back to the file name in the path, e.g. FilePath
            // "C:\docs\report.pdf" gives "report.pdf".
            if (string.IsNullOrEmpty(DisplayName))
            {
                return System.IO.Path.GetFileName(FilePath);
            }
            else
                return DisplayName;
        }
        
        public Attachment ()
            
        {
            // Starting both as empty strings makes GetDisplayName return an empty name, not null,
            // before anything is set.
            DisplayName = FilePath = "";
        }

        /// <summary>
        /// يعيد و يضبط اسم العرض 
        /// </summary>
        public string RealDisplayName
        {
            get { return GetDisplayName(); }
            // The getter returns the fallback name but the setter stores the raw value, so setting
            // an empty string makes the getter show the file name again.
            set
            {
                DisplayName = value;
            }
        }
        #region XmlDataObject Members

        /// <inheritdoc />
        public override void ReadFromXml(XmlElement el)
        {
            ElementRW e = new ElementRW (el); 
            DisplayName = e.GetString ("displayname"); 
            FilePath = e.GetString ("filepath"); 
        }

        /// <inheritdoc />
        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW e = new ElementRW ( writer, writeElement?"attachment":""))
            {
                e.WriteString("displayname", DisplayName);
                e.WriteString("filepath", FilePath);
            }
        }


        #endregion
    }
}
