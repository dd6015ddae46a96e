// Stand-in for Domino (the Lotus Notes/Domino COM interop assembly): only the members renteBex's
// Email action (006, LotusEngine) and MivoVik (022) call. There is no Notes client here: a memo that
// is sent or saved is written as an .eml file into the folder the environment variable
// RENTEBEX_MAIL_DROP names (MailDrop.cs), from its SendTo / CopyTo / BlindCopyTo / Subject items and
// its Body (rich text with embedded files, or a MIME entity tree). With the variable unset, creating
// the session fails as it does where Notes is not installed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MailHostStandIn;

namespace Domino
{
    public enum EMBED_TYPE
    {
        EMBED_OBJECTLINK = 1452,
        EMBED_OBJECT = 1453,
        EMBED_ATTACHMENT = 1454
    }

    public enum MIME_ENCODING
    {
        ENC_NONE = 1725,
        ENC_QUOTED_PRINTABLE = 1726,
        ENC_BASE64 = 1727,
        ENC_IDENTITY_7BIT = 1728,
        ENC_IDENTITY_8BIT = 1729,
        ENC_IDENTITY_BINARY = 1730
    }

    public enum EOL_TYPE
    {
        EOL_CRLF = 1,
        EOL_LF = 2,
        EOL_CR = 3,
        EOL_PLATFORM = 4,
        EOL_NONE = 5
    }

    public class NotesSession
    {
        public NotesSession()
        {
            MailDrop.RequireHost("Notes");
        }

        /// <summary>Opens the session with the user ID's password; there is no ID file here to check it against.</summary>
        public void Initialize(string Password = "")
        {
            Initialized = true;
        }

        internal bool Initialized { get; private set; }

        public bool ConvertMime { get; set; }

        public NotesDatabase GetDatabase(string Server, string DbFile, bool CreateOnFail = true)
        {
            if (!Initialized)
                throw new InvalidOperationException("The Notes session is not initialized.");
            return new NotesDatabase { Server = Server, FilePath = DbFile };
        }

        public NotesStream CreateStream()
        {
            return new NotesStream();
        }
    }

    public class NotesSessionClass : NotesSession
    {
    }

    public class NotesDatabase
    {
        internal string Server, FilePath;

        public bool IsOpen { get; private set; }

        public bool Open(string Server = "", string DbFile = "")
        {
            IsOpen = true;
            return true;
        }

        public NotesDocument CreateDocument()
        {
            if (!IsOpen)
                throw new InvalidOperationException("The database is not open.");
            return new NotesDocument();
        }
    }

    public class NotesDocument
    {
        readonly Dictionary<string, object> items = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public bool SaveMessageOnSend { get; set; }

        public object ReplaceItemValue(string ItemName, object Value)
        {
            items[ItemName] = Value;
            return Value;
        }

        /// <summary>The item's values as an array, as Notes returns them.</summary>
        public object GetItemValue(string ItemName)
        {
            object v;
            if (!items.TryGetValue(ItemName, out v) || v == null)
                return new object[] { "" };
            if (v is Array)
                return v;
            return new object[] { v };
        }

        public NotesRichTextItem CreateRichTextItem(string Name)
        {
            NotesRichTextItem rti = new NotesRichTextItem();
            items[Name] = rti;
            return rti;
        }

        public NotesMIMEEntity CreateMIMEEntity(string ItemName = "Body")
        {
            NotesMIMEEntity e = new NotesMIMEEntity();
            items[ItemName] = e;
            return e;
        }

        /// <summary>Mails the memo to Recipients (the SendTo item when not given), with CopyTo and BlindCopyTo.</summary>
        public void Send(bool AttachForm, ref object Recipients)
        {
            object to = Recipients ?? GetItemValue("SendTo");
            Write("Send", to);
        }

        /// <summary>Saves the memo into the mail database (not mailed); written with the action Save.</summary>
        public bool Save(bool Force, bool CreateResponse, bool MarkRead = true)
        {
            Write("Save", GetItemValue("SendTo"));
            return true;
        }

        static List<string> Addresses(object value)
        {
            List<string> list = new List<string>();
            if (value is Array)
            {
                foreach (object o in (Array)value)
                    list.AddRange(MailDrop.Split(o as string));
            }
            else
                list.AddRange(MailDrop.Split(value as string));
            return list;
        }

        void Write(string action, object to)
        {
            object body;
            items.TryGetValue("Body", out body);
            MailPart part;
            if (body is NotesMIMEEntity)
                part = ((NotesMIMEEntity)body).ToPart();
            else if (body is NotesRichTextItem)
                part = ((NotesRichTextItem)body).ToPart();
            else
                part = MailPart.Body(body as string, false);
            object subject;
            items.TryGetValue("Subject", out subject);
            MailDrop.Write("Notes", action, null, Addresses(to), Addresses(GetItemValue("CopyTo")),
                Addresses(GetItemValue("BlindCopyTo")), subject as string, part);
        }
    }

