/*
 * Declares the application's settings file as named sections of typed, defaulted entries and wraps
 * each entry in a strongly typed property that reads or writes the live section value. InitConfig
 * registers every section and entry. Load reads the file and keeps the folders XML aside;
 * LoadFolders must be called afterwards to push that XML into the application's folder list. Save
 * does the reverse: it first serialises the application's folders, stationeries, client actions
 * and, when present, the stationery refresh task into their sections, then writes the file.
 * Helpers turn the language setting into a CultureInfo, list the culture folders next to the
 * executable, expand environment variables in the stationery folder and copy the stationery
 * defaults into a StationeryDefaults object.
 */
using System;
using System.Collections.Generic;
using AppConfig;
using System.IO;
using System.Xml;
using System.Drawing;
using renteBex.Actions.Stationery;
using System.Globalization;
using System.Threading;
using NETCommon.DataAccessLayer;

namespace renteBex.Core
{
    /// <summary>
    /// Builds on ConfigFile, which owns the actual file reading and writing; this class adds the
    /// section layout, the typed accessors and the exchange of folder, stationery and action XML
    /// with the owning Application.
    /// </summary>
    public class renteBexConfig : ConfigFile
    {
        /// <summary>
        /// Holds the "folders" child element found by Load and stays null until then, or when the
        /// loaded file has no such element; LoadFolders does nothing while it is null.
        /// </summary>
        private XmlElement foldersElement = null;

        /// <summary>
        /// Each section property is assigned only in InitConfig and is null before it runs, so
        /// every accessor below depends on InitConfig having run first.
        /// </summary>
        public ConfigSection GeneralSection { get; private set; }

        public ConfigSection FoldersSection { get; private set; }

        public ConfigSection StationeriesSection { get; private set; }

        public ConfigSection ActionsSection { get; private set; }

        public ConfigSection UISection { get; private set; }

        /// <summary>
        /// Backs the Allow*, Hide* and Disable* flags; every default is true for Allow* and false
        /// for the others, so an empty section leaves all features available, and only four of
        /// these accessors have setters.
        /// </summary>
        public ConfigSection Options { get; private set; }

        /// <summary>
        /// Has no entries of its own; Save replaces its whole inner XML with the refresh task's XML
        /// when that task exists, and otherwise leaves whatever the section already holds.
        /// </summary>
        public ConfigSection StationeryRefresh { get; private set; }

        public ConfigSection EmailConfig { get; private set; }

        /// <summary>
        /// Owning application, used for the application name and as the source of the folders,
        /// stationeries, client actions and refresh task that Save writes and LoadFolders fills.
        /// </summary>
        public Application Application { get; private set; }

        /// <summary>
        /// Internal, so only code in this assembly can create the config; the Application must be
        /// set before ApplicationName, LoadFolders or Save are used.
        /// </summary>
        internal renteBexConfig(Application app)
        {
            this.Application = app;
        }

