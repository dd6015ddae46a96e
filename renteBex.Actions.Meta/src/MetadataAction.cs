/*
 * Rewrites a PDF's title, subject, author and keywords, keeping those settings in a
 * SettingsControl whose controls are the only store for them. Run may first reload the settings
 * from a batch action definition. PrepareVariables then builds a fresh VariableSolver from the
 * action's variables, the file path and the context's variables. ApplyMetadata must come after it,
 * because it adds the ORIG_* values to that same solver and then resolves the four templates and
 * writes them through PdfNET. ReadFromXml and WriteToXml round-trip the settings as child
 * elements, and SetProperty and GetProperty reach the same properties by name.
 */
using System.Windows.Forms;
using System;
using System.Xml;
using System.IO;
using NETCommon;
using NETCommon.DataAccessLayer;
using renteBex.Actions.Meta.Properties;
using NETCommon.Variables;
using System.Runtime.CompilerServices;

namespace renteBex.Actions.Meta
{
    [Action()]
    public class MetadataAction : IAction, IDisposable
    {
        #region Members
        /// <summary>
        /// The Meta* properties forward to this control's text boxes and checkbox, so it has to
        /// exist before any of them is read or set, which is why the constructor creates it first.
        /// </summary>
        SettingsControl full;
        /// <summary>
        /// PrepareVariables replaces this with a new instance on each call, so values set for one
        /// file do not carry over into the next.
        /// </summary>
        VariableSolver variableSolver = new VariableSolver(true);
        /// <summary>
        /// Action-level variables loaded from the "variables" element; PrepareVariables copies them
        /// into the solver first, so later assignments of the file and context variables come after
        /// them.
        /// </summary>
        VariableCollection variables = new VariableCollection();
        #endregion
        #region Constructor
        public MetadataAction()
        {         
            full = new SettingsControl();

            this.Enabled = true;
            this.DisplayName = Resources.strDisplayName;
            // Starts empty; ReadFromXml fills it and then hands it to the control to disable
            // fields.
            this.DisabledOptions = new DisabledOptions();
        }
        #endregion
        #region Properties
        public bool ModifyDocument
        {
            get { return true; }
        }
        /// <summary>
        /// Builds a summary that is either the keep-existing text or each non-empty field followed
        /// by a comma, in title, subject, author, keywords order. For example, title "Report" and
        /// author "Ann" give "Report,Ann,", and four empty fields give an empty string.
        /// </summary>
        public string RelevantInfo
        {
            get
            {
                string s = "";
                if (MetaKeepExisting)
                {
                    s = Resources.strExistingMetadata;
                }else
                {
                    if(!String.IsNullOrEmpty(MetaTitle))
                    {
                        s = s + MetaTitle + ",";
                    }
                    if (!String.IsNullOrEmpty(MetaSubject))
                    {
                        s = s + MetaSubject + ",";
                    }
                    if (!String.IsNullOrEmpty(MetaAuthor))
                    {
                        s = s + MetaAuthor + ",";
                    }
                    if (!String.IsNullOrEmpty(MetaKeywords))
                    {
                        s = s + MetaKeywords + ",";
                    }
                }
                return s;
            }
        }
        public string DisplayName
        {
            get;
            set;
        }
        public bool Enabled
        {
            get;
            set;
        }
        public Guid Guid
        {
            get { return new Guid("{204E3017-0885-4314-A45D-5FF43E375269}"); }
        }
        public string Name
        {
            get { return "Metadata"; }
        }
        public string Description
        {
            get
            { 
                return Resources.strDescr;
            }
        }
        public Control ReducedUI
        {
            get { return null; }
        }
        public Control FullUI
        {
            get { return full; }
        }
        #endregion
        #region Interface
        public void Init()
        {
            
        }
        /// <summary>
        /// Each call logs entry and exit. In batch mode with a non-empty action definition, the
        /// settings are reloaded from that definition first, so the batch XML rather than the
        /// current UI values drives the run. Both branches then call PrepareVariables before
        /// ApplyMetadata. Any exception is logged together with the file path and thrown again.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            try
            {
                renteBexLogEntry entry = new renteBexLogEntry();
                entry.FilePath = filePath;
                entry.Format = "RunMetadataAction";
                Log.Information(entry);
                if(context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    Log.Information("IsBatch and actiondefinition is not null");
                    XmlElement actionDef = context.CreateActionDefinitionElement();
                    // A missing definition element becomes an ActionException before any setting
                    // is changed.
                    if (actionDef == null)
                    {
                        throw new ActionException(Resources.strErrActionDef);
                    }
                    ReadFromXml(actionDef);
                    Log.Information("before ApplyMetadata");
                    PrepareVariables(filePath, context);
                    ApplyMetadata(filePath, context);
                    renteBexLogEntry afterEntry = new renteBexLogEntry();
                    afterEntry.FilePath = filePath;
                    afterEntry.Format = "afterApplyMetadata";
                    Log.Information(afterEntry);
                }else
                {
                    Log.Information("no batch, normal action");
                    Log.Information("Before applyMetadata");
                    PrepareVariables(filePath, context);
                    ApplyMetadata(filePath, context);
                    renteBexLogEntry beforeEntry = new renteBexLogEntry();
                    beforeEntry.FilePath = filePath;
                    beforeEntry.Format = "After applyMetadata";
                    Log.Information(beforeEntry);
                }
            }
            catch (Exception ex)
            {
                renteBexLogEntry entry = new renteBexLogEntry();
                entry.Exception = ex;
                entry.FilePath = filePath;
                entry.Format = "RunMetadataAction failed";
                Log.Error(entry);
                throw ex;
            }        
        }


