/*
 * A pluggable action, marked with ActionAttribute and implementing IAction, that extracts
 * user-defined variables from a file and publishes them into the action context. Its definitions
 * live in varDefs. ReadFromXml rebuilds them from a "variables-collection" element and then pushes
 * them into the settings editor, and WriteToXml first pulls edits back from the editor and then
 * serializes them. Run may reload the definitions from batch XML, then clears old results, runs
 * VarExtractor when Enabled, and adds one "extrvar."-prefixed variable per definition. The
 * definitions themselves are also left in the context's data under "VarDefs".
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;

using ContextObject = System.Collections.Generic.Dictionary<string, object>;
using ExtractVars;
using renteBex.Actions.Variables.Properties;

using NETCommon;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions.Variables
{
    /// <summary>
    /// Found and driven through the IAction members. Its settings come from XML or from
    /// SettingsControl, and its results go into ActionContext.
    /// </summary>
    [ActionAttribute]
    public class ExtractVariablesAction : IAction, IDisposable
    {
        // this is the property editing UI control
        private SettingsControl full;

        // lazy loading for the editing UI control. 
        private SettingsControl Full
        {
            // ReadFromXml and WriteToXml both touch Full, so loading or saving the action creates
            // the control even when no editor is ever shown.
            get
            {
                if (full == null) // this is so that we only instantiate the type when actually needed
                    full = new SettingsControl();
                return full;
            }
        }

        #region Data Members exposed to UI through reflection


        /// <summary>
        /// the user defined list of varables to extract
        /// </summary>
        internal ExtractVars.VarDefCollection varDefs = new ExtractVars.VarDefCollection();


      

        #endregion

        public ExtractVariablesAction()
        {
            // ReadFromXml uses this same resource string as the fallback when the XML has no
            // displayname.
            DisplayName = Resources.strDisplayName;


            DisabledOptions = new DisabledOptions();
            Enabled = true;
        }


        #region IAction Members

        /// <summary>
        /// action doesn't change doc
        /// </summary>
        public bool ModifyDocument
        {
            get { return false; }
        }



        /// <summary>
        /// not used
        /// </summary>
        public string RelevantInfo
        {
            get { return ""; }
        }

        /// <summary>
        /// publicly available name for display. 
        /// </summary>
        public string DisplayName
        {
            get;
            set;
        }


        /// <summary>
        /// whether values are extracted when the action runs
        /// </summary>
        public bool Enabled
        {
            get;
            set;
        }

        #endregion

        #region IAction Members


        /// <summary>
        /// the unique action id.
        /// </summary>
        public Guid Guid
        {
            // A new Guid object is built on each call, but it is always parsed from the same
            // literal, so the value never changes.
            get { return new Guid("{B9BEF14F-4187-4fd5-832B-F3B3880291BF}"); }
        }

        /// <summary>
        /// the non publicly available friendly reference name most likely the same as the class name
        /// </summary>
        public string Name
        {
            // The lowercased form of this name is the "type" text that WriteToXml writes and
            // TryReadFromXml accepts.
            get { return "ExtractVars"; }
        }

        /// <summary>
        /// the description of this action
        /// </summary>
        public string Description
        {
            get { return Resources.strDescr; }
        }
        /// <summary>
        /// the UI used to edit the properties of this action when running within a batch file
        /// </summary>
        public Control ReducedUI
        {
            // No reduced editor exists; only FullUI supplies an editing control.
            get { return null; }
        }

        public Control FullUI
        {
            get { return Full; }
        }
        public void Init()
        {
        }

        public void Run(string filePath, ActionContext context)
        {
            // batch settings come from regular XML
            if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
            {
                // Settings are reloaded only for batch runs that carry a non-empty definition.
                // Otherwise Run uses whatever varDefs already holds.
                XmlElement actionInfo = context.CreateActionDefinitionElement();

                if (actionInfo == null)
                    throw new ActionException(Resources.strErrActionDef);

                // This replaces varDefs and also calls Full.LoadFrom, so a batch run creates the
                // settings control as a side effect.
                ReadFromXml(actionInfo);

                ExtractVars(filePath,context);

                return;
            }

            ExtractVars(filePath, context);
        }

        private void ExtractVars(string filePath, ActionContext context)
        {
            try
            {
                // The extractor gets an array of the current definitions before the loop below
                // clears their results.
                ExtractVars.VarExtractor varEx = new ExtractVars.VarExtractor();
                varEx.VarDefs = varDefs.ToArray();

                // Old results are cleared before extraction, so a disabled action publishes empty
                // values instead of values from an earlier run.
                foreach (VarDef def in varDefs)
                {
                    def.Instances.Clear();
                    def.PageNumbers.Clear();
                }

                if (Enabled) // if enabled then go extract values, otherwise just clear old values and skip extraction
                {
                    varEx.FilePath = filePath;
                    varEx.Process();
                }

                // Creates the collection on demand, so this action works whether or not an earlier
                // action has already filled context.Variables.
                if (context.Variables == null)
                {
                    context.Variables = new VariableCollection();
                }

                foreach (VarDef def in varEx.VarDefs)
                {
                    // Values are joined with commas. For example, a definition named "Total" with
                    // instances "10" and "20" becomes "extrvar.Total" = "10,20", and one with no
                    // instances becomes an empty string.
                    context.Variables.Add(new Variable { Name = "extrvar." + def.Name, Value = def.Instances != null && def.Instances.Count > 0 ? string.Join(",", def.Instances.ToArray()) : "" });
                }

                context.ContextData["VarDefs"] = varEx.VarDefs; // save data in context so it can be made persistent without having to link against ExtractVars and retreiving the VarDef collection again in renteBexBatch
            }
            catch (Exception ex)
            {
                // Any failure, including an ActionException from inside the block, is wrapped in a
                // new ActionException that keeps the original as its inner exception.
                throw new ActionException("Failed to run action ExtrVars", ex);
            }

        }

        public void Done()
        {

        }



        /// <summary>
        /// Properties and fields are set by name through NETCommon's Reflection on this instance,
        /// which is how the region's data members reach the UI.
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



        #endregion

        /// <summary>
        /// Builds names with the same "extrvar." prefix that Run uses. It lists every definition
        /// even when Enabled is false.
        /// </summary>
        public string[] VariableNames
        {
            get
            {
                List<string> varNames = new List<string>();
                foreach (VarDef def in varDefs)
                    varNames.Add("extrvar." + def.Name);

                return varNames.ToArray();

            }
        }



        #region IXmlReadable Members
        public bool TryReadFromXml(XmlElement el)
        {
            // Returns true only when a "type" child element exists and its text equals
            // "extractvars" in any letter case. Nothing is loaded here.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }

        public void ReadFromXml(XmlElement el)
        {
            // define value store to be used later
            VarDef varDef;
            // The missing-collection check throws before varDefs.Clear, so a malformed element
            // leaves the current definitions in place.
            XmlElement varDefNodes = el["variables-collection"];
            if (varDefNodes == null)
                throw new ActionException(Resources.strErrActionDef);

            ElementRW rw = new ElementRW(varDefNodes);

            varDefs.Clear();

            // GetElementsByTagName returns every descendant named "var-def" in document order, not
            // only direct children, so each one becomes a definition in that order.
            foreach (XmlElement varDefEl in varDefNodes.GetElementsByTagName("var-def"))
            {
                ElementRW defRW = new ElementRW(varDefEl);
                varDef = new VarDef();

                varDef.Name = defRW.GetString("name");
                varDef.FirstPageOnly = defRW.GetBool("first-page-only");
                varDef.LastPageOnly = defRW.GetBool("last-page-only");
                varDef.PageRange = defRW.GetString("page-range");
                varDef.StartDelim = defRW.GetString("start-delim");
                varDef.EndDelim = defRW.GetString("end-delim");

                varDef.Area = defRW.GetBool("area");
                varDef.AreaLeft = defRW.GetFloat("area-left");
                varDef.AreaTop = defRW.GetFloat("area-top");
                varDef.AreaWidth = defRW.GetFloat("area-width");
                varDef.AreaHeight = defRW.GetFloat("area-height");

                varDefs.Add(varDef);
            }

            rw = new ElementRW(el);
            // Enabled defaults to true when the attribute is absent, so older definitions without
            // it still extract values.
            Enabled = rw.GetBool("enabled", true);
            DisplayName = rw.GetString("displayname", Resources.strDisplayName);

            // The disabled-options element is optional. When it is absent, DisabledOptions keeps
            // whatever it already held.
            if (el["disabled-options"] != null)
                DisabledOptions.ReadFromXml(el["disabled-options"]);

            // Runs last so the editor shows the freshly loaded definitions.
            Full.LoadFrom(this);
        }


        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // SaveTo replaces varDefs with the editor's collection, so edits made in the control
            // are written even if nothing else has copied them back.
            Full.SaveTo(this);

            using (ElementRW rw = new ElementRW(writer, writeElement ? "action" : ""))
            {
                rw.WriteString("type", Name.ToLower());
                rw.WriteBool("enabled", Enabled);
                rw.WriteString("displayname", DisplayName);

                // The collection and each var-def element are written inside the action element
                // that the outer ElementRW opened.
                writer.WriteStartElement("variables-collection");
                ElementRW varDefRW;
                foreach (VarDef def in varDefs)
                {
                    varDefRW = new ElementRW(writer, "var-def");
                    varDefRW.WriteString("name", def.Name);
                    varDefRW.WriteBool("first-page-only", def.FirstPageOnly);
                    varDefRW.WriteBool("last-page-only", def.LastPageOnly);
                    varDefRW.WriteString("page-range", def.PageRange);
                    varDefRW.WriteString("start-delim", def.StartDelim);
                    varDefRW.WriteString("end-delim", def.EndDelim);

                    varDefRW.WriteBool("area", def.Area);
                    varDefRW.WriteFloat("area-left", def.AreaLeft);
                    varDefRW.WriteFloat("area-top", def.AreaTop);
                    varDefRW.WriteFloat("area-width", def.AreaWidth);
                    varDefRW.WriteFloat("area-height", def.AreaHeight);

                    // Each per-definition ElementRW is disposed at the end of its iteration, just
                    // as the using block disposes the outer one for the action element.
                    varDefRW.Dispose();
                }

                writer.WriteEndElement(); // variables-collection
                // disabled-options is written as a named element after the collection, and
                // ReadFromXml looks it up by that same name.
                DisabledOptions.WriteToXml(writer, true);
            }


        }



        #endregion


        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region IAction Members


        /// <summary>
        /// Assigned only in the constructor, so the instance is never null and ReadFromXml fills it
        /// in place.
        /// </summary>
        public DisabledOptions DisabledOptions
        {
            get;
            private set;
        }

        #endregion

        #region IAction Members

        public void DisableClientFeatures()
        {
        }

        #endregion
    }
}
