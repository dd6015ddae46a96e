/*
 * Asks for a name and enables OK only while the trimmed text is not empty, can be used as a file
 * name and matches none of the given names in any case. The constructor builds the controls, fills
 * in and selects the starting text and runs the check once. Each text change reruns the check, and
 * the caller reads NewName after the dialog ends with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace RalveLia
{
    /// <summary>
    /// Asks for a template name (new, rename, copy). OK is allowed only for a name that is not
    /// empty, is not one of the given names (ignoring case) and can be a file name.
    /// </summary>
    public class Name : Form
    {
        private readonly string[] names;
        private TextBox textBoxName;
        private Button buttonOk;
        private Button buttonCancel;

        public Name(string[] names, string current, string title)
        {
            this.names = names ?? new string[0];
            InitializeComponent();
            Text = title;
            textBoxName.Text = current ?? "";
            textBoxName.SelectAll();
            UpdateOk();
        }

        /// <summary>The name typed, trimmed.</summary>
        public string NewName
        {
            get { return textBoxName.Text.Trim(); }
        }

        private void UpdateOk()
        {
            string n = NewName;
            // For example "a:b" or "x?" fails here, and so does a name of only spaces, because it
            // trims to empty.
            bool ok = n.Length > 0 && n.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && n.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) < 0;
            foreach (string s in names)
            {
                if (s.ToLower() == n.ToLower())
                    ok = false;
            }
            buttonOk.Enabled = ok;
        }

        private void InitializeComponent()
        {
            textBoxName = new TextBox();
            buttonOk = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            textBoxName.Location = new Point(12, 12);
            textBoxName.Size = new Size(300, 20);
            textBoxName.TextChanged += delegate { UpdateOk(); };
            buttonOk.Location = new Point(156, 44);
            buttonOk.Size = new Size(75, 23);
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.Location = new Point(237, 44);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(324, 79);
            Controls.Add(textBoxName);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
