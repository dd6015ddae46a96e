using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace EmailEngines.MAPI
{
    #region internal classes

    /// <summary>
    /// Layout must match the native Simple MAPI message structure field for field, since it is
    /// passed by reference.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct MapiMessage
    {
        public uint    ulReserved;             /* reserved for future use (must be 0) */
        public string  lpszSubject;            /* message subject (need not be NULL) */
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpszNoteText;          /* message text (need not be NULL) */
        public string  lpszMessageType;        /* message class (must be NULL) */
        [MarshalAs(UnmanagedType.LPStr)]
        public string  lpszDateReceived;       /* in YYYY/MM/DD HH:MM format (r/o) */
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpszConversationID;     /* conversation thread ID (read only) */
        public uint    flFlags;                /* unread,return rcpt for read (r/o) */
        public System.IntPtr   lpOriginator;           /* originator descriptor (read only) */
        public uint    nRecipCount;            /* number of recipients in message */
        public System.IntPtr   lpRecips;               /* recipient descriptors */
        public uint    nFileCount;             /* # of file attachments (r/o) */
        public System.IntPtr   lpFileDesc;             /* file attachment descriptors */
    }
    /// <summary>
    /// Written into unmanaged memory in order, one per attachment, with StructureToPtr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct MapiFileDesc
    {
        public uint    ulReserved;        /* reserved; must be 0 */
        public uint    flFlags;           /* flags */
        public uint    nPosition;         /* character in text to be replaced by attachment */
        public string  lpszPathName;      /* full path name of attachment file */
        public string  lpszFileName;      /* original file name (optional) */
        public System.IntPtr   lpFileType;        /* attachment file type (can be lpMapiFileTagExt) */
    }

    /// <summary>
    /// Each resolved recipient is copied out, its class set, and written into the recipients array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct MapiRecipient
    {
        public uint    ulReserved;        /* reserved for future use (M.B.Z.) */
        public uint    ulRecipClass;      /* recipient class */
        public string  lpszName;          /* formatted recipient address (unquoted) */
        public string  lpszAddress;       /* e.g. SMTP address for target recipient  */
        public uint    ulEIDSize;         /* size in bytes of entry ID */
        public System.IntPtr   lpEntryID;         /* system specific binary identifier */
    } 

    #endregion
    internal class MAPIEngine : IEmailEngine 
    {
        #region IEmailEngine Members

        /// <summary>
        /// يحدد اسم محرك البريد الإلكتروني 
        /// </summary>
        public string Name
        {
            get { return "MAPI"; }
        }

        /// <summary>
        /// يشير إلى ما إذا كان الجسم هو صفحة ويب 
        /// </summary>
        public bool IsHtmlBody
        {
            get;
            set;
        }

        /// <summary>
        /// يحدد مقبض النافذة للعنصر الرئيسي
        /// </summary>
        public IntPtr HwndParent{ get; set; }

        /// <summary>
        /// يرسل رسالة 
        /// </summary>
        /// <param name="silent">يشير إلى ما إذا كان الإرسال سيكون صامتا</param>
        /// <param name="from">حساب المرسل</param>
        /// <param name="to">قائمة بالوجهات</param>
        /// <param name="cc">قائمة بنسخة حتى تلقي</param>
        /// <param name="bcc">قائمة</param>
        /// <param name="subject">موضوع الرسالة</param>
        /// <param name="body">جسم الرسالة</param>
        /// <param name="attachments">قائمة من الملفات المرفقة</param>
        /// <param name="attDisplayNames">قائمة من أسماء عرض المرفقات</param>
        public void SendMessage(bool silent, string from, string[] to, string[] cc, string[] bcc,
            string subject, string body, string[] attachments, string[] attDisplayNames)
        {
            // pRecipients holds slots in the recipients array, pFiles slots in the file array,
            // pRecip buffers from MAPIResolveName; each is freed in its own way in finally.
            List<IntPtr> pRecipients = new List<IntPtr>();
            List<IntPtr> pFiles = new List<IntPtr>();
            List<IntPtr> pRecip = new List<IntPtr>();
            IntPtr pSession = IntPtr.Zero;   /* zero to use session of current user */
            // The window handle is narrowed to 32 bits for the MAPI UI parameter.
            uint uiLogon = (uint)((ulong)HwndParent);
            try
            {
                // Logon:
                int iLogonRet = MAPI.MAPILogon(uiLogon, null, null,
                    MAPI.MAPI_LOGON_UI | MAPI.MAPI_NEW_SESSION , 0, out pSession);
                // Logon failure is reported with its MAPI return code.
                if (iLogonRet != MAPI.SUCCESS_SUCCESS)
                    throw new EmailEngineException (string.Format (renteBex.Actions.Email.Properties.Resources.strFmtFailedToSendMail , iLogonRet));

                // Send mail:
 
                // Prepare the message for sending
                MapiMessage message = new MapiMessage();

                message.lpszNoteText = body;
                message.lpszSubject = subject;

                // Recipients. (Make safe for arrays equal to null)
                try
                {
                    int iRCount = 0;
                    if (to != null)
                        iRCount += to.Length;
                    if (cc != null)
                        iRCount += cc.Length;
                    if (bcc != null)
                        iRCount += bcc.Length;

                    // Counts addresses before resolving, so the block is sized for all of them;
                    // the count is set to the resolved ones after the loop.
                    message.nRecipCount = (uint)iRCount;

                    if (message.nRecipCount > 0)
                    {
                        // MAPIRecipDesc size:
                        int iRSize = Marshal.SizeOf(typeof(MapiRecipient));
                        message.lpRecips = Marshal.AllocHGlobal(iRSize * iRCount);
                        // Pointer arithmetic goes through long, which holds the address in a 64-bit
                        // process too.
                        long iRPtr = (long)message.lpRecips;
                        // Classes rise from TO: to gets TO, cc the next class, bcc the one after.
                        int iClass = (int)Classes.TO;
                        // The order to, cc, bcc must match the class sequence that iClass walks.
                        string[][] addresses = new string[][] { to, cc, bcc };
                        foreach (string[] strings in addresses)
                        {
                            if (strings != null)
                            {
                                foreach (string address in strings)
                                {
                                    IntPtr ptr;
                                    // Interactive sends may show a dialog to resolve an ambiguous
                                    // name; silent ones never do. Names that fail to resolve are
                                    // skipped.
                                    if (MAPI.MAPIResolveName(pSession, uiLogon, address,
                                        (uint)(!silent ? MAPI.MAPI_DIALOG : 0), 0, out ptr)
                                        == MAPI.SUCCESS_SUCCESS)
                                    {
                                        pRecip.Add(ptr);
                                        MapiRecipient recipient = (MapiRecipient)Marshal.PtrToStructure(ptr
                                            , typeof(MapiRecipient));
                                        recipient.ulRecipClass = (uint)iClass;
                                        // false because the target slot is fresh memory with no
                                        // old strings to free.
                                        Marshal.StructureToPtr(recipient, (IntPtr)iRPtr, false);
                                        pRecipients.Add((IntPtr)iRPtr);
                                        iRPtr += iRSize;
                                    }
                                }
                            }
                            // Advanced even for a null list so later lists still get their own
                            // class.
                            iClass++;
                        }
                        message.nRecipCount = (uint)pRecipients.Count;
                    }
                    // File Attachments
                    message.nFileCount = (uint)(attachments != null ? attachments.Length : 0);
                    if (message.nFileCount > 0)
                    {
                        // MAPIFileDesc size:
                        int iFDSize = Marshal.SizeOf(typeof(MapiFileDesc));
                        message.lpFileDesc = Marshal.AllocHGlobal(iFDSize * attachments.Length);
                        long iFDPtr = (long)message.lpFileDesc;

                        int iCount = 0;
                        foreach (string strAttachment in attachments)
                        {
                            MapiFileDesc fileDesc = new MapiFileDesc();
                            fileDesc.lpszFileName = Path.GetFileName(strAttachment);
                            if (attDisplayNames != null && attDisplayNames.Length == attachments.Length)
                                fileDesc.lpszFileName = attDisplayNames[iCount++];
                            fileDesc.lpszPathName = strAttachment;
                            // Tells MAPI the attachment has no place in the body text.
                            fileDesc.nPosition = 0xFFFFFFFF;	// The attachment position is not defined
                            Marshal.StructureToPtr(fileDesc, (IntPtr)iFDPtr, false);
                            pFiles.Add((IntPtr)iFDPtr);
                            iFDPtr += iFDSize;
                        }
                    }

                    // Checked after the arrays are built, so the finally block still frees them on
                    // this throw.
                    if (iRCount == 0)
                    {
                        if (silent)
                            throw new EmailEngineException (renteBex.Actions.Email.Properties.Resources.strRecipientMissing);
                    }

                    // With MAPI_DIALOG the user edits and sends the message in the client's
                    // window.
                    uint uiSend = MAPI.MAPISendMail(pSession, uiLogon,
                        ref message, (uint)(!silent ? MAPI.MAPI_DIALOG : 0), 0);

                    if (uiSend != MAPI.SUCCESS_SUCCESS)
                        throw new EmailEngineException (string.Format (renteBex.Actions.Email.Properties.Resources.strFmtFailedToSendMail1 , uiSend));
                }
                finally
                {
                    //Clean up allocated space:
                    foreach (IntPtr ptr in pRecipients)
                        Marshal.DestroyStructure(ptr, typeof(MapiRecipient));
                    foreach (IntPtr ptr in pFiles)
                        Marshal.DestroyStructure(ptr, typeof(MapiFileDesc));
                    // Checked before freeing, because neither block is allocated when its count is
                    // zero.
                    if (message.lpRecips != IntPtr.Zero)
                        Marshal.FreeHGlobal(message.lpRecips);
                    if (message.lpFileDesc != IntPtr.Zero)
                        Marshal.FreeHGlobal(message.lpFileDesc);
                    // Resolved recipient buffers belong to MAPI and are returned with
                    // MAPIFreeBuffer, not FreeHGlobal.
                    foreach (IntPtr ptr in pRecip)
                        MAPI.MAPIFreeBuffer(ptr);
                    // The session opened by the logon above ends here.
                    MAPI.MAPILogoff(pSession, uiLogon, 0, 0);
                }
            }
            catch (EmailEngineException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new EmailEngineException(renteBex.Actions.Email.Properties.Resources.strFailedToSendMail , ex);
            }
        }

        #endregion
    }
}
