using System;
using System.Drawing;
using System.Windows.Forms;

namespace MSEmailInterface
{
    /// <summary>
    /// The mail engine a settings XML names (stored as its number in the engine attribute). The
    /// code spells each engine more than one way; every spelling is one of four values.
    /// </summary>
    public enum EmailEngine
    {
        /// <summary>Outlook through Redemption; the default when Redemption can send.</summary>
        Outlook = 0,
        outlook = Outlook,
        Redemption = Outlook,
        /// <summary>SMTP (server, port, SSL, credentials; HTML with inline images).</summary>
        SMTP = 1,
        Smtp = SMTP,
        /// <summary>Simple MAPI: plain text only (the XML drops the HTML flag); the fallback when Redemption cannot send.</summary>
        MAPI = 2,
        SMTP_simple = MAPI,
        /// <summary>Lotus Notes.</summary>
        Lotus = 3,
        LotusNotes = Lotus
    }

    /// <summary>The first fault GetEMailError finds in a settings XML.</summary>
    public enum MSEMailError
    {
        isOK = 0,
        NoRecipients,
        ToAddrInvalid,
        CCAddrInvalid,
        BCCAddrInvalid,
        NoSubject,
        NoBody,
        SmtpServerInvalid,
        SmtpAddrInvalid,
        SmtpPortInvalid,
        LotusServerInvalid,
        LotusDatabaseInvalid,
        LotusPasswordInvalid
    }

    /// <summary>
    /// The e-mail plug-in as its host sees it: the settings control and its XML, the checks on a
    /// settings XML, and SendEMail.
    /// </summary>
    public interface MSEmailInterface
    {
        string XML { get; set; }
        Point BodyPos { get; set; }
        Size BodySize { get; set; }
        bool BodyMaximized { get; set; }
        string EbxBodyHtml { get; set; }
        string[] HistoryTO { get; set; }
        string[] HistoryCC { get; set; }
        string[] HistoryBCC { get; set; }
        bool IsDirty { get; }
        bool IsConfig { get; set; }
        bool ShowAbout { get; set; }
        string AppTitle { get; set; }
        string AppVersion { get; set; }
        bool ShowLotusSendingOption { get; set; }
        Control SettingsControl { get; }
        string DefaultEmailEngineName { get; }
        string DefaultXmlContent { get; }
        void SendEMail(string XMLcontent, string ebxContent, string[] addAttachments, string[] displayNames, string zipPath, bool useOLMapi);
        bool GetShowSendEMailSettings(string XMLcontent);
        EmailEngine GetEmailEngine(string XMLcontent);
        MSEMailError GetEMailError(string XMLcontent);
        bool ZipAttachments(string XMLcontent);
        void UseRedemption(bool value);
        void UseLotusNotes(bool value);
    }
}
