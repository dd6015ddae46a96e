/*
 * Sends one message through an Outlook instance created over COM. It fills the recipients,
 * subject, plain or HTML body and attachments of a new mail item. When silent it sends the item
 * through Redemption's SafeMailItem; otherwise it shows the item to the user. Failures reach the
 * caller as an EmailEngineException, and both COM objects are released in finally.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Redemption;

namespace EmailEngines
{
    class OutlookEngine : IEmailEngine
    {

        #region IEmailEngine Members

        /// <summary>
        /// يرسل رسالة 
        /// </summary>
        /// <param name="silent">يشير إلى ما إذا كان سيكون الإرسال صامتا</param>
        /// <param name="from"></param>
        /// <param name="to">قائمة من العناوين</param>
        /// <param name="cc">عنوان نسخة إلى  قائمة من العنوان </param>
        /// <param name="bcc">عنوان نسخة مخفية  قائمة من العنوانين </param>
        /// <param name="subject">موضوع الرسالة الإلكترونية</param>
        /// <param name="body">جسم الرسالة الإلكترونية</param>
        /// <param name="attachments">قائمة بالملفات المرفقة</param>
        /// <param name="attDisplayNames">قائمة أسماء الملفات المرفقة</param>
        public void SendMessage(bool silent, string from, string[] to, string[] cc, string[] bcc, string subject, string body, string[] attachments, string[] attDisplayNames)
        {
            ApplicationClass outlook = null;
            MailItem eMail = null;
            try
            {
                outlook = new ApplicationClass(); 
                eMail = outlook.CreateItem(OlItemType.olMailItem) as MailItem;
                // Any non-empty To, CC or BCC list sets this. With none, a silent send fails, but
                // an interactive one still opens the window so the user can add addresses.
                bool haveRecipients = false;
                if (to != null && to.Length > 0)
                {
                    string s = "";
                    // Each address gets a trailing semicolon and Trim removes the last one, so
                    // {"a@x", "b@y"} becomes "a@x;b@y;" and then "a@x;b@y".
                    foreach (string s1 in to)
                        s += s1 + ";";
                    eMail.To = s.Trim(';');
                    haveRecipients = true;
                }
                if (cc != null && cc.Length > 0)
                {
                    string s = "";
                    foreach (string s1 in cc)
                        s += s1 + ";";
                    eMail.CC = s.Trim(';');
                    haveRecipients = true;
                }
                if (bcc != null && bcc.Length > 0)
                {
                    string s = "";
                    foreach (string s1 in bcc)
                        s += s1 + ";";
                    eMail.BCC = s.Trim(';');
                    haveRecipients = true;
                }
                // The plain Exception thrown here is caught below and rethrown as an
                // EmailEngineException with the general failure message, with this one kept as the
                // inner exception.
                if (!haveRecipients)
                {
                    if (silent) // no recipients in silent mode indicates an exception. 
                        throw new System.Exception(renteBex.Actions.Email.Properties.Resources.strRecipientMissing);
                }
                eMail.Subject = subject;
                // IsHtmlBody decides whether the text goes to HTMLBody or to Body.
                if (IsHtmlBody) // set body 
                    eMail.HTMLBody = body;
                else eMail.Body = body;

                // add attachments
                if (attachments != null && attachments.Length > 0)
                {
                    int iCount = 0;
                    foreach (string att in attachments)
                    {
                        object path = att;
                        object name = System.IO.Path.GetFileName(att);
                        // Display names replace file names only when there is exactly one per
                        // attachment. Otherwise each attachment shows the file part of its path,
                        // e.g. C:\in\a.txt shows "a.txt".
                        if (attDisplayNames != null && attDisplayNames.Length == attachments.Length)
                            name = attDisplayNames[iCount++];
                        object missing = System.Type.Missing;
                        object type = System.Type.Missing;
                        // Type and position are passed as omitted optional arguments. The name is
                        // passed here and is also set on DisplayName below.
                        Microsoft.Office.Interop.Outlook.Attachment iatt = eMail.Attachments.Add(path, type , missing, name);
                        iatt.DisplayName = (string) name;
                        // Each attachment's COM reference is released once its name is set,
                        // because it is not used again.
                        if (System.Runtime.InteropServices.Marshal.IsComObject(iatt))
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(iatt);
                    }
                }

                // sending the email 
                if (silent)
                {
                    SafeMailItem mailItem = new SafeMailItem();
                    mailItem.Item = eMail;
                    mailItem.Send();
                }
                else
                {
                    // Display(true) shows the message as a modal window, so this call returns only
                    // when the user closes it, and sending is left to the user.
                    eMail.Display(true);
                }

            }
            catch (EmailEngineException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new EmailEngineException(renteBex.Actions.Email.Properties.Resources.strFailedToSendMail,ex);
            }
            finally
            {
                // The null checks cover a failure before an object was created. IsComObject limits
                // the release to COM wrappers.
                if (eMail != null && System.Runtime.InteropServices.Marshal.IsComObject(eMail))
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(eMail);
                if (outlook != null && System.Runtime.InteropServices.Marshal.IsComObject(outlook))
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(outlook);
            }
        }

        /// <summary>
        /// يحدد اسم hحرك بريد الإلكتروني 
        /// </summary>
        public string Name
        {
            get {
                return "Outlook"; }
        }

        /// <summary>
        /// يشير إلى ما إذا كان جسم الرسالة هو صفحة ويب 
        /// </summary>
        public bool IsHtmlBody
        {
            get;
            set;
        }

        /// <summary>
        /// يحدد مقبض النافذة للمادة الأصلية
        /// </summary>
        public IntPtr HwndParent
        {
            get;
            set;
        }

        #endregion
    }
}