        /// <summary>
        /// The section names and entry keys registered here are the same strings the accessors
        /// below index with, so renaming a key means changing both places; the third argument of
        /// each AddProperty is the value used when the file has none.
        /// </summary>
        protected override void InitConfig()
        {
            GeneralSection = this.AddSection("general", true, "General configuration settings");
            FoldersSection = this.AddSection("folders", true, "Monitored folders");
            StationeriesSection = this.AddSection("stationeries", true, "Stationeries");
            ActionsSection = this.AddSection("actions", true, "Actions");
            UISection = this.AddSection("ui", true, "UI settings");
            Options = this.AddSection("options", true, "enabled/disabled options");
            StationeryRefresh = this.AddSection("stationery-refresh", true, "");
            EmailConfig = this.AddSection("e-mail", true, "E-mail configuration");

            // May contain environment variable references such as %NAME%;
            // GetSolvedStationeryFolder expands them, while the StationeryFolder property returns
            // the raw text.
            GeneralSection.AddProperty("stationeryfolder", typeof(string), "");
            GeneralSection.AddProperty("logfolder", typeof(string), "");
            GeneralSection.AddProperty("autostartprocessing", typeof(System.Boolean), false);            
            GeneralSection.AddProperty("filecapturefolder", typeof(string), "");            
            GeneralSection.AddProperty("selectedstationery", typeof(string), "");            
            GeneralSection.AddProperty("autostart", typeof(System.Boolean), false);
            GeneralSection.AddProperty("autostartmonitoring", typeof(System.Boolean), true);
            GeneralSection.AddProperty("askstationery", typeof(System.Boolean), true);
            GeneralSection.AddProperty("askattname", typeof(System.Boolean), false);
            GeneralSection.AddProperty("askactions", typeof(System.Boolean), false);
            // Default attachment name pattern built from %DOCNAME%, %DATE% and %TIME% tokens;
            // AttName returns the pattern as stored, without replacing the tokens.
            GeneralSection.AddProperty("attname", typeof(string), "%DOCNAME%_%DATE%_%TIME%");
            GeneralSection.AddProperty("askoptions", typeof(System.Boolean), true);
            GeneralSection.AddProperty("deleteactionpages", typeof(System.Boolean), true);
            GeneralSection.AddProperty("deletetmpfiles", typeof(System.Boolean), true);
            // Integer threshold read through DeleteTmpFilesOlder, default 2; it sits next to the
            // deletetmpfiles switch that DeleteTmpFiles exposes.
            GeneralSection.AddProperty("deletetmpfilesolder", typeof(System.Int32), 2);
            
            GeneralSection.AddProperty("display-status", typeof(System.Boolean), false);

            GeneralSection.AddProperty("enable-filequeue", typeof(System.Boolean), false);
            // Integer entry read and written whole through FileQueueOptions, default 0.
            GeneralSection.AddProperty("filequeue-options", typeof(int), 0);
            GeneralSection.AddProperty("showdropzone", typeof(bool), false);

            GeneralSection.AddProperty("migrate-stat", typeof(System.Boolean), true);
            GeneralSection.AddProperty("copydefstat", typeof(System.Boolean), false);
            GeneralSection.AddProperty("exclusiveact", typeof(System.Boolean), false);

            // The eleven *-default entries from here down to use-pagemargins-default are the
            // values CreateStationeryDefaults copies into a new StationeryDefaults object.
            GeneralSection.AddProperty("secondpage-default", typeof(System.Boolean), true);
            GeneralSection.AddProperty("overlay-default", typeof(System.Boolean), false);
            // Alignments are stored as free text with "center" as the default; nothing in this
            // class checks the text against a fixed set.
            GeneralSection.AddProperty("horz-align-default", typeof(System.String), "center");
            GeneralSection.AddProperty("vert-align-default", typeof(System.String), "center");
            GeneralSection.AddProperty("horz-offset-default", typeof(System.Int32), 0);
            GeneralSection.AddProperty("vert-offset-default", typeof(System.Int32), 0);

            GeneralSection.AddProperty("margin-left-default", typeof(System.Int32), 0);
            GeneralSection.AddProperty("margin-right-default", typeof(System.Int32), 0);
            GeneralSection.AddProperty("margin-top-default", typeof(System.Int32), 0);
            GeneralSection.AddProperty("margin-bottom-default", typeof(System.Int32), 0);
            GeneralSection.AddProperty("use-pagemargins-default", typeof(System.Boolean), false);

            GeneralSection.AddProperty("searchactions", typeof(System.Boolean), true);
            
            GeneralSection.AddProperty("enableactionxml", typeof(System.Boolean), false);
            GeneralSection.AddProperty("keepactionxml", typeof(System.Boolean), false);
            GeneralSection.AddProperty("actionxmlfolder", typeof(System.String), "");
            // Default file name for the action XML; the folder comes separately from
            // actionxmlfolder, which defaults to empty.
            GeneralSection.AddProperty("actionxmlfilename", typeof(System.String), "renteBexActions.xml");

            GeneralSection.AddProperty("autopreview", typeof(System.Boolean), true);

            // An empty value makes GetCulture fall back to the calling thread's UI culture instead
            // of building a culture from this text.
            GeneralSection.AddProperty("lang", typeof(System.String), "");
            GeneralSection.AddProperty("monitored-folder", typeof(System.String), "");
            GeneralSection.AddProperty("monitored-folder-enabled", typeof(System.Boolean), false);

            GeneralSection.AddProperty("debuglog", typeof(System.Boolean), false);
            GeneralSection.AddProperty("errorlog", typeof(System.Boolean), false);

            GeneralSection.AddProperty("autoselect-stationery", typeof(System.Boolean), false);
            GeneralSection.AddProperty("autodetect-document", typeof(System.Boolean), false);

            // Window and pane bounds are registered as string entries with an empty default, and
            // the Rectangle accessors exchange them through RectValue.
            UISection.AddProperty("previewrect", typeof(System.String), "");
            // Splitter position default is -1, while fit defaults to 1 and zoom to 100.
            UISection.AddProperty("previewsplitter", typeof(System.Int32), -1);
            UISection.AddProperty("previewfit", typeof(System.Int32), 1);
            UISection.AddProperty("previewzoom", typeof(System.Int32), 100);
            UISection.AddProperty("previewsplitteroff", typeof(bool), false);
            UISection.AddProperty("queuerect", typeof(System.String), "");
            UISection.AddProperty("droprect", typeof(System.String), "");
            UISection.AddProperty("htmlbodyrect", typeof(System.String), "");
            UISection.AddProperty("textbodyrect", typeof(System.String), "");
            UISection.AddProperty("pdfmdxrect", typeof(System.String), "");

            Options.AddProperty("allowaddremove", typeof(System.Boolean), true);
            Options.AddProperty("allowchangeorder", typeof(System.Boolean), true);
            Options.AddProperty("allowimport", typeof(System.Boolean), true);
            Options.AddProperty("hide-actions-tab", typeof(System.Boolean), false);
            Options.AddProperty("hide-general-tab", typeof(System.Boolean), false);
            Options.AddProperty("hide-dropzone-tab", typeof(System.Boolean), false);

            Options.AddProperty("disable-2ndpage", typeof(System.Boolean), false);
            Options.AddProperty("disable-overlay", typeof(System.Boolean), false);
            Options.AddProperty("disable-statfolder", typeof(System.Boolean), false);
            Options.AddProperty("disable-statrefresh", typeof(System.Boolean), false);
            Options.AddProperty("disable-newstat", typeof(System.Boolean), false);
            Options.AddProperty("disable-autorefr", typeof(System.Boolean), false);
            Options.AddProperty("disable-statsettings", typeof(System.Boolean), false);
            Options.AddProperty("disable-advanced", typeof(System.Boolean), false);
            Options.AddProperty("disable-differentorientation", typeof(System.Boolean), false);
            Options.AddProperty("disable-pagerange", typeof(System.Boolean), false);
            Options.AddProperty("disable-autoprev", typeof(System.Boolean), false);
            Options.AddProperty("disable-attname", typeof(System.Boolean), false);
            Options.AddProperty("disable-pagemargins", typeof(System.Boolean), false);
            Options.AddProperty("disable-printermargins", typeof(System.Boolean), false);
            Options.AddProperty("disable-position", typeof(System.Boolean), false);
            Options.AddProperty("disable-form", typeof(System.Boolean), false);
            
            // Mail settings read and written through the Smtp* properties; the port is an integer
            // entry with 25 as its default.
            EmailConfig.AddProperty("smtp-server", typeof(System.String), "");
            EmailConfig.AddProperty("smtp-port", typeof(System.Int32), 25);
            EmailConfig.AddProperty("smtp-user", typeof(System.String), "");
            EmailConfig.AddProperty("smtp-password", typeof(System.String), "");
        }