        public void Done()
        {
        }
        /// <summary>
        /// Both accessors wrap this instance in the Reflection helper and use the name as its
        /// indexer key, for example "MetaTitle".
        /// </summary>
        public void SetProperty(string name, object value)
        {
            Reflection refl = new Reflection(this);
            refl[name] = value;
        }
        public object GetProperty(string name)
        {
            Reflection refl = new Reflection(this);
            return refl[name];
        }
        /// <summary>
        /// Compares the "type" child with Name ignoring case, so the lowercase "metadata" written
        /// by WriteToXml matches "Metadata". A missing "type" child returns false.
        /// </summary>
        public bool TryReadFromXml(XmlElement el)
        {
            return
                el["type"] != null &&
                el["type"].InnerText.ToLower() == Name.ToLower();
        }
        /// <summary>
        /// Missing children fall back to enabled true, the resource display name, empty templates
        /// and keep-existing false. Because the Meta* setters write into the control, loading also
        /// updates the visible UI. Variables are cleared and replaced only when a "variables"
        /// element is present; otherwise the earlier ones remain.
        /// </summary>
        public void ReadFromXml(XmlElement el)
        {
            ElementRW erw = new ElementRW(el);
            this.Enabled = erw.GetBool("enabled", true);
            this.DisplayName = erw.GetString("displayname", Resources.strDisplayName);
            MetaTitle = erw.GetString("meta-title", "");
            MetaSubject = erw.GetString("meta-subject", "");
            MetaAuthor = erw.GetString("meta-author", "");
            MetaKeywords = erw.GetString("meta-keywords", "");
            MetaKeepExisting = erw.GetBool("meta-keep", false);
            if (el["variables"] != null)
            {
                variables.Clear();
                variables.ReadFromXml(el["variables"]);
            }
            if (el["disabled-options"] != null)
            {
                this.DisabledOptions.ReadFromXml(el["disabled-options"]);
            }

            // Runs on every load. DisableControls only ever turns controls off, so fields disabled
            // by an earlier load stay disabled.
            full.DisableControls(DisabledOptions);
        }
        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // The wrapping element name is "action" when writeElement is true and empty otherwise.
            using (var x = new ElementRW(writer, writeElement ? "action" : ""))
            {
                x.WriteString("type", "metadata");
                x.WriteBool("enabled", this.Enabled);
                x.WriteString("displayname", DisplayName);
                x.WriteString("meta-title", MetaTitle);
                x.WriteString("meta-subject", MetaSubject);
                x.WriteString("meta-author", MetaAuthor);
                x.WriteString("meta-keywords", MetaKeywords);
                x.WriteBool("meta-keep", MetaKeepExisting);
                // The settings in WriteToXml are written in the same shape ReadFromXml reads back.
                // The "variables" collection is written here as well, when it holds any.
                if (variables.Count > 0)
                    variables.WriteToXml(writer, true);
                // Unlike variables, disabled options are written without a count check.
                DisabledOptions.WriteToXml(writer, true);
            }
        }
        public void Dispose()
        {

        }
        #endregion
        #region Ext Interface

        /// <summary>
        /// These properties have no backing fields; they read and write the SettingsControl, so UI
        /// edits and XML loading share one store.
        /// </summary>
        public string MetaTitle
        {
            get { return full.MetaTitle; }
            set { full.MetaTitle = value; }
        }
        public string MetaSubject
        {
            get { return full.MetaSubject; }
            set { full.MetaSubject = value; }
        }
        public string MetaAuthor
        {
            get { return full.MetaAuthor; }
            set { full.MetaAuthor = value; }
        }
        public string MetaKeywords
        {
            get { return full.MetaKeywords; }
            set { full.MetaKeywords = value; }
        }
        public bool MetaKeepExisting
        {
            get { return full.MetaKeepExisting; }
            set { full.MetaKeepExisting = value; }
        }
        #endregion
        #region Implementation
        /// <summary>
        /// Reads the original metadata from context properties only when HasMetadata is true;
        /// otherwise all six originals stay empty. Title, subject, author and keywords are exposed
        /// to templates as ORIG_* variables. With MetaKeepExisting, all six fields, creator and
        /// producer included, are copied from the originals. Otherwise the four templates are
        /// resolved, and creator and producer keep the fixed values below. Any failure is rethrown
        /// as an ActionException that carries the original exception as its inner exception.
        /// </summary>
        void ApplyMetadata(string filePath, ActionContext context)
        {
            try
            {
                string origTitle = "";
                string origSubject = "";
                string origAuthor = "";
                string origKeywords = "";
                string origCreator = "";
                string origProducer = "";
                if (context.Props.ReadBool("HasMetadata", false))
                {
                    origTitle = context.Props.ReadString("pdfmeta_Title");
                    origSubject = context.Props.ReadString("pdfmeta_Subject");
                    origAuthor = context.Props.ReadString("pdfmeta_Author");
                    origKeywords = context.Props.ReadString("pdfmeta_Keywords");
                    origCreator = context.Props.ReadString("pdfmeta_Creator");
                    origProducer = context.Props.ReadString("pdfmeta_Producer");
                }
                // These are assigned after PrepareVariables has filled the solver, so they come
                // after any user or context variable that has the same name.
                variableSolver["ORIG_TITLE"] = origTitle;
                variableSolver["ORIG_SUBJECT"] = origSubject;
                variableSolver["ORIG_AUTHOR"] = origAuthor;
                variableSolver["ORIG_KEYWORDS"] = origKeywords;

                string title = "";
                string subject = "";
                string author = "";
                string keywords = "";
                string creator = "renteBex.NET";
                string producer = "PdfNET - www.pdftools.at";
                if (MetaKeepExisting)
                {
                    title = origTitle;
                    subject = origSubject;
                    author = origAuthor;
                    keywords = origKeywords;
                    creator = origCreator;
                    producer = origProducer;
                }
                else
                {
                    title = variableSolver.Solve(MetaTitle);
                    subject = variableSolver.Solve(MetaSubject);
                    author = variableSolver.Solve(MetaAuthor);
                    keywords = variableSolver.Solve(MetaKeywords);
                }
                using (PdfNET.PdfDocument doc = PdfNET.PdfDocument.OpenWrite(filePath))
                {
                    doc.PdfExportSettings.KeepOriginalMetadata = false;
                    doc.PdfExportSettings.Metadata.Title = title;
                    doc.PdfExportSettings.Metadata.Subject = subject;
                    doc.PdfExportSettings.Metadata.Author = author;
                    doc.PdfExportSettings.Metadata.Keywords = keywords;
                    doc.PdfExportSettings.Metadata.Creator = creator;
                    // This reflective call finds a Producer property of any accessibility and
                    // letter case and sets it. If no such property exists it throws, and the catch
                    // below wraps that exception.
                    doc.PdfExportSettings.Metadata.GetType().InvokeMember("Producer", 
                                            System.Reflection.BindingFlags.Public
                                            | System.Reflection.BindingFlags.NonPublic 
                                            | System.Reflection.BindingFlags.Instance
                                            | System.Reflection.BindingFlags.IgnoreCase
                                            | System.Reflection.BindingFlags.SetProperty,
                                            null, doc.PdfExportSettings.Metadata, new object[] { producer });
                    // Saves back to the same path the document was opened from.
                    doc.Save(filePath);
                }
            }
            catch (Exception ex)
            {
                throw new ActionException(Resources.strErrFailedToExecuteAction, ex);
            }
        }
        /// <summary>
        /// The order of assignment sets precedence: action variables first, then FILE, FILENAME and
        /// FILEEXT, then context variables. For "C:\in\report.pdf", FILENAME is "report" and
        /// FILEEXT is "pdf", and a file with no extension gets an empty FILEEXT.
        /// </summary>
        void PrepareVariables(string filePath, ActionContext context)
        {
            variableSolver = new VariableSolver(true);
            foreach (Variable var in variables)
            {
                variableSolver[var.Name] = var.Value;
            }
            variableSolver["FILE"] = filePath;
            variableSolver["FILENAME"] = Path.GetFileNameWithoutExtension(filePath);
            variableSolver["FILEEXT"] = Path.GetExtension(filePath).TrimStart('.');
            if (context.Variables != null)
            {
                foreach (Variable var in context.Variables)
                {
                    variableSolver[var.Name] = var.Value;
                }
            }
        }
        #region Applet
        public DisabledOptions DisabledOptions
        {
            get;
            private set;
        }
        public void DisableClientFeatures()
        {
        }
        #endregion
        #endregion
    }
}
