/*
 * Edits the settings of an email action in a tabbed Windows Forms user control: recipients,
 * subject and body, attachments, and the sending engine with its SMTP or Notes options. Callers
 * move data through properties and Load/Save pairs. LoadRecipients joins a RecipientCollection
 * into semicolon lists in the four address boxes and SaveRecipients splits them back, while
 * LoadAttachments binds a collection to the grid and SaveAttachments copies the grid's collection
 * into a target. Body and signature live only in MessageText, SignatureText and SignatureEnabled,
 * changed through the dialog btnEditBody_Click opens. The engine combo box decides which option
 * controls show, and NotifySave checks the address boxes, returning false on the first bad one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.UI.Utils;
using renteBex.Actions.Email.Properties;

namespace renteBex.Actions.Email
{
	internal partial class SettingsControl : UserControl
	{
		public SettingsControl()
		{
			// InitializeComponent creates every control and wires the event handlers, so all the
			// setup below depends on it running first.
			InitializeComponent();

            radioPlainText.Checked = true;
            radioHtml.Checked = false;

            MessageText = SignatureText = "";
            SignatureEnabled = false;

            // The Notes options panel is built in code and placed at the same vertical offset as
            // txtServer, filling the area the SMTP fields use; with a 400-pixel-wide tab it gets
            // 400 - 2*7 = 386 pixels of width and leaves 25 pixels free at the bottom.
            NotesSettingsControl = new NotesSettingsControl();
            int border = 7;
            NotesSettingsControl.Location = new Point(border, txtServer.Location.Y);
            NotesSettingsControl.Size = new Size(tabPage5.Width - 2 * border, tabPage5.Height - txtServer.Location.Y - 25);
            NotesSettingsControl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            tabPage5.Controls.Add(NotesSettingsControl);

            // Index 1 is also the fallback used by SetEncoding, and Outlook is the engine
            // DisableClientFeatures forces, so changing these defaults should keep all three in
            // step.
            cmbEncoding.SelectedIndex = 1;
            cmbEmail.SelectedIndex = (int)EmailEngineType.Outlook;
            // The handlers are called directly, with null arguments they never read, so visibility
            // and enabled states match the defaults even when setting SelectedIndex above raised
            // no change event.
            chkSignature_CheckedChanged(null, null);
            cmbEmail_SelectedIndexChanged(null, null);
            chkReadRecipient_CheckedChanged(null, null);
		}

        public NotesSettingsControl NotesSettingsControl { get; private set; }

        /// <summary>
        /// The combo box index is cast straight to the enum, so the order of cmbEmail's items must
        /// match EmailEngineType's numeric values.
        /// </summary>
        public EmailEngineType EngineType
        {
            get { return (EmailEngineType) cmbEmail.SelectedIndex; }
            set { cmbEmail.SelectedIndex = (int) value; }
        }

        public String SmtpServer
		{
			get { return txtServer.Text; }
			set { txtServer.Text = value; }
		}

		public int SmtpPort
		{
			get
			{
				int value;
				// Surrounding spaces are ignored, so " 587 " gives 587; empty or non-numeric text
				// such as "abc" falls back to 25.
				if (Int32.TryParse(txtPort.Text.Trim(), out value))
				{
					return value;
				}

				return 25;
			}
            set { txtPort.Text = value.ToString(); }
		}

		public String SmtpUser
		{
			get { return txtUserName.Text; }
			set { txtUserName.Text = value; }
		}

		public String SmtpPassword
		{
			get { return txtPassword.Text; }
			set { txtPassword.Text = value; }
		}

		public String SmtpSender
		{
			get { return txtSenderAddres.Text; }
			set { txtSenderAddres.Text = value; }
		}

		/// <summary>
		/// These attributes keep the designer from listing the property and from writing its value
		/// into generated code.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool RequestReadReciptient
		{
			get { return chkReadRecipient.Checked; }
			set { chkReadRecipient.Checked = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public String ReadRecipient
		{
			get { return txtReadRecipient.Text; }
			set { txtReadRecipient.Text = value; }
		}

		private void chkSignature_CheckedChanged(object sender,
												 EventArgs e)
		{
		}

		/// <summary>
		/// To, Cc and Bcc addresses are each appended with a trailing semicolon that is trimmed at
		/// the end, so two To addresses a and b become "a;b". Each From entry replaces the previous
		/// one, so only the last is shown, and types outside these four are skipped.
		/// </summary>
		public void LoadRecipients(RecipientCollection recips)
		{
			String to = "", cc = "", bcc = "", from = "";

			foreach (Recipient r in recips)
			{
				switch (r.Type)
				{
					case RecipientType.To:
						to += r.Address + ";";
						break;
					case RecipientType.Cc:
						cc += r.Address + ";";
						break;
					case RecipientType.Bcc:
						bcc += r.Address + ";";
						break;
					case RecipientType.From:
						from = r.Address;
						break;
				}
			}

			txtTo.Text = to.Trim(';');
			txtCc.Text = cc.Trim(';');
			txtBcc.Text = bcc.Trim(';');
			txtFrom.Text = from.Trim(';');
		}

		/// <summary>
		/// Commas and semicolons both separate addresses here and in ValidateAddresses, while
		/// LoadRecipients writes semicolons only.
		/// </summary>
		private void AddRecipientsFrom(TextBox tx, RecipientCollection recips)
		{
			string rec = tx.Text.Trim();

			string[] recipss = rec.Split(new char[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries);
			
			foreach (string r in recipss)
			{
				string trimmedr = r.Trim();
				if (string.IsNullOrEmpty(trimmedr))
					continue;
				Recipient recip = new Recipient {Address = trimmedr}; 
				recips.Add(recip);

				if (tx == txtFrom)
				{
					recip.Type = RecipientType.From;
					break;
				}

				if (tx == txtTo)
					recip.Type = RecipientType.To;
				else if (tx == txtCc)
					recip.Type = RecipientType.Cc;
				else if (tx == txtBcc)
					recip.Type = RecipientType.Bcc;
			}
		}
		
		public void SaveRecipients(RecipientCollection recips)
		{
			// Clearing first makes the collection hold exactly what the boxes contain, in the
			// order From, To, Cc, Bcc.
			recips.Clear();

			TextBox[] texts = new TextBox[] {txtFrom, txtTo, txtCc, txtBcc};

			foreach (TextBox tx in texts)
			{
				AddRecipientsFrom(tx, recips);
			}
		}

        /// <summary>
        /// The grid is bound to the caller's collection, and SaveAttachments later reads back
        /// whatever collection the grid's binding source holds.
        /// </summary>
        public void LoadAttachments(AttachmentCollection atts)
        {
            gridAtt.Init(atts);
            gridAtt.SetObjects(atts);
        }

		public void SaveAttachments(AttachmentCollection atts)
		{
            AttachmentCollection orig = null;
            if(gridAtt.BindingSource != null)
            {
                orig = gridAtt.BindingSource.DataSource as AttachmentCollection;
                // When the grid is bound to atts itself, grid edits are already in atts; clearing
                // atts here would also empty the source before the copy.
                if(orig == atts)
                    return;
            }

            // If the grid was never bound, atts is only cleared and ends up empty.
            atts.Clear();
            if (orig != null)
                atts.AddRange(orig.ToArray());
		}

        public bool SignatureEnabled { get; set; }
        public String SignatureText { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsHtml
        {
            get { return radioHtml.Checked; }
            // Both radio buttons are set, so assigning false checks plain text.
            set
            {
                radioHtml.Checked = value;
                radioPlainText.Checked = !radioHtml.Checked;
            }
        }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public String MessageText { get; set; }

        public String Subject
        {
            get { return txtSubject.Text; }
            set { txtSubject.Text = value; }
        }

		public String AttName
		{
			get { return txtAttName.Text; }
			set { txtAttName.Text = value; }
		}

		public bool Silent
		{
			get { return chkEmailSilent.Checked; }
			set { chkEmailSilent.Checked = value; }
		}

		/// <summary>
		/// Returns the selected item's displayed text, which is the form SetEncoding matches
		/// exactly.
		/// </summary>
		public String GetEncoding()
		{
			string encoding = cmbEncoding.Text;

			return encoding;
		}
		public void SetEncoding(String encoding)
		{
            // FindStringExact returns -1 when no item has this exact text, and the method then
            // selects index 1.
            var v = cmbEncoding.FindStringExact(encoding);
            if (v < 0)
                v = 1;
			cmbEncoding.SelectedIndex = v;
		}

		private void cmbEmail_SelectedIndexChanged(object sender,
												   EventArgs e)
		{
            // At most one of these is true; with no selection (index -1) all are false, hiding
            // both the SMTP fields and the Notes panel.
            bool shouldShowSMTP = cmbEmail.SelectedIndex == (int)EmailEngineType.Smtp;
            bool shouldShowNotes = cmbEmail.SelectedIndex == (int)EmailEngineType.Notes;
            bool shouldShowOutlook = cmbEmail.SelectedIndex == (int)EmailEngineType.Outlook;

            foreach (Control c in new Control[] {labelSMTPServer,  txtServer, 
                                                labelSMTPUserName, txtUserName,
                                                labelSMTPPassword, txtPassword,
                                                labelSMTPPort, txtPort, 
                                                labelSMTPSender, txtSenderAddres, labelTestTo, 
                                                groupTest, txtTestTo, btnTest,
                                                })
            {
                c.Visible = shouldShowSMTP;
            }

            // This runs on every engine change, including ones made by code, and turns
            // chkEmailSilent back on after DisableControls may have turned it off.
            chkEmailSilent.Enabled = true;

            NotesSettingsControl.Visible = shouldShowNotes;

            // Outlook forces plain text and locks the HTML choice; switching to another engine
            // unlocks HTML but leaves plain text selected.
            if (shouldShowOutlook)
            {
                radioPlainText.Checked = true;
                radioHtml.Enabled = false;
            }
            else
            {
                radioHtml.Enabled = true;
            }
		}

        /// <summary>
        /// Each option key disables only its matching controls, and this method never re-enables
        /// anything, so repeated calls only add restrictions.
        /// </summary>
        public void DisableControls(DisabledOptions disabled)
        {
            if (disabled.Options.Contains("from"))
                labelFrom.Enabled = txtFrom.Enabled = false;

            if (disabled.Options.Contains("to"))
                labelTo.Enabled = txtTo.Enabled = false;

            if (disabled.Options.Contains("cc"))
                labelCc.Enabled = txtCc.Enabled = false;

            if (disabled.Options.Contains("bcc"))
                labelBcc.Enabled = txtBcc.Enabled = false;

            if (disabled.Options.Contains("subject"))
                labelSubject.Enabled = txtSubject.Enabled = btnSubject.Enabled = false;

            if (disabled.Options.Contains("body"))
                groupBody.Enabled = false;

            if (disabled.Options.Contains("attachment"))
                labelAttachment.Enabled = txtAttName.Enabled = btnAttName.Enabled = false;

            if (disabled.Options.Contains("email-settings"))
            {
                labelEmailEngine.Enabled = false;
                cmbEmail.Enabled = false;
                chkEmailSilent.Enabled = false;
                labelSMTPServer.Enabled = txtServer.Enabled = false;
                labelSMTPSender.Enabled = txtSenderAddres.Enabled = false;
                labelSMTPUserName.Enabled = txtUserName.Enabled = false;
                labelSMTPPassword.Enabled = txtPassword.Enabled = false;
                labelSMTPPort.Enabled = txtPort.Enabled = false;
            }

            if (disabled.Options.Contains("reqread"))
            {
                chkReadRecipient.Enabled = false;
                txtReadRecipient.Enabled = false;
            }
        }

        internal void DisableClientFeatures()
        {
            // Setting the index raises cmbEmail_SelectedIndexChanged when it changes, which locks
            // the body to plain text.
            cmbEmail.SelectedIndex = (int)EmailEngineType.Outlook;
        }

		private void btnAddAtt_Click(object sender,
									 EventArgs e)
		{
            // Without a loaded collection the grid gets an empty one, so added files have
            // somewhere to go and SaveAttachments finds a source collection.
            if(gridAtt.BindingSource == null)
                gridAtt.Init(new AttachmentCollection());

            string[] fileNames = FileFolderSelection.GetOpenFileNames("All files|*.*", "", "", true);
            // A cancelled dialog gives null or no names, and the grid is left unchanged.
            if (fileNames == null || fileNames.Length == 0)
                return;

            foreach (string fileName in fileNames)
            {
                Attachment att = new Attachment {FilePath = fileName};
                gridAtt.Add(att);
            }
		}

		private void btnRemoveAtt_Click(object sender,
										EventArgs e)
		{
            if (gridAtt.GetSelectedObject() != null)
                gridAtt.RemoveCurrent();
		}

		private void btnTest_Click(object sender,
								   EventArgs e)
		{
			try
			{
				// The client is built from the boxes' current text, not from saved settings, and
				// sends a fixed subject and body to the address in txtTestTo.
				var smtpClient = new System.Net.Mail.SmtpClient();
				smtpClient.Host = txtServer.Text;
				// Unlike SmtpPort, a non-numeric port here makes Parse throw, which lands in the
				// catch below and shows the failure message.
				smtpClient.Port = int.Parse(txtPort.Text);

				// Credentials are attached only when a user name is entered.
				if (!String.IsNullOrEmpty(txtUserName.Text))
					smtpClient.Credentials = new NetworkCredential(txtUserName.Text, txtPassword.Text);
				smtpClient.Send(txtSenderAddres.Text, txtTestTo.Text, "Test", "test");

				AppMessageBox.DisplayMessage(Resources.strTestEmailSuccess);
			}
			catch (Exception ex)
			{
                AppMessageBox.DisplayError(Resources.strTestEmailFailed, ex);
			}
		}

        private void variableExtension2_VariableSelected(object sender, VariableExtensionEventArgs e)
        {

        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
        }

        internal void ReinitControls()
        {
            try
            {
                // Returns the control to the first tab, and any exception from the selection
                // change is discarded.
                customTabControl1.SelectedIndex = 0;
            }
            catch {}
                
        }

        private void btnEditBody_Click(object sender, EventArgs e)
        {
            // IsHtml picks the HTML or plain-text editor; the three values change only when the
            // dialog returns OK, so cancelling keeps them.
            if (IsHtml)
            {
                var form = new EmailHtmlBodySignatureEditorForm(MessageText, SignatureText, SignatureEnabled);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    MessageText = form.BodyText;
                    SignatureText = form.SignatureText;
                    SignatureEnabled = form.EnableSignature;
                }
            }
            else
            {
                var form = new EmailTextSignatureEditorForm(MessageText, SignatureText, SignatureEnabled);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    MessageText = form.BodyText;
                    SignatureText = form.SignatureText;
                    SignatureEnabled = form.EnableSignature;
                }
            }
        }

        private void chkReadRecipient_CheckedChanged(object sender, EventArgs e)
        {
            txtReadRecipient.Enabled = chkReadRecipient.Checked;
            // Checking the box copies the From text only into an empty read-receipt box, so an
            // address already typed there is kept.
            if(chkReadRecipient.Checked && !string.IsNullOrEmpty(txtFrom.Text) && string.IsNullOrEmpty(txtReadRecipient.Text))
            {
                txtReadRecipient.Text = txtFrom.Text;
            }
        }

        internal bool ValidateAddresses(String addresses)
        {
            // Empty or all-blank input counts as valid.
            addresses = addresses.Trim();
            if (String.IsNullOrEmpty(addresses))
                return true;
            foreach(String entry in addresses.Split(new char[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries))
            {
                String addr = entry.Trim();
                if (addr.Length == 0)
                    continue;
                if(!addr.StartsWith("%") && !Utils.ValidateEmail(addr))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Checks To, Cc, Bcc, From and the read-receipt address in that order, showing one warning
        /// and returning false at the first failure.
        /// </summary>
        internal bool NotifySave()
        {
            if(!ValidateAddresses(txtTo.Text))
            {
                AppMessageBox.DisplayWarning(Resources.strInvalidEmail);
                return false;
            }
            if(!ValidateAddresses(txtCc.Text))
            {
                AppMessageBox.DisplayWarning(Resources.strInvalidEmail);
                return false;
            }
            if (!ValidateAddresses(txtBcc.Text))
            {
                AppMessageBox.DisplayWarning(Resources.strInvalidEmail);
                return false;
            }    

            // From is checked as one whole string rather than split on separators, and a "%"
            // prefix exempts it.
            if(!string.IsNullOrEmpty(txtFrom.Text) && !txtFrom.Text.StartsWith("%") && !Utils.ValidateEmail(txtFrom.Text))
            {
                AppMessageBox.DisplayWarning(Resources.strInvalidEmail);
                return false;
            }    
            
            // The read-receipt address is checked only while its checkbox is ticked, and it gets
            // no "%" exemption.
            if(chkReadRecipient.Checked && !string.IsNullOrEmpty(ReadRecipient)
                && !Utils.ValidateEmail(ReadRecipient))
            {
                AppMessageBox.DisplayWarning(Resources.strInvalidEmail);
                return false;
            }

            return true;

        }

        private void variableExtensionSubject_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                // The names come from application-domain data under the key "ExtrVar.Names"; a
                // missing entry casts to null and is assigned as null, while a wrong type throws
                // and is ignored, leaving e.Variables untouched.
                string[] exvar = (string[]) AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                e.Variables = exvar;
            }
            catch  
            {
            }
        }

        private void variableExtensionAttName_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] exvar = (string[]) AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                e.Variables = exvar;
            }
            catch  
            {
            }
        }

        /// <summary>
        /// The designer attaches this handler to the To, From, Cc and Bcc extensions, so all four
        /// offer the same custom variables.
        /// </summary>
        private void variableExtensionTo_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] exvar = (string[]) AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                e.Variables = exvar;
            }
            catch
            {
            }

        }
	}
}
