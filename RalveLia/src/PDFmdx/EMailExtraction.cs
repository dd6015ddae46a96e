/*
 * A modal dialog whose properties map directly onto its controls: callers set them before
 * ShowDialog and read them back after OK. UpdateControls enables only the inputs of the chosen
 * source. It runs from the setters that change a mode and from every mode checkbox's
 * CheckedChanged. EmailField remembers the requested name, so it can still be matched when Fields
 * fills the list later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFmdx
{
    /// <summary>
    /// Where a template's e-mail recipients come from when extraction is on (see PDFmdxHelper):
    /// either the addresses found in the text of the listed pages (PageMode; "1-$" style list,
    /// minus the excluded addresses), or the value of one field - used directly, or (Key) looked
    /// up in an Excel file (Path) whose column KeyCol holds it and column EmailCol the address.
    /// OcrSettings: 0 no OCR, 1 always, 2 when a page has no text.
    /// </summary>
    public class EMailExtraction : Form
    {
        private CheckBox checkBoxEnable;
        private RadioButton radioButtonPages;
        private RadioButton radioButtonField;
        private TextBox textBoxPages;
        private TextBox textBoxExcluded;
        private ComboBox comboBoxOcr;
        private ComboBox comboBoxField;
        private CheckBox checkBoxKey;
        private TextBox textBoxPath;
        private Button buttonPath;
        private TextBox textBoxKeyCol;
        private TextBox textBoxEmailCol;
        private Panel panel;
        /// <summary>
        /// Holds the last requested field name even when no list item matches. Setting EmailField
        /// before Fields still works, and the getter returns this name when nothing is selected.
        /// </summary>
        private string emailField = "";

        public EMailExtraction()
        {
            InitializeComponent();
            // The item order gives the OcrSettings values 0, 1 and 2.
            comboBoxOcr.Items.AddRange(new object[] { "No OCR", "Always OCR", "OCR when no text" });
            comboBoxOcr.SelectedIndex = 0;
            // A new dialog starts in field mode.
            radioButtonField.Checked = true;
            UpdateControls();
        }

        public bool EnableExtraction
        {
            get { return checkBoxEnable.Checked; }
            set { checkBoxEnable.Checked = value; UpdateControls(); }
        }

        public bool PageMode
        {
            get { return radioButtonPages.Checked; }
            // Both radio buttons are set explicitly, so false selects field mode.
            set { radioButtonPages.Checked = value; radioButtonField.Checked = !value; UpdateControls(); }
        }

        public string PagesList
        {
            get { return textBoxPages.Text.Trim(); }
            set { textBoxPages.Text = value ?? ""; }
        }

        /// <summary>One address a line.</summary>
        public string[] Excluded
        {
            // The getter splits on CR, LF and semicolons. "a;b" followed by CRLF and "c" gives
            // three entries, and the empty pieces between CR and LF are dropped.
            get { return textBoxExcluded.Text.Split(new[] { '\r', '\n', ';' }, StringSplitOptions.RemoveEmptyEntries); }
            set { textBoxExcluded.Text = value == null ? "" : string.Join("\r\n", value); }
        }

        public int OcrSettings
        {
            get { return comboBoxOcr.SelectedIndex < 0 ? 0 : comboBoxOcr.SelectedIndex; }
            // Out-of-range values fall back to 0; for example, 5 becomes 0.
            set { comboBoxOcr.SelectedIndex = value >= 0 && value < comboBoxOcr.Items.Count ? value : 0; }
        }

        public string[] Fields
        {
            set
            {
                comboBoxField.Items.Clear();
                if (value != null)
                    comboBoxField.Items.AddRange(value);
                // Reapplies the remembered name to the rebuilt list.
                EmailField = emailField;
            }
        }

        public string EmailField
        {
            // When no item is selected, the getter returns the remembered name instead of an empty
            // string.
            get { return comboBoxField.SelectedIndex >= 0 ? comboBoxField.SelectedItem.ToString() : emailField; }
            set
            {
                emailField = value ?? "";
                comboBoxField.SelectedIndex = -1;
                for (int i = 0; i < comboBoxField.Items.Count; i++)
                {
                    // The match ignores case and the loop does not break, so the last matching
                    // item is selected.
                    if (comboBoxField.Items[i].ToString().ToLower() == emailField.ToLower())
                        comboBoxField.SelectedIndex = i;
                }
            }
        }

        public bool Key
        {
            get { return checkBoxKey.Checked; }
            set { checkBoxKey.Checked = value; UpdateControls(); }
        }

        public string KeyCol
        {
            get { return textBoxKeyCol.Text.Trim(); }
            set { textBoxKeyCol.Text = value ?? ""; }
        }

        public string EmailCol
        {
            get { return textBoxEmailCol.Text.Trim(); }
            set { textBoxEmailCol.Text = value ?? ""; }
        }

        public string Path
        {
            get { return textBoxPath.Text.Trim(); }
            set { textBoxPath.Text = value ?? ""; }
        }

        private void UpdateControls()
        {
            panel.Enabled = checkBoxEnable.Checked;
            // The page inputs are enabled only in page mode.
            textBoxPages.Enabled = textBoxExcluded.Enabled = comboBoxOcr.Enabled = radioButtonPages.Checked;
            comboBoxField.Enabled = checkBoxKey.Enabled = radioButtonField.Checked;
            // The file and column inputs require both field mode and the key checkbox.
            textBoxPath.Enabled = buttonPath.Enabled = textBoxKeyCol.Enabled = textBoxEmailCol.Enabled = radioButtonField.Checked && checkBoxKey.Checked;
        }

        private void buttonPath_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The dialog offers only the two file extensions in the filter; cancelling leaves
                // the path unchanged.
                dlg.Filter = "Excel (*.xls;*.xlsx)|*.xls;*.xlsx";
                if (dlg.ShowDialog() == DialogResult.OK)
                    textBoxPath.Text = dlg.FileName;
            }
        }

        private static Label MakeLabel(string text, int x, int y)
        {
            // These labels are created inline and are not kept in fields, because nothing reads
            // them afterwards.
            return new Label { Text = text, AutoSize = true, Location = new Point(x, y) };
        }

        private void InitializeComponent()
        {
            checkBoxEnable = new CheckBox();
            panel = new Panel();
            radioButtonPages = new RadioButton();
            radioButtonField = new RadioButton();
            textBoxPages = new TextBox();
            textBoxExcluded = new TextBox();
            comboBoxOcr = new ComboBox();
            comboBoxField = new ComboBox();
            checkBoxKey = new CheckBox();
            textBoxPath = new TextBox();
            buttonPath = new Button();
            textBoxKeyCol = new TextBox();
            textBoxEmailCol = new TextBox();
            var buttonOk = new Button();
            var buttonCancel = new Button();
            SuspendLayout();
            checkBoxEnable.AutoSize = true;
            checkBoxEnable.Location = new Point(12, 12);
            checkBoxEnable.Text = "Extract the recipients from the document";
            checkBoxEnable.CheckedChanged += delegate { UpdateControls(); };
            panel.Location = new Point(12, 36);
            panel.Size = new Size(420, 300);
            radioButtonPages.AutoSize = true;
            radioButtonPages.Location = new Point(0, 0);
            radioButtonPages.Text = "Addresses in the text of the pages";
            radioButtonPages.CheckedChanged += delegate { UpdateControls(); };
            textBoxPages.Location = new Point(140, 24);
            textBoxPages.Size = new Size(270, 20);
            textBoxExcluded.Location = new Point(140, 50);
            textBoxExcluded.Size = new Size(270, 50);
            textBoxExcluded.Multiline = true;
            textBoxExcluded.ScrollBars = ScrollBars.Vertical;
            comboBoxOcr.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxOcr.Location = new Point(140, 106);
            comboBoxOcr.Size = new Size(270, 21);
            radioButtonField.AutoSize = true;
            radioButtonField.Location = new Point(0, 140);
            radioButtonField.Text = "Address in a field";
            radioButtonField.CheckedChanged += delegate { UpdateControls(); };
            comboBoxField.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxField.Location = new Point(140, 164);
            comboBoxField.Size = new Size(270, 21);
            checkBoxKey.AutoSize = true;
            checkBoxKey.Location = new Point(20, 192);
            checkBoxKey.Text = "The field is a key in an Excel file";
            checkBoxKey.CheckedChanged += delegate { UpdateControls(); };
            textBoxPath.Location = new Point(140, 216);
            textBoxPath.Size = new Size(240, 20);
            buttonPath.Location = new Point(384, 215);
            buttonPath.Size = new Size(26, 22);
            buttonPath.Text = "...";
            buttonPath.Click += buttonPath_Click;
            textBoxKeyCol.Location = new Point(140, 242);
            textBoxKeyCol.Size = new Size(270, 20);
            textBoxEmailCol.Location = new Point(140, 268);
            textBoxEmailCol.Size = new Size(270, 20);
            panel.Controls.AddRange(new Control[] {
                radioButtonPages, MakeLabel("Pages:", 20, 27), textBoxPages, MakeLabel("Excluded:", 20, 53), textBoxExcluded,
                MakeLabel("OCR:", 20, 109), comboBoxOcr, radioButtonField, MakeLabel("Field:", 20, 167), comboBoxField,
                checkBoxKey, MakeLabel("Excel file:", 20, 219), textBoxPath, buttonPath, MakeLabel("Key column:", 20, 245),
                textBoxKeyCol, MakeLabel("E-mail column:", 20, 271), textBoxEmailCol });
            buttonOk.Location = new Point(276, 346);
            buttonOk.Size = new Size(75, 23);
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.Location = new Point(357, 346);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(444, 381);
            Controls.AddRange(new Control[] { checkBoxEnable, panel, buttonOk, buttonCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "E-mail recipients";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
