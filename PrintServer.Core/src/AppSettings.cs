/*
 * Holds the application's configuration through the ConfigFile base. InitConfig declares a General
 * section for the archive, error and log locations plus the printer-list flag, and a Folders
 * section whose XML holds the watched-folder list. Load and Save convert between that section's
 * XML and the FoldersCollection, so Folders stays null until Load runs.
 */
using NETCommon;
using AppConfig;
using System.Xml;

namespace PrintServer.Core
{
	/// <summary>
	/// AppSettings
	/// </summary>
	public class AppSettings : ConfigFile
	{
		public AppSettings()
			: base()
		{
			// Folders stays null until Load, and Save only writes the folder list when it is
			// non-null.
			Folders = null;
		}

		#region Public properties

        public const string AppName = "PDF2Printer";

		/// <summary>
		/// These properties read and write values in the General section, so changes are persisted
		/// by the next Save.
		/// </summary>
		public string ArchiveFolder
		{
			get { return GeneralSection["ArchiveFolder"].StringValue; }
			set { GeneralSection["ArchiveFolder"].StringValue = value; }
		}
		public string ErrorFolder
		{
			get { return GeneralSection["ErrorFolder"].StringValue; }
			set { GeneralSection["ErrorFolder"].StringValue = value; }
		}
        public string LogFilePath
        {
            get { return GeneralSection["LogFilePath"].StringValue; }
            set { GeneralSection["LogFilePath"].StringValue = value; }
        }
		public bool CreatePrintersListAtStart
		{
            get { return GeneralSection["CreatePrintersListAtStart"].BoolValue; }
            set { GeneralSection["CreatePrintersListAtStart"].BoolValue = value; }
		}
        public ConfigSection GeneralSection { get; private set; }
        public ConfigSection FoldersSection { get; private set; }
		public FoldersCollection Folders { get; private set; }

		#endregion

		#region Private members

		/// <summary>
		/// Declares the sections and their typed properties with defaults; values missing from the
		/// file fall back to these.
		/// </summary>
		protected override void InitConfig()
		{
			base.InitConfig();

            GeneralSection = base.AddSection("General", false, "");
            FoldersSection = base.AddSection("Folders", true, "");
            
            GeneralSection.AddProperty("ArchiveFolder", typeof(string), "");
            GeneralSection.AddProperty("ErrorFolder", typeof(string), "");
            GeneralSection.AddProperty("LogFilePath", typeof(string), "");
            // Defaults to true, so printers.pnames files are written at startup unless the setting
            // is turned off.
            GeneralSection.AddProperty("CreatePrintersListAtStart", typeof(bool), true);
		}

		#endregion

		#region Public members

        /// <summary>
        /// Builds a fresh Folders collection after the base load, reading it from the
        /// &lt;Folders&gt; element inside the Folders section.
        /// </summary>
        public override void Load(string filePath)
        {
 	        base.Load(filePath);

            this.Folders = new FoldersCollection();
            // If reading fails, Folders keeps whatever was read before the error, possibly
            // nothing, and CreateDefaultFolders then supplies a default.
            try
            {
                if (this.FoldersSection.XmlElement != null)
                {
                    if (this.FoldersSection.XmlElement["Folders"] != null)
                    {
                        this.Folders.ReadFromXml(this.FoldersSection.XmlElement["Folders"]);
                    }
                }
            }
            catch
            { }
        }

        public override void Save(string filePath)
        {
 	        if (this.Folders != null)
            {
                // Replaces the section's content with a single <Folders> element, which is the
                // shape Load reads back.
                this.FoldersSection.XmlElement.InnerXml = this.Folders.ToXml(ConformanceLevel.Auto, true);
            }

            base.Save(filePath);
        }

        protected override string ApplicationName
		{
            get { return AppName; }
		}

		#endregion
	}
}
