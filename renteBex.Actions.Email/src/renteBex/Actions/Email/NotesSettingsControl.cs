/*
 * Builds a panel of five labelled fields for Notes mail settings and copies them to and from a
 * NotesSettings object. LoadFrom fills the fields and SaveTo writes them back, with an
 * out-of-range sending option loaded as the first item.
 */
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Email
{
    /// <summary>
    /// The Lotus Notes settings shown in place of the SMTP fields when the Notes engine is chosen:
    /// server, mail database, password, sender and what to do with the memo.
    /// </summary>
    public class NotesSettingsControl : UserControl
    {
        private readonly TextBox txtServer = new TextBox();
        private readonly TextBox txtDatabase = new TextBox();
        private readonly TextBox txtPassword = new TextBox();
        private readonly TextBox txtFrom = new TextBox();
        private readonly ComboBox cmbSendingOption = new ComboBox();

        public NotesSettingsControl()
        {
            Size = new Size(400, 150);
            txtPassword.UseSystemPasswordChar = true;
            cmbSendingOption.DropDownStyle = ComboBoxStyle.DropDownList;
            // index = NotesSettings.SendingOption (EmailEngines.SESIONS_SAVE_SETTINGS)
            cmbSendingOption.Items.AddRange(new object[] { "Send", "Send and save", "Save to drafts" });
            // Selecting index 0 here means SaveTo stores 0 rather than -1 even when LoadFrom was
            // never called.
            cmbSendingOption.SelectedIndex = 0;

            int y = 0;
            // Each row puts its label at x 0 and its field at x 110, 280 wide, with rows 27 pixels
            // apart, so the fifth field spans y 108 to 128, inside the 150-pixel height.
            foreach (var row in new[] {
                System.Tuple.Create("Notes server:", (Control)txtServer),
                System.Tuple.Create("Mail database:", (Control)txtDatabase),
                System.Tuple.Create("Password:", (Control)txtPassword),
                System.Tuple.Create("From:", (Control)txtFrom),
                System.Tuple.Create("Sending option:", (Control)cmbSendingOption) })
            {
                Controls.Add(new Label { Text = row.Item1, Location = new Point(0, y + 3), AutoSize = true });
                row.Item2.SetBounds(110, y, 280, 20);
                // Left and right anchoring stretches the fields when SettingsControl resizes this
                // panel to fit its tab page.
                row.Item2.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                Controls.Add(row.Item2);
                y += 27;
            }
        }

        public void LoadFrom(NotesSettings settings)
        {
            txtServer.Text = settings.ServerName;
            txtDatabase.Text = settings.DatabaseFile;
            txtPassword.Text = settings.Password;
            txtFrom.Text = settings.From;
            // A stored value of 3 would throw and -1 would clear the selection, so both fall back
            // to index 0, "Send".
            cmbSendingOption.SelectedIndex = settings.SendingOption >= 0 && settings.SendingOption < cmbSendingOption.Items.Count ? settings.SendingOption : 0;
        }

        public void SaveTo(NotesSettings settings)
        {
            settings.ServerName = txtServer.Text;
            settings.DatabaseFile = txtDatabase.Text;
            settings.Password = txtPassword.Text;
            settings.From = txtFrom.Text;
            // The stored number is the item index, so reordering the items changes what saved
            // values mean.
            settings.SendingOption = cmbSendingOption.SelectedIndex;
        }
    }
}
