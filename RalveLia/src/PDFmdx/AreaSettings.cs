/*
 * A fixed-size modal dialog that shows read-only details about one field area and lets the user
 * edit its default text. Callers set the properties, show the dialog, and read DefaultText back
 * after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFmdx
{
    /// <summary>
    /// Shows a field area (template, output folder, page, rectangle in mm, the text read from it)
    /// and lets the user edit the field's default text.
    /// </summary>
    public class AreaSettings : Form
    {
        private TextBox textBoxDefault;
        private TextBox textBoxExtracted;
        private Label labelInfo;
        /// <summary>
        /// Each of the four info setters maps null to "" and rebuilds the label from all four
        /// values, so they can be set in any order.
        /// </summary>
        private string page = "", rect = "", cat = "", folder = "";

        public AreaSettings()
        {
            InitializeComponent();
        }

        public string DefaultText
        {
            get { return textBoxDefault.Text; }
            // Null is stored as "", so the getter never returns null.
            set { textBoxDefault.Text = value ?? ""; }
        }

        public string Extracted
        {
            get { return textBoxExtracted.Text; }
            set { textBoxExtracted.Text = value ?? ""; }
        }

        public string Page { get { return page; } set { page = value ?? ""; ShowInfo(); } }
        public string Rect { get { return rect; } set { rect = value ?? ""; ShowInfo(); } }
        public string Cat { get { return cat; } set { cat = value ?? ""; ShowInfo(); } }
        public string Folder { get { return folder; } set { folder = value ?? ""; ShowInfo(); } }

        private void ShowInfo()
        {
            // Values not yet set appear as empty text after their captions.
            labelInfo.Text = "Template: " + cat + "\r\nOutput folder: " + folder + "\r\nPage: " + page + "\r\nArea (mm): " + rect;
        }

        private void InitializeComponent()
        {
            labelInfo = new Label();
            var labelExtracted = new Label();
            textBoxExtracted = new TextBox();
            var labelDefault = new Label();
            textBoxDefault = new TextBox();
            var buttonOk = new Button();
            var buttonCancel = new Button();
            SuspendLayout();
            labelInfo.Location = new Point(12, 9);
            labelInfo.Size = new Size(400, 60);
            labelExtracted.Location = new Point(12, 75);
            labelExtracted.AutoSize = true;
            labelExtracted.Text = "Extracted text:";
            textBoxExtracted.Location = new Point(12, 92);
            textBoxExtracted.Size = new Size(400, 60);
            textBoxExtracted.Multiline = true;
            textBoxExtracted.ReadOnly = true;
            textBoxExtracted.ScrollBars = ScrollBars.Vertical;
            labelDefault.Location = new Point(12, 160);
            labelDefault.AutoSize = true;
            labelDefault.Text = "Default text:";
            textBoxDefault.Location = new Point(12, 177);
            textBoxDefault.Size = new Size(400, 20);
            buttonOk.Location = new Point(256, 210);
            buttonOk.Size = new Size(75, 23);
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.Location = new Point(337, 210);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(424, 245);
            Controls.AddRange(new Control[] { labelInfo, labelExtracted, textBoxExtracted, labelDefault, textBoxDefault, buttonOk, buttonCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Area";
            ResumeLayout(false);
            PerformLayout();
            ShowInfo();
        }
    }
}
