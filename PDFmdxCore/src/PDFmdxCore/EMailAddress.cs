/*
 * Dialog that asks for one e-mail address. The OK button is enabled only while the text passes
 * PDFmdx.EMailHelper.ValidateAddress and does not already appear in the array given to the
 * constructor. The caller reads Address after the dialog closes with OK.
 */
using System;
using System.Windows.Forms;

namespace PDFmdxCore
{
    public class EMailAddress : Form
    {
        private string[] existing;
        private Button buttonCancel;
        private Button buttonOk;
        private Label label1;
        private TextBox textBoxAddr;
        private System.ComponentModel.IContainer components = null;
        public string Address
        {
            get
            {                                                 
                return textBoxAddr.Text;
            }
        }
        public EMailAddress(string[] existing)
        {
            InitializeComponent();
            this.existing = existing;
        }
        /// <summary>
        /// Runs on every text change. The duplicate test compares lowercase copies, so a
        /// differently cased copy of an existing entry is also rejected.
        /// </summary>
        private void textBoxAddr_TextChanged(object sender, EventArgs e)
        {                                     
            bool ok = true;
            if (!PDFmdx.EMailHelper.ValidateAddress(textBoxAddr.Text))
            {
                ok = false;
            }
            if (ok)
            {
                foreach (string s in existing)
                {
                    if (s.ToLower() == textBoxAddr.Text.ToLower())
                    {
                        ok = false;
                    }
                }
            }
            buttonOk.Enabled = ok;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EMailAddress));
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.label1 = new Label();
            this.textBoxAddr = new TextBox();
            this.SuspendLayout();
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.textBoxAddr, "textBoxAddr");
            this.textBoxAddr.Name = "textBoxAddr";
            this.textBoxAddr.TextChanged += new EventHandler(this.textBoxAddr_TextChanged);
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.textBoxAddr);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EMailAddress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
