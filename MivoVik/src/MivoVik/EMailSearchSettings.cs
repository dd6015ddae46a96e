/*
 * Dialog, built entirely in code, that edits the address-search part of the ConfigParams object
 * assigned to emailparams before it is shown. On Load, FillValues copies that object's values into
 * the controls. Clicking OK runs SaveValues, which writes them back before the dialog closes;
 * Cancel writes nothing. With emailparams null, both steps return at once, so the dialog shows
 * empty defaults and changes are dropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MivoVik
{
    /// <summary>
    /// Settings of the address search in the attached PDFs: the text that comes before and after
    /// the To, Cc and Bcc addresses, which of the found addresses are used, first page only, and
    /// how many found To addresses are skipped. OK writes them into emailparams.
    /// </summary>
    class EMailSearchSettings : Form
    {
        public ConfigParams emailparams;

        /// <summary>
        /// Six boxes in row-major order, where index = row * 2 + column. Even indexes hold the text
        /// before, odd ones the text after, for the rows To, Cc and Bcc; for example, the Bcc text
        /// after is 2 * 2 + 1 = 5. emailparams.delims uses the same indexes.
        /// </summary>
        private readonly TextBox[] tbDelims = new TextBox[6];
        private readonly ComboBox cbUseAdresses = new ComboBox();
        private readonly CheckBox cbFirstPage = new CheckBox();
        private readonly CheckBox cbIgnoreFirst = new CheckBox();
        private readonly NumericUpDown nudIgnoreFirst = new NumericUpDown();

        public EMailSearchSettings()
        {
            Text = "E-mail address search";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 290);

            string[] rows = { "To", "Cc", "Bcc" };
            AddLabel("Text before the addresses", 90, 10);
            AddLabel("Text after the addresses", 255, 10);
            for (int r = 0; r < 3; r++)
            {
                AddLabel(rows[r] + ":", 10, 35 + r * 30);
                for (int c = 0; c < 2; c++)
                {
                    TextBox tb = new TextBox();
                    tb.Location = new Point(90 + c * 165, 32 + r * 30);
                    tb.Width = 155;
                    Controls.Add(tb);
                    tbDelims[r * 2 + c] = tb;
                }
            }
            AddLabel("Use:", 10, 130);
            cbUseAdresses.DropDownStyle = ComboBoxStyle.DropDownList;
            cbUseAdresses.Items.AddRange(new object[] { "the first address found (To)", "all addresses found (To)", "the first as To, the others as Cc" });
            cbUseAdresses.Location = new Point(90, 127);
            cbUseAdresses.Width = 320;
            Controls.Add(cbUseAdresses);
            cbFirstPage.Text = "Search the first page only";
            cbFirstPage.Location = new Point(10, 160);
            cbFirstPage.AutoSize = true;
            Controls.Add(cbFirstPage);
            cbIgnoreFirst.Text = "Skip the first found To addresses:";
            cbIgnoreFirst.Location = new Point(10, 190);
            cbIgnoreFirst.AutoSize = true;
            // CheckedChanged fires only when the state changes. FillValues therefore also sets
            // Enabled directly, for the case where the loaded value equals the current unchecked
            // state.
            cbIgnoreFirst.CheckedChanged += delegate { nudIgnoreFirst.Enabled = cbIgnoreFirst.Checked; };
            Controls.Add(cbIgnoreFirst);
            nudIgnoreFirst.Location = new Point(255, 188);
            nudIgnoreFirst.Width = 60;
            nudIgnoreFirst.Maximum = 1000;
            Controls.Add(nudIgnoreFirst);

            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(250, 250);
            ok.DialogResult = DialogResult.OK;
            // The button's DialogResult closes the form only after the Click handlers have run, so
            // the values are stored before ShowDialog returns OK.
            ok.Click += delegate { SaveValues(); };
            Controls.Add(ok);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.Location = new Point(335, 250);
            cancel.DialogResult = DialogResult.Cancel;
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            // Filling on Load rather than in the constructor lets the caller assign emailparams
            // after construction.
            Load += delegate { FillValues(); };
        }

        private void AddLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.Text = text;
            l.Location = new Point(x, y);
            l.AutoSize = true;
            Controls.Add(l);
        }

        private void FillValues()
        {
            if (emailparams == null)
                return;
            for (int i = 0; i < 6; i++)
                tbDelims[i].Text = emailparams.delims[i] ?? "";
            // The enum's numeric value is used as the item index, so the order of the three combo
            // items must match the order of ConfigParams.EmailUseAdresses.
            cbUseAdresses.SelectedIndex = (int)emailparams.useAdresses;
            cbFirstPage.Checked = emailparams.searchOnlyFirstPage;
            cbIgnoreFirst.Checked = emailparams.ignoreFirst;
            // NumericUpDown throws on a Value outside Minimum..Maximum, so the stored count is
            // clamped first: 1500 shows as 1000 and -3 as 0.
            nudIgnoreFirst.Value = Math.Max(0, Math.Min(emailparams.ignoreFirstNum, (int)nudIgnoreFirst.Maximum));
            nudIgnoreFirst.Enabled = emailparams.ignoreFirst;
        }

        private void SaveValues()
        {
            if (emailparams == null)
                return;
            for (int i = 0; i < 6; i++)
                emailparams.delims[i] = tbDelims[i].Text;
            // SelectedIndex is -1 when no item is selected; Math.Max turns that into 0, the first
            // item.
            emailparams.useAdresses = (ConfigParams.EmailUseAdresses)Math.Max(0, cbUseAdresses.SelectedIndex);
            emailparams.searchOnlyFirstPage = cbFirstPage.Checked;
            emailparams.ignoreFirst = cbIgnoreFirst.Checked;
            emailparams.ignoreFirstNum = (int)nudIgnoreFirst.Value;
        }
    }
}