        #region Defaults

        /// <summary>
        /// Copies the current values of the eleven *-default entries into a new StationeryDefaults;
        /// the values are bools, ints and strings taken at call time, so later changes to this
        /// config do not alter an object already returned.
        /// </summary>
        public StationeryDefaults CreateStationeryDefaults()
        {
            return new StationeryDefaults
            {
                UseSecondPage = this.UseSecondPageDefault,
                UsePageMargins = this.UsePageMarginsDefault,
                Overlay = this.OverlayDefault,
                HorzAlign = this.HorzAlignDefault,
                VertAlign = this.VertAlignDefault,
                HorzOffset = this.HorzOffsetDefault,
                VertOffset = this.VertOffsetDefault,
                LeftMargin = this.MarginLeftDefault,
                RightMargin = this.MarginRightDefault,
                TopMargin = this.MarginTopDefault,
                BottomMargin = this.MarginBottomDefault
            };
        }

        #endregion Defaults

        #region renteBex Config

        /// <summary>
        /// Supplies the name the base ConfigFile uses for this application, taken from
        /// Application.GetName().
        /// </summary>
        protected override string ApplicationName
        {
            get { return Application.GetName(); }
        }

        /// <summary>
        /// Call after Load: it feeds the stored "folders" element to Application.Folders, which
        /// must be an XmlDataObject or the cast throws InvalidCastException; when Load found no
        /// element, the folder list is left untouched.
        /// </summary>
        internal void LoadFolders()
        {
            if (foldersElement != null) ((XmlDataObject)this.Application.Folders).ReadFromXml(foldersElement);
        }

