/*
 * Adds PDF protection as an action. Run opens the file with PdfSharp in modify mode, copies the
 * two passwords and four permission flags into the document's security settings, and saves over
 * the same path. The settings are held in the SettingsControl returned as FullUI, so each property
 * getter and setter reads or writes that control directly. In a batch run, Run first reloads the
 * settings from the batch's action definition, and that reload also reapplies the disabled options
 * to the control. ReadFromXml and WriteToXml use the same element names, and each permission
 * defaults to true when it is missing.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using NETCommon.DataAccessLayer;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using renteBex.Actions.Security.Properties;

namespace renteBex.Actions.Security
{
    /// <summary>
    /// Protects the PDF with a user (open) password and/or an owner password and the permissions
    /// the owner password guards; the file is encrypted in place.
    /// </summary>
    [Action()]
    public class SecurityAction : IAction
    {
        /// <summary>
        /// The settings live in the settings control, so it must exist before any property is set.
        /// </summary>
        SettingsControl full;

        public SecurityAction()
        {
            full = new SettingsControl();
            // The defaults are no passwords and every permission allowed, the same defaults
            // ReadFromXml uses for missing elements.
            UserPassword = OwnerPassword = "";
            PermitPrint = PermitModify = PermitCopy = PermitAnnotations = true;
            Enabled = true;
            DisplayName = Resources.strDisplayName;
            DisabledOptions = new DisabledOptions();
        }

        public Guid Guid
        {
            // Each call builds a new Guid from the same literal, so every instance reports the
            // same value.
            get { return new Guid("{6C0B7E0A-3D63-4F0B-9A52-2B1E5D7F4C18}"); }
        }

        public string Name
        {
            // The lower-case form of this name is written as the XML type and compared in
            // TryReadFromXml.
            get { return "Security"; }
        }

        public string Description
        {
            get { return Resources.strDescr; }
        }

        public bool Enabled { get; set; }

        public bool ModifyDocument
        {
            // This is true because Run rewrites the input file in place.
            get { return true; }
        }

        public Control ReducedUI
        {
            get { return null; }
        }

        public Control FullUI
        {
            get { return full; }
        }

        public string DisplayName { get; set; }

        public string RelevantInfo
        {
            // Only the user password is reported; a setup with an owner password alone shows an
            // empty string.
            get { return string.IsNullOrEmpty(UserPassword) ? "" : Resources.strUserPasswordSet; }
        }

        #region Settings

        public string UserPassword
        {
            get { return full.UserPassword; }
            set { full.UserPassword = value; }
        }

        public string OwnerPassword
        {
            get { return full.OwnerPassword; }
            set { full.OwnerPassword = value; }
        }

        public bool PermitPrint
        {
            get { return full.PermitPrint; }
            set { full.PermitPrint = value; }
        }

        public bool PermitModify
        {
            get { return full.PermitModify; }
            set { full.PermitModify = value; }
        }

        public bool PermitCopy
        {
            get { return full.PermitCopy; }
            set { full.PermitCopy = value; }
        }

        public bool PermitAnnotations
        {
            get { return full.PermitAnnotations; }
            set { full.PermitAnnotations = value; }
        }

        #endregion

        public void Init()
        {
        }

        public void Run(string filePath, ActionContext context)
        {
            renteBexLogEntry entry = new renteBexLogEntry();
            entry.FilePath = filePath;
            entry.Format = "RunSecurityAction";
            Log.Information(entry);

            // Batch runs take their settings from the action's definition in the batch.
            if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
            {
                // If the definition yields no element, the action fails before the file is opened.
                XmlElement el = context.CreateActionDefinitionElement();
                if (el == null)
                    throw new ActionException(Resources.strErrActionDefinition);
                // This overwrites the values held in the settings control, so after a batch run
                // the UI shows the batch settings.
                ReadFromXml(el);
            }

            // Permissions are only enforced behind a password, so one of the two must be set.
            if (string.IsNullOrEmpty(UserPassword) && string.IsNullOrEmpty(OwnerPassword))
                throw new ActionException(Resources.strErrNoPassword);

            try
            {
                // Disposal is done by the using block once Save has run or an exception is thrown.
                using (PdfDocument doc = PdfReader.Open(filePath, PdfDocumentOpenMode.Modify))
                {
                    doc.SecuritySettings.UserPassword = UserPassword;
                    doc.SecuritySettings.OwnerPassword = OwnerPassword;
                    doc.SecuritySettings.PermitPrint = PermitPrint;
                    // Each checkbox drives two PdfSharp flags: print also controls full-quality
                    // print, modify also controls assembly, and annotations also controls form
                    // filling.
                    doc.SecuritySettings.PermitFullQualityPrint = PermitPrint;
                    doc.SecuritySettings.PermitModifyDocument = PermitModify;
                    doc.SecuritySettings.PermitAssembleDocument = PermitModify;
                    doc.SecuritySettings.PermitExtractContent = PermitCopy;
                    doc.SecuritySettings.PermitAnnotations = PermitAnnotations;
                    doc.SecuritySettings.PermitFormsFill = PermitAnnotations;
                    // The document is saved to the path it was opened from, so the original file
                    // is replaced by the encrypted one.
                    doc.Save(filePath);
                }
            }
            catch (Exception ex)
            {
                renteBexLogEntry err = new renteBexLogEntry();
                err.FilePath = filePath;
                err.Exception = ex;
                err.Format = "RunSecurityAction failed";
                Log.Error(err);
                // The failure is logged with the file path, then rethrown as an ActionException
                // with the original exception kept as the inner exception.
                throw new ActionException(Resources.strErrFailedToExecuteAction, ex);
            }
        }

        public void Done()
        {
        }

        public void SetProperty(string name, object value)
        {
            // The property is looked up by name on this instance, so name must match a public
            // property such as "PermitCopy".
            NETCommon.Reflection r = new NETCommon.Reflection(this);
            r[name] = value;
        }

        public object GetProperty(string name)
        {
            NETCommon.Reflection r = new NETCommon.Reflection(this);
            return r[name];
        }

        public bool TryReadFromXml(XmlElement el)
        {
            // This only checks that a type child equals "security" in any case, for example
            // <type>Security</type>; it loads nothing, so ReadFromXml still has to be called.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }

        public void ReadFromXml(XmlElement el)
        {
            ElementRW r = new ElementRW(el);
            Enabled = r.GetBool("enabled", true);
            DisplayName = r.GetString("displayname", Resources.strDisplayName);
            UserPassword = r.GetString("user-password", "");
            OwnerPassword = r.GetString("owner-password", "");
            PermitPrint = r.GetBool("permit-print", true);
            PermitModify = r.GetBool("permit-modify", true);
            PermitCopy = r.GetBool("permit-copy", true);
            PermitAnnotations = r.GetBool("permit-annotations", true);

            // When the disabled-options element is absent, the current DisabledOptions are kept as
            // they are.
            if (el["disabled-options"] != null)
                DisabledOptions.ReadFromXml(el["disabled-options"]);

            // This runs after every setting is loaded, so the control greys out the disabled
            // options even when they were not read from this element.
            full.DisableControls(DisabledOptions);
        }

        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW w = new ElementRW(writer, writeElement ? "action" : ""))
            {
                // The type is written in lower case, and TryReadFromXml lower-cases both sides, so
                // either casing round-trips.
                w.WriteString("type", Name.ToLower());
                w.WriteBool("enabled", Enabled);
                w.WriteString("displayname", DisplayName);
                w.WriteString("user-password", UserPassword);
                w.WriteString("owner-password", OwnerPassword);
                w.WriteBool("permit-print", PermitPrint);
                w.WriteBool("permit-modify", PermitModify);
                w.WriteBool("permit-copy", PermitCopy);
                w.WriteBool("permit-annotations", PermitAnnotations);
                // The disabled options are written as their own element inside the action element,
                // where ReadFromXml looks for them.
                DisabledOptions.WriteToXml(writer, true);
            }
        }

        public DisabledOptions DisabledOptions { get; private set; }

        public void DisableClientFeatures()
        {
            // Client feature restrictions are handled entirely by the settings control.
            full.DisableClientFeatures();
        }

        public void Dispose()
        {
        }
    }
}
