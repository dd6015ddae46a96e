/*
 * Watches one configured input folder for PDF or XML files, turns each file into a batch of
 * actions, runs it, then archives the file or moves it to the error folder. Start builds a
 * disk-backed file tracker filtered by extension, GetNextFile dequeues paths from it, and
 * ProcessFile gets batch XML from the PDF or from a same-named XML file, falling back to the
 * folder's own enabled actions, before running the batch and handing the outcome to PostAction.
 * PostAction copies the file to the archive or error folder, writes an error log, may e-mail it,
 * and then deletes the source. Application must be set before processing, because batch creation,
 * stationeries and SMTP settings come from it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using System.Net.Mail;
using PdfNET;
using renteBex.Actions;
using renteBex.Core.Properties;
using NETCommon.FS;
using NETCommon.Variables;

namespace renteBex.Core
{
    public class renteBexFolder
        : XmlDataObject
    {
        /// <summary>
        /// Loads every setting from child values of the folder element, with the same fallbacks the
        /// constructor uses: enabled, pdffiles and deletebatchpages default to true, and both
        /// after-actions default to MoveToFolder.
        /// </summary>
        public override void ReadFromXml(XmlElement el)
        {
            ElementRW e = new ElementRW(el);
            this.FolderPath = e.GetString("folderpath");
            this.ErrorFolder = e.GetString("errorfolder");
            this.ArchiveFolder = e.GetString("archivefolder");
            this.Enabled = e.GetBool("enabled", true);
            this.Name = e.GetString("name");
            // The stored number is cast straight to AfterFileProcessed; an unknown one is kept as an
            // undefined enum value, which PostAction then treats as "not MoveToFolder" and only
            // deletes the file.
            this.ProcessedAction = (AfterFileProcessed)e.GetInt32("afterprocessed", (int)AfterFileProcessed.MoveToFolder);
            this.ErrorAction = (AfterFileProcessed)e.GetInt32("aftererror", (int)AfterFileProcessed.MoveToFolder);
            this.ProcessSubfolders = e.GetBool("processsubfolders", false);
            this.DeleteBatchPages = e.GetBool("deletebatchpages", true);
            this.ProcessXmlFiles = e.GetBool("xmlfiles", false);
            this.ProcessPdfFiles = e.GetBool("pdffiles", true);
            this.StopOnFirstError = e.GetBool("stopfirsterror", false);

            this.SendErrorEmail = e.GetBool("send-error-email", false);
            this.EmailBody = e.GetString("email-body", "");
            this.AttachErrorFile = e.GetBool("attach-error-file", false);
            this.AttachErrorLog = e.GetBool("attach-error-log", false);
            this.AttachErrorXml = e.GetBool("attach-error-xml", false);
            this.EmailSubject = e.GetString("email-subject", "");
            this.EmailFrom = e.GetString("email-from", "");
            this.EmailTo = e.GetString("email-to", "");

            // When both flags are stored as true, XML wins, so Start's filter becomes "xml;" only.
            if (this.ProcessXmlFiles && this.ProcessPdfFiles) //cannot process XML and PDF files at the same time
                this.ProcessPdfFiles = false;

            // The actions element is optional; without it the collection keeps what it already
            // held, which for a new folder is the empty collection from the constructor.
            if (el["actions"] != null)
                this.Actions.ReadFromXml(el["actions"]);

        }

        /// <summary>
        /// Writes the same keys that ReadFromXml reads, so a saved folder reloads with the same
        /// values, except that a PDF and XML pair both set to true comes back with PDF off.
        /// </summary>
        public override void WriteToXml(XmlWriter writer,bool writeElement)
        {
            using (ElementRW e = new ElementRW(writer, writeElement ? "folder" : ""))
            {
                e.WriteString ("folderpath", this.FolderPath);
                e.WriteString ("errorfolder", this.ErrorFolder);
                e.WriteString ("archivefolder", this.ArchiveFolder);
                e.WriteBool ("enabled", this.Enabled);
                e.WriteString ("name", this.Name);
                e.WriteInt32 ("afterprocessed",(Int32)this.ProcessedAction);
                e.WriteInt32 ("aftererror",(Int32)this.ErrorAction);
                e.WriteBool ("processsubfolders", this.ProcessSubfolders);
                e.WriteBool ("deletebatchpages", this.DeleteBatchPages);
                e.WriteBool ("xmlfiles", this.ProcessXmlFiles);
                e.WriteBool ("pdffiles", this.ProcessPdfFiles);
                e.WriteBool ("stopfirsterror", this.StopOnFirstError);

                e.WriteBool("send-error-email", this.SendErrorEmail);
                e.WriteString("email-body", EmailBody);
                e.WriteBool("attach-error-file", this.AttachErrorFile);
                e.WriteBool("attach-error-log", this.AttachErrorLog);
                e.WriteBool("attach-error-xml", this.AttachErrorXml);
                e.WriteString("email-subject", this.EmailSubject);
                e.WriteString("email-from", this.EmailFrom);
                e.WriteString("email-to", this.EmailTo);

                // Actions are written as a nested actions element inside the folder element.
                this.Actions.WriteToXml(writer, "actions");
            }

        }

        /// <summary>
        /// Finds actions whose Name is exactly Stationery and calls a public instance method named
        /// ReloadStationeries, with no arguments, on each one's FullUI object by reflection; if
        /// that UI type has no such method, InvokeMember throws and the loop stops there.
        /// </summary>
        public void ReadStationeries()
        {
            foreach (IAction a in this.Actions)
            {
                if (a.Name == "Stationery")
                {
                    a.FullUI.GetType().InvokeMember("ReloadStationeries", System.Reflection.BindingFlags.Instance
                                                   | System.Reflection.BindingFlags.Public
                                                   | System.Reflection.BindingFlags.InvokeMethod, null, a.FullUI, new object[] { });
                }
            }
        }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public string FolderPath { get; set; }

        public string ErrorFolder { get; set; }

        public string ArchiveFolder { get; set; }

        public bool ProcessSubfolders { get; set; }

        public AfterFileProcessed ProcessedAction { get; set; }

        public AfterFileProcessed ErrorAction { get; set; }

        /// <summary>
        /// Source of batch creation, PDF extraction, stationeries and SMTP configuration;
        /// ProcessFile, PostAction and ShouldAndCanSendEmail dereference it, so it must be set
        /// before any file is processed.
        /// </summary>
        public Application Application { get ; set ; }

        public bool DeleteBatchPages { get; set; }

        public bool ProcessXmlFiles { get; set; }

        public bool ProcessPdfFiles { get; set; }

        public ActionCollection Actions { get; set; }

        public bool SendErrorEmail { get; set; }

        public string EmailBody { get; set; }

        public bool AttachErrorFile { get; set; }

        public bool AttachErrorLog { get; set; }

        public bool AttachErrorXml { get; set; }

        public string EmailSubject { get; set; }

        public string EmailFrom { get; set; }

        public string EmailTo { get; set; }

        /// <summary>
        /// Copied into each batch's ActionContext in ProcessFile.
        /// </summary>
        public bool StopOnFirstError { get; set; }

        /// <summary>
        /// Defaults match ReadFromXml's fallbacks; Name and the e-mail strings are not set here, so
        /// they stay null until read from XML or assigned.
        /// </summary>
        public renteBexFolder()
        {
            this.Enabled = true;
            this.FolderPath = this.ErrorFolder = this.ArchiveFolder = "";
            this.Application = null;
            this.ProcessedAction = AfterFileProcessed.MoveToFolder;
            this.ErrorAction = AfterFileProcessed.MoveToFolder;
            this.ProcessSubfolders = false;
            this.DeleteBatchPages = true;
            this.ProcessXmlFiles = false;
            this.ProcessPdfFiles = true;
            this.StopOnFirstError = false;
            this.Actions = new ActionCollection(false);
        }

        /// <summary>
        /// The folder tracker: non-null only while started, and IsStarted, GetNextFile and
        /// GetTotalFilesInQueue all read it.
        /// </summary>
        FSFolder fs;
        /// <summary>
        /// Does nothing if already started. Otherwise it builds an FSFolder that tracks FolderPath,
        /// including subfolders when configured, into a queue kept on disk, with MaxFilesToRead at
        /// 1000 and a semicolon-separated extension filter; for example, PDF only gives "pdf;".
        /// </summary>
        public void Start()
        {
            if (this.IsStarted)
                return;
            this.fs = new FSFolder();
            this.fs.MaxFilesToRead = 1000;
            this.fs.TrackingType = TrackingType.QueueOnDisk;
            this.fs.FolderPath = this.FolderPath;
            this.fs.Subfolders = this.ProcessSubfolders;
            this.fs.Filter = "";
            if (this.ProcessPdfFiles)
                this.fs.Filter += "pdf;";
            if (this.ProcessXmlFiles)
                this.fs.Filter += "xml;";

            this.fs.Queue = new FSFileQueue();
            this.fs.StartTracking();
        }

        public void Stop()
        {
            if (!this.IsStarted)
                return;
            // fs is cleared in finally, so the folder counts as stopped even if StopTracking
            // throws, and a later Start builds a new tracker.
            try { this.fs.StopTracking(); }
            finally { this.fs = null; }
        }

        public bool IsStarted { get { return this.fs != null; } }

        /// <summary>
        /// Returns the next queued path, or null when the folder is disabled, stopped or empty, or
        /// when anything throws; a caller gets the same null in every one of these cases.
        /// </summary>
        public string GetNextFile()
        {
            try
            {
                if (!this.Enabled)
                    return null;
                // Reads fs once into a local so that a Stop which nulls the field cannot cause a
                // null reference between the check and the dequeue.
                FSFolder f = this.fs;
                if (f == null)
                    return null;
                FSFile file = f.Queue.Dequeue();
                if (file == null)
                    return null;
                else
                    return file.FilePath;
            }
            catch { return null; }
        }

        /// <summary>
        /// Uses the same guards as GetNextFile but returns 0 instead of null, and reads the count
        /// through SafeCount.
        /// </summary>
        public int GetTotalFilesInQueue()
        {
            try
            {
                if (!this.Enabled)
                    return 0;
                FSFolder f = this.fs;
                if (f == null)
                    return 0;
                if (f.Queue == null)
                    return 0;
                return f.Queue.SafeCount;
            }
            catch { return 0; }
        }

        /// <summary>
        /// Disposes of a processed file. On success with MoveToFolder, it copies the file under
        /// ArchiveFolder in a subfolder for Name and saves the batch XML beside it as .xml. On
        /// failure with MoveToFolder, it copies the file under ErrorFolder, writes a .log next to
        /// the copy and may send an e-mail. In every case it then deletes the source and any
        /// companion XML file. archPath and errPath stay empty unless the matching copy was made.
        /// </summary>
        void PostAction(string filePath, string xmlFile, bool ok, IList<ActionException> errors,string xml,out string archPath,out string errPath)
        {
            errPath = archPath = "";
            if (ok)
            {
                if (this.ProcessedAction == AfterFileProcessed.MoveToFolder)
                {
                    // Characters not allowed in file names are removed from Name so that it can
                    // serve as the per-folder subfolder name.
                    string folder = System.IO.Path.Combine(this.ArchiveFolder, FileName.ReplaceNotAllowed(this.Name, "", true));
                    FileName.SafeCreateFolder(folder);
                    string newFilePath = FileName.ChangeFolderOfFile(filePath, this.FolderPath, folder);
                    // GetUniquePath avoids overwriting an earlier archived file of the same name;
                    // archPath records the final name.
                    newFilePath = FileName.GetUniquePath(newFilePath);
                    archPath = newFilePath;
                    FileName.SafeCopyFile(filePath, newFilePath,true);
                    // The XML is parsed again before saving; if parsing or saving fails, the
                    // archive copy is kept without it.
                    if (!string.IsNullOrEmpty(xml))
                    {
                        try
                        {
                             XmlDocument doc = new XmlDocument();
                            doc.LoadXml(xml);
                            doc.Save(System.IO.Path.ChangeExtension(newFilePath, ".xml"));
                        }
                        catch { }
                    }
                }
            }
            else
            {
                if (this.ErrorAction == AfterFileProcessed.MoveToFolder)
                {
                    string folder = System.IO.Path.Combine(this.ErrorFolder, FileName.ReplaceNotAllowed(this.Name, "", true));
                    FileName.SafeCreateFolder(folder);
                    string errFilePath = FileName.ChangeFolderOfFile(filePath, this.FolderPath, folder);
                    errFilePath = FileName.GetUniquePath(errFilePath);
                    FileName.SafeCopyFile(filePath, errFilePath, true);
                    errPath = errFilePath;
                    // Numbers the errors in the log and keeps counting past them, so with two
                    // action errors written as Error 1 and Error 2, an e-mail failure is then
                    // written as Error 3.
                    int i = 1;
                    string logFilePath = System.IO.Path.ChangeExtension(errFilePath, ".log");
                    // Passing false overwrites any existing log of that name; the name comes from
                    // the error copy's unique path.
                    using (System.IO.StreamWriter file = new System.IO.StreamWriter(logFilePath, false))
                    {
                        file.WriteLine("Failed to process file: {0}", filePath);
                        file.WriteLine("Errors: ");
                        file.WriteLine("--------------------------------------");
                        {
                            renteBexLogEntry logEntry = new renteBexLogEntry();
                            logEntry.Format = "Errors: ";
                            Log.Error(logEntry);
                        }
                        foreach (ActionException e in errors)
                        {
                            file.WriteLine("Error {0}:", i++);
                            string logMessage = Utils.GetExceptionMessage(e);
                            file.WriteLine(logMessage);
                            {
                                renteBexLogEntry logEntry = new renteBexLogEntry();
                                logEntry.Exception = e;
                                logEntry.Format = "Error";

                                Log.Error(logEntry);
                            }
                        }
                    }
                    // The log is already closed at this point, so it can be attached and later
                    // reopened for appending if sending fails.
                    if (this.ShouldAndCanSendEmail())
                    {
                        try
                        {
                            // Joins the non-empty action names from the errors with commas for the
                            // ACTION variable; for example, Print and Email give "Print,Email"
                            // once the trailing comma is trimmed.
                            string _action = "";
                            foreach (ActionException e in errors)
                            {
                                if (!string.IsNullOrEmpty(e.ActionName))
                                    _action += e.ActionName + ",";
                            }
                            _action = _action.Trim(new char[] { ',' });
                            // Subject and body may reference FOLDER_NAME, FOLDER_PATH, FILENAME,
                            // FILEPATH, ERROR_PATH and ACTION, which the solver fills from this
                            // failure.
                            VariableSolver solver = new VariableSolver(true);
                            solver["FOLDER_NAME"] = this.Name;
                            solver["FOLDER_PATH"] = this.FolderPath;
                            solver["FILENAME"] = System.IO.Path.GetFileName(filePath);
                            solver["FILEPATH"] = filePath;
                            solver["ERROR_PATH"] = errFilePath;
                            solver["ACTION"] = _action;
                            string subject = solver.Solve(EmailSubject);
                            string body = solver.Solve(EmailBody);
                            // EmailTo holds semicolon-separated addresses; each piece goes to
                            // To.Add unchanged, and a piece that is not a valid address throws,
                            // which the outer catch records in the log.
                            string[] tos = EmailTo.Split(new char[] { ';' });

                            using (MailMessage mail = new MailMessage())
                            {
                                mail.From = new MailAddress(EmailFrom);
                                foreach (string to in tos)
                                {
                                    mail.To.Add(to);
                                }
                                mail.Subject = subject;
                                mail.Body = body;
                                System.IO.StreamWriter writer = null;
                                System.IO.MemoryStream stream = null;

                                List<Attachment> attachments = new List<Attachment>();
                                try
                                {
                                    // The original source file can still be attached because
                                    // deletion happens only at the end of PostAction.
                                    if (this.AttachErrorFile)
                                    {
                                        Attachment att1 = new Attachment(filePath);
                                        attachments.Add(att1);
                                    }

                                    if (this.AttachErrorLog)
                                    {
                                        Attachment att = new Attachment(logFilePath);
                                        attachments.Add(att);
                                    }

                                    // The batch XML is attached from memory as actions.xml; the
                                    // stream is rewound after flushing so that the attachment
                                    // reads from the start.
                                    if (this.AttachErrorXml && !string.IsNullOrEmpty(xml))
                                    {
                                        stream = new System.IO.MemoryStream();
                                        writer = new System.IO.StreamWriter(stream);
                                        writer.Write(xml);
                                        writer.Flush();
                                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                                        {
                                            Attachment att = new Attachment(stream, "actions.xml");
                                            attachments.Add(att);
                                        }
                                    }
                                    foreach (Attachment att in attachments)
                                    {
                                        mail.Attachments.Add(att);
                                    }
                                    // Host, port and optional credentials come from
                                    // Application.Config; credentials are set only when a user
                                    // name is configured.
                                    SmtpClient smtp = new SmtpClient(Application.Config.SmtpServer,
                                            Application.Config.SmtpPort);
                                    if (!string.IsNullOrEmpty(Application.Config.SmtpUser))
                                        smtp.Credentials = new System.Net.NetworkCredential(Application.Config.SmtpUser, Application.Config.SmtpPassword);
                                    smtp.Send(mail);
                                }
                                finally
                                {
                                    // Attachments and the memory stream are disposed whatever Send
                                    // did, each inside its own try, so one failure does not skip
                                    // the rest.
                                    foreach (Attachment att in attachments)
                                    {
                                        try { att.Dispose(); }
                                        catch { }
                                    }
                                    try
                                    {
                                        if (writer != null)
                                            writer.Dispose();
                                    }
                                    catch { }
                                    try
                                    {
                                        if (stream != null)
                                        {
                                            try { stream.Close(); }
                                            catch { }
                                            stream.Dispose();
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any failure while building or sending the mail is appended to the
                            // same log and to the application log, so an e-mail problem does not
                            // stop the file from being deleted below.
                            using (System.IO.StreamWriter file = new System.IO.StreamWriter(logFilePath, true))
                            {
                                file.WriteLine("Error {0}(exception): Failed to send e-mail.{1}", i, Utils.GetExceptionMessage(e));
                                renteBexLogEntry logEntry = new renteBexLogEntry();
                                logEntry.Exception = e;
                                logEntry.Format = "Failed to send e-mail.";
                                Log.Error(logEntry);
                                i++;
                            }
                        }
                    }
                }
            }
            // The source PDF and the companion XML, which is empty when the input was a PDF, are
            // removed after either branch.
            FileName.SafeDeleteFile(xmlFile);
            FileName.SafeDeleteFile(filePath);
        }

        /// <summary>
        /// Returns true only when an SMTP server is configured and both EmailFrom and EmailTo are
        /// non-empty; the one-item array loop checks just SmtpServer.
        /// </summary>
        bool ShouldAndCanSendEmail()
        {
            foreach (string s in new string[] { 
                                                this.Application.Config.SmtpServer
                                              })
            {
                if (string.IsNullOrEmpty(s))
                    return false;
            }


            if (string.IsNullOrEmpty(this.EmailFrom))
                return false;
            if (string.IsNullOrEmpty(this.EmailTo))
                return false;
            return true;
        }

        /// <summary>
        /// Returns null instead of throwing when the XML cannot become a batch, which ProcessFile
        /// reports as strFailedToCreateBatchFromXml.
        /// </summary>
        Batch CreateBatch(string xml)
        {
            try
            {
                return this.Application.CreateBatchFromXml(xml);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the file to a new temporary .pdf path, so RemovePages can read from the copy
        /// while writing its result over the original.
        /// </summary>
        static string CreateTmpCopy(string filePath)
        {
            string tmpCopy = FileName.GetTempFile("pdf");
            FileName.SafeCopyFile(filePath, tmpCopy, true);
            return tmpCopy;
        }

        /// <summary>
        /// Removes the pages that carried the embedded batch, from startPage to endPage inclusive;
        /// for example, 1 and 2 give pages [1, 2], and a start beyond the end gives an empty list.
        /// The temp copy is deleted whatever happens, and any exception yields false.
        /// </summary>
        internal static bool DeleteBatchPagesFromFile(string filePath, int startPage, int endPage)
        {
            try
            {
                string tmpCopy = CreateTmpCopy(filePath);
                try
                {
                    List<int> pages = new List<int>();
                    for (int i = startPage; i <= endPage; i++)
                        pages.Add(i);

                    
                    return PdfDocument.RemovePages(tmpCopy, filePath, pages.ToArray());
                }
                finally
                {
                    FileName.SafeDeleteFile(tmpCopy);
                }
            }
            catch { return false; }
        }

        /// <summary>
        /// Returns the root element's outer XML, which leaves out any declaration, or null if the
        /// file cannot be loaded or parsed.
        /// </summary>
        string GetXmlFromFile(string filePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);
                return doc.DocumentElement.OuterXml;
            }
            catch { return null; }
        }

        /// <summary>
        /// Processes one input file and returns true only when the batch ran with no recorded
        /// errors. An .xml input is treated as the batch for the PDF of the same name, and that
        /// PDF's pages are never deleted; a PDF input has its batch XML and page range extracted
        /// from the file itself. Failures in these steps are collected as ActionExceptions rather
        /// than thrown, so PostAction can route the file.
        /// </summary>
        public bool ProcessFile(string filePath)
        {
            bool ok = false;
            // For example, C:\in\a.XML gives "xml", so the extension check ignores case.
            string extension = System.IO.Path.GetExtension(filePath).ToLower().TrimStart(new char[] { '.' });
            bool isXmlFile = extension == "xml";
            string xmlFile = "";
            bool deletePages = this.DeleteBatchPages;
            if (isXmlFile)
            {
                xmlFile = filePath;
                // From here on, filePath names the PDF next to the XML (a.xml becomes a.pdf), and
                // xmlFile keeps the XML path so PostAction can delete it.
                filePath = System.IO.Path.ChangeExtension(filePath, ".pdf");
                deletePages = false;
            }

            renteBexLogEntry startEntry = new renteBexLogEntry();
            startEntry.Format = "ProcessFile";
            startEntry.FilePath = filePath;
            Log.Information(startEntry);
            try
            {
                bool usesFolderActions = false;
                List<ActionException> errors = new List<ActionException>();
                int startPage = 0;
                int endPage = 0;
                string xml;
                if (isXmlFile)
                    xml = GetXmlFromFile(xmlFile);
                else
                    xml = Application.ExtractBatchFromPdf(filePath, out startPage, out endPage);

                // With no batch from the file, the folder's own enabled actions are written into a
                // batch/group document instead; page deletion is turned off because there is no
                // batch page range.
                if (string.IsNullOrEmpty(xml))
                {
                    bool hasEnabledActions = false;
                    deletePages = false;
                    if (this.Actions.Count > 0)
                    {
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.ConformanceLevel = ConformanceLevel.Document;
                        settings.Indent = true;
                        settings.OmitXmlDeclaration = true;
                        StringBuilder sb = new StringBuilder();
                        XmlWriter writer = XmlWriter.Create(sb, settings);
                        writer.WriteStartDocument();
                        writer.WriteStartElement("batch");
                        writer.WriteStartElement("group");
                        foreach (IAction action in this.Actions)
                        {
                            if (action.Enabled)
                            {
                                action.WriteToXml(writer, true);
                                hasEnabledActions = true;
                            }
                        }
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                        writer.Flush();
                        writer.Close();
                        xml = sb.ToString();
                    }
                    // Set even when the folder has no actions, so the error below is
                    // strNoXMLActions rather than a PDF read failure; it is also passed to the
                    // context as EmailAddFileToAtt.
                    usesFolderActions = true;
                    // Without an enabled action the generated XML is discarded, so an empty batch
                    // is not run.
                    if (!hasEnabledActions)
                        xml = "";
                }

                if (!string.IsNullOrEmpty(xml))
                {
                    Batch batch = CreateBatch(xml);
                    if (batch != null)
                    {
                        // Page deletion has to succeed before the batch runs, so the actions see
                        // the PDF without its batch pages; when deletePages is false the
                        // short-circuit skips it.
                        if (!deletePages || DeleteBatchPagesFromFile(filePath, startPage, endPage))
                        {
                            ActionContext context = new ActionContext();
                            context.IsBatch = true;
                            context.Stationeries = this.Application.Stationeries;
                            context.Props.WriteBool("EmailAddFileToAtt", usesFolderActions);
                            context.StopOnFirstError = this.StopOnFirstError;
                            // When ProcessRefreshStationeries returns false the PDF is stamped
                            // first; InitDefaults then runs on every file before the batch.
                            if (!this.Application.ProcessRefreshStationeries())
                                PdfDocument.Stamp(filePath);
                            PdfDocument.InitDefaults(filePath);
                            batch.Run(filePath, context);
                            // Any error recorded by the batch marks the file as failed, and those
                            // errors go on to PostAction for the log and the e-mail.
                            if (context.Errors.Count == 0)
                                ok = true;
                            else
                                errors.AddRange(context.Errors);
                        }
                        else
                            errors.Add(new ActionException(Resources.strFailedToDeleteBatchPages));
                    }
                    else
                        errors.Add(new ActionException(Resources.strFailedToCreateBatchFromXml));
                }
                else if (usesFolderActions)
                    errors.Add(new ActionException(Resources.strNoXMLActions));
                else
                    errors.Add(new ActionException(Resources.strFailedToReadXMLfromPdf));

                string archPath;
                string errPath;
                // xml here is the batch that was actually used, whether extracted or generated, so
                // the archived .xml and the e-mail attachment match it.
                PostAction(filePath, xmlFile, ok, errors, xml, out archPath, out errPath);

                renteBexLogEntry movedEntry = new renteBexLogEntry();
                movedEntry.Format = "File was moved to";
                movedEntry.FilePath = ok ? archPath : errPath;
                Log.Information(movedEntry);

                if (ok)
                    Log.Information("Result: Success");
                else
                    Log.Information("Result: Fail");
            }
            finally
            {
                // An empty line ends each file's log block, even when processing throws.
                Log.Information("");
            }
            return ok;
        }
    }
}