        /// <summary>
        /// Reads the file through the base class and then looks up the "folders" child of the
        /// folders section, without applying it, so the caller decides when LoadFolders fills the
        /// application's folder list.
        /// </summary>
        public override void Load(string filePath)
        {
            base.Load(filePath);
            // XmlNode's string indexer returns the first child element named "folders" or null, so
            // a file without that element leaves foldersElement null.
            foldersElement = FoldersSection.XmlElement["folders"];
        }

        /// <summary>
        /// Refreshes the folders, stationeries, actions and stationery-refresh sections from the
        /// live application objects before calling the base Save, because the base Save writes
        /// whatever the sections' XML holds at that moment; reversing the order would write stale
        /// XML.
        /// </summary>
        public override void Save(string filePath)
        {
            // Replaces the section's inner XML wholesale, so any earlier content of the folders
            // section is dropped; Application.Folders and Application.Stationeries must both be
            // XmlDataObject instances or the casts throw.
            FoldersSection.XmlElement.InnerXml = ((XmlDataObject)this.Application.Folders).ToXml(ConformanceLevel.Document, true);
            StationeriesSection.XmlElement.InnerXml = ((XmlDataObject)this.Application.Stationeries).ToXml(ConformanceLevel.Document, true);
            ActionsSection.XmlElement.InnerXml = this.Application.ClientActions.ToXml();
            // Without a refresh task the stationery-refresh section is not rewritten and keeps its
            // previous content.
            if (this.Application.StationeryRefreshTask != null)
            {
                StationeryRefresh.XmlElement.InnerXml = this.Application.StationeryRefreshTask.ToXml();
            }
            base.Save(filePath);
        }

