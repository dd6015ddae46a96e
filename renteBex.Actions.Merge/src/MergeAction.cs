/*
 * Merges up to two configured PDF files around a target PDF and writes the result back over the
 * target. Run logs the call and, in batch mode, first reloads the settings from the action
 * definition through ReadFromXml. It then calls ProcessMerge, which asks CheckMerge for each side
 * whether that side's checkbox is on and its file exists. The settings have no separate store:
 * they live in the SettingsControl held in full, so ReadFromXml, WriteToXml and ProcessMerge all
 * read and write through that control.
 */
using System;
using System.Text;
using System.Windows.Forms;
using NETCommon.DataAccessLayer;
using System.Xml;
using NETCommon.Shell;
using NETCommon;
using PdfNET;
namespace renteBex.Actions.Merge
{
    [Action]
    public class MergeAction : IAction, IDisposable
    {
        #region Members
        /// <summary>
        /// The single settings control, created in the constructor; its checkbox and text box
        /// values are this action's insert and append settings.
        /// </summary>
        SettingsControl full;
        #endregion

        #region Constructor
        public MergeAction()
        {
            full = new SettingsControl();
            Enabled = true;
            DisplayName = Properties.Resources.strDisplayName;
            // DisabledOptions is assigned only here, so it is never null afterwards; WriteToXml
            // relies on this when it calls DisabledOptions.WriteToXml without a check.
            DisabledOptions = new DisabledOptions();
        }
        #endregion

        public bool ModifyDocument
        {
            get
            {
                return false;
            }
        }

        public string RelevantInfo
        {
            get
            {
                return "";
            }
        }

        #region IAction Members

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
            get { return new Guid("{DF75BA4F-69B9-464d-BFB3-05AFD218A80C}"); }
        }

        /// <summary>
        /// TryReadFromXml compares this value with the type element ignoring case, while WriteToXml
        /// writes "merge" in lower case.
        /// </summary>
        public string Name
        {
            get { return "Merge"; }
        }

        public string Description
        {
            get { return Properties.Resources.strDescr; }
        }

        public Control ReducedUI
        {
            get { return null; }
        }

        public Control FullUI
        {
            get { return full; }
        }

        public void Init()
        {
        }

        /// <summary>
        /// Builds the list in the order insert file, target, append file, so the output pages run
        /// in that order. If neither side passes CheckMerge, it returns and the target is left
        /// untouched. Example: insert is checked and its file exists, append is checked but its
        /// file is missing, so the list is insert then target.
        /// </summary>
        void ProcessMerge(string filePath)
        {
            bool insert = CheckMerge(true);
            bool append = CheckMerge(false);
            if (!insert && !append)
                return;
            PdfNET.PdfMerge pm = new PdfMerge();
            if (insert)
            {
                pm.Add(new PdfNET.PdfMergeFile("", full.InsertFilePath));
            }
            pm.Add(new PdfNET.PdfMergeFile("", filePath));                        
            if (append)
            {
                pm.Add(new PdfNET.PdfMergeFile("", full.AppendFilePath));
            }
            // Clears the bookmark text of every entry before processing.
            foreach (PdfMergeFile pmf in pm)
            {
                pmf.Bookmark = "";
            }
            // The target is itself one of the inputs, so the result is first written to a separate
            // temp PDF and then copied over the target with overwrite on.
            string tempFile = NETCommon.Shell.FileName.GetTempFile("pdf");
            pm.Process(tempFile);
            System.IO.File.Copy(tempFile, filePath, true);
        }

        /// <summary>
        /// true selects the insert side and false the append side. A side counts only if its
        /// checkbox is checked and SafeFileExists reports its trimmed path as existing.
        /// </summary>
        bool CheckMerge(bool insert)
        {
            if (insert)
            {
                if (!full.InsertEnabled)
                    return false;
                if (!FileName.SafeFileExists(full.InsertFilePath))
                    return false;
                return true;
            }
            if (!full.AppendEnabled)
                return false;
            if (!FileName.SafeFileExists(full.AppendFilePath))
                return false;
            return true;
        }

