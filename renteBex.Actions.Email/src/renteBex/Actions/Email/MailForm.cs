/*
 * Lays out the dialog in code from top to bottom with a running y offset, then fills the address
 * boxes from the collection, each box listing the addresses of one type. Callers read Subject,
 * BodyText, IsHtml and SendingOption after the dialog closes. The collection changes only in the
 * OK handler, which keeps From entries and re-adds whatever the three boxes hold. Cancel closes
 * the dialog through its DialogResult alone and leaves the collection untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Email
{
    /// <summary>
    /// The dialog shown before sending (SMTP, Notes) when the action is not silent or has no
    /// destination: the recipients, subject and body can be changed, and for Notes the sending
    /// option. On OK the To, Cc and Bcc entries of the collection are replaced by the ones typed.
    /// </summary>
    public class MailForm : Form
    {
        private readonly RecipientCollection recipients;
        private readonly int sendingOption;
        private readonly TextBox txtTo = new TextBox();
        private readonly TextBox txtCc = new TextBox();
        private readonly TextBox txtBcc = new TextBox();
        private readonly TextBox txtSubject = new TextBox();
        private readonly TextBox txtBody = new TextBox();
        private readonly CheckBox chkHtml = new CheckBox();
        private readonly ComboBox cmbSendingOption = new ComboBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        /// <param name="recipients">edited in place when the dialog ends with OK</param>
        /// <param name="sendingOption">the Notes sending option (0 send, 1 save, 2 save to drafts), or -1 to hide it</param>
        public MailForm(RecipientCollection recipients, int sendingOption)
        {
            this.recipients = recipients;
            this.sendingOption = sendingOption;

            Text = "E-mail";
            ClientSize = new Size(520, 400);
            MinimumSize = new Size(360, 300);
            StartPosition = FormStartPosition.CenterScreen;
            ShowIcon = false;
            ShowInTaskbar = false;

            // Rows sit 28 pixels apart from y = 10: To at 10, Cc at 38, Bcc at 66 and Subject at
            // 94. That leaves y at 122 for the HTML and sending-option row.
            int y = 10;
            foreach (var row in new[] { Tuple.Create("To:", txtTo), Tuple.Create("Cc:", txtCc), Tuple.Create("Bcc:", txtBcc), Tuple.Create("Subject:", txtSubject) })
            {
                Controls.Add(new Label { Text = row.Item1, Location = new Point(10, y + 3), AutoSize = true });
                row.Item2.SetBounds(80, y, 430, 20);
                row.Item2.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                Controls.Add(row.Item2);
                y += 28;
            }

            chkHtml.Text = "HTML";
            chkHtml.SetBounds(80, y, 80, 20);
            Controls.Add(chkHtml);

            cmbSendingOption.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSendingOption.Items.AddRange(new object[] { "Send", "Send and save", "Save to drafts" });
            cmbSendingOption.SetBounds(330, y, 180, 20);
            cmbSendingOption.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // A negative option hides the combo. An option past the last item leaves the combo
            // with no selection, so SendingOption falls back to the value passed in.
            cmbSendingOption.Visible = sendingOption >= 0;
            if (sendingOption >= 0 && sendingOption < cmbSendingOption.Items.Count)
                cmbSendingOption.SelectedIndex = sendingOption;
            Controls.Add(cmbSendingOption);
            y += 28;

            txtBody.Multiline = true;
            txtBody.AcceptsReturn = true;
            txtBody.ScrollBars = ScrollBars.Both;
            // The body runs from y (150 after the option row) to 45 pixels above the bottom, which
            // leaves room for the buttons. With a height of 400 that makes it 205 pixels tall, and
            // the four-way anchor makes it grow with the form.
            txtBody.SetBounds(10, y, 500, ClientSize.Height - y - 45);
            txtBody.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            Controls.Add(txtBody);

            btnOK.Text = "OK";
            // Both buttons are placed from the right and bottom edges and anchored there, so they
            // stay in the corner when the form is resized.
            btnOK.SetBounds(ClientSize.Width - 170, ClientSize.Height - 35, 75, 25);
            btnOK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnOK.Click += btnOK_Click;
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(ClientSize.Width - 85, ClientSize.Height - 35, 75, 25);
            btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            // Runs after the collection is stored, because Join reads it.
            txtTo.Text = Join(RecipientType.To);
            txtCc.Text = Join(RecipientType.Cc);
            txtBcc.Text = Join(RecipientType.Bcc);
        }

        public bool IsHtml
        {
            get { return chkHtml.Checked; }
            set { chkHtml.Checked = value; }
        }

        public string BodyText
        {
            get { return txtBody.Text; }
            set { txtBody.Text = value; }
        }

        public string Subject
        {
            get { return txtSubject.Text; }
            set { txtSubject.Text = value; }
        }

        /// <summary>The Notes sending option chosen, or the one passed in when it was hidden.</summary>
        public int SendingOption
        {
            // When the combo is hidden or has nothing selected, the constructor's value is
            // returned unchanged.
            get { return cmbSendingOption.Visible && cmbSendingOption.SelectedIndex >= 0 ? cmbSendingOption.SelectedIndex : sendingOption; }
        }

        private string Join(RecipientType type)
        {
            string s = "";
            foreach (Recipient r in recipients)
                if (r.Type == type)
                    s += r.Address + ";";
            // Trimming drops the trailing separator, so "a@x;b@y;" becomes "a@x;b@y". When no
            // recipient has the type, the result is "".
            return s.Trim(';');
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The loop walks backwards so that RemoveAt does not shift entries not yet visited.
            // Every entry whose type is not From is removed, not only To, Cc and Bcc.
            for (int i = recipients.Count - 1; i >= 0; i--)
                if (recipients[i].Type != RecipientType.From)
                    recipients.RemoveAt(i);
            Add(txtTo, RecipientType.To);
            Add(txtCc, RecipientType.Cc);
            Add(txtBcc, RecipientType.Bcc);
            // Setting DialogResult closes a modal dialog and reports OK.
            DialogResult = DialogResult.OK;
        }

        private void Add(TextBox tx, RecipientType type)
        {
            // Both commas and semicolons separate addresses. Blank pieces are skipped after
            // trimming, so "a@x, ;b@y" adds "a@x" and "b@y". Duplicate addresses are added again.
            foreach (string a in tx.Text.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                if (a.Trim().Length > 0)
                    recipients.Add(new Recipient { Address = a.Trim(), Type = type });
        }
    }
}
