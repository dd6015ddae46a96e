/*
 * Runs an external program as a configurable action and supplies the settings editor for it.
 * RunAction keeps no copies of its settings: ExeFile, CommandLine, Wait, Interactive, UseShellExec
 * and Timeout all read and write the SettingsControl's widgets, so XML loading, the UI and
 * execution share one store. Run optionally reloads settings from the batch context's XML, then
 * PrepareVariables builds a fresh VariableSolver, and RunProcess uses it to expand the command
 * line. RunProcess must follow PrepareVariables, because it reads the solver that PrepareVariables
 * replaces.
 */
#region using

using System;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using NETCommon;
using NETCommon.DataAccessLayer;
using System.Threading;
using NETCommon.Variables;
using renteBex.Actions.Run.Properties;

#endregion

namespace renteBex.Actions.Run
{
    public partial class SettingsControl : UserControl
    {
        public SettingsControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// These properties are hidden from the designer and are not serialized by it; they exist
        /// so RunAction can use the widgets as its settings storage.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ExeFile
        {
            get { return txtExecutable.Text; }
            set { txtExecutable.Text = value; }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CommandLine
        {
            get { return txtCommandLine.Text; }
            set { txtCommandLine.Text = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Wait
        {
            get { return chkWait.Checked; }
            set { chkWait.Checked = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Interactive
        {
            get { return chkInteractive.Checked; }
            set { chkInteractive.Checked = value; }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Timout
        {
            // The designer caps updTimeout at 3600, so setting a larger value, for example through
            // ReadFromXml, throws from NumericUpDown.Value.
            get { return (int)updTimeout.Value; }
            set { updTimeout.Value = (decimal)value; }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseShellExec
        {
            get { return chkShellExec.Checked; }
            set { chkShellExec.Checked = value; }
        }

        /// <summary>
        /// Each option key disables its label, field and browse button. Keys must match these exact
        /// strings, and nothing here re-enables a control.
        /// </summary>
        public void DisableControls(DisabledOptions disabled)
        {
            if (disabled.Options.Contains("exe-file"))
            {
                labelExeFile.Enabled = false;
                txtExecutable.Enabled = false;
                btnExecutable.Enabled = false;
            }
            if (disabled.Options.Contains("command-line"))
            {
                labelCommandLine.Enabled = false;
                txtCommandLine.Enabled = false;
                btnCommandLine.Enabled = false;
            }
            if (disabled.Options.Contains("wait"))
            {
                chkWait.Enabled = false;
            }
            if (disabled.Options.Contains("interactive"))
            {
                chkInteractive.Enabled = false;
            }
            if (disabled.Options.Contains("shell-execute"))
            {
                chkShellExec.Enabled = false;
            }
            if (disabled.Options.Contains("timeout"))
            {
                labelTimeout.Enabled = labelTimeout1.Enabled = updTimeout.Enabled = false;
            }
        }

        /// <summary>
        /// Only hides the checkboxes. Their current values still reach ProcessStartInfo in
        /// RunProcess.
        /// </summary>
        internal void DisableClientActions()
        {
            chkInteractive.Visible = false;
            chkShellExec.Visible = false;
        }

        /// <summary>
        /// Supplies extra variable names from the "ExtrVar.Names" AppDomain slot. A missing slot
        /// yields null, and a value of the wrong type makes the cast throw, which is swallowed and
        /// leaves e.Variables as it was.
        /// </summary>
        private void variableExtension1_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] variables = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                e.Variables = variables;
            }
            catch
            {
            }
        }
    }

    [Action]
    public class RunAction : IAction, IDisposable
    {
        #region Fields


        /// <summary>
        /// Sole holder of the action's settings; see the pass-through properties below.
        /// </summary>
        SettingsControl full;
        /// <summary>
        /// Replaced on every PrepareVariables call, so values from one Run don't carry into the
        /// next.
        /// </summary>
        VariableSolver variableSolver = new VariableSolver(true);
        /// <summary>
        /// Action-specific variables loaded from the "variables" XML element and written back by
        /// WriteToXml.
        /// </summary>
        VariableCollection variables = new VariableCollection();

        #endregion

        #region Public Interface

        public RunAction()
        {

            full = new SettingsControl();
            Enabled = true;

            DisplayName = Resources.strDisplayName;

            // Created here so ReadFromXml and WriteToXml can use it without null checks.
            DisabledOptions = new DisabledOptions();
        }

        #endregion

        #region IAction Members
        public bool ModifyDocument
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the text after the last backslash: "C:\Tools\app.exe" gives "app.exe". A path
        /// with no backslash, or with one only at index 0, is returned whole.
        /// </summary>
        public string RelevantInfo
        {
            get
            {
                string file = ExeFile;
                int i = file.LastIndexOf('\\');
                if (i > 0)
                    return file.Substring(i + 1);
                else
                    return file;
            }
        }
        public string DisplayName { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Parsed from the same constant on each call, so every instance reports an equal value.
        /// </summary>
        public Guid Guid
        {
            get { return new Guid("{43C0335F-BD7F-451e-924A-BE1E85EFB56C}"); }
        }

        public string Name
        {
            get { return "Run"; }
        }

        public string Description
        {
            get { return Resources.strDescr; }
        }

        public System.Windows.Forms.Control ReducedUI
        {
            get { return null; }
        }

        public System.Windows.Forms.Control FullUI
        {
            get { return full; }
        }

        public void Init()
        {
        }

        public void Run(string filePath, ActionContext context)
        {
            try
            {
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "RunProcess" });
                // In batch mode the stored definition is applied through ReadFromXml before
                // running, overwriting whatever the UI currently holds.
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    Log.Information("IsBatch and ActionDefinition is not null");
                    XmlElement definition = context.CreateActionDefinitionElement();
                    if (definition == null)
                    {
                        // bad action definition XML
                        throw new ActionException(Resources.strErrActionDef);
                    }
                    ReadFromXml(definition);
                    Log.Information("Before runProcess");
                    // Must run before RunProcess, which resolves the command line with the solver
                    // built here.
                    PrepareVariables(filePath, context);
                    RunProcess(filePath, context);
                    Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "Afer runProcess" });
                }
                else
                {
                    Log.Information("Normal action, no batch");
                    Log.Information("before RunProcess");
                    PrepareVariables(filePath, context);
                    RunProcess(filePath, context);
                    Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "after runProcess" });
                }
            }
            catch (Exception ex)
            {
                Log.Error(new renteBexLogEntry { FilePath = filePath, Exception = ex, Format = "RunProcess failed" });
                // The failure is logged with the file path and then rethrown to the caller.
                throw ex;
            }
        }

        public void Done()
        {
        }

        /// <summary>
        /// Wraps this instance in Reflection and assigns the named member through its indexer;
        /// GetProperty reads it the same way.
        /// </summary>
        public void SetProperty(string name, object value)
        {
            Reflection r = new Reflection(this);
            r[name] = value;
        }

        public object GetProperty(string name)
        {
            Reflection r = new Reflection(this);
            return r[name];
        }

        /// <summary>
        /// Matches case-insensitively against Name, so the "run" written by WriteToXml is
        /// recognized.
        /// </summary>
        public bool TryReadFromXml(XmlElement el)
        {
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }

        /// <summary>
        /// Missing "enabled" defaults to true, and a missing "displayname" falls back to the
        /// resource string.
        /// </summary>
        public void ReadFromXml(XmlElement el)
        {
            ElementRW rw = new ElementRW(el);
            ExeFile = rw.GetString("file");
            Enabled = rw.GetBool("enabled", true);
            CommandLine = rw.GetString("commandline");
            Wait = rw.GetBool("wait");
            Interactive = rw.GetBool("interactive");
            UseShellExec = rw.GetBool("shellexec");
            // Values above the control's 3600 maximum throw here.
            Timeout = rw.GetInt32("timeout");
            DisplayName = rw.GetString("displayname", Resources.strDisplayName);

            // Variables are cleared only when the element exists, so without it the previously
            // loaded variables stay in place.
            if (el["variables"] != null)
            {
                variables.Clear();
                variables.ReadFromXml(el["variables"]);
            }
            if (el["disabled-options"] != null)
            {
                DisabledOptions.ReadFromXml(el["disabled-options"]);
            }
            // Applied after reading, so disabled options from the XML take effect in the editor
            // right away.
            full.DisableControls(DisabledOptions);
        }

        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW rw = new ElementRW(writer, writeElement ? "action" : ""))
            {
                // Written lowercase; TryReadFromXml compares case-insensitively with "Run".
                rw.WriteString("type", "run");
                rw.WriteBool("enabled", Enabled);
                rw.WriteString("file", ExeFile);
                rw.WriteBool("shellexec", UseShellExec);
                rw.WriteString("commandline", CommandLine);
                rw.WriteBool("wait", Wait);
                rw.WriteBool("interactive", Interactive);
                rw.WriteInt32("timeout", Timeout);
                rw.WriteString("displayname", DisplayName);
                // Variables are written only when there are some, while DisabledOptions is always
                // written.
                if (variables.Count > 0)
                    variables.WriteToXml(writer, true);
                DisabledOptions.WriteToXml(writer, true);
            }
        }

        #endregion

        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion

        /// <summary>
        /// These properties forward straight to the control, so the settings exist only while
        /// `full` holds them.
        /// </summary>
        public string ExeFile
        {
            get { return full.ExeFile; }
            set { full.ExeFile = value; }
        }
        public string CommandLine
        {
            get { return full.CommandLine; }
            set { full.CommandLine = value; }
        }
        public bool UseShellExec
        {
            get { return full.UseShellExec; }
            set { full.UseShellExec = value; }
        }
        public bool Wait
        {
            get { return full.Wait; }
            set { full.Wait = value; }
        }

        public bool Interactive
        {
            get { return full.Interactive; }
            set { full.Interactive = value; }
        }
        public int Timeout
        {
            get { return full.Timout; }
            set { full.Timout = value; }
        }

        #region Helpers

        /// <summary>
        /// Every exception inside, including the timeout ActionException below, is wrapped in a new
        /// ActionException carrying strErrFailedToExecuteAction.
        /// </summary>
        private void RunProcess(string filePath, ActionContext context)
        {
            //Prepare data
            try
            {
                string exe = ExeFile;
                exe = Environment.ExpandEnvironmentVariables(exe);

                string commandline = CommandLine;
                // Action and file variables are resolved before environment variables are
                // expanded. The executable path gets environment expansion only.
                commandline = variableSolver.Solve(commandline);
                commandline = Environment.ExpandEnvironmentVariables(commandline);

                //Start process
                ProcessStartInfo psi = new ProcessStartInfo(exe);
                psi.Arguments = commandline;
                psi.UseShellExecute = UseShellExec;
                // Hidden window style applies only when Interactive is unchecked; otherwise the
                // default style is kept.
                if (!Interactive)
                    psi.WindowStyle = ProcessWindowStyle.Hidden;

                // Disposing the Process only releases the handle. When Wait is off, the started
                // program keeps running after this method returns.
                using (Process p = new Process())
                {
                    p.StartInfo = psi;
                    // Process.Start returns false when no new process is started, which is
                    // reported as a failure here.
                    if (!p.Start())
                    {
                        throw new Exception(string.Format(Resources.strFmtFailedToStartProcess, exe));
                    }

                    // Give the process time to start up
                    Thread.Sleep(400);

                    //Waits if specified
                    if (Wait)
                    {
                        // We wait in 10ms intervals until the timeout is used up or the process has exited.
                        int cur = Timeout * 100;
                        // A Timeout of 0 (the control's minimum) means wait with no limit until
                        // the process exits.
                        bool unlimited = cur <= 0;
                        // For Timeout 60, cur starts at 6000. The pre-decrement allows at most
                        // 5999 waits of 10 ms each, about 60 s. A break leaves cur positive, while
                        // running out leaves it at 0.
                        while (unlimited || (cur = cur - 1) > 0)
                        {
                            try
                            {
                                // Exceptions from WaitForExit are swallowed, and the loop keeps
                                // counting down.
                                if (p.WaitForExit(10))
                                    break;
                            }
                            catch 
                            { 
                            }
                        }
                        if (!unlimited && cur <= 0)
                        {
                            // Timed out, kill it
                            try
                            {
                                // Kill failures, for example a process that exited just now, are
                                // ignored; the timeout is reported either way.
                                p.Kill();
                            }
                            catch 
                            { 
                            }
                            throw new ActionException(Resources.strErrTimeout);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new ActionException(Resources.strErrFailedToExecuteAction, e);
            }
        }

        /// <summary>
        /// Order matters: action variables come first, then FILE, FILENAME and FILEEXT, then
        /// context variables, so later assignments to the same name come last.
        /// </summary>
        private void PrepareVariables(string filePath, ActionContext context)
        {
            //Prepare variables
            variableSolver = new VariableSolver(true);

            foreach (Variable v in variables)
            {
                variableSolver[v.Name] = v.Value;
            }
            variableSolver["FILE"] = filePath;
            // For "C:\in\report.final.pdf", FILENAME is "report.final" and FILEEXT is "pdf". A
            // file with no extension gives an empty FILEEXT.
            variableSolver["FILENAME"] = Path.GetFileNameWithoutExtension(filePath);
            variableSolver["FILEEXT"] = Path.GetExtension(filePath).TrimStart('.');

            // Context variables are optional; a null collection is skipped.
            if (context.Variables != null)
            {
                foreach (Variable v in context.Variables)
                {
                    variableSolver[v.Name] = v.Value;
                }
            }
        }

        #endregion

        #region IDisableClientFeatures
        /// <summary>
        /// Filled by ReadFromXml from "disabled-options" and pushed to the editor through
        /// DisableControls.
        /// </summary>
        public DisabledOptions DisabledOptions { get; private set; }
        /// <summary>
        /// Hides the interactive and shell-execute checkboxes in the editor.
        /// </summary>
        public void DisableClientFeatures()
        {
            full.DisableClientActions();
        }
        #endregion
    }
}
