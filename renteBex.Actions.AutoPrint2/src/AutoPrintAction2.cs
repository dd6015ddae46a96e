/*
 * Prints a document either on a printer installed on this machine or by copying it into a shared
 * folder together with a small tab-separated ticket naming the target printer. The settings live
 * in properties that ReadFromXml fills from an XML action definition and WriteToXml writes back.
 * Both methods stay in step with a lazily created SettingsControl: LoadFrom runs after reading,
 * and SaveTo runs before writing. Run reloads the settings from the context's definition in batch
 * mode and then calls PrintDocument, which checks the active mode's settings and prints. Every
 * failure is logged and then thrown again.
 */
using System;
using System.Text;
using System.Xml;
using NETCommon.DataAccessLayer;
using System.Windows.Forms;
using NETCommon;
using System.IO;
using PrintServer.Core;
using NETCommon.Shell;

namespace renteBex.Actions.AutoPrint2
{
    [ActionAttribute]
    public class AutoPrintAction2 : IAction, IDisposable
    {
        /// <summary>
        /// Backing field for Full; it stays null until the first access creates the control.
        /// </summary>
        SettingsControl full;

        #region Attributes
        /// <summary>
        /// Filled from the "disabled-options" element; SettingsControl reads its Options to disable
        /// the matching inputs.
        /// </summary>
        public DisabledOptions DisabledOptions { get; private set; }
        internal string PrinterName { get; set; }
        internal string FolderPath { get; set; }
        internal string LocalPrinterName { get; set; }
        /// <summary>
        /// Chooses which settings apply: when true only LocalPrinterName is used, and when false
        /// only PrinterName and FolderPath are used.
        /// </summary>
        internal bool IsLocalPrinting { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// The defaults select folder mode with empty names, so PrintDocument throws until real
        /// settings are loaded or entered.
        /// </summary>
        public AutoPrintAction2()
        {
            this.PrinterName = "";
            this.FolderPath = "";
            this.Enabled = true;
            this.LocalPrinterName = "";
            this.IsLocalPrinting = false;
            DisplayName = Properties.Resources.strDisplayName;
            DisabledOptions = new DisabledOptions();
            
        }
        #endregion
        #region IAction Memberes

        public bool ModifyDocument
        {
            get { return false; }
        }

        /// <summary>
        /// Short summary of the target, e.g. local mode with "Printer A" gives "Printer A", and
        /// folder mode with printer "P1" and folder "Q:\print" gives "P1/Q:\print".
        /// </summary>
        public string RelevantInfo
        {
            get 
            {
                
                if (IsLocalPrinting)
                {
                    return string.Format("{0}", this.LocalPrinterName);
                }
                else
                {
                    return string.Format("{0}/{1}", this.PrinterName, this.FolderPath);
                }
            }
        }
        public string DisplayName { get; set; }
        public bool Enabled { get; set; }
        public Guid Guid
        {
            get 
            {
                return new Guid("{BC1F58EC-B3F2-4a0a-82B3-79CE0BD0AC0F}");
            }
        }
        public string Name
        {
            get 
            {
                // Also the "type" value: TryReadFromXml compares against it case-insensitively and
                // WriteToXml writes it lowercased, so changing it stops stored definitions from
                // matching.
                return "QuickPrint / PrintServer";
            }
        }
        public string Description
        {
            get 
            {
                return Properties.Resources.strDescr;
            }
        }
        public Control ReducedUI
        {
            get { return null; }
        }
        public Control FullUI
        {
            get 
            {
                return Full;
            }
        }
        /// <summary>
        /// The single settings control shared by FullUI, ReadFromXml and WriteToXml, created on
        /// first use.
        /// </summary>
        SettingsControl Full
        {
            get
            {
                if (full == null)
                {
                    full = new SettingsControl();
                }
                return full;
            }
        }

        public void Init()
        {
            
        }
        /// <summary>
        /// With a batch context and a non-empty ActionDefinition, the properties are replaced from
        /// that XML before printing; otherwise the current properties are used as they stand.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            try
            {
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "RunQuickPrintAction" });
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    Log.Information("IsBatch and ActionDefinition is not empty");
                    XmlElement el = context.CreateActionDefinitionElement();
                    // A definition that yields no element is reported with the same resource
                    // message as a missing printer element.
                    if (el == null)
                        throw new ActionException(Properties.Resources.strErrActionDef);
                    ReadFromXml(el);
                    Log.Information("Before PrintDocument");
                    PrintDocument(filePath, context);
                    Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "After PrintDocument" });
                }
                else
                {
                    Log.Information("Is not batch, normal action");
                    Log.Information("Before PrintDocument");
                    PrintDocument(filePath, context);
                    Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "After PrintDocument" });
                }
            }
            catch (System.Exception ex)
            {
                Log.Error(new renteBexLogEntry { Exception = ex, FilePath = filePath, Format = "RunQuickPrintAction error" });
                throw ex;
            }
        }
        /// <summary>
        /// Only the active mode is checked, so the other mode's fields may be empty without error.
        /// </summary>
        void PrintDocument(string filePath, ActionContext context)
        {
            if (!IsLocalPrinting)
            {
                if (string.IsNullOrEmpty(PrinterName))
                    throw new ActionException("Printer name is empty");

                if (string.IsNullOrEmpty(FolderPath))
                    throw new ActionException("Folder path is empty");

                // The chosen folder must already exist; only the subfolder below it is created.
                if (!Directory.Exists(FolderPath))
                    throw new ActionException("Folder does not exists");
            }
            else
            {
                if (string.IsNullOrEmpty(LocalPrinterName))
                    throw new ActionException("Local printer name is empty");
            }
            if (IsLocalPrinting)
            {
                string s = "";
                Log.Information("LocalPrinterName: {0}", LocalPrinterName);
                // Failure is reported by a false return with the reason in s, which becomes the
                // exception message.
                if (!PdfPrint.PrintDocument(filePath, LocalPrinterName, out s))
                    throw new ActionException(s);
            }
            else
            {
                string printFolder = FolderPath;
                Log.Information("Folder path: {0}", printFolder);
                // Files are placed in a "renteBex" subfolder of the chosen folder. GetUniquePath
                // keeps an earlier file with the same name from being overwritten.
                printFolder = Path.Combine(printFolder, "renteBex");
                FileName.SafeCreateFolder(printFolder);
                string printFileFileName = Path.GetFileName(filePath);
                printFileFileName = Path.Combine(printFolder, printFileFileName);
                printFileFileName = FileName.GetUniquePath(printFileFileName);
                // The ticket takes the unique path returned above with its extension replaced,
                // e.g. ...\renteBex\report.pdf gets ...\renteBex\report.pcf.
                string printFileNamePcf = Path.ChangeExtension(printFileFileName, "pcf");

                Log.Information("Copying file {0}->{1}", filePath, printFileFileName);
                Log.Information("PrinterName: {0}", PrinterName);
                System.IO.File.Copy(filePath, printFileFileName, true);
                // The document is copied before the ticket is written, so the ticket appears only
                // once the copy is complete; its content is the bare file name, a tab and the
                // printer, e.g. "report.pdf<TAB>P1".
                System.IO.File.WriteAllText(printFileNamePcf, Path.GetFileName(printFileFileName) + "\t" + PrinterName);
            }
        }
        public void Done()
        {
        }

        public void SetProperty(string name, object value)
        {
            NETCommon.Reflection m = new NETCommon.Reflection(this);
            m[name] = value;
        }

        public object GetProperty(string name)
        {
            NETCommon.Reflection m = new NETCommon.Reflection(this);
            return m[name];
        }
        public bool TryReadFromXml(XmlElement el)
        {
            // Only tests whether the "type" child matches Name regardless of case; it loads
            // nothing.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }
        /// <summary>
        /// A "printer" child is required; "name" is read with no fallback, while the other fields
        /// fall back to empty, false, true or the resource display name. The values are then pushed
        /// into the settings control so the UI shows them.
        /// </summary>
        public void ReadFromXml(XmlElement el)
        {
            XmlElement el2 = el["printer"];
            if (el2 == null)
                throw new ActionException(Properties.Resources.strErrActionDef);
            ElementRW rw = new ElementRW(el2);
            PrinterName = rw.GetString("name");
            FolderPath = rw.GetString("folder-path", "");
            LocalPrinterName = rw.GetString("local-printer-name", "");
            IsLocalPrinting = rw.GetBool("is-local-printing", false);
            rw = new ElementRW(el);
            Enabled = rw.GetBool("enabled", true);
            DisplayName = rw.GetString("displayname", Properties.Resources.strDisplayName);
            if (el["disabled-options"] != null)
                this.DisabledOptions.ReadFromXml(el["disabled-options"]);
            Full.LoadFrom(this);
        }
        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // Control values are copied into the properties first, so edits made in the UI are
            // what gets written.
            Full.SaveTo(this);
            using (ElementRW rw = new ElementRW(writer, writeElement ? "action" : ""))
            {
                rw.WriteString("type", Name.ToLower());
                rw.WriteBool("enabled", Enabled);
                rw.WriteString("displayname", DisplayName);
                
                // The four printer settings are nested in a "printer" element, matching what
                // ReadFromXml expects.
                writer.WriteStartElement("printer");
                rw.WriteString("name", PrinterName);
                rw.WriteString("folder-path", FolderPath);
                rw.WriteString("local-printer-name", LocalPrinterName);
                rw.WriteBool("is-local-printing", IsLocalPrinting);
                writer.WriteEndElement();

                this.DisabledOptions.WriteToXml(writer, true);
            }
        }
        #endregion

        #region IDisposable Memberes

        public void Dispose()
        {
        }

        #endregion

        public void DisableClientFeatures()
        {
            
        }
    }
    
}
