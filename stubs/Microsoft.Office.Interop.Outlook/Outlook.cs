// Stand-in for Microsoft.Office.Interop.Outlook, the interop assembly of the Outlook object model:
// only the members renteBex's Email action (006, OutlookEngine) and MivoVik (022) call. There is no
// Outlook here: a mail item that is sent or displayed is written as an .eml file into the folder the
// environment variable RENTEBEX_MAIL_DROP names (MailDrop.cs); with the variable unset, creating the
// Application fails as it does where Outlook is not installed.
using System;
using System.Collections.Generic;
using MailHostStandIn;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlBodyFormat
    {
        olFormatUnspecified = 0,
        olFormatPlain = 1,
        olFormatHTML = 2,
        olFormatRichText = 3
    }

    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    public interface Application
    {
        object CreateItem(OlItemType ItemType);
        NameSpace GetNamespace(string Type);
        string DefaultProfileName { get; }
    }

    public interface NameSpace
    {
        void Logon(object Profile, object Password, object ShowDialog, object NewSession);
    }

    public interface MailItem
    {
        string To { get; set; }
        string CC { get; set; }
        string BCC { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        string HTMLBody { get; set; }
        OlBodyFormat BodyFormat { get; set; }
        Attachments Attachments { get; }
        void Send();
        void Display(object Modal);
    }

    public interface Attachments
    {
        int Count { get; }
        Attachment Add(object Source, object Type, object Position, object DisplayName);
    }

    public interface Attachment
    {
        string DisplayName { get; set; }
        string FileName { get; }
        string PathName { get; }
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            MailDrop.RequireHost("Outlook");
        }

        public object CreateItem(OlItemType ItemType)
        {
            return new OutlookMailItem();
        }

        public NameSpace GetNamespace(string Type)
        {
            if (Type != "MAPI")
                throw new ArgumentException("Outlook knows only the MAPI namespace.", "Type");
            return new OutlookNameSpace();
        }

        public string DefaultProfileName
        {
            get { return "Outlook"; }
        }
    }

    class OutlookNameSpace : NameSpace
    {
        public void Logon(object Profile, object Password, object ShowDialog, object NewSession)
        {
        }
    }

    class OutlookAttachment : Attachment
    {
        internal byte[] Data;
        public string DisplayName { get; set; }
        public string FileName { get; internal set; }
        public string PathName { get; internal set; }
    }

    class OutlookAttachments : Attachments
    {
        internal readonly List<OutlookAttachment> Items = new List<OutlookAttachment>();

        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>By value: the file's bytes are taken into the item now, as Outlook does.</summary>
        public Attachment Add(object Source, object Type, object Position, object DisplayName)
        {
            string path = (string)Source;
            string name = DisplayName as string;
            OutlookAttachment att = new OutlookAttachment
            {
                Data = System.IO.File.ReadAllBytes(path),
                PathName = path,
                FileName = System.IO.Path.GetFileName(path),
                DisplayName = string.IsNullOrEmpty(name) ? System.IO.Path.GetFileName(path) : name
            };
            int pos;
            if (Position is int && (pos = (int)Position) >= 1 && pos <= Items.Count)
                Items.Insert(pos - 1, att);
            else
                Items.Add(att);
            return att;
        }
    }

    class OutlookMailItem : MailItem
    {
        string body = "", htmlBody;
        readonly OutlookAttachments attachments = new OutlookAttachments();

        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public OlBodyFormat BodyFormat { get; set; }

        /// <summary>Setting the plain body replaces an HTML one, as in Outlook.</summary>
        public string Body
        {
            get { return body; }
            set { body = value ?? ""; htmlBody = null; }
        }

        /// <summary>Setting the HTML body makes the item an HTML item.</summary>
        public string HTMLBody
        {
            get { return htmlBody ?? body; }
            set { htmlBody = value ?? ""; BodyFormat = OlBodyFormat.olFormatHTML; }
        }

        public Attachments Attachments
        {
            get { return attachments; }
        }

        public void Send()
        {
            Write("Send");
        }

        /// <summary>There is no window to show the item in: it is handed over as when the user sends it.</summary>
        public void Display(object Modal)
        {
            Write("Display");
        }

        void Write(string action)
        {
            List<MailPart> files = new List<MailPart>();
            foreach (OutlookAttachment a in attachments.Items)
                files.Add(MailPart.Attached(a.DisplayName, a.Data));
            MailPart part = MailPart.Mixed(MailPart.Body(htmlBody ?? body, htmlBody != null), files);
            MailDrop.Write("Outlook", action, null, MailDrop.Split(To), MailDrop.Split(CC), MailDrop.Split(BCC), Subject, part);
        }
    }
}
