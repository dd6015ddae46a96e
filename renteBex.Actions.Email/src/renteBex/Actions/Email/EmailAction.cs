/*
 * Sends a processed file by email, either over SMTP or through a mail engine picked by name from
 * EmailEngineFactory. EmailAction keeps part of its settings in its own collections and part in
 * the SettingsControl it returns as FullUI, so Subject, AttName, the SMTP fields, EngineType and
 * Silent all read and write that control. Run has two paths. The batch path reloads every setting
 * from the action definition XML and sends only over SMTP. The interactive path may show a
 * MailForm, edits body, subject and attachments for one send, and puts them back in a finally
 * block. Init must run before Run, because it creates the VariableSolver that PrepareVariables
 * fills and that every address, subject, body and attachment template is solved against.
 * ReadFromXml and WriteToXml persist the settings, and SMTP and Notes passwords pass through
 * Crypting.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Net.Mail;
using System.Net;
using System.Xml;
using System.IO;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.Variables;
using renteBex.Actions;

namespace renteBex.Actions.Email
{
    #region Action

    [renteBex.Actions.ActionAttribute]
    public class EmailAction : IAction2, IAction, IDisposable
    {
        #region Variables

        /// <summary>
        /// Settings control returned by FullUI. It is also the backing store for several properties
        /// below, so their values live in the control and not in fields of this class.
        /// </summary>
        private SettingsControl full;
        /// <summary>
        /// Stays null until Init runs. PrepareVariables fills it, and every later Solve call reads
        /// from it.
        /// </summary>
        private VariableSolver variableSolver;


        #endregion

        #region Init

        public EmailAction()
        {
            // Created first because Body and Signature take it in their constructors, and the
            // property setters on the following lines forward to it.
            full = new SettingsControl();
            Recipients = new RecipientCollection();
            Subject = "";
            Body = new Body(full);
            Signature = new Signature(full);
            Variables = new VariableCollection();
            Attachments = new AttachmentCollection();
            Enabled = true;
            DisplayName = Properties.Resources.strDisplayName;
            NotesSettings = new NotesSettings();
            DisabledOptions = new DisabledOptions();
            DoNotSendAttachment = false;
        }


        #endregion

        #region IAction Members

        public bool ModifyDocument
        {
            get { return false; }
        }

        public string RelevantInfo
        {
            get
            {
                // Joins the raw, unsolved recipient addresses with ';'. For example, "a@x" and
                // "b@y" give "a@x;b@y", because Trim removes the trailing separator.
                string ret = "";
                // Addresses of all recipients, separated by ';'
                if (Recipients != null && Recipients.Count > 0)
                {
                    foreach (Recipient recip in Recipients)
                        ret += recip.Address + ";";

                    return ret.Trim(';');
                }
                return "";
            }
        }

        public string DisplayName { get; set; }

        public bool Enabled { get; set; }

        public Guid Guid
        {
            // Each call builds a new Guid from the same literal, so every result compares equal.
            get { return new Guid("{34DDED07-F787-437c-A560-D987399354ED}"); }
        }

        public string Name
        {
            get { return "Email"; }
        }

        public string Description
        {
            get { return Properties.Resources.strDescr; }
        }

        public System.Windows.Forms.Control ReducedUI
        {
            get { return null; }
        }

        public System.Windows.Forms.Control FullUI
        {
            get
            {
                return full;
            }
        }

        public void Init()
        {
            // Run depends on this call: without it, PrepareVariables dereferences a null solver.
            variableSolver = new VariableSolver(true);
        }

        public void Run(string filePath, ActionContext context)
        {
            try
            {
                Log.Information(new renteBexLogEntry()
                {
                    FilePath = filePath,
                    Format = "RunEmailAction"
                });

                // The batch path is taken only when the context is a batch and carries a non-empty
                // action definition. In that case all settings are replaced from that XML and
                // nothing is restored afterwards.
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {// Batch
                    Log.Information("IsBatch and ActionDefinition is not empty");

                    XmlElement el = context.CreateActionDefinitionElement();
                    if (el == null)
                        throw new ActionException(Properties.Resources.strFailedToReadActionDefinition);

                    // ReadBatch clears and reloads recipients, variables and attachments, so any
                    // state this instance had before is overwritten.
                    ReadBatch(context, el);

                    Attachment atc = null;
                    // The processed file is attached only when the context property
                    // EmailAddFileToAtt is true. It is appended after the attachments read from
                    // the definition, so DoNotSendAttachment plays no part on this path.
                    if (context.Props.ReadBool("EmailAddFileToAtt", false))
                    {
                        atc = new Attachment();
                        atc.DisplayName = AttName;
                        atc.FilePath = filePath;
                        Attachments.Add(atc);
                    }

                    // Checked before PrepareVariables, so an action with no recipients fails
                    // before any RECIP_ variables or any send.
                    if (Recipients.Count == 0)
                        throw new ActionException(Properties.Resources.strRecipientMissing);
                    PrepareVariables(filePath, context);

                    // Only SMTP can send in batch. Any other engine throws here, after the
                    // variables are prepared but before anything is sent.
                    if (EngineType != EmailEngineType.Smtp)
                        throw new Exception(Properties.Resources.strEmailEngineNotSupportedInBatch);

                    Log.Information("Before SendMail");
                    SendEmail(filePath, context);
                    Log.Information(new renteBexLogEntry()
                    {
                        FilePath = filePath,
                        Format = "After SendMail"
                    });
                }
                else
                {
                    Log.Information("No batch, normal action");

                    // Saves the values the dialog may change so the finally block below can put
                    // them back. Recipients are not saved and so are not restored.
                    string prevbody = Body.Template;
                    string prevsubj = Subject;
                    int prevsendingoption = NotesSettings.SendingOption;

                    // The form appears only for the SMTP and Notes engines, and only when Silent
                    // is off or the recipients have no destination. For example, Silent on with no
                    // destination still shows the form. Other engines skip it here.
                    if ((EngineType == EmailEngineType.Smtp || EngineType == EmailEngineType.Notes) && (!Silent || !Recipients.HasDestination()))
                    {
                        // The current sending option is handed to the form only for Notes; for
                        // every other engine it gets -1.
                        MailForm f = new MailForm(Recipients, EngineType == EmailEngineType.Notes ? NotesSettings.SendingOption : -1);
                        f.IsHtml = Body.IsHtml;
                        f.BodyText = Body.Template;
                        f.Subject = Subject;                                                
                        // Any dialog result other than OK aborts the run with an exception. The
                        // outer catch logs it and passes it on.
                        if (f.ShowDialog() != DialogResult.OK)
                            throw new Exception(Properties.Resources.strUserCancelled);

                        if (Recipients.Count == 0)
                            throw new ActionException(Properties.Resources.strRecipientMissing);
                        Body.IsHtml = f.IsHtml;
                        Body.Template = f.BodyText;
                        Subject = f.Subject;
                        NotesSettings.SendingOption = f.SendingOption;
                    }

                    // Copies the attachment list before the processed file is inserted, so the
                    // finally block can drop the inserted entry by restoring this copy.
                    AttachmentCollection prevAttachments = new AttachmentCollection();
                    prevAttachments.AddRange(Attachments.ToArray());

                    try
                    {
                        if (!DoNotSendAttachment)
                        {
                            // Inserted at index 0 so the code below can reach it as
                            // Attachments[0]. Its DisplayName is still the unsolved AttName
                            // template at this point.
                            Attachments.Insert(0, new Attachment() { FilePath = filePath, DisplayName = AttName });
                        }

                        // Runs after the insert, so ATT_DISPLAY1 and ATT_PATH1 describe the
                        // processed file and the remaining attachments shift to index 2 onward.
                        PrepareVariables(filePath, context);

                        if (!DoNotSendAttachment)
                        {
                            // Resolves the name template now that FILE, FILENAME and the other
                            // variables are set. When it resolves to empty, the file name is used
                            // instead; for example, an empty AttName with C:\in\report.pdf gives
                            // report.pdf.
                            Attachments[0].DisplayName = variableSolver.Solve(AttName, "_", true);
                            if (string.IsNullOrEmpty(Attachments[0].DisplayName))
                                Attachments[0].DisplayName = Path.GetFileName(Attachments[0].FilePath);
                        }

                        // SMTP sends directly. Every other engine goes through SendMapiOrOutlook,
                        // keyed by the lowercased enum name; for example, EmailEngineType.Notes
                        // becomes "notes".
                        if (EngineType == EmailEngineType.Smtp)
                        {
                            Log.Information("Before SendMail");
                            SendEmail(filePath, context);
                            Log.Information(new renteBexLogEntry()
                            {
                                FilePath = filePath,
                                Format = "After SendMail"
                            });
                        }
                        else
                        {
                            if (!DoNotSendAttachment)
                            {
                                string file = filePath;
                                if (EngineType != EmailEngineType.Smtp)
                                {
                                    // The file is copied into a new timestamped subfolder under
                                    // the resolved display name, so the application engine sees
                                    // that name as the real file name. The attachment is then
                                    // pointed at the copy.
                                    file = CopyToSubfolder(file, Attachments[0].DisplayName);
                                    Attachments[0].FilePath = file;
                                }
                            }
                            Log.Information("Before SendMapiOrOutlook");
                            SendMapiOrOutlook(EngineType.ToString().ToLower(), context);
                            Log.Information(new renteBexLogEntry()
                            {
                                FilePath = filePath,
                                Format = "After SendMapiOrOutlook"
                            });
                        }
                    }
                    finally
                    {
                        // Restores the templates and the sending option so the next Run starts
                        // from the configured values. Replacing the list with the saved copy
                        // removes the inserted processed-file entry.
                        Body.Template = prevbody;
                        Subject = prevsubj;
                        NotesSettings.SendingOption = prevsendingoption;
                        Attachments.Clear();
                        Attachments.AddRange(prevAttachments.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged with the file path before being passed to the caller,
                // including a cancelled dialog or a missing recipient.
                Log.Error(new renteBexLogEntry()
                {
                    FilePath = filePath,
                    Exception = ex,
                    Format = "RunEmailAction failed"
                });

                throw ex;
            }
        }

        public void Done()
        { }

        public void SetProperty(string name, object value)
        {
            // Property access by name goes through the NETCommon Reflection wrapper over this
            // instance.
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
            // Only checks whether the element's "type" child matches Name, ignoring case; nothing
            // is read. A missing "type" child gives false.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }

        #endregion

        #region Private properties

        internal RecipientCollection Recipients { get; private set; }

        /// <summary>
        /// Stored in the settings control, so setting it here also changes what the control shows.
        /// </summary>
        internal string Subject { get { return full.Subject; } set { full.Subject = value; } }

        internal string AttName { get { return full.AttName; } set { full.AttName = value; } }

        internal Body Body { get; private set; }

        internal Signature Signature { get; private set; }

        internal VariableCollection Variables { get; private set; }

        internal AttachmentCollection Attachments { get; private set; }

        internal NotesSettings NotesSettings { get; private set; }

        #endregion

        #region Public properties

        public string SmtpServer { get { return full.SmtpServer; } set { full.SmtpServer = value; } }

        public int SmtpPort { get { return full.SmtpPort; } set { full.SmtpPort = value; } }

        public string SmtpSender { get { return full.SmtpSender; } set { full.SmtpSender = value; } }

        public string SmtpUser { get { return full.SmtpUser; } set { full.SmtpUser = value; } }

        public string SmtpPassword { get { return full.SmtpPassword; } set { full.SmtpPassword = value; } }

        public EmailEngineType EngineType { get { return full.EngineType; } set { full.EngineType = value; } }

        public bool Silent { get { return full.Silent; } set { full.Silent = value; } }
        
        private int EngineTypeInt
        {
            // The cast has no range check, so any integer is accepted as an engine type.
            get { return (int)EngineType; }
            set { EngineType = (EmailEngineType)value; }
        }

        /// <summary>
        /// When true, the interactive path does not attach the processed file. The batch path
        /// ignores this flag and uses EmailAddFileToAtt instead.
        /// </summary>
        public bool DoNotSendAttachment { get; set; }

        #endregion

        #region Private methods

        private void PrepareVariables(string filePath, ActionContext context)
        {
            // Action variables are set first and context variables last, so a context variable
            // with the same name replaces an earlier value. The built-in names can likewise
            // replace action variables.
            foreach (Variable var in Variables)
                variableSolver[var.Name] = var.Value;

            // For C:\docs\report.pdf, FILE is the full path, FILENAME is "report" and FILEEXT is
            // "pdf". ORIGNAME and ORIGEXT receive the same values.
            variableSolver["FILE"] = filePath;
            variableSolver["FILENAME"] = Path.GetFileNameWithoutExtension(filePath);
            variableSolver["FILEEXT"] = Path.GetExtension(filePath).TrimStart('.');
            variableSolver["ORIGNAME"] = Path.GetFileNameWithoutExtension(filePath);
            variableSolver["ORIGEXT"] = Path.GetExtension(filePath).TrimStart('.');
            // Numbering starts at 1: the first recipient fills RECIP_DISPLAY1 and RECIP_ADDR1. The
            // addresses are stored unsolved.
            for (int i = 0; i < Recipients.Count; i++)
            {
                variableSolver[string.Format("RECIP_DISPLAY{0}", i + 1)] = Recipients[i].GetDisplayName();
                variableSolver[string.Format("RECIP_ADDR{0}", i + 1)] = Recipients[i].Address;
            }

            for (int i = 0; i < Attachments.Count; i++)
            {
                // Solved against the variables set so far, so attachment templates can use action,
                // file and recipient variables but not context variables, which are added after
                // this loop.
                variableSolver[string.Format("ATT_DISPLAY{0}", i + 1)] = variableSolver.Solve(Attachments[i].DisplayName);
                variableSolver[string.Format("ATT_PATH{0}", i + 1)] = variableSolver.Solve(Attachments[i].FilePath);
            }

            if (context.Variables != null)
            {
                foreach (Variable var in context.Variables)
                    variableSolver[var.Name] = var.Value;
            }
        }


        private SmtpClient PrepareClient()
        {
            // The port comes from the settings; ReadFromXml defaults it to 25. Credentials are
            // attached only when a user name is set; otherwise the client keeps its default.
            SmtpClient cl = new SmtpClient(full.SmtpServer, full.SmtpPort);
            if (!string.IsNullOrEmpty(full.SmtpUser))
                cl.Credentials = new NetworkCredential(full.SmtpUser, full.SmtpPassword);

            return cl;
        }

        private MailMessage PrepareMessage()
        {
            MailMessage message = new MailMessage();
            // From and the read-receipt header both depend on a non-empty sender. A recipient of
            // type From can later replace From in PrepareRecipients.
            if (!string.IsNullOrEmpty(full.SmtpSender))
            {
                message.From = new MailAddress(full.SmtpSender);

                if (full.RequestReadReciptient && !string.IsNullOrEmpty(full.ReadRecipient))
                    message.Headers.Add("Disposition-Notification-To", full.ReadRecipient);
            }

            return message;
        }

        private void PrepareRecipients(MailMessage message)
        {
            foreach (Recipient recip in Recipients)
            {
                // The address is solved but the display name is not. MailAddress throws on an
                // address it cannot parse, and SendEmail wraps that in an ActionException.
                MailAddress a = new MailAddress(variableSolver.Solve(recip.Address), recip.GetDisplayName());
                switch (recip.Type)
                {
                    case RecipientType.To:
                        message.To.Add(a);
                        break;
                    case RecipientType.Cc:
                        message.CC.Add(a);
                        break;
                    case RecipientType.Bcc:
                        message.Bcc.Add(a);
                        break;
                    // With several From recipients, the last one wins.
                    case RecipientType.From:
                        message.From = a;
                        break;
                }
            }
        }

        private void PrepareSubject(MailMessage message)
        {
            string subj = variableSolver.Solve(Subject);
            // Line breaks become spaces so the subject stays on one header line. CRLF is replaced
            // first, so "a\r\nb" gives "a b" with one space, not two.
            subj = subj.Replace("\r\n", " ");
            subj = subj.Replace("\r", " ");
            subj = subj.Replace("\n", " ");
            message.Subject = subj;
        }

        private void PrepareBody(MailMessage message)
        {
            // The whole message is HTML when either the body or an enabled signature is HTML, so a
            // plain-text body joined to an HTML signature is sent as HTML.
            if (Body.IsHtml || (Signature.Enabled && Signature.IsHtml))
                message.IsBodyHtml = true;

            // Only the exact strings "UTF8" and "ASCII" set an encoding. Any other value leaves
            // the MailMessage default.
            if (Body.Encoding == "UTF8")
                message.BodyEncoding = System.Text.Encoding.UTF8;
            else if (Body.Encoding == "ASCII")
                message.BodyEncoding = System.Text.Encoding.ASCII;            

            message.Body = variableSolver.Solve(Body.Template);
            // The signature is appended with no separator. SendMapiOrOutlook, by contrast, inserts
            // <br /> or CRLF and skips an empty signature.
            if (Signature.Enabled)
                message.Body += variableSolver.Solve(Signature.Template);
        }

        private void PrepareAttachments(MailMessage message)
        {
            foreach (Attachment attach in Attachments)
            {
                string file = variableSolver.Solve(attach.FilePath);
                string disp = variableSolver.Solve(attach.DisplayName);

                // For a file C:\t\a.pdf, an empty display name gives "a.pdf" and "Invoice" gives
                // "Invoice.pdf". A name that already ends in .pdf, in any case, is kept unchanged.
                if (string.IsNullOrEmpty(disp))
                    disp = Path.GetFileName(file);
                else if(!disp.ToLower().EndsWith(".pdf"))
                    disp += Path.GetExtension(file);
                // The stream opened here stays open until the finally block in SendEmail disposes
                // it, after the send or after a failure.
                System.Net.Mail.Attachment a = new System.Net.Mail.Attachment(File.OpenRead(file), disp);
                message.Attachments.Add(a);
            }
        }

        private void SendMapiOrOutlook(string engine, ActionContext context)
        {
            // The engine name is the lowercased EngineType. A null instance from the factory
            // becomes an exception that includes that name.
            EmailEngines.IEmailEngine appengine = EmailEngines.EmailEngineFactory.GetInstance(engine);
            if (appengine == null)
                throw new Exception(string.Format(Properties.Resources.strFmtFailedToSendMail2, engine));

            if (engine.ToLower() == "lotus" || engine.ToLower() == "notes")
                (appengine as EmailEngines.LotusEngine).notesSettings = this.NotesSettings;

            List<string> toarr = new List<string>();
            List<string> ccarr = new List<string>();
            List<string> bccarr = new List<string>();

            // Only To, Cc and Bcc are collected here, so From recipients have no effect on this
            // path.
            foreach (Recipient recip in Recipients)
            {
                if (recip.Type == RecipientType.To)
                    toarr.Add(variableSolver.Solve(recip.Address));
                else if (recip.Type == RecipientType.Cc)
                    ccarr.Add(variableSolver.Solve(recip.Address));
                else if (recip.Type == RecipientType.Bcc)
                    bccarr.Add(variableSolver.Solve(recip.Address));
            }
            // Only the body's HTML flag is used here; the signature's own HTML flag is not
            // consulted on this path.
            appengine.IsHtmlBody = Body.IsHtml;
            string subject = variableSolver.Solve(Subject);
            string body = variableSolver.Solve(Body.Template);
            string sigt = "";
            // The signature is added only when it is enabled and solves to non-empty text, joined
            // by <br /> for an HTML body and by CRLF otherwise.
            if (Signature.Enabled)
            {
                sigt = variableSolver.Solve(Signature.Template);
                if (!string.IsNullOrEmpty(sigt))
                {
                    if (Body.IsHtml)
                        body += "<br />" + sigt;
                    else
                        body += "\r\n" + sigt;
                }
            }

            List<string> attachmentsarr = new List<string>();
            List<string> attdisplayarr = new List<string>();

            foreach (Attachment att in Attachments)
            {
                string file = variableSolver.Solve(att.FilePath);
                // Solved the same way as the processed file's name in Run. An empty result falls
                // back to the file name with its extension.
                string disp = variableSolver.Solve(att.DisplayName, "_", true);
                if (string.IsNullOrEmpty(disp))
                    disp = Path.GetFileName(file);

                attachmentsarr.Add(file);
                attdisplayarr.Add(disp);
            }

            bool silent = Silent;
            // With no To, Cc or Bcc address, silent sending is turned off so the engine is never
            // asked to send silently with no destination.
            if (toarr.Count == 0 && ccarr.Count == 0 && bccarr.Count == 0)
                silent = false;

            appengine.SendMessage(silent, null, toarr.ToArray(), ccarr.ToArray(), bccarr.ToArray(), subject, body, attachmentsarr.ToArray(), attdisplayarr.ToArray());
        }

        private static string ConcatStrings(string[] strings, char sep)
        {
            // Joins the strings with sep and trims sep from both ends; for example, {"a","b"} with
            // ',' gives "a,b".
            string ret = "";
            foreach (string s in strings)
                ret += s + sep;
            return ret.Trim(sep);
        }

        private int GetEngineFromString(string engine)
        {
            // The match ignores case. Any unrecognised name, including an empty one, maps to 1,
            // and a null engine throws here.
            engine = engine.ToLower();
            if (engine == "outlook")
                return 0;
            else if (engine == "lotus")
                return 3;
            else if (engine == "mapi")
                return 2;
            else
                return 1;
        }

        private string CopyToSubfolder(string f, string newFileName)
        {
            DateTime now = DateTime.Now;
            // The timestamp parts are joined without padding or separators, and the result is used
            // as a folder name beside the source file.
            string tmpFolderName = string.Format("tmpmail_{0}{1}{2}{3}{4}{5}{6}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);

            string folder = Path.GetDirectoryName(f);
            folder = Path.Combine(folder, tmpFolderName);
            NETCommon.Shell.FileName.SafeCreateFolder(folder);

            string newFilePath = Path.Combine(folder, newFileName);
            NETCommon.Shell.FileName.SafeCopyFile(f, newFilePath, true);
            // Returns the path of the copy, which keeps the source file's folder plus the
            // timestamp folder and the new name.
            return newFilePath;
        }

        #endregion

        #region Send mail (SMTP)

        private void SendEmail(string filePath, ActionContext context)
        {
            try
            {
                SmtpClient client = PrepareClient();
                // The message is built before the recipients, so a From recipient can replace the
                // configured sender.
                using (MailMessage message = PrepareMessage())
                {
                    try
                    {
                        PrepareRecipients(message);
                        PrepareSubject(message);
                        PrepareBody(message);
                        // Attachments are prepared last, so a failure in an earlier step leaves no
                        // file streams open.
                        PrepareAttachments(message);
                        client.Send(message);
                    }
                    finally
                    {
                        // Runs whether or not the send succeeds, disposing each attachment stream
                        // opened in PrepareAttachments. Errors during disposal are ignored so the
                        // send's own exception, if any, still reaches the outer catch.
                        if (message.Attachments != null)
                            foreach (System.Net.Mail.Attachment att in message.Attachments)
                            {
                                try
                                {
                                    if (att.ContentStream != null)
                                        att.ContentStream.Dispose();
                                }
                                catch { }
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including invalid addresses and missing attachment files, becomes
                // an ActionException that carries the original as the inner exception.
                throw new ActionException(Properties.Resources.strFailedToSendMail, ex);
            }
        }

        #endregion

        #region XmlRW
       
        private void ReadBatch(ActionContext context, XmlElement actionElement)
        {
            // The context is not used; the action element alone supplies all settings.
            ReadFromXml(actionElement);
        }

        /// <summary>
        /// Replaces every setting from the element. Recipients, variables and attachments are
        /// cleared before reading, so the element's lists replace the old ones instead of adding to
        /// them. Missing values fall back to defaults: engine MAPI, port 25, not silent, attachment
        /// sent. The loaded lists and Notes settings are then pushed into the settings control.
        /// </summary>
        public void ReadFromXml(XmlElement el)
        {
            XmlElement parent = el;

            ElementRW rw = new ElementRW(el);

            Enabled = rw.GetBool("enabled", true);
            DisplayName = rw.GetString("displayname", Properties.Resources.strDisplayName);

            AttName = rw.GetString("attname", "");

            // Stored as an integer and cast without a range check.
            EngineType = (EmailEngineType)rw.GetInt32("engine", (int)EmailEngineType.MAPI);
            Silent = rw.GetBool("silent", false);
            DoNotSendAttachment = rw.GetBool("no-attach", false);

            full.RequestReadReciptient = rw.GetBool("req-read-recip", false);
            full.ReadRecipient = rw.GetString("read-recip", "");

            Subject = rw.GetString("subject");

            Recipients.Clear();
            XmlElement recips = parent["recipients"];
            if (recips != null)
                Recipients.ReadFromXml(recips);
            full.LoadRecipients(Recipients);

            if (parent["body"] != null)
                Body.ReadFromXml(parent["body"]);
            else
                full.MessageText = "";

            if (parent["signature"] != null)
                Signature.ReadFromXml(parent["signature"]);
            else
            {
                full.SignatureEnabled = false;
                full.SignatureText = "";
            }

            Variables.Clear();
            if (parent["variables"] != null)
                Variables.ReadFromXml(parent["variables"]);

            Attachments.Clear();
            if (parent["attachments"] != null)
                Attachments.ReadFromXml(parent["attachments"]);
            full.LoadAttachments(Attachments);

            if (el["smtp"] != null)
            {
                ElementRW smtprw = new ElementRW(el["smtp"]);
                full.SmtpServer = smtprw.GetString("server");
                full.SmtpPort = smtprw.GetInt32("port", 25);
                full.SmtpUser = smtprw.GetString("user");
                // Crypting.Decrypt returns its input unchanged when it cannot decrypt it, so a
                // stored password that is not encrypted is used as it is.
                full.SmtpPassword = new Crypting().Decrypt(smtprw.GetString("password"));
                full.SmtpSender = smtprw.GetString("sender");
            }
            else
            {
                full.SmtpServer = "";
                full.SmtpPort = 25;
                full.SmtpUser = "";
                full.SmtpPassword = "";
                full.SmtpSender = "";
            }

            if (el["notes"] != null)
                NotesSettings.ReadFromXml(el["notes"]);
            else
                NotesSettings.Clear();

            full.NotesSettingsControl.LoadFrom(NotesSettings);

            // Disabled options are read only when the element exists; otherwise the earlier values
            // stay, and they are applied to the control either way.
            if (el["disabled-options"] != null)
            {
                DisabledOptions.ReadFromXml(el["disabled-options"]);                
            }
            full.DisableControls(DisabledOptions);
        }

        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // With writeElement false, the values go to the writer's current element instead of a
            // new "action" element.
            using (ElementRW rw = new ElementRW(writer, writeElement ? "action" : ""))
            {
                rw.WriteString("type", Name.ToLower());

                rw.WriteBool("enabled", Enabled);
                rw.WriteString("subject", Subject);
                rw.WriteString("attname", AttName);
                rw.WriteString("displayname", DisplayName);
                rw.WriteInt32("engine", (int)EngineType);
                rw.WriteBool("silent", Silent);

                rw.WriteBool("req-read-recip", full.RequestReadReciptient);
                rw.WriteString("read-recip", full.ReadRecipient);

                // The control's recipients are copied into the collection before writing, so the
                // saved XML reflects edits made in the UI. An empty list writes no element, which
                // ReadFromXml reads back as empty.
                full.SaveRecipients(Recipients);
                if (Recipients.Count > 0)
                    Recipients.WriteToXml(writer, true);

                Body.WriteToXml(writer, true);
                Signature.WriteToXml(writer, true);

                if (Variables.Count > 0)
                    Variables.WriteToXml(writer, true);

                full.SaveAttachments(Attachments);
                if (Attachments.Count > 0)
                    Attachments.WriteToXml(writer, true);

                // Always written, even when the SMTP server is empty. An empty password is stored
                // as an empty string because Crypt does not encrypt empty input.
                using (ElementRW smtprw = new ElementRW(writer, "smtp"))
                {
                    smtprw.WriteString("server", full.SmtpServer);
                    smtprw.WriteInt32("port", full.SmtpPort);
                    smtprw.WriteString("user", full.SmtpUser);
                    smtprw.WriteString("password", new Crypting().Crypt(full.SmtpPassword));
                    smtprw.WriteString("sender", full.SmtpSender);
                }

                // Copies the control's Notes values into NotesSettings first, so the written
                // element and the object agree.
                full.NotesSettingsControl.SaveTo(NotesSettings);
                NotesSettings.WriteToXml(writer, true);
                DisabledOptions.WriteToXml(writer, true);
            }
        }

        #endregion

        #region Implement IDisposable

        public void Dispose()
        {
        }

        #endregion

        #region IAction2 Members

        public DisabledOptions DisabledOptions { get; private set; }
        public void DisableClientFeatures()
        {
            full.DisableClientFeatures();            
        }

        public void ReInitControls()
        {            
            // Any exception from reinitialising the control is ignored.
            try
            {
                if (full != null)
                {
                    full.ReinitControls();
                }
            }
            catch{}
        }

        public bool NotifySave()
        {
            return full.NotifySave();
        }

        #endregion
    }

    #endregion

    #region NotesSettings

    /// <summary>
    /// Connection and sender settings for the Notes engine, written as a "notes" element. The
    /// password is stored encrypted through Crypting.
    /// </summary>
    public class NotesSettings : XmlDataObject
    {
        public string ServerName { get; set; }
        public string DatabaseFile { get; set; }
        public string Password { get; set; }
        public string From { get; set; }
        public int SendingOption { get; set; }

        public NotesSettings()
        {
            ServerName = "";
            DatabaseFile = "";
            Password = "";
            From = "";
            SendingOption = 0;
        }

        public override void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW erw = new ElementRW(el);
            ServerName = erw.GetString("server");
            DatabaseFile = erw.GetString("database");
            Password = new Crypting().Decrypt(erw.GetString("password"));
            From = erw.GetString("from");
            // SendingOption defaults to 0 when the element has no value for it.
            SendingOption = erw.GetInt32("sendingoption", 0);
        }

        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            using (ElementRW erw = new ElementRW(writer, writeElement ? "notes" : ""))
            {
                erw.WriteString("server", ServerName);
                erw.WriteString("database", DatabaseFile);
                erw.WriteString("password", new Crypting().Crypt(Password));
                erw.WriteString("from", From);
                erw.WriteInt32("sendingoption", SendingOption);
            }
        }

        internal void Clear()
        {
            // Resets the server, database, password and sending option; From keeps its current
            // value.
            ServerName = DatabaseFile = Password = "";
            SendingOption = 0;
        }
    }

    #endregion

    #region Crypting

    /// <summary>
    /// Reversibly encrypts stored passwords. A passphrase from Text() and a fixed salt feed
    /// PasswordDeriveBytes, which yields the Rijndael key and IV, and the ciphertext is stored as
    /// Base64. Every instance derives the same key, so text from Crypt can be read back by Decrypt
    /// in any instance.
    /// </summary>
    class Crypting
    {
        internal Crypting()
        {

        }

        /// <summary>
        /// Deterministic: uses no input and builds the same 64-character passphrase on every call.
        /// </summary>
        private string Text()
        {
            char[] ArrayOfCharacter = new char[64];
            int sum = 37;
            int C = 101;
            for (int i = 0; i < 64; i++)
            {
                ArrayOfCharacter[i] = (char)(32 + (sum * sum + sum + C + 17) % 32);
                sum += 2 * C % 331;
                C += 2 * sum % 133;
            }
            return new string(ArrayOfCharacter);
        }

        internal string Crypt(string s)
        {
            // Empty input returns empty without encrypting; a null string throws.
            return s.Length > 0 ? Encrypt(s, Text()) : "";
        }

        /// <summary>
        /// A value that does not decrypt is one stored before passwords were encrypted, and is
        /// taken as it is.
        /// </summary>
        internal string Decrypt(string s)
        {
            try
            {
                // Invalid Base64 or a failed decryption throws inside the private overload and
                // ends in the catch below.
                return s.Length > 0 ? Decrypt(s, Text()) : "";
            }
            catch (Exception)
            {
                return s;
            }
        }


        private byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            if (ms == null)
                return null;
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms,
                alg.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream flushes the final padded block; reading the memory stream
            // before this would lose it.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }

        private byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, alg.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            // Close flushes the last block and checks the padding, so a wrong key or damaged data
            // fails here.
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        private string Encrypt(string clearText, string Password)
        {
            // Encoded as UTF-16, so Decrypt must decode with the same encoding to get the original
            // text back.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(Password,
                new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });
            // The key's 32 bytes and then the IV's 16 bytes are taken in that order from one
            // PasswordDeriveBytes. Decrypt must take them in the same order to derive the same
            // pair.
            byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            if (encryptedData == null)
                return "";
            return Convert.ToBase64String(encryptedData);
        }

        private string Decrypt(string cipherText, string Password)
        {
            // Throws FormatException on text that is not valid Base64; the public Decrypt catches
            // it.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(Password,
                new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });
            byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return System.Text.Encoding.Unicode.GetString(decryptedData);

        }
    }

    #endregion
}