    public class NotesRichTextItem
    {
        readonly StringBuilder text = new StringBuilder();
        readonly List<MailPart> files = new List<MailPart>();

        public void AppendText(string Text)
        {
            text.Append(Text);
        }

        /// <summary>Embeds the file Source (EMBED_ATTACHMENT) under Name, or its own name when Name is empty.</summary>
        public object EmbedObject(EMBED_TYPE Type, string Class, string Source, string Name = "")
        {
            if (Type != EMBED_TYPE.EMBED_ATTACHMENT)
                throw new NotSupportedException("Only file attachments can be embedded here.");
            MailPart file = MailPart.File(Source, Name);
            files.Add(file);
            return file;
        }

        internal MailPart ToPart()
        {
            return MailPart.Mixed(MailPart.Body(text.ToString(), false), files);
        }
    }

    public class NotesStream
    {
        MemoryStream data = new MemoryStream();
        internal readonly StringBuilder Text = new StringBuilder();

        /// <summary>Opens a file: its bytes become the stream's content.</summary>
        public bool Open(string PathName, string Charset = "")
        {
            data = new MemoryStream(File.ReadAllBytes(PathName));
            return true;
        }

        public int Position
        {
            get { return (int)data.Position; }
            set { data.Position = value; }
        }

        public void WriteText(string Text, EOL_TYPE EOL = EOL_TYPE.EOL_NONE)
        {
            if (EOL != EOL_TYPE.EOL_NONE)
                Text += EOL == EOL_TYPE.EOL_LF ? "\n" : EOL == EOL_TYPE.EOL_CR ? "\r" : "\r\n";
            this.Text.Append(Text);
        }

        internal byte[] ReadRest()
        {
            byte[] rest = new byte[data.Length - data.Position];
            data.Read(rest, 0, rest.Length);
            return rest;
        }

        public void Truncate()
        {
            data = new MemoryStream();
            Text.Length = 0;
        }

        public void Close()
        {
        }
    }

    public class NotesMIMEHeader
    {
        internal string Name, Value;

        public bool SetHeaderVal(string HeaderValue)
        {
            Value = HeaderValue;
            return true;
        }
    }

    public class NotesMIMEEntity
    {
        readonly List<NotesMIMEEntity> children = new List<NotesMIMEEntity>();
        readonly List<NotesMIMEHeader> headers = new List<NotesMIMEHeader>();
        string contentType = "text/plain", text;
        byte[] bytes;

        /// <summary>A new child, placed before NextSibling when that is one of the children, else last.</summary>
        public NotesMIMEEntity CreateChildEntity(NotesMIMEEntity NextSibling = null)
        {
            NotesMIMEEntity child = new NotesMIMEEntity();
            int i = NextSibling == null ? -1 : children.IndexOf(NextSibling);
            if (i < 0)
                children.Add(child);
            else
                children.Insert(i, child);
            return child;
        }

        public NotesMIMEHeader CreateHeader(string HeaderName)
        {
            NotesMIMEHeader h = new NotesMIMEHeader { Name = HeaderName };
            headers.Add(h);
            return h;
        }

        /// <summary>Takes the stream's bytes from its position on.</summary>
        public void SetContentFromBytes(NotesStream Stream, string ContentType, MIME_ENCODING Encoding)
        {
            contentType = ContentType;
            bytes = Stream.ReadRest();
            text = null;
        }

        /// <summary>Takes the text written to the stream.</summary>
        public void SetContentFromText(NotesStream Stream, string ContentType, MIME_ENCODING Encoding)
        {
            contentType = ContentType;
            text = Stream.Text.ToString();
            bytes = null;
        }

        /// <summary>The transfer encoding is chosen when the memo is written (base64 for bytes).</summary>
        public void EncodeContent(MIME_ENCODING Encoding)
        {
        }

        internal MailPart ToPart()
        {
            MailPart part = new MailPart();
            if (children.Count > 0)
            {
                part.Children = new List<MailPart>();
                foreach (NotesMIMEEntity c in children)
                    part.Children.Add(c.ToPart());
                return part;
            }
            part.ContentType = contentType;
            if (bytes != null)
                part.Data = bytes;
            else
            {
                // text goes out as UTF-8, whatever charset the caller named
                part.Text = text ?? "";
                int cs = contentType.IndexOf("charset", StringComparison.OrdinalIgnoreCase);
                part.ContentType = (cs < 0 ? contentType.TrimEnd(';', ' ') : contentType.Substring(0, cs).TrimEnd(';', ' ')) + "; charset=utf-8";
            }
            foreach (NotesMIMEHeader h in headers)
                if (string.Equals(h.Name, "Content-Disposition", StringComparison.OrdinalIgnoreCase))
                    part.Disposition = h.Value;
            return part;
        }
    }
}
