using System;
using Domino;

namespace EmailEngines
{
    /// <summary>
    /// Sends through the Notes COM session using server, database, password and save option from
    /// notesSettings, which must be set first.
    /// </summary>
    class LotusEngine : IEmailEngine
    {
        /// <summary>
        /// يعيد اسم المحرك البريد الإلكتروني 
        /// </summary>
        public string Name
        {
            get {
                return "Lotus";
            }
        }
        #region IEmailEngine Members

        /// <summary>
        /// يشير إلى ما إذا كان محتوى الرسالة هو صفحة ويب 
        /// </summary>
        public bool IsHtmlBody
        {
            get;
            set;
        }

        /// <summary>
        /// يحدد مقبض النافذة للعنصر الرئيسي
        /// </summary>
        public IntPtr HwndParent
        {
            get;
            set;
        }
        /// <summary>
        /// Set from outside the factory; SendMessage reads it without a null check.
        /// </summary>
        internal renteBex.Actions.Email.NotesSettings notesSettings; 
        /// <summary>
        /// يبني قائمة بالوجهات 
        /// </summary>
        /// <param name="addresses">قائمة بالوجهة</param>
        /// <param name="sep">جزء انفصال</param>
        private string BuildAddresses(string[] addresses, char sep)
        {
            // A null list yields "", so empty address fields are still written.
            string s = "";
            if (addresses == null)
                return s;
            foreach (string s1 in addresses)
                s += s1 + sep;
            return s.Trim(sep);
        }

        /// <summary>
        /// يرسل رسالة 
        /// </summary>
        /// <param name="silent">يشير إلى ما إذا كان الإرسال سيكون صامتا</param>
        /// <param name="from">المرسل</param>
        /// <param name="to">قائمة الوجهات</param>
        /// <param name="cc">قائمة العناوين</param>
        /// <param name="bcc">قائمة العناوين</param>
        /// <param name="subject">موضوع الرسالة</param>
        /// <param name="bodyText">النص</param>
        /// <param name="attachments">قائمة المرفقات</param>
        /// <param name="attDisplayNames">قائمة أسماء العرض للمرفقات</param>
        public void SendMessage(bool silent, string from, string[] to, string[] cc, string[] bcc
            , string subject, string bodyText, string[] attachments, string[] attDisplayNames)
        {
            NotesSession sess = null;
            NotesDocument doc = null;
            NotesDatabase db = null;
            NotesRichTextItem rti = null;
            try
            {
                sess = new NotesSession();
                sess.Initialize(notesSettings.Password);
                db = sess.GetDatabase(notesSettings.ServerName, notesSettings.DatabaseFile, false);
                // GetDatabase can return a database that is not open yet.
                if (!db.IsOpen)
                    db.Open();
                
                //Now we messaging
                doc = db.CreateDocument();

                // Sending tos
                char semi = ',';
                string stto = BuildAddresses(to, semi);
                string stcc = BuildAddresses(cc, semi);
                string stbcc = BuildAddresses(bcc, semi);

                doc.ReplaceItemValue("SendTo", stto);
                doc.ReplaceItemValue("CopyTo", stcc);
                doc.ReplaceItemValue("BlindCopyTo", stbcc);                    

                //And about body
                doc.ReplaceItemValue("Subject", subject);
                rti = doc.CreateRichTextItem("Body");
                // The body is always added as plain text, whatever IsHtmlBody says.
                rti.AppendText(bodyText);

                if (attachments != null && attachments.Length > 0)
                {
                    for (int i = 0; i < attachments.Length; i++)
                    {
                        string fileName = attachments[i];
                        string fileShortName = System.IO.Path.GetFileName(attachments[i]);
                        if (attDisplayNames != null && attDisplayNames.Length == attachments.Length)
                            fileShortName = attDisplayNames[i];

                        // The file is embedded with its full path; the display name chosen above
                        // is not passed.
                        rti.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", fileName, "");
                    }
                }

                // Sending 
                object items = doc.GetItemValue("SendTo");

                // DONT_SAVE and SAVE_MAIL send; SAVE_TO_DRAFTS only saves the document, as a
                // draft.
                switch (notesSettings.SendingOption)
                {
                    case SESIONS_SAVE_SETTINGS.DONT_SAVE:
                        doc.SaveMessageOnSend = true;
                        doc.Send(false, ref items);
                        break;
                    case SESIONS_SAVE_SETTINGS.SAVE_MAIL:
                        doc.SaveMessageOnSend = true;
                        doc.Send(false, ref items);
                        break;
                    case SESIONS_SAVE_SETTINGS.SAVE_TO_DRAFTS:
                        doc.Save(false, false, true);
                        break;
                }
            }
            catch
            {	// Something wrong
            }
            finally
            {
                // Clean up
                try
                {
                    // Each release has its own try so one failed release does not skip the rest.
                    if (rti != null)
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(rti);
                }
                catch { }
                try
                {
                    if (doc != null)
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(doc);
                }
                catch { }
                try
                {
                    if (sess != null)
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(sess);
                }
                catch { }
            }
        }

        #endregion
    }
}
