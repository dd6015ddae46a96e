/*
 * Edits one e-mail configuration held in a ConfigParams object and exchanges it with the host as
 * XML. Load parses the stored XML into emailParams and FillEmailParams copies those values onto
 * the controls; reading the XML property runs SaveEMailParamsValues to copy the controls back
 * before serializing. The To, Cc and Bcc boxes suggest addresses from host-supplied history
 * arrays: typing fills lbHistory, and this control, registered as an application-wide message
 * filter, turns Enter and Tab into picking the highlighted entry. Handlers that open the address
 * book, search settings, body editor or file picker detach the filter for the dialog's lifetime
 * and reattach it afterwards, with filterCanceled covering the gap. When isConfig is false, Load
 * disables the tab contents and the Enable helpers stop changing the enabled state of the controls
 * they guard.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using Domino;
using MSEmailInterface;

namespace MivoVik
{
    public partial class MSEMailSettingsCtrl : UserControl, IMessageFilter
    {
        /// <summary>
        /// The single settings object this control edits. Load and the XML setter reload it, and it
        /// is handed to the search-settings and body-edit dialogs, which work on it directly.
        /// </summary>
        private ConfigParams emailParams = new ConfigParams();
        /// <summary>
        /// Last XML text set by the host or produced by the getter; Load parses it again, so a
        /// value set before Load is applied twice.
        /// </summary>
        private string xml = "";
        /// <summary>
        /// True by default. When false, Load disables every child of the four editing tabs, and the
        /// guarded enabling steps in FillEmailParams and the Enable helpers are skipped.
        /// </summary>
        private bool isConfig = true;
        private string appTitle = "";
        private string appVersion = "";
        /// <summary>
        /// Saved screen position of the body editor; (0,0) means none saved, and the editor then
        /// opens centered.
        /// </summary>
        private System.Drawing.Point bodyPos = new System.Drawing.Point(0, 0);
        private System.Drawing.Size bodySize = new System.Drawing.Size(0, 0);
        /// <summary>
        /// Set by each recipient box's PreviewKeyDown: false when Ctrl, Shift or Alt was held, so
        /// text changes made with those keys do not open the suggestion list.
        /// </summary>
        private bool pureChar = true;
        /// <summary>
        /// Recipient box that last received focus; history picks are inserted into it, and its Name
        /// decides which history array a Delete key removes from.
        /// </summary>
        private TextBox lastTextBox;
        private bool bCanVisible = false;
        /// <summary>
        /// True while the XML setter refills the controls, so the resulting TextChanged events show
        /// no suggestions; FillEmailParams clears it at its end.
        /// </summary>
        private bool bFromSet = false;
        /// <summary>
        /// Known addresses for the To box, one address per element. Null disables suggestions for
        /// that box and stops SaveEMailParamsValues from collecting new addresses into it.
        /// </summary>
        private string[] historyTO;
        private string[] historyCC;
        private string[] historyBCC;
        /// <summary>
        /// Raised by user edits and by the radio and checkbox handlers, cleared only at the end of
        /// FillEmailParams.
        /// </summary>
        private bool isDirty = false;
        private bool showAbout = false;
        private bool showLotusSendingOption = false;
        private bool bodyMaximized = false;
        /// <summary>
        /// Makes PreFilterMessage pass every message straight through while the filter is meant to
        /// be detached.
        /// </summary>
        private bool filterCanceled = false;

        public MSEMailSettingsCtrl()
        {
            InitializeComponent();
            // The filter is removed only when the handle is really destroyed; during a handle
            // recreation RecreatingHandle is true and the registration is kept.
            HandleDestroyed += delegate(object sender, EventArgs e)
            {
                if (!RecreatingHandle)
                {
                    filterCanceled = true;
                    Application.RemoveMessageFilter(this);
                }
            };
        }

        private bool CanSendRedemption()
        {
            return true;
        }

        private void FillEmailParams()
        {
            txtServerName.Text = emailParams.lotusServerName;
            txtLotusPassword.Text = emailParams.lotusPassword;
            txtDatabaseFile.Text = emailParams.lotusDatabaseFile;

            cbHtml.Checked = emailParams.isHtmlBody;

            tbTo.Text = emailParams.to;
            tbCc.Text = emailParams.cc;
            tbBcc.Text = emailParams.bcc;

            textBoxSubject.Text = emailParams.subject;

            textBoxServer.Text = emailParams.smtpServer;
            textBoxPort.Text = emailParams.smtpPort;
            textBoxEMail.Text = emailParams.smtpAddress;
            textBoxPsw.Text = emailParams.smtpPassword;
            textBoxUser.Text = emailParams.smtpUser;
            checkBoxSsl.Checked = emailParams.smtpSsl;
            textBoxTest.Text = emailParams.smtpTest;

            // Old rows are removed one at a time so the grid holds exactly the loaded list; empty
            // paths are skipped below.
            while (dgvAtt.Rows.Count > 0)
            {
                dgvAtt.Rows.RemoveAt(0);
            }
            if (emailParams.attachments != null)
            {
                DataGridViewRow dgvrAdd;
                foreach (string file in emailParams.attachments)
                {
                    if (file.Length > 0)
                    {
                        dgvrAdd = dgvAtt.Rows[dgvAtt.Rows.Add()];
                        dgvrAdd.Cells[0].Value = file;
                    }
                }
            }

            cbZip.Checked = emailParams.zip;
            cbShowOriginalEmailDialog.Checked = emailParams.bUseOriginalEMailDlg;

            cbInteractive.Checked = emailParams.bInteractive;
            // In config mode the checkbox for showing the original dialog is usable only while
            // interactive sending is on.
            if (isConfig)
            {
                if (cbInteractive.Checked)
                {
                    cbShowOriginalEmailDialog.Enabled = true;
                }
                else
                {
                    cbShowOriginalEmailDialog.Enabled = false;
                }
            }
            if (!CanSendRedemption())
            {
                if (isConfig)
                {
                    rbOL.Enabled = false;
                }
                if (emailParams.emailEngine == EmailEngine.Outlook)
                {
                    emailParams.emailEngine = EmailEngine.MAPI;
                }
            }
            // Any engine value other than Outlook, SMTP or MAPI selects the Lotus radio button.
            if (emailParams.emailEngine == EmailEngine.Outlook)
            {
                rbOL.Checked = true;
            }
            else if (emailParams.emailEngine == EmailEngine.SMTP)
            {
                rbSMTP.Checked = true;
            }
            else if (emailParams.emailEngine == EmailEngine.MAPI)
            {
                rbMAPI.Checked = true;
            }
            else
            {
                rbLotus.Checked = true;
            }
            // Called explicitly because assigning Checked to a radio button that is already
            // checked raises no CheckedChanged, so the handlers would not run.
            EnableOptions();

            cbSearchEmails.Checked = emailParams.searchEmail;

            // Cleared after all assignments above, since the text, radio and checkbox handlers
            // they trigger set isDirty to true.
            isDirty = false;

            EnableSearchEmails();

            bFromSet = false;
        }

        /// <summary>
        /// Splits a recipient string on ';', dropping empty pieces, and appends each piece not
        /// already in the list, compared case-insensitively. Pieces are not trimmed, so " b@y" and
        /// "b@y" count as different. Example: list {"a@x"} and history "A@X;b@y;b@y" adds only
        /// "b@y"; its second copy is caught because the check includes entries added in this call.
        /// A null list makes the call do nothing.
        /// </summary>
        private static void GetHistory(String history, ref List<String> historyList, bool removeBeforeAdd)
        {
            if (historyList == null)
                return;

            string[] historySingle = history.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            bool bFound;

            foreach (String hist in historySingle)
            {
                bFound = true;
                foreach (String str in historyList)
                {
                    if (hist.ToLower() == str.ToLower())
                    {
                        bFound = false;
                    }
                }
                if (bFound)
                    historyList.Add(hist);
            }
        }

        /// <summary>
        /// Copies every control's value back into emailParams; each control is null-checked before
        /// it is read.
        /// </summary>
        private void SaveEMailParamsValues()
        {
            // The engine becomes Lotus whenever none of the other three radio buttons is checked.
            if ((rbOL != null) && (rbMAPI != null) && (rbSMTP != null))
            {
                if (rbOL.Checked == true)
                {
                    emailParams.emailEngine = EmailEngine.Outlook;
                }
                else if (rbMAPI.Checked == true)
                {
                    emailParams.emailEngine = EmailEngine.MAPI;
                }
                else if (rbSMTP.Checked == true)
                {
                    emailParams.emailEngine = EmailEngine.SMTP;
                }
                else
                {
                    emailParams.emailEngine = EmailEngine.Lotus;
                }
            }
            if (cbHtml != null)
                emailParams.isHtmlBody = cbHtml.Checked;
            if (tbTo != null)
                emailParams.to = tbTo.Text;
            if (tbCc != null)
                emailParams.cc = tbCc.Text;
            if (tbBcc != null)
                emailParams.bcc = tbBcc.Text;
            // Each recipient string is merged into its history array, so reading the XML property
            // can grow HistoryTO, HistoryCC and HistoryBCC.
            List<String> histList = null;
            if (historyTO != null)
                histList = new List<String>(historyTO);
            if (tbTo != null)
                GetHistory(tbTo.Text, ref histList, true);
            if (histList != null)
                historyTO = histList.ToArray();
            if (historyCC != null)
                histList = new List<String>(historyCC);
            if (tbCc != null)
                GetHistory(tbCc.Text, ref histList, true);
            if (histList != null)
                historyCC = histList.ToArray();
            if (historyBCC != null)
                histList = new List<String>(historyBCC);
            if (tbBcc != null)
                GetHistory(tbBcc.Text, ref histList, true);
            if (histList != null)
                historyBCC = histList.ToArray();

            if (textBoxSubject != null)
                emailParams.subject = textBoxSubject.Text;

            if (textBoxServer != null)
                emailParams.smtpServer = textBoxServer.Text;
            if (textBoxPort != null)
                emailParams.smtpPort = textBoxPort.Text;
            if (textBoxEMail != null)
                emailParams.smtpAddress = textBoxEMail.Text;
            if (textBoxPsw != null)
                emailParams.smtpPassword = textBoxPsw.Text;
            if (textBoxUser != null)
                emailParams.smtpUser = textBoxUser.Text;
            if (checkBoxSsl != null)
                emailParams.smtpSsl = checkBoxSsl.Checked;
            if (textBoxTest != null)
                emailParams.smtpTest = textBoxTest.Text;

            // The attachment list is rebuilt from the grid, keeping only non-empty paths that
            // exist on disk at this moment; rows naming missing files are dropped without notice.
            emailParams.RemoveAttachments();
            if (dgvAtt != null)
            {
                if (dgvAtt.Rows.Count > 0)
                {
                    foreach (DataGridViewRow dgvr in dgvAtt.Rows)
                    {
                        String file = dgvr.Cells[0].Value.ToString();
                        if (file.Length > 0)
                        {
                            if (File.Exists(file))
                                emailParams.attachments.Add(file);
                        }
                    }
                }
            }
            if (cbZip != null)
                emailParams.zip = cbZip.Checked;
            if (cbShowOriginalEmailDialog != null)
                emailParams.bUseOriginalEMailDlg = cbShowOriginalEmailDialog.Checked;
            if (cbSearchEmails != null)
                emailParams.searchEmail = cbSearchEmails.Checked;

            if (cbInteractive != null)
                emailParams.bInteractive = cbInteractive.Checked;

            if (txtDatabaseFile != null)
                emailParams.lotusDatabaseFile = txtDatabaseFile.Text;
            if (txtLotusPassword != null)
                emailParams.lotusPassword = txtLotusPassword.Text;
            // The Lotus sending option is the combo's index when the combo is visible and has a
            // selection, otherwise 0.
            if (cbSendingOption != null)
                if (cbSendingOption.Visible)
                    emailParams.lotusSendingOption = cbSendingOption.SelectedIndex >= 0 ? cbSendingOption.SelectedIndex : 0;
                else
                    emailParams.lotusSendingOption = 0;
            if (txtServerName != null)
                emailParams.lotusServerName = txtServerName.Text;
        }

        /// <summary>
        /// Works only with the Outlook engine selected. The current box contents are passed in so
        /// entries picked in the address book are appended, and the boxes are replaced only when
        /// the lookup reports success.
        /// </summary>
        private void btContacts_Click(object sender, EventArgs e)
        {
            if (!rbOL.Checked)
                return;

            filterCanceled = true;
            Application.RemoveMessageFilter(this);
            String TOAdresses = tbTo.Text;
            String CCAdresses = tbCc.Text;
            String BCCAdresses = tbBcc.Text;
            bool bRes = GetRDOAddresses(Handle, ref TOAdresses, ref CCAdresses, ref BCCAdresses);
            if (bRes == true)
            {
                tbTo.Text = TOAdresses;
                tbCc.Text = CCAdresses;
                tbBcc.Text = BCCAdresses;
            }
            Application.AddMessageFilter(this);
            filterCanceled = false;
        }

        /// <summary>
        /// Flattens a distribution list recursively: entries with Members contribute their nested
        /// addresses, the others their SMTPAddress, all joined with ';'. Example: entry a@x
        /// followed by a group holding b@y and c@z gives "a@x;b@y;c@z".
        /// </summary>
        internal static String GetMembersAddresses(Redemption.RDOAddressEntries members)
        {
            string list = "";
            foreach (Redemption.RDOAddressEntry addEntry in members)
            {
                string add = "";
                if (addEntry.Members == null)
                {
                    add = addEntry.SMTPAddress;
                }
                else
                {
                    add = GetMembersAddresses(addEntry.Members);
                }
                if (list == "")
                {
                    list = add;
                }
                else
                {
                    list = list + ";" + add;
                }
            }
            return list;
        }

        /// <summary>
        /// A null entry gives an empty string; a list entry expands to all member addresses,
        /// anything else to its single SMTP address.
        /// </summary>
        internal static String GetAdresses(Redemption.RDOAddressEntry addEntry)
        {
            if (addEntry == null)
            {
                return "";
            }
            if (addEntry.Members != null)
            {
                return GetMembersAddresses(addEntry.Members);
            }
            else
            {
                return addEntry.SMTPAddress;
            }
        }

        /// <summary>
        /// Shows the Redemption address book and appends the picks to the three ref strings. It
        /// returns false when Redemption use is off, or when the session, the default Outbox folder
        /// or a new item in it cannot be obtained; each step swallows its exception, so failure
        /// shows up only as a null check. When the dialog returns no recipients the strings stay
        /// unchanged and the result is still true.
        /// </summary>
        internal static bool GetRDOAddresses(IntPtr parentHandle, ref string TOaddress, ref string CCaddress, ref string BCCaddress)
        {
            if (!EMail.useRedemption)
                return false;
            Redemption.RDOSession rdosession = null;
            try
            {
                rdosession = new Redemption.RDOSession();
            }
            catch { }
            if (rdosession == null)
                return false;
            try
            {
                rdosession.Logon(null, null, null, null, null, null);
            }
            catch { }
            Redemption.RDOFolder contactFolder = null;
            try
            {
                contactFolder = rdosession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderOutbox);
            }
            catch { }
            if (contactFolder == null)
            {
                rdosession.Logoff();
                return false;
            }
            Redemption.RDOMail msg = null;
            try
            {
                // A new item in the Outbox provides the recipient collection that the address-book
                // dialog starts from and edits.
                msg = (Redemption.RDOMail)contactFolder.Items.Add(null);
            }
            catch { }
            if (msg == null)
            {
                rdosession.Logoff();
                return false;
            }
            try
            {
                msg.Recipients.ResolveAll(false, IntPtr.Zero);
            }
            catch { }
            Redemption.RDORecipients newRecs = null;
            try
            {
                // Three recipient wells labelled To, CC and BCC; the parent handle makes the
                // dialog owned by this control's window.
                newRecs = rdosession.AddressBook.ShowAddressBook(msg.Recipients, "Adresses", false, false, 3, "To", "CC", "BCC", parentHandle);
            }
            catch { }
            if (newRecs != null)
            {
                string newTOAdd = TOaddress;
                string newCCAdd = CCaddress;
                string newBCCAdd = BCCaddress;
                foreach (Redemption.RDORecipient newRec in newRecs)
                {
                    if (newRec.Address == null)
                    {
                        newRec.Resolve(false, null);
                    }
                    // Recipients that still have no address after Resolve are skipped unless they
                    // have no address entry at all or are distribution lists.
                    if ((newRec.AddressEntry == null) || (newRec.AddressEntry.Members != null) || (newRec.Address != null))
                    {
                        string add = GetAdresses(newRec.AddressEntry);
                        // Trailing ';' are trimmed before appending so the joins never double up.
                        // Example: TOaddress "a@x;" plus a Type 1 pick b@y gives "a@x;b@y;"; Types
                        // 2 and 3 go to the CC and BCC strings the same way.
                        newTOAdd = newTOAdd.TrimEnd(new char[] { ';' });
                        if (newRec.Type == 1)
                        {
                            if (newTOAdd.Length == 0)
                            {
                                newTOAdd = add + ";";
                            }
                            else
                            {
                                newTOAdd = newTOAdd + ";" + add + ";";
                            }
                        }
                        if (newRec.Type == 2)
                        {
                            newCCAdd = newCCAdd.TrimEnd(new char[] { ';' });
                            if (newCCAdd.Length == 0)
                            {
                                newCCAdd = add + ";";
                            }
                            else
                            {
                                newCCAdd = newCCAdd + ";" + add + ";";
                            }
                        }
                        if (newRec.Type == 3)
                        {
                            newBCCAdd = newBCCAdd.TrimEnd(new char[] { ';' });
                            if (newBCCAdd.Length == 0)
                            {
                                newBCCAdd = add + ";";
                            }
                            else
                            {
                                newBCCAdd = newBCCAdd + ";" + add + ";";
                            }
                        }
                    }
                }
                TOaddress = newTOAdd;
                CCaddress = newCCAdd;
                BCCaddress = newBCCAdd;
            }
            try
            {
                rdosession.Logoff();
            }
            catch { }
            // Logoff failures are ignored and the lookup counts as successful.
            return true;
        }

        /// <summary>
        /// Hides suggestions that belong to the previously focused box, so a pick cannot land in
        /// the wrong field.
        /// </summary>
        private void tbTo_Enter(object sender, EventArgs e)
        {
            lastTextBox = tbTo;
            lbHistory.Visible = false;
        }

        /// <summary>
        /// Moves the selection forward with wrap-around; from no selection (-1) it goes to 0, and
        /// with three items index 2 wraps to 0.
        /// </summary>
        private void HistoryArrowDown()
        {
            if (lbHistory.Items.Count > 0)
            {
                int inx = lbHistory.SelectedIndex;
                inx++;
                if (inx >= lbHistory.Items.Count)
                    inx = 0;
                lbHistory.SelectedIndex = inx;
            }
        }

        /// <summary>
        /// Moves the selection back with wrap-around; from no selection -1 becomes -2, which wraps
        /// to the last item.
        /// </summary>
        private void HistoryArrowUp()
        {
            if (lbHistory.Items.Count > 0)
            {
                int inx = lbHistory.SelectedIndex;
                inx--;
                if (inx < 0)
                    inx = lbHistory.Items.Count - 1;
                lbHistory.SelectedIndex = inx;
            }

        }

        /// <summary>
        /// Key value 40 steps to the next suggestion and 38 to the previous one while focus stays
        /// in the text box; the other two recipient boxes use the same logic.
        /// </summary>
        private void tbTo_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control || e.Shift || e.Alt)
            {
                pureChar = false;
            }
            else
            {
                pureChar = true;
            }
            if (e.KeyValue == 40)
            {
                HistoryArrowDown();
            }
            if (e.KeyValue == 38)
            {
                HistoryArrowUp();
            }
        }

        /// <summary>
        /// Case-insensitive prefix match; entries shorter than the prefix are skipped before
        /// Substring, which would otherwise throw. Example: "jo" matches "John@x" but not "ajo@x".
        /// </summary>
        private List<string> FindAll(List<string> list, string beginWith)
        {
            List<string> foundList = new List<string>();

            foreach (string s in list)
            {
                if (s.Length < beginWith.Length)
                {
                    continue;
                }

                string sub = s.Substring(0, beginWith.Length);
                if (sub.ToLower() == beginWith.ToLower())
                {
                    foundList.Add(s);
                }
            }

            return foundList;
        }

        /// <summary>
        /// Refills lbHistory with the history entries starting with firstChars and shows the list
        /// just under tbField, or hides it when nothing matches. With an empty prefix, an empty
        /// history or bFromSet set, it returns before touching the list, so its visibility stays as
        /// it was. The list is Sorted, so matches appear alphabetically, not in history order.
        /// </summary>
        private void ShowAddresses(TextBox tbField, String firstChars, List<String> historyAdresses)
        {
            if (firstChars.Length == 0)
                return;
            if (historyAdresses.Count == 0)
                return;
            if (bFromSet)
                return;
            List<string> list = FindAll(historyAdresses, firstChars);
            while (lbHistory.Items.Count > 0)
            {
                lbHistory.Items.RemoveAt(0);
            }
            foreach (string s in list)
            {
                lbHistory.Items.Add(s);
            }
            bCanVisible = true;
            if (lbHistory.Items.Count == 0)
            {
                bCanVisible = false;
            }
            if (bCanVisible)
            {
                // lbHistory and the recipient boxes share tabRecipients as parent, so the box's
                // coordinates place the list directly below it.
                lbHistory.Top = tbField.Bottom + 1;
                lbHistory.Left = tbField.Left;
                lbHistory.Visible = true;
            }
            else
            {
                lbHistory.Visible = false;
            }
        }

        private void tbTo_TextChanged(object sender, EventArgs e)
        {
            isDirty = true;
            if (pureChar)
            {
                // Only the segment after the last ';' is matched. Example: "a@x;jo" gives "jo".
                // Because the test is nl > 0, a ';' at index 0 is not a separator, and after a
                // trailing ';' the segment is empty and the list is left unchanged.
                int nl = tbTo.Text.LastIndexOf(";");
                String lastAddress = "";
                if (nl > 0)
                {
                    lastAddress = tbTo.Text.Substring(nl + 1);
                }
                else
                {
                    lastAddress = tbTo.Text;
                }
                if (historyTO != null)
                {
                    ShowAddresses(tbTo, lastAddress, new List<string>(historyTO));
                }
            }
        }

        private void tbCc_Enter(object sender, EventArgs e)
        {
            lbHistory.Visible = false;
            lastTextBox = tbCc;
        }

        private void tbCc_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control || e.Shift || e.Alt)
            {
                pureChar = false;
            }
            else
            {
                pureChar = true;
            }
            if (e.KeyValue == 40)
            {
                HistoryArrowDown();
            }
            if (e.KeyValue == 38)
            {
                HistoryArrowUp();
            }
        }

        private void tbCc_TextChanged(object sender, EventArgs e)
        {
            isDirty = true;
            if (pureChar)
            {
                int nl = tbCc.Text.LastIndexOf(";");
                String lastAddress = "";
                if (nl > 0)
                {
                    lastAddress = tbCc.Text.Substring(nl + 1);
                }
                else
                {
                    lastAddress = tbCc.Text;
                }
                if (historyCC != null)
                {
                    ShowAddresses(tbCc, lastAddress, new List<string>(historyCC));
                }
            }
        }

        private void tbBcc_Enter(object sender, EventArgs e)
        {
            lbHistory.Visible = false;
            lastTextBox = tbBcc;
        }

        private void tbBcc_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control || e.Shift || e.Alt)
            {
                pureChar = false;
            }
            else
            {
                pureChar = true;
            }
            if (e.KeyValue == 40)
            {
                HistoryArrowDown();
            }
            if (e.KeyValue == 38)
            {
                HistoryArrowUp();
            }
        }

        private void tbBcc_TextChanged(object sender, EventArgs e)
        {
            isDirty = true;
            if (pureChar)
            {
                int nl = tbBcc.Text.LastIndexOf(";");
                String lastAddress = "";
                if (nl > 0)
                {
                    lastAddress = tbBcc.Text.Substring(nl + 1);
                }
                else
                {
                    lastAddress = tbBcc.Text;
                }
                if (historyBCC != null)
                {
                    ShowAddresses(tbBcc, lastAddress, new List<string>(historyBCC));
                }
            }
        }

        /// <summary>
        /// Replaces the partial segment after the last ';' with the chosen address and a closing
        /// ';'. Example: "a@x;jo" plus "john@y" gives "a@x;john@y;"; text without ';' is replaced
        /// entirely by "john@y;". An empty box gets the bare address and returns before the caret
        /// is moved. The trailing ';' leaves an empty last segment, so the TextChanged this
        /// assignment raises shows no new suggestions.
        /// </summary>
        internal static void AddAdress(String address, ref TextBox tbField)
        {
            if (address == null)
                return;
            if (address.Length == 0)
                return;
            if (tbField.Text.Length == 0)
            {
                tbField.Text = address;
                return;
            }
            else
            {
                int nl = tbField.Text.LastIndexOf(";");
                if (nl >= 0)
                {
                    tbField.Text = tbField.Text.Substring(0, nl + 1) + address + ";";
                }
                else
                {
                    tbField.Text = address + ";";
                }
            }
            tbField.SelectionStart = tbField.Text.Length;
            tbField.SelectionLength = 0;
        }

        private void lbHistory_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((lastTextBox != null) && (lbHistory.SelectedItem != null))
            {
                // SelectedItem is null when a double-click lands on empty list space, so nothing
                // is inserted then.
                AddAdress(lbHistory.SelectedItem.ToString(), ref lastTextBox);
                // The list is hidden and focus goes back to the box so typing continues there.
                lbHistory.Visible = false;
                lastTextBox.Focus();
            }
        }

        /// <summary>
        /// Chooses the history array by matching the box's control name case-insensitively; an
        /// unknown name or a null array does nothing. List.Remove drops only the first entry that
        /// matches exactly, including case.
        /// </summary>
        private void DeleteHistory(string nameHist, string addr)
        {
            String[] currHistory = null;
            if (nameHist.ToLower() == "tbTo".ToLower())
            {
                currHistory = historyTO;
            }
            if (nameHist.ToLower() == "tbCc".ToLower())
            {
                currHistory = historyCC;
            }
            if (nameHist.ToLower() == "tbBcc".ToLower())
            {
                currHistory = historyBCC;
            }
            if (currHistory == null)
                return;
            List<string> lsHistory = new List<string>(currHistory);
            lsHistory.Remove(addr);
            currHistory = lsHistory.ToArray();
            if (nameHist.ToLower() == "tbTo".ToLower())
                historyTO = currHistory;
            if (nameHist.ToLower() == "tbCc".ToLower())
                historyCC = currHistory;
            if (nameHist.ToLower() == "tbBcc".ToLower())
                historyBCC = currHistory;
        }

        /// <summary>
        /// Delete removes the highlighted suggestion from the list and from the matching history
        /// array. The selection stays at the same index, or moves to the new last item; when the
        /// list empties it is hidden and focus returns to the recipient box.
        /// </summary>
        private void lbHistory_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) && (lbHistory.SelectedIndex >= 0))
            {
                int inx = lbHistory.SelectedIndex;
                string sAddress = lbHistory.SelectedItem.ToString();
                lbHistory.Items.RemoveAt(lbHistory.SelectedIndex);
                DeleteHistory(lastTextBox.Name, sAddress);
                if (lbHistory.Items.Count > 0)
                {
                    if (inx >= lbHistory.Items.Count)
                    {
                        inx = lbHistory.Items.Count - 1;
                    }
                    lbHistory.SelectedIndex = inx;
                }
                else
                {
                    lbHistory.Visible = false;
                    if (lastTextBox != null)
                        lastTextBox.Focus();
                }
            }
        }

        private void EnableSearchEmails()
        {
            if (isConfig)
            {
                if (cbSearchEmails.Checked == true)
                {
                    btSearchEmailSettings.Enabled = true;
                }
                else
                {
                    btSearchEmailSettings.Enabled = false;
                }
            }
        }

        private void cbSearchEmails_CheckedChanged(object sender, EventArgs e)
        {
            EnableSearchEmails();
        }

        /// <summary>
        /// The dialog edits emailParams itself; only an OK result marks the control dirty.
        /// </summary>
        private void btSearchEmailSettings_Click(object sender, EventArgs e)
        {
            EMailSearchSettings mailSearchSettings = new EMailSearchSettings();
            mailSearchSettings.emailparams = emailParams;
            filterCanceled = true;
            Application.RemoveMessageFilter(this);
            if (mailSearchSettings.ShowDialog() == DialogResult.OK)
            {
                isDirty = true;
            }
            Application.AddMessageFilter(this);
            filterCanceled = false;
        }

        private void textBoxSubject_TextChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        /// <summary>
        /// The context menu opens below and to the left of the button's bottom-right corner.
        /// </summary>
        private void buttonProc_Click(object sender, EventArgs e)
        {
            System.Drawing.Point p = new System.Drawing.Point(buttonProc.Right, buttonProc.Bottom);
            ctxMenuStripPerc.Show(this.PointToScreen(p), ToolStripDropDownDirection.BelowLeft);
        }

        /// <summary>
        /// Inserts mText into the subject at the caret, replacing any selected text, and moves the
        /// caret to just after the inserted text. Example: "Report" with "port" selected (start 2,
        /// length 4) and mText "X" gives "ReX" with the caret at 3. A negative SelectionStart is
        /// treated as the end of the text. Focus returns to the subject even when mText is empty.
        /// </summary>
        private void AddMenuItem(String mText)
        {
            if (mText.Length > 0)
            {
                int nStart = this.textBoxSubject.SelectionStart;
                int nLength = this.textBoxSubject.SelectionLength;
                if (nStart < 0)
                {
                    nStart = this.textBoxSubject.Text.Length;
                    nLength = 0;
                }
                this.textBoxSubject.Text = this.textBoxSubject.Text.Substring(0, nStart) +
                    mText + this.textBoxSubject.Text.Substring(nStart + nLength);
                this.textBoxSubject.SelectionStart = nStart + mText.Length;
                this.textBoxSubject.SelectionLength = 0;
                isDirty = true;
            }
            textBoxSubject.Focus();
        }

        private void toolStripMenuItemDate_Click(object sender, EventArgs e)
        {
            // The text inserted is the menu item's own display text, applied from resources, so
            // each of the six items inserts its own label.
            String newText = ((ToolStripMenuItem)sender).Text;
            AddMenuItem(newText);
        }

        private void toolStripMenuItemTime_Click(object sender, EventArgs e)
        {
            String newText = ((ToolStripMenuItem)sender).Text;
            AddMenuItem(newText);
        }

        private void toolStripMenuItemWS_Click(object sender, EventArgs e)
        {
            String newText = ((ToolStripMenuItem)sender).Text;
            AddMenuItem(newText);
        }

        private void toolStripMenuItemUser_Click(object sender, EventArgs e)
        {
            String newText = ((ToolStripMenuItem)sender).Text;
            AddMenuItem(newText);
        }

        private void toolStripMenuItemAttName_Click(object sender, EventArgs e)
        {
            String newText = ((ToolStripMenuItem)sender).Text;
            AddMenuItem(newText);
        }

        private void toolStripMenuItemAttCount_Click(object sender, EventArgs e)
        {
            String newText = ((ToolStripMenuItem)sender).Text;
            AddMenuItem(newText);
        }

        private void EnableBodyTemplate()
        {
        }

        private void cbHtml_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lets the host keep the body editor's position between sessions; see bodyPos for the
        /// (0,0) rule.
        /// </summary>
        public System.Drawing.Point BodyPos
        {
            get { return bodyPos; }
            set { bodyPos = value; }
        }

        public System.Drawing.Size BodySize
        {
            get { return bodySize; }
            set { bodySize = value; }
        }

        public bool BodyMaximized
        {
            get { return bodyMaximized; }
            set { bodyMaximized = value; }
        }

        /// <summary>
        /// Opens the body editor on emailParams in HTML or plain mode according to cbHtml,
        /// restoring the saved geometry when a position was stored. After the editor closes, its
        /// position, maximized flag and size are read back; the size is derived from its edges,
        /// e.g. Left 100 and Right 700 give a width of 600.
        /// </summary>
        private void bBodyTemplate_Click(object sender, EventArgs e)
        {
            filterCanceled = true;
            Application.RemoveMessageFilter(this);
            EMailBodyEdit emailBodyEdit = new EMailBodyEdit(emailParams, cbHtml.Checked);
            emailBodyEdit.appTitle = appTitle;
            emailBodyEdit.appVersion = appVersion;
            if ((bodyPos.X == 0) && (bodyPos.Y == 0))
            {
                emailBodyEdit.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                emailBodyEdit.StartPosition = FormStartPosition.Manual;
                emailBodyEdit.Left = bodyPos.X;
                emailBodyEdit.Top = bodyPos.Y;
                emailBodyEdit.Width = bodySize.Width;
                emailBodyEdit.Height = bodySize.Height;
            }
            emailBodyEdit.isMaximized = bodyMaximized;
            emailBodyEdit.ShowDialog();
            bodyPos.X = emailBodyEdit.Left;
            bodyPos.Y = emailBodyEdit.Top;
            bodyMaximized = emailBodyEdit.isMaximized;
            bodySize.Width = emailBodyEdit.Right - emailBodyEdit.Left;
            bodySize.Height = emailBodyEdit.Bottom - emailBodyEdit.Top;
            EbxBodyHtml = emailParams.bodyHtml;
            Application.AddMessageFilter(this);
            filterCanceled = false;
        }

        /// <summary>
        /// Opens each selected attachment through the shell with Process.Start; a failure for one
        /// file shows its message and the loop continues with the next.
        /// </summary>
        private void dgvAtt_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            List<DataGridViewRow> lsDGVR = new List<DataGridViewRow>();
            foreach (DataGridViewRow dgvr1 in dgvAtt.SelectedRows)
            {
                lsDGVR.Add(dgvr1);
            }
            foreach (DataGridViewRow dgvr in lsDGVR)
            {
                String file = dgvr.Cells[0].Value.ToString();
                try
                {
                    System.Diagnostics.Process.Start(file);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, appTitle);
                }
            }
        }

        /// <summary>
        /// Dropped folders are rejected and named in a message. Every other path, including one
        /// that exists as neither file nor folder, is added as a row; such rows are dropped later
        /// by the File.Exists check when saving.
        /// </summary>
        private void dgvAtt_DragDrop(object sender, DragEventArgs e)
        {
            List<String> notFiles = new List<string>();
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                string[] filePaths = (string[])(e.Data.GetData(DataFormats.FileDrop));
                if (filePaths != null)
                {
                    foreach (String file in filePaths)
                    {
                        FileInfo fi = new FileInfo(file);
                        DirectoryInfo di = new DirectoryInfo(file);
                        if (di.Exists && (fi.Exists == false))
                        {
                            notFiles.Add(di.Name);
                        }
                        else
                        {
                            DataGridViewRow dgvrAdd;
                            dgvrAdd = dgvAtt.Rows[dgvAtt.Rows.Add()];
                            dgvrAdd.Cells[0].Value = file;
                            isDirty = true;
                        }
                    }
                }
            }
            // One folder uses the singular resource text; several are joined as "<<A>>,<<B>>" with
            // the trailing comma trimmed, followed by the plural text.
            if (notFiles.Count > 0)
            {
                if (notFiles.Count == 1) // 1 folder
                {
                    MessageBox.Show(ResourceEMailCtrl.OnlyFiles1 + "\n<<" + notFiles[0] + ">> " + ResourceEMailCtrl.OnlyFiles2, appTitle);
                }
                else // more folders
                {
                    String strFolders = "";
                    foreach (String str in notFiles)
                    {
                        strFolders = strFolders + "<<" + str + ">>,";
                    }
                    strFolders = strFolders.TrimEnd(new char[] { ',' });
                    MessageBox.Show(ResourceEMailCtrl.OnlyFiles1 + "\n" + strFolders + " " + ResourceEMailCtrl.OnlyFiles3, appTitle);
                }
            }
        }

        /// <summary>
        /// Only file drops get the Copy effect from these two handlers; DragOver repeats the test
        /// because the effect is evaluated again while the pointer moves.
        /// </summary>
        private void dgvAtt_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void dgvAtt_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void cbZip_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        /// <summary>
        /// Paths are not checked for duplicates, so the same file can appear in several rows and be
        /// saved more than once.
        /// </summary>
        private void buttonAddAtt_Click(object sender, EventArgs e)
        {
            filterCanceled = true;
            Application.RemoveMessageFilter(this);
            OpenFileDialog of = new OpenFileDialog();
            of.Multiselect = true;
            if (of.ShowDialog() == DialogResult.OK)
            {
                DataGridViewRow dgvrAdd;
                foreach (String file in of.FileNames)
                {
                    if (file.Length > 0)
                    {
                        dgvrAdd = dgvAtt.Rows[dgvAtt.Rows.Add()];
                        dgvrAdd.Cells[0].Value = file;
                        isDirty = true;
                    }
                }
            }
            Application.AddMessageFilter(this);
            filterCanceled = false;
        }

        private void buttonRemAtt_Click(object sender, EventArgs e)
        {
            filterCanceled = true;
            Application.RemoveMessageFilter(this);
            // Selected rows are copied to a list first because removing rows changes SelectedRows
            // while it would be enumerated.
            List<DataGridViewRow> lsDGVR = new List<DataGridViewRow>();
            foreach (DataGridViewRow dgvr1 in dgvAtt.SelectedRows)
            {
                lsDGVR.Add(dgvr1);
            }
            foreach (DataGridViewRow dgvr in lsDGVR)
            {
                dgvAtt.Rows.Remove(dgvr);
                isDirty = true;
            }
            Application.AddMessageFilter(this);
            filterCanceled = false;
        }

        /// <summary>
        /// With SMTP or Lotus selected, the show-original-dialog option is forced off and disabled;
        /// with the other engines it follows cbInteractive. Outside config mode nothing changes.
        /// </summary>
        private void EnableInteractive()
        {
            if (isConfig)
            {
                if ((rbSMTP.Checked == true) || (rbLotus.Checked == true))
                {
                    cbShowOriginalEmailDialog.Enabled = false;
                    cbShowOriginalEmailDialog.Checked = false;
                }
                else
                {
                    if (cbInteractive.Checked)
                    {
                        cbShowOriginalEmailDialog.Enabled = true;
                    }
                    else
                    {
                        cbShowOriginalEmailDialog.Enabled = false;
                    }
                }
            }
        }

        private void cbInteractive_CheckedChanged(object sender, EventArgs e)
        {
            EnableInteractive();
        }

        private void cbShowOriginalEmailDialog_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }
        private void EnableSmtp()
        {
            if (isConfig)
            {
                if (rbSMTP.Checked == true)
                {
                    gbSmtp.Enabled = true;
                }
                else
                {
                    gbSmtp.Enabled = false;
                }
            }
        }

        private void EnableMapi()
        {
            if (isConfig)
            {
                if (rbSMTP.Checked == true)
                {
                    gbSmtp.Enabled = true;
                }
                else
                {
                    gbSmtp.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Shows the settings group for the chosen engine and sets which options apply. Assignments
        /// inside each branch run after EnableInteractive and override what it set for
        /// cbShowOriginalEmailDialog. The MAPI branch also unchecks and disables HTML, so MAPI
        /// always saves a plain-text body flag. gbLotus takes gbSmtp's place on screen, as arranged
        /// in Load.
        /// </summary>
        private void EnableOptions()
        {
            EnableInteractive();
            if (rbOL.Checked == true)
            {
                EnableSmtp();
                if (isConfig)
                {
                    btContacts.Enabled = true;
                }
                gbSmtp.Visible = false;
                gbLotus.Visible = false;
                cbHtml.Enabled = true;
                cbShowOriginalEmailDialog.Enabled = true;
            }
            if (rbMAPI.Checked == true)
            {
                EnableMapi();
                if (isConfig)
                {
                    btContacts.Enabled = false;
                }
                gbSmtp.Visible = false;
                gbLotus.Visible = false;
                cbHtml.Checked = false;
                cbHtml.Enabled = false;
                cbShowOriginalEmailDialog.Enabled = true;
            }
            if (rbSMTP.Checked == true)
            {
                EnableSmtp();
                if (isConfig)
                {
                    btContacts.Enabled = false;
                }
                gbSmtp.Visible = true;
                gbLotus.Visible = false;
                cbHtml.Enabled = true;
                cbShowOriginalEmailDialog.Enabled = false;
                cbShowOriginalEmailDialog.Checked = false;
            }
            if (rbLotus.Checked == true)
            {
                EnableSmtp();
                if (isConfig)
                {
                    btContacts.Enabled = false;
                }
                gbSmtp.Visible = false;
                gbLotus.Visible = true;
                cbHtml.Enabled = true;
                cbShowOriginalEmailDialog.Enabled = false;
            }
        }

        /// <summary>
        /// A switch raises CheckedChanged on both the old and the new radio button, so
        /// EnableOptions runs twice; it depends only on the current states, so the second run gives
        /// the same result.
        /// </summary>
        private void rbOL_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
            EnableOptions();
        }

        private void rbMAPI_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
            EnableOptions();
        }

        private void rbLotus_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
            EnableOptions();
        }

        private void rbSMTP_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
            EnableOptions();
        }

        /// <summary>
        /// Opens the label's text through the shell, prefixing the http scheme when the text does
        /// not already contain it.
        /// </summary>
        private void lkAt_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (lkAt.Text.ToLower().IndexOf("http://") >= 0)
            {
                System.Diagnostics.Process.Start(lkAt.Text);
            }
            else
            {
                System.Diagnostics.Process.Start("http://" + lkAt.Text);
            }
        }

        private void telmeTix_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (telmeTix.Text.ToLower().IndexOf("http://") >= 0)
            {
                System.Diagnostics.Process.Start(telmeTix.Text);
            }
            else
            {
                System.Diagnostics.Process.Start("http://" + telmeTix.Text);
            }
        }

        /// <summary>
        /// Setup order matters here. The sending-option combo is configured before LoadXml runs, so
        /// it uses the value emailParams held beforehand, for example from an earlier XML set. The
        /// controls are disabled only after the XML is loaded, and the filter is registered last.
        /// With title "Tool" and version "2", the label reads "Tool (v2)".
        /// </summary>
        private void MSEMailSettingsCtrl_Load(object sender, EventArgs e)
        {
            if (!showAbout)
            {
                tabEmail.TabPages.Remove(tabAbout);
            }
            if (appTitle.Length > 0)
            {
                lAppNameV.Text = appTitle;
            }
            if (appVersion.Length > 0)
            {
                lAppNameV.Text = lAppNameV.Text + " (v" + appVersion + ")";
            }
            if (showLotusSendingOption)
            {
                lSendLotusOptions.Visible = true;
                cbSendingOption.Visible = true;
                // A stored index outside the combo's items falls back to the first item.
                if (emailParams.lotusSendingOption >= 0 && emailParams.lotusSendingOption < cbSendingOption.Items.Count)
                    cbSendingOption.SelectedIndex = emailParams.lotusSendingOption;
                else
                    cbSendingOption.SelectedIndex = 0;
            }
            else
            {
                lSendLotusOptions.Visible = false;
                cbSendingOption.Visible = false;
                cbSendingOption.SelectedIndex = 0;
            }
            emailParams.LoadXml(xml);
            if (!isConfig)
            {
                foreach (Control con in tabRecipients.Controls)
                {
                    con.Enabled = false;
                }
                foreach (Control con in tabAttachments.Controls)
                {
                    con.Enabled = false;
                }
                foreach (Control con in tabEmailSetts.Controls)
                {
                    con.Enabled = false;
                }
                foreach (Control con in tabMessage.Controls)
                {
                    con.Enabled = false;
                }
            }
            // Both engine groups occupy the same spot; EnableOptions shows at most one of them.
            gbLotus.Top = gbSmtp.Top;
            gbLotus.Left = gbSmtp.Left;
            FillEmailParams();
            EnableOptions();
            Application.AddMessageFilter(this);
            filterCanceled = false;
        }

        /// <summary>
        /// Only the flag is cleared here; the list itself stays as it is until the next Enter of a
        /// recipient box, a pick or a refill.
        /// </summary>
        private void tbTo_Leave(object sender, EventArgs e)
        {
            if (bCanVisible)
            {
                bCanVisible = false;
            }
        }

        private void tbCc_Leave(object sender, EventArgs e)
        {
            if (bCanVisible)
            {
                bCanVisible = false;
            }
        }

        private void tbBcc_Leave(object sender, EventArgs e)
        {
            if (bCanVisible)
            {
                bCanVisible = false;
            }
        }

        #region Set/Get

        /// <summary>
        /// Every read copies the current control values into emailParams, merges recipient
        /// histories and serializes, so the getter has side effects. A null value in the setter is
        /// ignored; any other value is loaded and shown at once.
        /// </summary>
        public string XML
        {
            get
            {
                SaveEMailParamsValues();
                if (emailParams != null)
                {
                    xml = emailParams.GetXml();
                }
                else
                {
                    xml = "";
                }
                return xml;
            }
            set
            {
                if (value != null)
                {
                    bFromSet = true;
                    xml = value;
                    emailParams.LoadXml(xml);
                    FillEmailParams();
                }
            }
        }

        /// <summary>
        /// Direct pass-through to the body HTML in emailParams; FillEmailParams does not show it.
        /// </summary>
        public string EbxBodyHtml
        {
            get
            {
                return emailParams.bodyHtml;
            }
            set
            {
                emailParams.bodyHtml = value;
            }
        }

        /// <summary>
        /// Host-owned history arrays; the getters return the current arrays, which the XML getter
        /// and the Delete key may have replaced.
        /// </summary>
        public string[] HistoryTO
        {
            get
            {
                return historyTO;
            }
            set
            {
                historyTO = value;
            }
        }

        public string[] HistoryCC
        {
            get
            {
                return historyCC;
            }
            set
            {
                historyCC = value;
            }
        }

        public string[] HistoryBCC
        {
            get
            {
                return historyBCC;
            }
            set
            {
                historyBCC = value;
            }
        }

        /// <summary>
        /// Read-only; it shows whether anything changed since the last fill from XML.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
        }

        /// <summary>
        /// Must be set before Load to disable the editing tabs; the Enable helpers read it on every
        /// call.
        /// </summary>
        public bool IsConfig
        {
            get { return isConfig; }
            set { isConfig = value; }
        }

        public bool ShowAbout
        {
            get { return showAbout; }
            set { showAbout = value; }
        }

        public String AppTitle
        {
            get { return appTitle; }
            set { appTitle = value; }
        }

        public String AppVersion
        {
            get { return appVersion; }
            set { appVersion = value; }
        }

        /// <summary>
        /// The setter shows or hides the label and combo at once; Load applies the flag again and
        /// also picks the selected index.
        /// </summary>
        public bool ShowLotusSendingOption
        {
            get { return showLotusSendingOption; }
            set
            {
                showLotusSendingOption = value;
                if (lSendLotusOptions != null)
                    lSendLotusOptions.Visible = value;
                if (cbSendingOption != null)
                    cbSendingOption.Visible = value;
            }
        }
        #endregion

        private void lbHistory_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void lbHistory_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks a linefeed character as handled so the list does nothing with it.
            if (e.KeyChar == '\n')
                e.Handled = true;
        }

        /// <summary>
        /// Returns -2 when the list is hidden, -1 when nothing is highlighted, and 0 after
        /// inserting the highlighted address into lastTextBox.
        /// </summary>
        private int AddSelectedHistory()
        {
            if(lbHistory.Visible == false)
                return -2;
            if (lbHistory.SelectedIndex < 0)
                return -1;
            if (lastTextBox != null)
            {
                AddAdress(lbHistory.SelectedItem.ToString(), ref lastTextBox);
            }
            lbHistory.Visible = false;
            if (lastTextBox != null)
                lastTextBox.Focus();
            return 0;
        }

        /// <summary>
        /// Runs for messages of the whole application while registered; returning true removes the
        /// message from further processing.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        { // WM_KEYDOWN
            if (filterCanceled)
                return false;

            // 0x100 is WM_KEYDOWN.
            if (m.Msg == 0x100)
            {
                if ((Int32)m.WParam == (int)Keys.Enter)
                {
                    if (lbHistory.Visible)
                    {
                        AddSelectedHistory();
                        // Enter is swallowed only while the list is shown.
                        return true;  // handled
                    }
                } 
                // Tab is swallowed only when a suggestion was actually inserted; with nothing
                // highlighted it passes through and moves focus as usual.
                if ((Int32)m.WParam == (int)Keys.Tab)
                {
                    if (lbHistory.Visible)
                    {
                        if (AddSelectedHistory() == 0)
                            return true;  // handled
                        else
                            return false;
                    }
                } 
            }
            return false;
        }

        /// <summary>
        /// Leaving the control detaches the filter. Only Load and the dialog handlers call
        /// AddMessageFilter again, so Enter and Tab picking stays off until one of them runs.
        /// </summary>
        private void MSEMailSettingsCtrl_Leave(object sender, EventArgs e)
        {
            filterCanceled = true;
            Application.RemoveMessageFilter(this);
        }

        /// <summary>
        /// Sends a plain-text test message to the address in textBoxTest, built from the current
        /// SMTP fields rather than from emailParams. Int32.TryParse sets port to 0 when parsing
        /// fails, so text such as "abc" sends port "0" and the initial 25 is never used. Errors are
        /// shown with a resource prefix; a successful send shows no message here.
        /// </summary>
        private void btTestSmtp_Click(object sender, EventArgs e)
        {
            int port = 25;
            Int32.TryParse(textBoxPort.Text, out port);

            try
            {
                EMail.SendSmtp(
                    new ConfigParams()
                    {
                        smtpPort = port.ToString(),
                        smtpAddress = textBoxEMail.Text,
                        smtpPassword = textBoxPsw.Text,
                        smtpServer = textBoxServer.Text,
                        smtpUser = textBoxUser.Text,
                        smtpSsl = checkBoxSsl.Checked,
                        to = textBoxTest.Text,
                        cc = "",
                        bcc = "",
                        subject = appTitle + " " + ResourceEMailCtrl.TestSubject,
                        isHtmlBody = false,
                        attachments = null,
                        bodyText = appTitle + " " + ResourceEMailCtrl.TestBodyText 
                    }, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceEMailCtrl.EMailError1 + ex.Message, appTitle);
            }
        }
    }
}
