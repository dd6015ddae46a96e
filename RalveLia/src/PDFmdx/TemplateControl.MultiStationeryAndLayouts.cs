/*
 * Handles events on the template editor's multi-stationery tab and trims the form for simpler
 * uses. Changes to stationery mode, underlay/overlay type and stationery value call UpdateMulti
 * and then SetDirty, but only while allowMultiUpdate is true, so code that fills these controls
 * can turn that flag off. Edits to the error folder and page count only mark the template dirty.
 * HideControls and HideOcr are internal, for callers that need fewer options.
 */
using System;
using System.Windows.Forms;
namespace PDFmdx {
    public partial class TemplateControl : UserControl {
        private void comboBoxStationeryMode_SelectedIndexChanged(object sender, EventArgs e) {
            // While allowMultiUpdate is false, the change neither rebuilds the multi settings nor
            // marks the template dirty.
            if (allowMultiUpdate) {
                UpdateMulti();
                SetDirty();
            }
        }
        private void radioButtonTypeUnderlay_CheckedChanged(object sender, EventArgs e) {
            if (allowMultiUpdate) {
                UpdateMulti();
                SetDirty();
            }
        }
        private void radioButtonTypeOverlay_CheckedChanged(object sender, EventArgs e) {
            if (allowMultiUpdate) {
                UpdateMulti();
                SetDirty();
            }
        }
        private void buttonMultiSta_Click(object sender, EventArgs e) {
            using (OpenFileDialog ofd = new OpenFileDialog()) {
                ofd.Filter = RalveLia.Properties.Resources.pdf + "|*.pdf";
                if (ofd.ShowDialog() == DialogResult.OK) {
                    textBoxMultiPath.Text = ofd.FileName;
                }
            }
        }
        private void buttonMultiError_Click(object sender, EventArgs e) {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog()) {
                // The dialog starts in the current folder only if that folder exists, and any
                // exception from checking the path is ignored so the dialog still opens.
                if (textBoxMultiError.Text.Length > 0) {
                    try {
                        if (System.IO.Directory.Exists(textBoxMultiError.Text))
                            fbd.SelectedPath = textBoxMultiError.Text;
                    } catch { }
                }
                if (fbd.ShowDialog() == DialogResult.OK) {
                    textBoxMultiError.Text = fbd.SelectedPath;
                }
            }
        }
        private void textBoxStationeryValue_TextChanged(object sender, EventArgs e) {
            if (allowMultiUpdate) {
                UpdateMulti();
                SetDirty();
            }
        }
        private void textBoxMultiError_TextChanged(object sender, EventArgs e) {
            SetDirty();
        }
        private void contextMenuStripPerc_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            try {
                // The menu's Tag names the TextBox to edit; any failure, such as a Tag that is not
                // a TextBox, is swallowed by the catch.
                TextBox tbox = contextMenuStripPerc.Tag as TextBox;
                string val = e.ClickedItem.Text;
                val = PDFmdxHelper.TrimPerc(val);
                int pos = tbox.SelectionStart;
                int len = tbox.SelectionLength;
                // A negative caret position appends the value at the end instead.
                if (pos < 0) {
                    pos = tbox.Text.Length;
                    len = 0;
                }
                // The selected text is replaced by the value, for example "abcd" with position 1,
                // length 2 and value "X" gives "aXd" with the caret at 2.
                tbox.Text = tbox.Text.Substring(0, pos) + val + tbox.Text.Substring(pos + len);
                tbox.SelectionStart = pos + val.Length;
                tbox.Focus();
            } catch { }
        }
        //Hide all controls for single layout without conditions.
        internal void HideControls() {
            foreach (Control ctl in tabPage1.Controls) {
                // Controls lower than labelRef move up 270 pixels to fill the space left by the
                // controls at or above it, which are hidden.
                if (ctl.Top > this.labelRef.Top) {
                    ctl.Top -= 270;
                } else {
                    ctl.Visible = false;
                }
            }
            this.tabControl1.TabPages.Remove(this.tabPage5);
            this.tabControl1.TabPages.Remove(this.tabPage6);
            this.tabControl1.TabPages.Remove(this.tabPage7);
            this.tabControl1.TabPages.Remove(this.tabPage9);
            // The tab caption keeps only the text after " / ", so "A / B" becomes "B"; a caption
            // that starts with " / " is left unchanged.
            int p = this.tabPage4.Text.IndexOf(" / ");
            if (p > 0) {
                this.tabPage4.Text = this.tabPage4.Text.Substring(p + 3);
            }
            this.checkBoxSliding.Visible = false;
            this.checkBoxMerge.Visible = false;
            this.buttonMerge.Visible = false;
            this.checkBoxStop.Visible = false;
            this.conditionsEditor1.HideControls();
        }
        //Hide all OCR controls
        internal void HideOcr(bool hide) {
            // Hiding first sets the OCR choice back to index 0, then disables the combo box.
            if (hide) comboBoxOcr.SelectedIndex = 0;
            this.comboBoxOcr.Enabled = !hide;
            this.labelOcrRes.Visible = !hide;
            this.comboBoxOCRRes.Visible = !hide;
            this.labelOcrLang.Visible = !hide;
            this.comboBoxOCRLanguage.Visible = !hide;
        }
        public void SetLayouts(string[] layouts) {
            this.conditionsEditor1.SetLayouts(layouts);
        }
        private void numericUpDownPages_ValueChanged(object sender, EventArgs e) {
            SetDirty();
        }
        protected override void Dispose(bool disposing) {
            // The designer components are disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
