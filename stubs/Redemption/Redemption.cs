// Stand-in for Redemption (the Outlook/Extended MAPI library's interop assembly): only the members
// renteBex's Email action (006, OutlookEngine: SafeMailItem) and MivoVik (022: SafeMailItem, the
// RDO objects) call. There is no MAPI store here: SafeMailItem sends its Outlook item (the Outlook
// stand-in writes it as an .eml file), and an RDOMail that is sent or displayed is written as an
// .eml file into the folder the environment variable RENTEBEX_MAIL_DROP names (MailDrop.cs). With
// the variable unset, creating the objects fails as it does where Redemption is not installed.
using System;
using System.Collections;
using System.Collections.Generic;
using MailHostStandIn;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public enum CdoRecipientType
    {
        CdoTo = 1,
        CdoCc = 2,
        CdoBcc = 3
    }

    public enum rdoDefaultFolders
    {
        olFolderOutbox = 4
    }

    #region SafeMailItem

    /// <summary>Wraps an Outlook mail item so it can be sent without Outlook's security prompt.</summary>
    public class SafeMailItem
    {
        readonly SafeRecipients recipients = new SafeRecipients();

        public SafeMailItem()
        {
            MailDrop.RequireHost("Redemption");
        }

        /// <summary>The wrapped Outlook item.</summary>
        public object Item { get; set; }

        Outlook.MailItem Mail
        {
            get
            {
                Outlook.MailItem mail = Item as Outlook.MailItem;
                if (mail == null)
                    throw new InvalidOperationException("SafeMailItem.Item is not set to an Outlook mail item.");
                return mail;
            }
        }

        public SafeRecipients Recipients
        {
            get
            {
                recipients.Owner = this;
                return recipients;
            }
        }

        public string Body
        {
            get { return Mail.Body; }
            set { Mail.Body = value; }
        }

        public void Send()
        {
            recipients.MoveInto(Mail);
            Mail.Send();
        }
    }

    public class SafeMailItemClass : SafeMailItem
    {
    }

    public class SafeRecipient
    {
        public string Name { get; internal set; }
        public int Type { get; set; }
    }

    /// <summary>Recipients added here go into the item's To, CC or BCC (by Type) when resolved or sent.</summary>
    public class SafeRecipients : IEnumerable
    {
        readonly List<SafeRecipient> added = new List<SafeRecipient>();
        internal SafeMailItem Owner;

        public int Count
        {
            get { return added.Count; }
        }

        public SafeRecipient Add(string Name)
        {
            SafeRecipient r = new SafeRecipient { Name = Name, Type = (int)CdoRecipientType.CdoTo };
            added.Add(r);
            return r;
        }

        public bool ResolveAll()
        {
            if (Owner != null && Owner.Item is Outlook.MailItem)
                MoveInto((Outlook.MailItem)Owner.Item);
            return true;
        }

        internal void MoveInto(Outlook.MailItem mail)
        {
            foreach (SafeRecipient r in added)
            {
                if (r.Type == (int)CdoRecipientType.CdoCc)
                    mail.CC = Join(mail.CC, r.Name);
                else if (r.Type == (int)CdoRecipientType.CdoBcc)
                    mail.BCC = Join(mail.BCC, r.Name);
                else
                    mail.To = Join(mail.To, r.Name);
            }
            added.Clear();
        }

        static string Join(string list, string name)
        {
            return string.IsNullOrEmpty(list) ? name : list + ";" + name;
        }

        public IEnumerator GetEnumerator()
        {
            return added.GetEnumerator();
        }
    }

    #endregion

    #region RDO

    public class RDOSession
    {
        public RDOSession()
        {
            MailDrop.RequireHost("Redemption");
        }

        public bool LoggedOn { get; private set; }

        public void Logon(object ProfileName, object Password, object ShowDialog, object NewSession, object ParentWindowHandle, object NoMailbox)
        {
            LoggedOn = true;
        }

        public void Logoff()
        {
            LoggedOn = false;
        }

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType)
        {
            if (!LoggedOn)
                throw new InvalidOperationException("The RDO session is not logged on.");
            return new RDOFolder();
        }

        public RDOAddressBook AddressBook
        {
            get { return new RDOAddressBook(); }
        }
    }

    public class RDOSessionClass : RDOSession
    {
    }

    /// <summary>There is no address book here to pick from.</summary>
    public class RDOAddressBook
    {
        /// <summary>No dialog can be shown here: the recipients come back as they were handed in.</summary>
        public RDORecipients ShowAddressBook(object Recipients, object Title, object OneAddress, object ForceResolution,
            object RecipLists, object ToLabel, object CcLabel, object BccLabel, object ParentWindow)
        {
            return Recipients as RDORecipients;
        }
    }

    public class RDOFolder
    {
        readonly RDOItems items = new RDOItems();

        public RDOItems Items
        {
            get { return items; }
        }
    }

    public class RDOItems
    {
        public RDOMail Add(object Type = null)
        {
            return new RDOMail();
        }
    }

    public class RDOMail
    {
        readonly RDORecipients recipients = new RDORecipients();
        readonly RDOAttachments attachments = new RDOAttachments();

        public RDOMail()
        {
            Subject = Body = "";
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public int BodyFormat { get; set; }

        public RDORecipients Recipients
        {
            get { return recipients; }
        }

        public RDOAttachments Attachments
        {
            get { return attachments; }
        }

        public void Send()
        {
            Write("Send");
        }

        /// <summary>There is no window to show the message in: it is handed over as when the user sends it.</summary>
        public void Display(object Modal, object ParentWnd)
        {
            Write("Display");
        }

        void Write(string action)
        {
            List<string> to = new List<string>(), cc = new List<string>(), bcc = new List<string>();
            foreach (RDORecipient r in recipients)
            {
                string a = string.IsNullOrEmpty(r.Address) ? r.Name : r.Address;
                if (r.Type == (int)CdoRecipientType.CdoCc)
                    cc.Add(a);
                else if (r.Type == (int)CdoRecipientType.CdoBcc)
                    bcc.Add(a);
                else
                    to.Add(a);
            }
            // BodyFormat 2 is olFormatHTML
            bool html = BodyFormat == 2 && !string.IsNullOrEmpty(HTMLBody);
            List<MailPart> files = new List<MailPart>();
            foreach (RDOAttachment a in attachments.Items)
                files.Add(a.ToPart());
            MailDrop.Write("Redemption", action, null, to, cc, bcc, Subject, MailPart.Mixed(MailPart.Body(html ? HTMLBody : Body, html), files));
        }
    }

    public class RDOAddressEntry
    {
        /// <summary>The members of a distribution list; null for a single address.</summary>
        public RDOAddressEntries Members { get; internal set; }
        public string SMTPAddress { get; internal set; }
    }

    public class RDOAddressEntries : IEnumerable
    {
        internal readonly List<RDOAddressEntry> Items = new List<RDOAddressEntry>();

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class RDORecipient
    {
        public string Name { get; internal set; }
        /// <summary>Null until the recipient is resolved or an address is set.</summary>
        public string Address { get; set; }
        public int Type { get; set; }

        public RDOAddressEntry AddressEntry
        {
            get { return Address == null ? null : new RDOAddressEntry { SMTPAddress = Address }; }
        }

        /// <summary>Without an address book only a name that is an SMTP address resolves (to itself).</summary>
        public bool Resolve(object ShowDialog, object ParentWndHandle)
        {
            if (Address == null && Name != null && Name.Contains("@"))
                Address = Name.Trim();
            return Address != null;
        }
    }

    public class RDORecipients : IEnumerable
    {
        readonly List<RDORecipient> items = new List<RDORecipient>();

        public int Count
        {
            get { return items.Count; }
        }

        public RDORecipient Add(object Source)
        {
            RDORecipient r = new RDORecipient { Name = Source as string, Type = (int)CdoRecipientType.CdoTo };
            items.Add(r);
            return r;
        }

        public bool ResolveAll(object ShowDialog = null, object ParentWndHandle = null)
        {
            bool all = true;
            foreach (RDORecipient r in items)
                all &= r.Resolve(ShowDialog, ParentWndHandle);
            return all;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class RDOAttachment
    {
        readonly Dictionary<int, object> fields = new Dictionary<int, object>();
        internal string DisplayName;
        internal byte[] Data;

        const int PR_ATTACH_MIME_TAG = 0x370E001E;
        const int PR_ATTACH_CONTENT_ID = 0x3712001E;

        /// <summary>Sets a MAPI property of the attachment (the MIME type and content id are used when written).</summary>
        public void set_Fields(int PropTag, object Value)
        {
            fields[PropTag] = Value;
        }

        public void Save()
        {
        }

        internal MailPart ToPart()
        {
            MailPart part = MailPart.Attached(DisplayName, Data);
            object v;
            if (fields.TryGetValue(PR_ATTACH_MIME_TAG, out v) && v is string)
                part.ContentType = (string)v + "; name=\"" + MailDrop.EncodeWord(DisplayName) + "\"";
            if (fields.TryGetValue(PR_ATTACH_CONTENT_ID, out v) && v is string)
            {
                part.ContentId = (string)v;
                part.Disposition = "inline; filename=\"" + MailDrop.EncodeWord(DisplayName) + "\"";
            }
            return part;
        }
    }

    public class RDOAttachments : IEnumerable
    {
        internal readonly List<RDOAttachment> Items = new List<RDOAttachment>();

        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>Attaches the file Source (by value) under DisplayName, or its own name when none is given.</summary>
        public RDOAttachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            string path = (string)Source;
            string name = DisplayName as string;
            RDOAttachment a = new RDOAttachment
            {
                Data = System.IO.File.ReadAllBytes(path),
                DisplayName = string.IsNullOrEmpty(name) ? System.IO.Path.GetFileName(path) : name
            };
            Items.Add(a);
            return a;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    #endregion
}