        public void Run(string filePath, ActionContext context)
        {
            try
            {
                renteBexLogEntry start = new renteBexLogEntry()
                {
                    FilePath = filePath,
                    Format = "RunMergeAction"
                };
                Log.Information(start);
                // Only batch calls with a non-empty definition reload the settings, replacing
                // whatever the control held; other calls merge with the current control values.
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    Log.Information("IsBatch");
                    //Read the batch element and retrieve the action from it
                    XmlElement actionEl = context.CreateActionDefinitionElement();
                    // A definition that yields no element stops the run with ActionException,
                    // which the catch below logs and rethrows.
                    if (actionEl == null)
                        throw new ActionException(Properties.Resources.strErrActionDef);
                    //Read the settings directly into the properties of the IAction
                    ReadFromXml(actionEl);
                    //Run the action
                    Log.Information("before ProcessMerge");
                    ProcessMerge(filePath);
                    renteBexLogEntry le = new renteBexLogEntry()
                    {
                        FilePath = filePath,
                        Format = "After ProcessMerge"
                    };
                    Log.Information(le);
                }
                else
                {
                    Log.Information("Is not batch, normal action");
                    //Normal Actions
                    Log.Information("before ProcessMerge");
                    ProcessMerge(filePath);
                    renteBexLogEntry le = new renteBexLogEntry()
                    {
                        FilePath = filePath,
                        Format = "After ProcessMerge"
                    };
                    Log.Information(le);
                }
            }
            catch (Exception ex)
            {                
                // Any failure, including one from ReadFromXml or the final file copy, is logged
                // with the file path and then rethrown to the caller.
                renteBexLogEntry le = new renteBexLogEntry()
                {
                    Exception = ex,
                    FilePath = filePath,
                    Format = "RunMergeAction failed"
                };
                Log.Error(le);
                throw ex;
            }
        }

        public void Done()
        {
        }

        public void SetProperty(string name, object value)
        {
            // Property access by name goes through the Reflection wrapper on this instance, so
            // name must match a member of this class.
            Reflection r = new Reflection(this);
            r[name] = value;
        }

        public object GetProperty(string name)
        {
            Reflection r = new Reflection(this);
            return r[name];
        }

        public bool TryReadFromXml(XmlElement el)
        {
            // Only tests for a match and loads nothing. Example: a type element with text "MERGE"
            // gives true; a missing type element gives false.
            return (el["type"] != null && (el["type"].InnerText).ToLower() == Name.ToLower());
        }

        public void ReadFromXml(XmlElement el)
        {
            ElementRW er = new ElementRW(el);
            #region Load Default/base Parameters
            Enabled = er.GetBool("enabled", true);
            DisplayName = er.GetString("displayname", Properties.Resources.strDisplayName);
            // Load fallback value and apply default value if its empty.
            if (string.IsNullOrEmpty(DisplayName))
                DisplayName = Properties.Resources.strDisplayName;
            #endregion

            #region Load specific parameters
            // Each enable flag is forced off when its path does not exist, so a stored true with a
            // missing file loads as unchecked. Setting Checked fires the control's CheckedChanged
            // handler, which updates the enabled state of the text box and button.
            full.AppendEnabled = er.GetBool("enableappend", false);
            full.AppendFilePath = er.GetString("appendfile", "");
            if (!FileName.SafeFileExists(full.AppendFilePath))
                full.AppendEnabled = false;
            full.InsertEnabled = er.GetBool("enableinsert", false);
            full.InsertFilePath = er.GetString("insertfile", "");
            if (!FileName.SafeFileExists(full.InsertFilePath))
                full.InsertEnabled = false;
            #endregion

            #region Hide options according to the parameters            
            // The disabled-options element is read only when present. DisableControls runs either
            // way and applies whatever DisabledOptions already holds.
            if (el["disabled-options"] != null)
                DisabledOptions.ReadFromXml(el["disabled-options"]);
            full.DisableControls(DisabledOptions);
            #endregion
        }

        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // writeElement true wraps the output in an "action" element; otherwise an empty
            // element name is passed to ElementRW.
            using (ElementRW er = new ElementRW(writer, writeElement ? "action" : ""))
            {
                er.WriteString("type", "merge");
                er.WriteBool("enabled", Enabled);
                er.WriteString("displayname", DisplayName);

                // Writing also changes the control itself: a flag whose file is missing is
                // unchecked before it is written.
                if (!FileName.SafeFileExists(full.AppendFilePath))
                    full.AppendEnabled = false;
                er.WriteBool("enableappend", full.AppendEnabled);
                er.WriteString("appendfile", full.AppendFilePath);

                if (!FileName.SafeFileExists(full.InsertFilePath))
                    full.InsertEnabled = false;
                er.WriteBool("enableinsert", full.InsertEnabled);
                er.WriteString("insertfile", full.InsertFilePath);

                DisabledOptions.WriteToXml(writer, true);
            }
        }

        #endregion

        public void Dispose()
        {
        }

        public DisabledOptions DisabledOptions { get; private set; }

        public void DisableClientFeatures()
        {
            // Reapplies the disabled options only if the control has already been given a non-null
            // set through DisableControls.
            full.DisableClientActions();
        }
    }
}
