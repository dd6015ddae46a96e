/*
 * Loads a batch definition from XML into groups of actions, plus optional settings, queue and
 * variables, and runs those actions against one file. Batch.ReadFromXml builds BatchGroup objects.
 * Each group holds BatchAction entries that keep their raw action XML and type. Actions are
 * instantiated through the application's action manager only when they are created or run.
 * Batch.Run first runs an ExtractVars action from each group, then runs every group in order, and
 * each group runs its remaining actions. All steps share one ActionContext, which collects errors
 * and, through StopOnFirstError, decides whether later actions and groups still run.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using NETCommon.DataAccessLayer;
using renteBex.Actions;
using NETCommon;

namespace renteBex.Core
{
    #region BatchAction
    /// <summary>
    /// Holds one batch action entry as its type name and its full XML, and creates or runs a fresh
    /// action instance from them on demand.
    /// </summary>
    public class BatchAction
    {
        #region Fields
        #endregion
        #region Properties
        public string Type { get; private set; }
        public string Definition { get; private set; }

        public bool IsValid
        {
            get
            {
                // Definition is the element's OuterXml and so is non-empty for any element, which
                // makes a missing or empty type child the usual reason an entry is invalid.
                return !string.IsNullOrEmpty(Type) && !string.IsNullOrEmpty(Definition);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Type comes from the first child element named type, not from an attribute; without that
        /// element Type is the empty string rather than null, so later ToLower calls on Type do not
        /// fail.
        /// </summary>
        internal BatchAction(XmlElement el)
        {
            Definition = el.OuterXml;
            Type = el["type"] != null ? el["type"].InnerText : "";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a configured but unrun instance, or null in three cases: the entry is invalid,
        /// the definition fails to load, or the manager returns no instance, because calling
        /// ReadFromXml on null throws inside the try and is caught.
        /// </summary>
        public IAction CreateAction()
        {
            if (!IsValid)
            {
                return null;
            }
            IAction act = Application.Current.ActionManager.CreateInstanceOf(Type);
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Definition);
                act.ReadFromXml(doc.DocumentElement);
                return act;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Runs one action on the file and does not let exceptions out. Failures are logged and
        /// appended to context.Errors as ActionException entries with the action name set, so
        /// callers check context.Errors instead of catching.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            renteBexLogEntry ulog = new renteBexLogEntry();
            ulog.FilePath = filePath;
            ulog.Format = "BatchAction:Run";
            Log.Information(ulog);
            bool success = false;
            string actionName = "";
            try
            {

                if (!IsValid)
                {
                    // Thrown inside the outer try, so it lands in the ActionException handler
                    // below and is recorded with an empty action name.
                    throw new ActionException(string.Format(Core.Properties.Resources.strFmtInvalidAction, Type));
                }
                IAction act = Application.Current.ActionManager.CreateInstanceOf(Type);
                try
                {
                    if (act == null)
                    {
                        throw new ActionException(string.Format(Core.Properties.Resources.strFmtInitActionFailed, Type));
                    }
                    actionName = act.Name;

                    // A disabled action is neither initialised nor run but still counts as a
                    // success; the finally below still calls Done and reports it with skipped set.
                    bool skipped = !act.Enabled;
                    try
                    {
                        if (!skipped)
                        {
                            act.Init();
                            // The definition sits on the shared context only while this action
                            // runs and is reset in the finally, so the next action never sees this
                            // one's XML.
                            context.ActionDefinition = Definition;
                            act.Run(filePath, context);
                            success = true;
                        }
                        else
                        {
                            success = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        success = false;
                        throw ex;
                    }
                    finally
                    {
                        // Done, the context reset and the action event run on success, failure and
                        // skip alike; on failure the event reports success as false before the
                        // exception reaches the handlers below.
                        act.Done();
                        context.ActionDefinition = "";
                        Application.Current.BatchProcessor.FireBatchProcessorActionEvent(act, success, skipped);
                    }
                }
                finally
                {
                    // When the factory returned null, the exception thrown above passes through
                    // here, and this check keeps Dispose from being called on null; otherwise
                    // Dispose runs after Done.
                    if (act != null)
                    {
                        act.Dispose();
                    }
                }
                Log.Information("End BatchAction:Run");
            }
            catch (ActionException ex)
            {
                renteBexLogEntry ulog1 = new renteBexLogEntry();
                ulog1.Exception = ex;
                ulog1.Format = "BatchAction:Run general error";
                Log.Error(ulog1);
                // actionName is filled in only once an instance exists, so errors raised before
                // that point carry an empty name.
                ex.ActionName = actionName;
                context.Errors.Add(ex);
                success = false;

            }
            catch (Exception ex)
            {
                renteBexLogEntry ulog1 = new renteBexLogEntry();
                ulog1.Exception = ex;
                ulog1.Format = "BatchAction:Run general error";
                Log.Error(ulog1);
                // Any other exception is wrapped in an ActionException that names the type and
                // keeps the original as its inner exception; the name is then set on the entry
                // just added at the end of the list.
                context.Errors.Add(new ActionException(string.Format(Core.Properties.Resources.strFmtErrorExecutingAction, Type), ex));
                context.Errors[context.Errors.Count - 1].ActionName = actionName;
                success = false;
            }

        }



        /// <summary>
        /// Runs a single action with a batch-mode context that carries the application's
        /// stationeries; it neither calls context.Init nor sets variables, unlike Batch.Run.
        /// </summary>
        public void Run(string filePath)
        {
            ActionContext context = new ActionContext();
            context.IsBatch = true;
            context.Stationeries = Application.Current.Stationeries;
            Run(filePath, context);
        }

        #endregion
    }
    #endregion

    #region BatchGroup
    /// <summary>
    /// A group is an ordered list of BatchAction entries read from its direct child action
    /// elements; writing back to XML is not supported.
    /// </summary>
    public class BatchGroup : XmlDataObject
    {
        #region Fields
        private List<BatchAction> actions = new List<BatchAction>();
        #endregion
        #region Properties
        public List<BatchAction> Actions
        {
            get
            {
                return actions;
            }
        }
        #endregion
        #region Constructors
        public BatchGroup()
        {
        }
        #endregion
        #region Methods
        public override void ReadFromXml(XmlElement el)
        {
            // Reading replaces any previous content, so calling it twice does not duplicate
            // actions; action elements nested below the direct children are ignored.
            this.actions.Clear();
            foreach (XmlNode sn in el.ChildNodes)
            {
                if (sn.NodeType == XmlNodeType.Element && sn.Name == "action")
                {
                    BatchAction a = new BatchAction(sn as XmlElement);
                    actions.Add(a);
                }
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs the group's actions in list order against the shared context, skipping ExtractVars
        /// entries because Batch.Run has already run them before any group starts.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            try
            {
                renteBexLogEntry uLog = new renteBexLogEntry();
                uLog.FilePath = filePath;
                uLog.Format = "BatchGroup:Run";
                Log.Information(uLog);

                foreach (BatchAction action in actions)
                {
                    // The type comparison ignores case, so extractvars or EXTRACTVARS entries are
                    // skipped too.
                    if (action != null && action.Type.ToLower() != "ExtractVars".ToLower())
                    {
                        Log.Information("Before action.Run(): {0}", action.Type);
                        action.Run(filePath, context);
                        Log.Information("After action.Run(): {0}", action.Type);
                        // The check counts every error already in the context, including any from
                        // the ExtractVars pass, so with StopOnFirstError set, a group started
                        // after such a failure still runs its first action before it breaks.
                        if (context.Errors.Count > 0 && context.StopOnFirstError)
                        {
                            break;
                        }
                    }
                }
                Log.Information("End BatchGroup:Run");
            }
            catch (Exception ex)
            {
                renteBexLogEntry uLog = new renteBexLogEntry();
                uLog.Exception = ex;
                uLog.Format = "BatchGroup:Run general error";
                Log.Error(uLog);
            }
        }
        #endregion
    }
    #endregion

    #region BatchSettings
    /// <summary>
    /// Batch-level options read from the settings element, each with a default, plus a matching
    /// Is...Defined flag that tells whether the element was actually present.
    /// </summary>
    public class BatchSettings : XmlDataObject
    {
        #region Fields
        #endregion
        #region Properties
        public bool DeleteActionPages
        { get; set; }
        public bool AutoPreview
        { get; set; }
        public bool AskOptions
        { get; set; }

        public bool DisplayStatus
        { get; set; }

        // Buttons
        public bool AllowAddRemove
        { get; set; }

        public bool AllowChangeOrder
        { get; set; }

        public bool AllowImport
        { get; set; }

        public bool DisableAdvanced
        { get; set; }

        // Is defined
        public bool IsDeleteActionPagesDefined
        { get; private set; }
        public bool IsDisplayStatusDefined
        { get; private set; }
        public bool IsAutoPreviewDefined
        { get; private set; }
        public bool IsAskOptionsDefined
        { get; private set; }

        // Buttons Is Defined
        public bool IsAllowAddRemoveDefined
        { get; private set; }

        public bool IsAllowChangeOrderDefined
        { get; private set; }

        public bool IsAllowImportDefined
        { get; private set; }

        public bool IsDisableAdvancedDefined
        { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The defaults match the fallbacks used in ReadFromXml: the three Allow options start true
        /// and the other options start false.
        /// </summary>
        public BatchSettings()
        {
            DeleteActionPages = false;
            DisplayStatus = false;
            AutoPreview = false;
            AskOptions = false;
            AllowAddRemove = true;
            AllowChangeOrder = true;
            AllowImport = true;
            DisableAdvanced = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each Is...Defined flag tests for a child element of the same name, so a caller can tell
        /// an explicit false from a default false. For example, with only allowimport present and
        /// set to false, AllowImport is false and IsAllowImportDefined is true, while
        /// AllowAddRemove is true by default and IsAllowAddRemoveDefined is false.
        /// </summary>
        public override void ReadFromXml(XmlElement el)
        {
            NETCommon.DataAccessLayer.ElementRW xml = new NETCommon.DataAccessLayer.ElementRW(el);
            DeleteActionPages = xml.GetBool("deleteactionpages", false);
            AutoPreview = xml.GetBool("autopreview", false);
            AskOptions = xml.GetBool("askoptions", false);
            DisplayStatus = xml.GetBool("display-status", false);
            AllowAddRemove = xml.GetBool("allowaddremove", true);
            AllowChangeOrder = xml.GetBool("allowchangeorder", true);
            AllowImport = xml.GetBool("allowimport", true);
            DisableAdvanced = xml.GetBool("disable-advanced", false);


            IsDeleteActionPagesDefined = el["deleteactionpages"] != null;
            IsAutoPreviewDefined = el["autopreview"] != null;
            IsAskOptionsDefined = el["askoptions"] != null;
            IsDisplayStatusDefined = el["display-status"] != null;
            IsAllowAddRemoveDefined = el["allowaddremove"] != null;
            IsAllowChangeOrderDefined = el["allowchangeorder"] != null;
            IsAllowImportDefined = el["allowimport"] != null;
            IsDisableAdvancedDefined = el["disable-advanced"] != null;
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (NETCommon.DataAccessLayer.ElementRW xml = new NETCommon.DataAccessLayer.ElementRW(writer, writeElement ? "settings" : ""))
            {
                xml.WriteBool("deleteactionpages", DeleteActionPages);
            }
        }
        #endregion
    }
    #endregion

    #region BatchQueue
    /// <summary>
    /// Queue options and the list of queued documents read from a queue element; outside code can
    /// only read them, and only ReadFromXml sets them.
    /// </summary>
    public class BatchQueue : XmlDataObject
    {
        #region Fields
        #endregion
        #region Properties
        public bool Enable
        { get; private set; }
        public bool Process
        { get; private set; }
        public bool DeleteOriginalFiles
        { get; private set; }
        public bool ClearQueue
        { get; private set; }
        public List<BatchQueueFile> Documents
        { get; private set; }
        public BatchQueueFile CurrentDocument
        { get; private set; }
        #endregion
        #region Constructors
        /// <summary>
        /// A default current-document entry exists before any read, so HasCurrentDocument stays
        /// true until ReadFromXml finds no currentdocument element.
        /// </summary>
        public BatchQueue()
        {
            Documents = new List<BatchQueueFile>();
            CurrentDocument = new BatchQueueFile()
            {
                IsCurrentDocument = true
            };
            ClearQueue = false;
        }
        #endregion
        #region Methods
        public bool HasCurrentDocument
        {
            get
            {
                return CurrentDocument != null;
            }
        }

        public override void ReadFromXml(XmlElement el)
        {
            NETCommon.DataAccessLayer.ElementRW xml = new NETCommon.DataAccessLayer.ElementRW(el);
            Enable = xml.GetBool("enable", false);
            Process = xml.GetBool("process", false);
            DeleteOriginalFiles = xml.GetBool("delete-original", false);
            ClearQueue = xml.GetBool("clear-queue", false);
            Documents.Clear();
            // Reset before the checks, so a queue re-read without a currentdocument element
            // reports no current document.
            CurrentDocument = null;
            if (el["currentdocument"] != null)
            {
                CurrentDocument = new BatchQueueFile()
                {
                    IsCurrentDocument = true,
                };
                // IsCurrentDocument is set before ReadFromXml because only a current-document
                // entry reads the addcurrent value.
                CurrentDocument.ReadFromXml(el["currentdocument"]);
            }
            if (el["documents"] != null)
            {
                // GetElementsByTagName matches document elements at any depth under documents, not
                // only direct children.
                foreach (XmlElement elDoc in el["documents"].GetElementsByTagName("document"))
                {
                    BatchQueueFile f = new BatchQueueFile()
                    {
                        IsCurrentDocument = false,
                        AddCurrentDocument = false,
                    };
                    f.ReadFromXml(elDoc);
                    Documents.Add(f);
                }
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
        }
        #endregion
    }
    #endregion

    #region BatchQueueFile
    /// <summary>
    /// One queued file, made of an optional bookmark and a path, with IsCurrentDocument and
    /// AddCurrentDocument set by the owning queue before reading.
    /// </summary>
    public class BatchQueueFile : XmlDataObject
    {
        #region Fields
        #endregion
        #region Properties
        public bool IsCurrentDocument
        { get; set; }
        public bool AddCurrentDocument
        { get; set; }
        public string Bookmark
        { get; set; }
        public string Path
        { get; set; }

        public bool IsValid
        {
            get
            {
                // Valid only when the path is non-empty and the file exists at the moment of the
                // call, so the result can change between calls.
                if (!string.IsNullOrEmpty(Path) && NETCommon.Shell.FileName.SafeFileExists(Path))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// An explicit bookmark wins even when the file is missing. Otherwise an existing file
        /// yields its name without extension, so a path ending in report.pdf gives report, and a
        /// missing file gives the empty string.
        /// </summary>
        public string ComputedBookmark
        {
            get
            {
                if (!string.IsNullOrEmpty(Bookmark))
                {
                    return Bookmark;
                }
                if (!IsValid)
                {
                    return "";
                }
                return System.IO.Path.GetFileNameWithoutExtension(Path);
            }
        }
        #endregion
        #region Constructors
        public BatchQueueFile()
        {
            AddCurrentDocument = false;
            IsCurrentDocument = false;
        }
        #endregion
        #region Methods
        public override void ReadFromXml(XmlElement el)
        {
            NETCommon.DataAccessLayer.ElementRW xml = new NETCommon.DataAccessLayer.ElementRW(el);
            Bookmark = xml.GetString("bookmark");
            Path = xml.GetString("path");
            if (IsCurrentDocument)
            {
                AddCurrentDocument = xml.GetBool("addcurrent", false);
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
        }
        #endregion
    }
    #endregion

    #region Batch
    /// <summary>
    /// Root of a loaded batch: groups in document order, optional settings and queue, and the
    /// variables that are cloned into each run's context.
    /// </summary>
    public class Batch : XmlDataObject
    {
        #region Fields
        #endregion
        #region Properties
        public IList<BatchGroup> Groups
        { get; private set; }
        public Application Application
        { get; private set; }
        public BatchSettings Settings
        { get; private set; }
        public BatchQueue Queue
        { get; private set; }
        public VariableCollection Variables
        { get; private set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Settings stays null until ReadFromXml finds a readable settings element.
        /// </summary>
        internal Batch()
        {
            Groups = new List<BatchGroup>();
            Queue = null;
            Variables = new VariableCollection();
        }

        internal Batch(Application app)
            : this()
        {
            Application = app;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Instantiates every action of every group in order and drops entries whose creation
        /// failed, so the array can be shorter than the total action count.
        /// </summary>
        public IAction[] CreateActions()
        {
            List<IAction> lst = new List<IAction>();
            foreach (BatchGroup g in Groups)
            {
                foreach (BatchAction a in g.Actions)
                {
                    IAction act = a.CreateAction();
                    if (act != null)
                    {
                        lst.Add(act);
                    }
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Replaces each variable name with its value as a plain, case-sensitive substring, in
        /// collection order, so a value that contains a later variable's name is replaced again.
        /// For example, with A→xB followed by B→y, the text A becomes xy.
        /// </summary>
        private static string ReplaceVars(VariableCollection variables, string text)
        {
            foreach (Variable var in variables)
            {
                text = text.Replace(var.Name, var.Value);
            }
            return text;
        }

        /// <summary>
        /// Rewrites attribute values at every level, but text only on elements without child
        /// elements, because setting InnerText on a parent would replace its children with one text
        /// node. On a leaf, the new text likewise replaces all of its child nodes.
        /// </summary>
        private static void ReplaceBatchVars(XmlElement el, VariableCollection variables)
        {
            string innerText = el.InnerText;
            innerText = ReplaceVars(variables, innerText);
            foreach (XmlAttribute a in el.Attributes)
            {
                a.Value = ReplaceVars(variables, a.Value);
            }
            bool hasChildElements = false;
            foreach (XmlNode n in el.ChildNodes)
            {
                if (n.NodeType == XmlNodeType.Element)
                {
                    ReplaceBatchVars(n as XmlElement, variables);
                    hasChildElements = true;
                }
            }
            if (!hasChildElements)
            {
                el.InnerText = innerText;
            }
        }

        /// <summary>
        /// Parses the batch XML, substitutes variables in attribute values and leaf texts, and
        /// returns the root's OuterXml, so an XML declaration or anything else outside the root is
        /// dropped; invalid XML makes LoadXml throw.
        /// </summary>
        public static string ReplaceBatchVars(string batchXML, VariableCollection variables)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(batchXML);
            ReplaceBatchVars(doc.DocumentElement, variables);
            return doc.DocumentElement.OuterXml;
        }

        /// <summary>
        /// True when any group holds at least one entry, counting ExtractVars and invalid entries
        /// alike.
        /// </summary>
        public bool AreActions()
        {
            int c = 0;
            foreach (BatchGroup bg in Groups)
            {
                c += bg.Actions.Count;
            }
            return c > 0;
        }


        /// <summary>
        /// Replaces the previous state: groups come from direct child group elements, and a
        /// settings element that fails to read leaves Settings null. A missing queue element leaves
        /// Queue null, and a missing variables element empties the collection.
        /// </summary>
        public override void ReadFromXml(XmlElement el)
        {
            Groups.Clear();
            foreach (XmlNode sn in el.ChildNodes)
            {
                if (sn.NodeType == XmlNodeType.Element && sn.Name == "group")
                {
                    BatchGroup bg = new BatchGroup();
                    bg.ReadFromXml(sn as XmlElement);
                    Groups.Add(bg);
                }
            }
            if (el["settings"] != null)
            {
                try
                {
                    Settings = new BatchSettings();
                    Settings.ReadFromXml(el["settings"]);
                }
                catch
                {
                    Settings = null;
                }
            }
            else
            {
                Settings = null;
            }
            Queue = null;
            if (el["queue"] != null)
            {
                Queue = new BatchQueue();
                Queue.ReadFromXml(el["queue"]);
            }
            if (el["variables"] != null)
            {
                Variables.ReadFromXml(el["variables"]);
            }
            else
            {
                Variables.Clear();
            }

        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs the whole batch on one file without letting exceptions out; every outcome ends up
        /// in the log or in context.Errors.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            try
            {
                renteBexLogEntry uLog = new renteBexLogEntry();
                uLog.FilePath = filePath;
                uLog.Format = "Batch:Run";
                Log.Information(uLog);

                context.Init(filePath);
                // An unreadable PDF ends the run with a single error before any action runs.
                if (context.PdfOpenError)
                {
                    context.Errors.Add(new ActionException(Core.Properties.Resources.strInvalidPDF));
                    return;
                }
                // context.Variables is replaced here by a fresh Clone of the batch variables, even
                // when the caller had already set one.
                context.Variables = Variables.Clone();

                foreach (BatchGroup g in Groups)
                {
                    foreach (BatchAction action in g.Actions)
                    {
                        // Only the first ExtractVars entry of each group runs in this pass,
                        // because break leaves only the inner loop, and BatchGroup.Run skips the
                        // later ones, so those never run.
                        if (action.Type.ToLower() == "ExtractVars".ToLower())
                        {
                            try
                            {
                                action.Run(filePath, context);
                                break;
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }
                }
                // Groups run only after all extraction, so every action sees the extracted
                // variables; once any error is recorded and StopOnFirstError is set, no further
                // group starts.
                foreach (BatchGroup g in Groups)
                {
                    g.Run(filePath, context);
                    if (context.Errors.Count > 0 && context.StopOnFirstError)
                    {
                        break;
                    }
                }
                Log.Information("End Batch:Run");
            }
            catch (Exception ex)
            {
                renteBexLogEntry uLog = new renteBexLogEntry();
                uLog.Exception = ex;
                uLog.Format = "Batch:Run general error";
                Log.Error(uLog);
            }
        }
        /// <summary>
        /// Builds a batch-mode context with the application's stationeries and a clone of the
        /// variables, then delegates to Run, which initialises the context again and replaces its
        /// variables.
        /// </summary>
        public void Run(string filePath)
        {
            ActionContext context = new ActionContext();
            context.Init(filePath);
            context.IsBatch = true;
            context.Stationeries = Application.Stationeries;
            context.Variables = Variables.Clone();
            Run(filePath, context);
            renteBex.Core.Application.Test();
        }

        /// <summary>
        /// Case-insensitive search that returns the first entry of the given type in group and
        /// action order, or null; a null type argument throws.
        /// </summary>
        public BatchAction FindByType(string type)
        {
            foreach (BatchGroup bg in Groups)
            {
                foreach (BatchAction act in bg.Actions)
                {
                    if (act.Type.ToLower() == type.ToLower())
                    {
                        return act;
                    }
                }
            }
            return null;
        }

        #endregion
    }
    #endregion


}