        /// <summary>
        /// Returns the thread's current UI culture when Lang is null or empty, otherwise a culture
        /// built from Lang; for example "de-DE" gives the German (Germany) culture, while a name
        /// CultureInfo rejects is caught and yields null, so callers must handle null.
        /// </summary>
        public CultureInfo GetCulture()
        {
            try
            {
                if (String.IsNullOrEmpty(this.Lang))
                {
                    return Thread.CurrentThread.CurrentUICulture;
                }
                return new CultureInfo(this.Lang);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Lists cultures for which a subfolder exists next to the entry assembly, for example a
        /// folder ending in "\fr-FR" yields the fr-FR culture; subfolders whose names CultureInfo
        /// rejects are skipped silently, and the order follows Directory.GetDirectories, which does
        /// not promise sorting.
        /// </summary>
        public CultureInfo[] GetInstalledCultures()
        {
            List<CultureInfo> cultures = new List<CultureInfo>();

            foreach (string path in Directory.GetDirectories(NETCommon.Shell.Folders.GetEntryAssemblyFolder()))
            {
                // The hyphen test runs on the full path, not just the folder name, so a hyphen
                // anywhere in the install path lets every subfolder through to the CultureInfo
                // test below; without one, names like "de" are left out.
                if (path.IndexOf('-') >= 0) // 'culture' has '-' sign in it
                {
                    // Takes the text after the last backslash as the folder name; a path with no
                    // backslash gives -1 and one that starts with it gives 0, and both are skipped
                    // by the test below.
                    int ind = path.LastIndexOf('\\');
                    if (ind > 0)
                    {
                        string folder = path.Substring(ind + 1);
                        try
                        {
                            CultureInfo culture = new CultureInfo(folder);
                            cultures.Add(culture);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return cultures.ToArray();
        }

        /// <summary>
        /// Raw culture name as stored; GetCulture interprets it, and an empty string means no
        /// explicit language.
        /// </summary>
        public string Lang
        {
            get
            {
                var result = GeneralSection["lang"].StringValue;
                return result;
            }
            set
            {
                GeneralSection["lang"].StringValue = value;
            }
        }

        /// <summary>
        /// Raw value, possibly with unexpanded %NAME% references; use GetSolvedStationeryFolder
        /// when a usable path is needed.
        /// </summary>
        public string StationeryFolder
        {
            get { return GeneralSection["stationeryfolder"].StringValue; }
            set { GeneralSection["stationeryfolder"].StringValue = value; }
        }

        /// <summary>
        /// Returns null or empty input unchanged; otherwise expands %NAME% references with the
        /// current process environment, leaving unknown names as written, and on any exception
        /// falls back to the raw stored value.
        /// </summary>
        public string GetSolvedStationeryFolder()
        {
            string result = this.StationeryFolder;
            if (string.IsNullOrEmpty(result)) return result;
            try
            {
                result = System.Environment.ExpandEnvironmentVariables(result);
                return result;
            }
            catch
            {
                return this.StationeryFolder;
            }
        }
        
        public string LogFolder
        {
            get { return GeneralSection["logfolder"].StringValue; }
            set { GeneralSection["logfolder"].StringValue = value; }
        }

        public bool AutoSelectStationery
        {
            get { return GeneralSection["autoselect-stationery"].BoolValue; }
            set { GeneralSection["autoselect-stationery"].BoolValue = value; }
        }

        public bool AutoDetectDocument
        {
            get { return GeneralSection["autodetect-document"].BoolValue; }
            set { GeneralSection["autodetect-document"].BoolValue = value; }
        }

        public bool AutoStartProcessing
        {
            get { return GeneralSection["autostartprocessing"].BoolValue; }
            set { GeneralSection["autostartprocessing"].BoolValue = value; }
        }

        public string FileCaptureFolder
        {
            get { return GeneralSection["filecapturefolder"].StringValue; }
            set { GeneralSection["filecapturefolder"].StringValue = value; }
        }

        public string SelectedStationery
        {
            get { return GeneralSection["selectedstationery"].StringValue; }
            set { GeneralSection["selectedstationery"].StringValue = value; }
        }

        /// <summary>
        /// Defaults to true, like askstationery, askoptions and searchactions; most other General
        /// switches default to false.
        /// </summary>
        public bool AutoStartMonitoring
        {
            get { return GeneralSection["autostartmonitoring"].BoolValue; }
            set { GeneralSection["autostartmonitoring"].BoolValue = value; }
        }

        public bool AskStationery
        {
            get { return GeneralSection["askstationery"].BoolValue; }
            set { GeneralSection["askstationery"].BoolValue = value; }
        }

        public bool AskAttName
        {
            get { return GeneralSection["askattname"].BoolValue; }
            set { GeneralSection["askattname"].BoolValue = value; }
        }

        public bool AskActions
        {
            get { return GeneralSection["askactions"].BoolValue; }
            set { GeneralSection["askactions"].BoolValue = value; }
        }

        /// <summary>
        /// Returns the stored pattern, by default "%DOCNAME%_%DATE%_%TIME%", with its tokens still
        /// in place.
        /// </summary>
        public string AttName
        {
            get { return GeneralSection["attname"].StringValue; }
            set { GeneralSection["attname"].StringValue = value; }
        }

        public bool AskOptions
        {
            get { return GeneralSection["askoptions"].BoolValue; }
            set { GeneralSection["askoptions"].BoolValue = value; }
        }
                
        /// <summary>
        /// Property name differs from the stored key: it reads and writes "debuglog".
        /// </summary>
        public bool Debug
        {
            get { return GeneralSection["debuglog"].BoolValue; }
            set { GeneralSection["debuglog"].BoolValue = value; }
        }

        public bool ErrorLog
        {
            get { return GeneralSection["errorlog"].BoolValue; }
            set { GeneralSection["errorlog"].BoolValue = value; }
        }

        /// <summary>
        /// Stored under "migrate-stat", which defaults to true.
        /// </summary>
        public bool MigrateStat
        {
            get { return GeneralSection["migrate-stat"].BoolValue; }
            set { GeneralSection["migrate-stat"].BoolValue = value; }
        }

        public bool EnableFileQueue
        {
            get { return GeneralSection["enable-filequeue"].BoolValue; }
            set { GeneralSection["enable-filequeue"].BoolValue = value; }
        }

        /// <summary>
        /// Stored as an integer under "filequeue-options"; this class gives it no further meaning
        /// beyond the default 0.
        /// </summary>
        public int FileQueueOptions
        {
            get { return GeneralSection["filequeue-options"].IntValue; }
            set { GeneralSection["filequeue-options"].IntValue = value; }
        }

        public bool ShowDropZone
        {
            get { return GeneralSection["showdropzone"].BoolValue; }
            set { GeneralSection["showdropzone"].BoolValue = value; }
        }

        public bool SearchActions
        {
            get { return GeneralSection["searchactions"].BoolValue; }
            set { GeneralSection["searchactions"].BoolValue = value; }
        }

        public bool KeepActionXml
        {
            get { return GeneralSection["keepactionxml"].BoolValue; }
            set { GeneralSection["keepactionxml"].BoolValue = value; }
        }

        public bool EnableActionXml
        {
            get { return GeneralSection["enableactionxml"].BoolValue; }
            set { GeneralSection["enableactionxml"].BoolValue = value; }
        }

        public string ActionXmlFolder
        {
            get { return GeneralSection["actionxmlfolder"].StringValue; }
            set { GeneralSection["actionxmlfolder"].StringValue = value; }
        }

        public string ActionXmlFileName
        {
            get { return GeneralSection["actionxmlfilename"].StringValue; }
            set { GeneralSection["actionxmlfilename"].StringValue = value; }
        }

        /// <summary>
        /// Converts between the stored string entry and a Rectangle through RectValue; the other
        /// *Rect properties below work the same way on their own ui keys.
        /// </summary>
        public Rectangle PreviewRectangle
        {
            get { return UISection["previewrect"].RectValue; }
            set { UISection["previewrect"].RectValue = value; }
        }

        public Rectangle QueueRectangle
        {
            get { return UISection["queuerect"].RectValue; }
            set { UISection["queuerect"].RectValue = value; }
        }

        public Rectangle DropRectangle
        {
            get { return UISection["droprect"].RectValue; }
            set { UISection["droprect"].RectValue = value; }
        }

        public Rectangle HtmlBodyRect
        {
            get { return UISection["htmlbodyrect"].RectValue; }
            set { UISection["htmlbodyrect"].RectValue = value; }
        }

        public Rectangle TextBodyRect
        {
            get { return UISection["textbodyrect"].RectValue; }
            set { UISection["textbodyrect"].RectValue = value; }
        }

        public Rectangle PdfMdxRect
        {
            get { return UISection["pdfmdxrect"].RectValue; }
            set { UISection["pdfmdxrect"].RectValue = value; }
        }

        /// <summary>
        /// Read and written as an integer, starting from the default -1 set in InitConfig.
        /// </summary>
        public int PreviewSplitter
        {
            get { return UISection["previewsplitter"].IntValue; }
            set { UISection["previewsplitter"].IntValue = value; }
        }

        public int PreviewFit
        {
            get { return UISection["previewfit"].IntValue; }
            set { UISection["previewfit"].IntValue = value; }
        }

        public int PreviewZoom
        {
            get { return UISection["previewzoom"].IntValue; }
            set { UISection["previewzoom"].IntValue = value; }
        }

        /// <summary>
        /// Boolean ui entry, default false, kept apart from the integer splitter position.
        /// </summary>
        public bool PreviewSplitterOff
        {
            get { return UISection["previewsplitteroff"].BoolValue; }
            set { UISection["previewsplitteroff"].BoolValue = value; }
        }

        public bool DeleteActionPages
        {
            get { return GeneralSection["deleteactionpages"].BoolValue; }
            set { GeneralSection["deleteactionpages"].BoolValue = value; }
        }

        public bool DeleteTmpFiles
        {
            get { return GeneralSection["deletetmpfiles"].BoolValue; }
            set { GeneralSection["deletetmpfiles"].BoolValue = value; }
        }

        /// <summary>
        /// Integer read from "deletetmpfilesolder", default 2, alongside the DeleteTmpFiles switch.
        /// </summary>
        public int DeleteTmpFilesOlder
        {
            get { return GeneralSection["deletetmpfilesolder"].IntValue; }
            set { GeneralSection["deletetmpfilesolder"].IntValue = value; }
        }

        public bool AutoPreview
        {
            get { return GeneralSection["autopreview"].BoolValue; }
            set { GeneralSection["autopreview"].BoolValue = value; }
        }

        /// <summary>
        /// Stored under "display-status", default false.
        /// </summary>
        public bool DisplayStatus
        {
            get { return GeneralSection["display-status"].BoolValue; }
            set { GeneralSection["display-status"].BoolValue = value; }
        }

        /// <summary>
        /// Read-only here: its value comes from the options section as loaded, or the default true
        /// when the file lacks the entry.
        /// </summary>
        public bool AllowAddRemove
        {
            get { return Options["allowaddremove"].BoolValue; }
        }

        public bool AllowChangeOrder
        {
            get { return Options["allowchangeorder"].BoolValue; }
        }

        public bool AllowImport
        {
            get { return Options["allowimport"].BoolValue; }
        }

        public bool HideActionsTab
        {
            get { return Options["hide-actions-tab"].BoolValue; }
        }

        public bool HideGeneralTab
        {
            get { return Options["hide-general-tab"].BoolValue; }
        }

        public bool HideDropZoneTab
        {
            get { return Options["hide-dropzone-tab"].BoolValue; }
        }

        /// <summary>
        /// Options flags from here to DisableAttName have getters only and default to false, so
        /// each feature stays enabled unless the loaded file sets the flag.
        /// </summary>
        public bool Disable2ndPage
        {
            get { return Options["disable-2ndpage"].BoolValue; }
        }

        public bool DisableOverlay
        {
            get { return Options["disable-overlay"].BoolValue; }
        }

        public bool DisableStatFolder
        {
            get { return Options["disable-statfolder"].BoolValue; }
        }

        public bool DisableStatRefresh
        {
            get { return Options["disable-statrefresh"].BoolValue; }
        }

        public bool DisableNewStat
        {
            get { return Options["disable-newstat"].BoolValue; }
        }

        public bool DisableAutoRefr
        {
            get { return Options["disable-autorefr"].BoolValue; }
        }

        public bool DisableStatSettings
        {
            get { return Options["disable-statsettings"].BoolValue; }
        }

        public bool DisableAdvanced
        {
            get { return Options["disable-advanced"].BoolValue; }
        }

        public bool DisableDifferentOrientation
        {
            get { return Options["disable-differentorientation"].BoolValue; }
        }

        public bool DisablePageRange
        {
            get { return Options["disable-pagerange"].BoolValue; }
        }

        public bool DisableAutoPreview
        {
            get { return Options["disable-autoprev"].BoolValue; }
        }

        public bool DisableAttName
        {
            get { return Options["disable-attname"].BoolValue; }
        }

        /// <summary>
        /// Unlike the flags above, this and the next three Disable* properties also have setters,
        /// so code can change them and Save will write them out.
        /// </summary>
        public bool DisablePageMargins
        {
            get { return Options["disable-pagemargins"].BoolValue; }
            set { Options["disable-pagemargins"].BoolValue = value; }
        }

        public bool DisablePrinterMargins
        {
            get { return Options["disable-printermargins"].BoolValue; }
            set { Options["disable-printermargins"].BoolValue = value; }
        }

        public bool DisablePosition
        {
            get { return Options["disable-position"].BoolValue; }
            set { Options["disable-position"].BoolValue = value; }
        }

        public bool DisableForm
        {
            get { return Options["disable-form"].BoolValue; }
            set { Options["disable-form"].BoolValue = value; }
        }

        /// <summary>
        /// Mail server host text, empty by default; the port, user and password follow as separate
        /// entries in the e-mail section.
        /// </summary>
        public string SmtpServer
        {
            get { return EmailConfig["smtp-server"].StringValue; }
            set { EmailConfig["smtp-server"].StringValue = value; }
        }

        /// <summary>
        /// Integer port, 25 unless the file stores another value.
        /// </summary>
        public int SmtpPort
        {
            get { return EmailConfig["smtp-port"].IntValue; }
            set { EmailConfig["smtp-port"].IntValue = value; }
        }

        public string SmtpUser
        {
            get { return EmailConfig["smtp-user"].StringValue; }
            set { EmailConfig["smtp-user"].StringValue = value; }
        }

        public string SmtpPassword
        {
            get { return EmailConfig["smtp-password"].StringValue; }
            set { EmailConfig["smtp-password"].StringValue = value; }
        }

        /// <summary>
        /// Stored under "copydefstat", default false.
        /// </summary>
        public bool CopyDefStat
        {
            get { return GeneralSection["copydefstat"].BoolValue; }
            set { GeneralSection["copydefstat"].BoolValue = value; }
        }

        public bool ExclusiveAct
        {
            get { return GeneralSection["exclusiveact"].BoolValue; }
            set { GeneralSection["exclusiveact"].BoolValue = value; }
        }

        /// <summary>
        /// First of the eleven default values that CreateStationeryDefaults copies; this one
        /// becomes StationeryDefaults.UseSecondPage and defaults to true.
        /// </summary>
        public bool UseSecondPageDefault
        {
            get { return GeneralSection["secondpage-default"].BoolValue; }
            set { GeneralSection["secondpage-default"].BoolValue = value; }
        }

        public bool OverlayDefault
        {
            get { return GeneralSection["overlay-default"].BoolValue; }
            set { GeneralSection["overlay-default"].BoolValue = value; }
        }

        /// <summary>
        /// Free text, "center" by default; the value is passed on unchanged as HorzAlign by
        /// CreateStationeryDefaults.
        /// </summary>
        public string HorzAlignDefault
        {
            get { return GeneralSection["horz-align-default"].StringValue; }
            set { GeneralSection["horz-align-default"].StringValue = value; }
        }

        public string VertAlignDefault
        {
            get { return GeneralSection["vert-align-default"].StringValue; }
            set { GeneralSection["vert-align-default"].StringValue = value; }
        }

        /// <summary>
        /// Integer offset, default 0, copied as HorzOffset by CreateStationeryDefaults;
        /// VertOffsetDefault below does the same for VertOffset.
        /// </summary>
        public int HorzOffsetDefault
        {
            get { return GeneralSection["horz-offset-default"].IntValue; }
            set { GeneralSection["horz-offset-default"].IntValue = value; }
        }

        public int VertOffsetDefault
        {
            get { return GeneralSection["vert-offset-default"].IntValue; }
            set { GeneralSection["vert-offset-default"].IntValue = value; }
        }

        /// <summary>
        /// The four margin defaults, all 0 initially, map to LeftMargin, RightMargin, TopMargin and
        /// BottomMargin in CreateStationeryDefaults.
        /// </summary>
        public int MarginLeftDefault
        {
            get { return GeneralSection["margin-left-default"].IntValue; }
            set { GeneralSection["margin-left-default"].IntValue = value; }
        }

        public int MarginRightDefault
        {
            get { return GeneralSection["margin-right-default"].IntValue; }
            set { GeneralSection["margin-right-default"].IntValue = value; }
        }

        public int MarginTopDefault
        {
            get { return GeneralSection["margin-top-default"].IntValue; }
            set { GeneralSection["margin-top-default"].IntValue = value; }
        }

        public int MarginBottomDefault
        {
            get { return GeneralSection["margin-bottom-default"].IntValue; }
            set { GeneralSection["margin-bottom-default"].IntValue = value; }
        }

        /// <summary>
        /// Default false; copied as UsePageMargins by CreateStationeryDefaults.
        /// </summary>
        public bool UsePageMarginsDefault
        {
            get { return GeneralSection["use-pagemargins-default"].BoolValue; }
            set { GeneralSection["use-pagemargins-default"].BoolValue = value; }
        }

        /// <summary>
        /// Returned exactly as stored; unlike the stationery folder, no environment variable
        /// expansion is offered for it here.
        /// </summary>
        public string MonitoredFolder
        {
            get { return GeneralSection["monitored-folder"].StringValue; }
            set { GeneralSection["monitored-folder"].StringValue = value; }
        }

        /// <summary>
        /// Boolean switch stored next to the folder path, default false.
        /// </summary>
        public bool MonitoredFolderEnabled
        {
            get { return GeneralSection["monitored-folder-enabled"].BoolValue; }
            set { GeneralSection["monitored-folder-enabled"].BoolValue = value; }
        }

        #endregion renteBex Config
    }
}
