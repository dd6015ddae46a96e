/*
 * Edits a plain-text body and a signature on two tabs, with a checkbox for adding the signature,
 * and returns them through BodyText, SignatureText and EnableSignature. The constructor sets those
 * properties to the values passed in, so a caller that cancels still reads the originals. Only the
 * OK click copies the edited controls into the properties and sets DialogResult.OK. A Variables
 * button is bound to a hidden text box, and the selection handler writes the chosen variable into
 * the editor on the tab being shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Email
{
    /// <summary>
    /// Editor of a plain-text body and signature (the counterpart of
    /// EmailHtmlBodySignatureEditorForm): the values come back through the properties only when OK
    /// is clicked.
    /// </summary>
    public class EmailTextSignatureEditorForm : Form
    {
        private readonly TabControl tabs = new TabControl();
        private readonly TextBox txtBody = new TextBox();
        private readonly TextBox txtSignature = new TextBox();
        private readonly CheckBox chkSignature = new CheckBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();
        private readonly Button btnVariables = new Button();
        /// <summary>
        /// This box is never shown; it only gives the variable extension a text box to work with,
        /// because the selection handler writes into the real editors itself.
        /// </summary>
        private readonly TextBox txtDummy = new TextBox();
        private readonly NETCommon.VariableExtension variableExtension = new NETCommon.VariableExtension();

        public string BodyText { get; private set; }
        public string SignatureText { get; private set; }
        public bool EnableSignature { get; private set; }

        public EmailTextSignatureEditorForm(string bodyText, string signatureText, bool enableSignature)
        {
            // These are set before the controls are built so the properties already hold the
            // starting values if the dialog is cancelled.
            BodyText = bodyText;
            SignatureText = signatureText;
            EnableSignature = enableSignature;

            Text = "Message";
            ClientSize = new Size(560, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowIcon = false;
            ShowInTaskbar = false;

            tabs.SetBounds(8, 8, 544, 366);
            tabs.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            TabPage pageBody = new TabPage("Body");
            TabPage pageSignature = new TabPage("Signature");
            tabs.TabPages.Add(pageBody);
            tabs.TabPages.Add(pageSignature);
            Controls.Add(tabs);

            foreach (TextBox tx in new TextBox[] { txtBody, txtSignature })
            {
                tx.Multiline = true;
                tx.AcceptsReturn = true;
                tx.ScrollBars = ScrollBars.Both;
            }
            txtBody.Dock = DockStyle.Fill;
            pageBody.Controls.Add(txtBody);

            chkSignature.Text = "Add the signature";
            chkSignature.Dock = DockStyle.Top;
            txtSignature.Dock = DockStyle.Fill;
            pageSignature.Controls.Add(txtSignature);
            // The checkbox is added after the Fill text box, so it is docked first and takes the
            // top strip, and the text box fills what is left. Swapping the two Add calls would let
            // the text box cover the checkbox.
            pageSignature.Controls.Add(chkSignature);

            btnVariables.Text = "Variables";
            btnVariables.SetBounds(8, 384, 90, 25);
            btnVariables.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            txtDummy.Visible = false;
            Controls.Add(btnVariables);
            Controls.Add(txtDummy);
            variableExtension.Button = btnVariables;
            variableExtension.TextBox = txtDummy;
            variableExtension.Variables = new string[] { "DATE", "TIME", "WSNAME", "NTUSER", "FILENAME", "FILEEXT" };
            variableExtension.VariableSeparator = '%';
            variableExtension.VariableSelected += variableExtension_VariableSelected;

            btnOK.Text = "OK";
            btnOK.SetBounds(396, 384, 75, 25);
            btnOK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnOK.Click += btnOK_Click;
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(477, 384, 75, 25);
            btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            // Escape maps to Cancel. OK has no DialogResult of its own, so the OK result comes
            // only from the click handler, after the values are copied. There is no AcceptButton,
            // so Enter in an editor adds a new line.
            CancelButton = btnCancel;

            // The editors are filled last, once both pages hold their controls.
            txtBody.Text = bodyText;
            txtSignature.Text = signatureText;
            chkSignature.Checked = enableSignature;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            BodyText = txtBody.Text;
            SignatureText = txtSignature.Text;
            EnableSignature = chkSignature.Checked;
            DialogResult = DialogResult.OK;
        }

        private void variableExtension_VariableSelected(object sender, NETCommon.VariableExtensionEventArgs e)
        {
            // the variable goes into the editor of the tab shown, not into the hidden text box
            TextBox target = tabs.SelectedIndex == 1 ? txtSignature : txtBody;
            // This replaces any selected text, or inserts at the caret when nothing is selected.
            target.SelectedText = e.Value;
            e.Cancel = true;
        }
    }
}
