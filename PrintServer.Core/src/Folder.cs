/*
 * Stores one watched folder's settings and reads and writes them as XML through ElementRW. App
 * uses the path, the printer name and the two action codes to decide where files print and what
 * happens to them afterwards.
 */
using System;
using System.Text;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using System.Xml;

namespace PrintServer.Core
{
	/// <summary>
	/// Folder (monitored) object
	/// </summary>
    public class Folder : XmlDataObject
	{
        #region Public properties

        /// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }

        /// <summary>
        /// Path
        /// </summary>
        public string Path { get; set; }

		/// <summary>
		/// Include subfolders
		/// </summary>
        public bool Subfolders { get; set; }

        public bool PrintFit { get; set; }

        public float PrintOffsetX { get; set; }

        public float PrintOffsetY { get; set; }

        /// <summary>
        /// Must match an installed printer name (case-insensitively) or App skips every file from
        /// this folder.
        /// </summary>
        public string PrintPrinterName { get; set; }

        /// <summary>
        /// Action to take after successful processing
        /// </summary>
        public int SuccessAction { get; set; }

        /// <summary>
        /// Action to take after unsuccessful processing
        /// </summary>
        public int ErrorAction { get; set; }

        #endregion

        #region XML Serialization

        /// <summary>
        /// Missing PrintPrinterName reads as empty, and missing action codes read as 0, which App
        /// treats as move to the archive or error folder.
        /// </summary>
        public override void ReadFromXml(XmlElement el)
        {
            ElementRW er = new ElementRW(el);
            this.Name = er.GetString("Name");
            this.Path = er.GetString("Path");
            this.Subfolders = er.GetBool("Subfolders");
            this.PrintFit = er.GetBool("PrintFit");
            this.PrintOffsetX = er.GetFloat("PrintOffsetX");
            this.PrintOffsetY = er.GetFloat("PrintOffsetY");
            this.PrintPrinterName = er.GetString("PrintPrinterName", "");
            this.SuccessAction = er.GetInt32("SuccessAction", 0);
            this.ErrorAction = er.GetInt32("ErrorAction", 0);
            er.Dispose();
        }

        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            // Writes the same element names ReadFromXml reads, so a saved folder reloads with the
            // same values.
            using (ElementRW er = new ElementRW(writer, "Folder"))
            {
                er.WriteString("Name", this.Name);
                er.WriteString("Path", this.Path);
                er.WriteBool("Subfolders", this.Subfolders);
                er.WriteBool("PrintFit", this.PrintFit);
                er.WriteFloat("PrintOffsetX", this.PrintOffsetX);
                er.WriteFloat("PrintOffsetY", this.PrintOffsetY);
                er.WriteString("PrintPrinterName", this.PrintPrinterName);
                er.WriteInt32("SuccessAction", this.SuccessAction);
                er.WriteInt32("ErrorAction", this.ErrorAction);
            }
        }

        #endregion

		#region Constructors

        public Folder()
        {
            // Strings start empty rather than null, so new folders serialize cleanly and pass
            // App's IsNullOrEmpty checks.
            Name = "";
            Path = "";
            PrintPrinterName = "";
        }

		#endregion
	}
}
