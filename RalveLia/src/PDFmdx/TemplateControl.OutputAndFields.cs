/*
 * Lets the user edit a template's output settings and its list of extraction fields, and copies
 * those settings into an MdxTemplate through ToTemplate. Field edits are written straight into the
 * MdxField object selected in listBoxFields. ToTemplate later clears the template's fields and
 * re-adds the list items in list order. The path and name text boxes get insertion menus offering
 * "%AREA-name%" placeholders, and the menu's Tag holds the text box that receives the choice.
 * Nearly every edit calls SetDirty, which raises the Dirty event. The disableListEvent and
 * keyPressed flags tie the rename handler to the list selection handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace PDFmdx
{
    /// <summary>
    /// default user control shown in the editor form
    /// </summary>
    public partial class TemplateControl : UserControl
    {
        /// <summary>
        /// get the properties from the control and save them in the template
        /// </summary>
        /// <param name="template">target template</param>
        public void ToTemplate(MdxTemplate template)
        { 
            // The output and data folder paths are trimmed, but the file name below is stored
            // exactly as typed.
            template.OutputFolder = textBoxFolder.Text.Trim();
            // When merging is unchecked, Split on mergeResult is emptied before mergeResult is
            // stored in the template.
            if (!checkBoxMerge.Checked) mergeResult.Split = "";
            template.StopOnError = checkBoxStop.Checked;
            template.MergeResult = mergeResult;
            template.DataFolder = textBoxData.Text.Trim();
            template.FileName = textBoxFile.Text;
            int res = 300;
            // int.TryParse writes 0 into res when the combo text is not a whole number, so "600"
            // stores 600 and "abc" stores 0.
            int.TryParse(comboBoxOCRRes.Text, out res);
            template.OcrResolution = res;
            template.OcrLanguage = comboBoxOCRLanguage.Text;
            // XLS is chosen whenever neither the IDX nor the CSV radio button is checked.
            if (radioButtonIdx.Checked)
                template.OutputLink = "IDX";
            else if (radioButtonCsv.Checked)
                template.OutputLink = "CSV";
            else
                template.OutputLink = "XLS";
            template.OutputXml = checkBoxXml.Checked;            
            template.IdxSyntax = textBoxIdx.Text.Trim();
            template.IdxDelim = textBoxString.Text;
            template.IdxSep = textBoxSep.Text;
            template.IdxExt = textBoxExt.Text;
            template.IdxHeader = checkBoxHeader.Checked;
            template.SingleCsv = checkBoxSingle.Checked;
            template.CsvName = textBoxName.Text;
            // The counter is not kept on the template object; MdxCounter stores it under the
            // template's current Name.
            MdxCounter.SetCounter(template.Name, (int)numericUpDownCounter.Value);
            // Fields are rebuilt from the list box, so the order set with the move up/down buttons
            // becomes the template's field order.
            template.ClearFields();
            foreach (MdxField field in listBoxFields.Items)
            {
                template.AddField(field);
            }
            // Like the other SelectedIndex values stored here, this is -1 when nothing is selected
            // in the combo.
            template.OcrSettings = comboBoxOcr.SelectedIndex;
            template.SkipGroup = checkBoxSkip.Checked;
            template.HorzPosition = comboBoxHorz.SelectedIndex;
            template.VertPosition = comboBoxVert.SelectedIndex;
            // When the tolerance check box is off, a fixed value of 1000 is stored instead of the
            // up-down value.
            if (checkBoxToler.Checked)            
                template.Tolerance = (float)numericUpDownTolerance.Value;            
            else
                template.Tolerance = 1000;            
            template.MinHeight = (float)numericUpDownMinHeight.Value;
            template.UseUnderlay = checkBoxUnder.Checked;
            template.MultiStationery = radioButtonMultiStationery.Checked;
            // The stationery list is rebuilt from the grid, and each row's Tag is cast to
            // MultiStationery, so every row needs that object in its Tag.
            template.MultiStationaries.Clear();
            foreach (DataGridViewRow row in dataGridViewStationeries.Rows)
            {
                template.MultiStationaries.Add((MultiStationery)row.Tag);
            }
            template.MultiError = textBoxMultiError.Text;
            template.UnderlayPath = textBoxUnder.Text;
            template.UseOverlay = checkBoxOver.Checked;
            template.OverlayPath = textBoxOver.Text;
            template.StationeryMethod = comboBoxMethod.SelectedIndex;
            template.StationeryPages = (int)numericUpDownPages.Value;
            template.SignDocument = checkBoxSign.Checked;
            // The certificate is stored as the selected item's text, or as an empty string when no
            // certificate is selected.
            template.Certificate = comboBoxCert.SelectedIndex < 0 ? "" : comboBoxCert.SelectedItem.ToString();
            template.CertContactInfo = textBoxContact.Text;
            template.CertLocation = textBoxLocation.Text;
            template.CertReasson = textBoxReason.Text;
            template.CertImage = textBoxImg.Text;
            // Each coordinate and size text that fails to parse becomes 0, so an empty X box
            // places the signature at X = 0.
            int tmpX = 0, tmpY = 0, tmpW = 0, tmpH = 0;
            int.TryParse(textBoxX.Text, out tmpX);
            int.TryParse(textBoxY.Text, out tmpY);
            template.CertPosition = new Point(tmpX, tmpY);
            template.CertAlignement = comboBoxFrom.SelectedIndex;
            int.TryParse(textBoxW.Text, out tmpW);
            int.TryParse(textBoxH.Text, out tmpH);
            template.CertSize = new Size(tmpW, tmpH);
            template.CertVisible = checkBoxVisible.Checked;
            // The page is encoded as -1 for the first page, 0 for the last page, or otherwise the
            // number from the page up-down.
            int page = 1;
            if (radioButtonFirst.Checked) page = -1;
            else if (radioButtonLast.Checked) page = 0;
            else page = (int)numericUpDownPage.Value;
            template.CertPage = page;
            template.CertMode = comboBoxMode.SelectedIndex;
            template.CertPerc = (int)numericUpDownPerc.Value;
            template.MetaTitle = textBoxTitle.Text;
            template.MetaAuthor = textBoxAuthor.Text;
            template.MetaSubject = textBoxSubject.Text;
            template.MetaKeywords = textBoxKeywords.Text;
            // The creator metadata always carries the "PDFmdx " prefix before the user's text, so
            // "Reports" is stored as "PDFmdx Reports".
            template.MetaCreator = "PDFmdx " + textBoxCreator.Text;
            template.DecimalSeparator = comboBoxDecimal.SelectedIndex;
            template.ThousandsSeparator = comboBoxTh.SelectedIndex;
            // The condition collection is emptied first, and the conditions editor then refills it
            // starting from a null node.
            template.Condition.Clear();
            conditionsEditor1.GetCondition(template.Condition, (TreeNode)null);
            template.SplitDocument = conditionsEditor1.SplitDocument;
            template.SplitPages = conditionsEditor1.SplitPages;
            template.SplitOnChange = conditionsEditor1.SplitOnChange;
            template.SplitOnCondition = conditionsEditor1.SplitOnCondition;
            template.SplitCount = conditionsEditor1.SplitCount;
            template.SplitArea = conditionsEditor1.SplitArea;
            // email
            template.EmailSettings.CustomFrom = checkBoxFrom.Checked;
            template.EmailSettings.From = textBoxFrom.Text;

            string[] arr;
            // Addresses are split on ';' with empty entries dropped, so "a@x;;b@y;" gives two
            // entries; entries are not trimmed, so "a@x; b@y" keeps the leading space.
            arr = textBoxTo.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // An empty recipient box stores null rather than an empty array; Cc and Bcc below
            // follow the same rule.
            if (arr.Length > 0)
                template.EmailSettings.To = arr;
            else
                template.EmailSettings.To = null;
            arr = textBoxCc.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length > 0)
                template.EmailSettings.Cc = arr;
            else template.EmailSettings.Cc = null;
            arr = textBoxBcc.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length > 0)
                template.EmailSettings.Bcc = arr;
            else template.EmailSettings.Bcc = null;
            template.EmailSettings.Subject = textBoxEmailSubj.Text;
            // The HTML body and the plain text body both come from the same HTML editor.
            template.EmailSettings.HtmlBody = htmlEditorBody.DocumentHtml;
            template.EmailSettings.TextBody = htmlEditorBody.GetBodyText();
            // Each attachment is stored as the ToString text of its list box item.
            List<string> attl = new List<string>();
            foreach (object att in listBoxAtt.Items)
                attl.Add(att.ToString());
            template.EmailSettings.Attachments = attl.ToArray();
            template.EmailSettings.EnableEmail = checkBoxSendEmail.Checked;
        }

        /// <summary>
        /// folder name select
        /// </summary>
        private void buttonFolder_Click(object sender, EventArgs e)
        {
            // The folder dialog starts at the current path only when that directory exists; any
            // error while doing so is swallowed so the dialog still opens.
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (textBoxFolder.Text.Length > 0)
                {
                    try
                    {
                        if(Directory.Exists(textBoxFolder.Text))
                            fbd.SelectedPath = textBoxFolder.Text;
                    }
                    catch { }
                }
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    textBoxFolder.Text = fbd.SelectedPath;
                }
            }
        }
        /// <summary>
        /// show options for text box from
        /// </summary>
        private void buttonFolderPerc_Click(object sender, EventArgs e)
        {
            // The first 7 menu items are fixed; items appended by an earlier opening are removed
            // so the field placeholders are not listed twice.
            while (contextMenuStripDest.Items.Count > 7)
            {
                contextMenuStripDest.Items.RemoveAt(contextMenuStripDest.Items.Count - 1);
            }
            foreach (object item in listBoxFields.Items)
            {
                // Each field adds one placeholder item, so a field named "total" adds
                // "%AREA-total%".
                contextMenuStripDest.Items.Add("%AREA-" + item.ToString() + "%");
            }
            if (contextMenuStripDest.Items.Count > 0)
            {
                contextMenuStripDest.Show(buttonFolderPerc.PointToScreen(new Point(0, buttonFolderPerc.Height)));
                // The ItemClicked handler reads this Tag to find the text box that receives the
                // inserted text.
                contextMenuStripDest.Tag = textBoxFolder;
            }
        }
        /// <summary>
        /// show options for text box from
        /// </summary>
        private void buttonFilePerc_Click(object sender, EventArgs e)
        {
            // This menu is shared with the index syntax button, and its Tag tells the click
            // handler which text box to edit.
            contextMenuStripFile.Tag = textBoxFile;
            // The menu keeps its first 13 fixed items; items 9 to 11 are hidden for the file name
            // and shown again for the index syntax.
            while (contextMenuStripFile.Items.Count > 13)
            {
                contextMenuStripFile.Items.RemoveAt(contextMenuStripFile.Items.Count - 1);
            }
            contextMenuStripFile.Items[9].Visible = false;
            contextMenuStripFile.Items[10].Visible = false;
            contextMenuStripFile.Items[11].Visible = false;
            foreach (object item in listBoxFields.Items)
            {
                contextMenuStripFile.Items.Add("%AREA-" + item.ToString() + "%");
            }
            // Only the file name menu ends with a separator and a %COUNTER% item after the field
            // placeholders.
            contextMenuStripFile.Items.Add("-");
            contextMenuStripFile.Items.Add("%COUNTER%");
            contextMenuStripFile.Show(buttonFilePerc.PointToScreen(new Point(0, buttonFilePerc.Height)));
        }
        /// <summary>
        /// show options for text box from
        /// </summary>
        private void buttonDataPerc_Click(object sender, EventArgs e)
        {
            // Does the same as buttonFolderPerc_Click, but the inserted text goes to the data
            // folder box.
            while (contextMenuStripDest.Items.Count > 7)
            {
                contextMenuStripDest.Items.RemoveAt(contextMenuStripDest.Items.Count - 1);
            }
            foreach (object item in listBoxFields.Items)
            {
                contextMenuStripDest.Items.Add("%AREA-" + item.ToString() + "%");
            }
            if (contextMenuStripDest.Items.Count > 0)
            {
                contextMenuStripDest.Show(buttonDataPerc.PointToScreen(new Point(0, buttonDataPerc.Height)));
                contextMenuStripDest.Tag = textBoxData;
            }
        }
        /// <summary>
        /// data folder select
        /// </summary>
        private void buttonData_Click(object sender, EventArgs e)
        {
            // Folder dialog for the data folder, with the same rule as the output folder: start at
            // the current path only when it exists.
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (textBoxData.Text.Length > 0)
                {
                    try
                    {
                        if(Directory.Exists(textBoxData.Text))
                            fbd.SelectedPath = textBoxData.Text;
                    }
                    catch { }
                }
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    textBoxData.Text = fbd.SelectedPath;
                }
            }
        }
        /// <summary>
        /// show options for text box index file syntax
        /// </summary>
        private void buttonIdx_Click(object sender, EventArgs e)
        {
            // Reuses the file name menu but shows items 9 to 11 and adds no %COUNTER% entry.
            contextMenuStripFile.Tag = textBoxIdx;
            while (contextMenuStripFile.Items.Count > 13)
            {
                contextMenuStripFile.Items.RemoveAt(contextMenuStripFile.Items.Count - 1);
            }
            contextMenuStripFile.Items[9].Visible = true; 
            contextMenuStripFile.Items[10].Visible = true;
            contextMenuStripFile.Items[11].Visible = true;

            foreach (object item in listBoxFields.Items)
            {
                contextMenuStripFile.Items.Add("%AREA-" + item.ToString() + "%");
            }
            contextMenuStripFile.Show(buttonIdx.PointToScreen(new Point(0, buttonIdx.Height)));
        }

        #region dirty flag

        /// <summary>
        /// delegate used to notify that the template general settings have changed
        /// </summary>
        public delegate void DirtyDelegate();
        /// <summary>
        /// delegate called when template has changed
        /// </summary>
        public event DirtyDelegate Dirty;
        /// <summary>
        /// used to indicate that something changed in the view
        /// </summary>
        private void SetDirty()
        {
            // Raising Dirty does nothing when no handler is attached.
            if (Dirty != null)
                Dirty();
        }
        #endregion

        /// <summary>
        /// handler for insert menu item on text box for file/folder fields
        /// </summary>
        private void contextMenuStripDest_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The Tag is cleared after each insertion, so a second click without reopening the
            // menu is ignored.
            if (contextMenuStripDest.Tag == null)
                return;
            TextBox tb = (TextBox)contextMenuStripDest.Tag;
            contextMenuStripDest.Tag = null;
            string txt = e.ClickedItem.Text;
            txt = PDFmdxHelper.TrimPerc(txt);

            // The chosen text replaces the current selection, and the caret moves to the end of
            // the inserted text. For example, with "abcdef", start 2, length 2 and text "XY", the
            // result is "abXYef" with the caret at 4.
            int pos = tb.SelectionStart;
            int len = tb.SelectionLength;
            // A negative selection start is treated as the end of the text, with nothing selected.
            if (pos < 0) { pos = tb.Text.Length; len = 0; }
            tb.Text = tb.Text.Substring(0, pos) + txt + tb.Text.Substring(pos + len);
            tb.SelectionStart = pos + txt.Length;
            tb.Focus();
            SetDirty();
        }
        /// <summary>
        /// handler for insert menu item on text box for file/folder fields
        /// </summary>
        private void contextMenuStripFile_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Unlike the Dest menu, this Tag is not cleared, so it keeps pointing at the last text
            // box the menu was opened for.
            TextBox tb = (TextBox)contextMenuStripFile.Tag;
            string txt = e.ClickedItem.Text;
            txt = PDFmdxHelper.TrimPerc(txt);

            int pos = tb.SelectionStart;
            int len = tb.SelectionLength;
            if (pos < 0) { pos = tb.Text.Length; len = 0; }
            tb.Text = tb.Text.Substring(0, pos) + txt + tb.Text.Substring(pos + len);
            tb.SelectionStart = pos + txt.Length;
            tb.Focus();
            SetDirty();
        }
        /// <summary>
        /// These handlers only forward a control change to SetDirty; the values themselves are read
        /// later in ToTemplate.
        /// </summary>
        private void textBoxFolder_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void textBoxFile_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        /// <summary>
        /// A key press already marks the template dirty, before the up-down value actually changes.
        /// </summary>
        private void numericUpDownCounter_KeyPress(object sender, KeyPressEventArgs e)
        {
            SetDirty();
        }
        private void numericUpDownCounter_ValueChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void textBoxData_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void textBoxIdx_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void radioButtonXls_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void radioButtonIdx_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void radioButtonCsv_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void checkBoxHeader_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void checkBoxSingle_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void checkBoxXml_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void textBoxExt_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void textBoxSep_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void textBoxString_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        /// <summary>
        /// The placeholder buttons are enabled only when at least one field exists, because their
        /// menus list one entry per field.
        /// </summary>
        private void EnablePerc()
        {
            bool en = listBoxFields.Items.Count > 0;
            buttonFolderPerc.Enabled = en;
            buttonDataPerc.Enabled = en;
            buttonFilePerc.Enabled = en;
        }
        private void buttonAddField_Click(object sender, EventArgs e)
        {
            // Picks a unique default name, compared case-insensitively. When "new field" exists,
            // the first free name from "new field 1" upward is used, so with "New Field" and "new
            // field 1" present the new field is named "new field 2".
            string baseName = "new field";
            foreach (MdxField f in listBoxFields.Items)
            {
                if (f.Name.ToLower() == baseName)
                {
                    for (int i = 1; ; i++)
                    {
                        string fname = baseName + " " + i.ToString();
                        bool found = false;
                        foreach (MdxField f2 in listBoxFields.Items)
                        {
                            if (f2.Name.ToLower() == fname)
                            { found = true; break; }
                        }
                        if (!found)
                        {
                            baseName = fname;
                            break;
                        }
                    }
                    break;
                }
            }

            // The field is added to crtTemplate and to the list box. Selecting it fires the
            // selection handler, which loads the field into the editor controls.
            MdxField field = crtTemplate.CreateField(baseName);
            crtTemplate.AddField(field);
            listBoxFields.SelectedIndex = listBoxFields.Items.Add(field);
            SetDirty();
            EnablePerc();
            UpdateFields();
            textBoxField.Focus();
        }
        /// <summary>
        /// set enabled state for controls depending on template setting
        /// </summary>
        private void EnableControls()
        {
            // Field-level controls depend on a field being selected. With no selection they are
            // disabled and their values are reset; in regex mode most of them, including delete
            // and replacement-text editing, are disabled.
            buttonAddField.Enabled = crtTemplate != null;
            labelFr.Enabled = listBoxFields.SelectedIndex >= 0 && checkBoxSubstr.Checked;
            numericUpDownFrom.Enabled = listBoxFields.SelectedIndex >= 0 && checkBoxSubstr.Checked;
            labelTo.Enabled = listBoxFields.SelectedIndex >= 0 && checkBoxSubstr.Checked;
            numericUpDownTo.Enabled = listBoxFields.SelectedIndex >= 0 && checkBoxSubstr.Checked;
            labelTexts.Enabled = listBoxFields.SelectedIndex >= 0;
            dataGridViewRep.Enabled = listBoxFields.SelectedIndex >= 0;
            buttonAddText.Enabled = listBoxFields.SelectedIndex >= 0;
            buttonDeleteText.Enabled = listBoxFields.SelectedIndex >= 0;
            buttonMoveTextUp.Enabled = listBoxFields.SelectedIndex >= 0;
            buttonMoveTextDown.Enabled = listBoxFields.SelectedIndex >= 0;
            labelType.Enabled = listBoxFields.SelectedIndex >= 0;
            labelField.Enabled = listBoxFields.SelectedIndex >= 0;
            labelFolder.Enabled = true;
            textBoxFolder.Enabled = true;
            buttonFolder.Enabled = true;
            buttonFolderPerc.Enabled = true;
            textBoxData.Enabled = true;
            buttonData.Enabled = true;
            labelFields.Enabled = true;
            listBoxFields.Enabled = true;
            if (listBoxFields.SelectedIndex < 0)
            {
                checkBoxSubstr.Enabled = false;
                checkBoxSpace.Enabled = false;
                checkBoxRex.Enabled = false;
                checkBoxRex.Checked = false;
                textBoxRex.Enabled = false;
                // The change handlers fired by these resets check for a selected field, so with no
                // selection they write nothing back. Setting comboBoxType.SelectedIndex can call
                // EnableControls again, but that nested call sets the same values.
                textBoxRex.Text = "";
                textBoxField.Text = "";
                textBoxField.Enabled = false;
                labelField.Enabled = false;
                comboBoxType.Enabled = false;
                comboBoxType.SelectedIndex = -1;
                checkBoxSliding.Enabled = false;
                labelAdditional.Enabled = false;
                textBoxAdditional.Enabled = false;
                textBoxAdditional.Text = "";
                labelStart.Enabled = false;
                textBoxTrimStart.Enabled = false;
                textBoxDefValue.Enabled = false;
                textBoxTrimStart.Text = "";
                labelEnd.Enabled = false;
                textBoxTrimEnd.Enabled = false;
                textBoxTrimEnd.Text = "";
                buttonDeleteField.Enabled = false;
                buttonAddText.Enabled = false;
                dataGridViewRep.Rows.Clear();
                buttonMoveFieldUp.Enabled = false;
                buttonMoveFieldDown.Enabled = false;
                comboBoxLeft.Enabled = false;
                comboBoxLeft.SelectedIndex = -1;
                comboBoxRight.Enabled = false;
                comboBoxRight.SelectedIndex = -1;
                checkBoxIgnore.Enabled = false;
                checkBoxIgnore.Checked = false;
                checkBoxZero.Enabled = false;
                checkBoxZero.Checked = false;
            }
            else
            {
                // A field is in regex mode when its check box is checked, which the selection
                // handler derives from a non-empty Regex on the field.
                checkBoxRex.Enabled = true;
                if (checkBoxRex.Checked)
                {
                    checkBoxSubstr.Enabled = false;
                    checkBoxSpace.Enabled = false;
                    textBoxRex.Enabled = true;
                    buttonDeleteField.Enabled = false;
                    buttonAddText.Enabled = false;
                    textBoxField.Enabled = false;
                    labelField.Enabled = false;
                    comboBoxType.Enabled = false;
                    checkBoxSliding.Enabled = false;
                    labelAdditional.Enabled = false;
                    textBoxAdditional.Enabled = false;
                    labelStart.Enabled = false;
                    textBoxTrimStart.Enabled = false;
                    textBoxDefValue.Enabled = false;
                    labelEnd.Enabled = false;
                    textBoxTrimEnd.Enabled = false;
                    buttonMoveFieldUp.Enabled = false;
                    buttonMoveFieldDown.Enabled = false;
                    comboBoxLeft.Enabled = false;
                    comboBoxRight.Enabled = false;
                    checkBoxIgnore.Enabled = false;
                    checkBoxZero.Enabled = false;
                }
                else
                {
                    checkBoxSubstr.Enabled = listBoxFields.SelectedIndex >= 0;
                    checkBoxSpace.Enabled = listBoxFields.SelectedIndex >= 0;
                    textBoxRex.Enabled = false;
                    // Clearing this text fires textBoxRex_TextChanged, which also empties the
                    // selected field's Regex, so the field stays in non-regex mode.
                    textBoxRex.Text = "";
                    buttonDeleteField.Enabled = true;
                    buttonAddText.Enabled = true;
                    textBoxField.Enabled = true;
                    labelField.Enabled = true;
                    comboBoxType.Enabled = true;
                    checkBoxSliding.Enabled = true;
                    labelAdditional.Enabled = comboBoxType.SelectedIndex >= 0;
                    textBoxAdditional.Enabled = comboBoxType.SelectedIndex >= 0;
                    labelStart.Enabled = true;
                    textBoxTrimStart.Enabled = true;
                    textBoxDefValue.Enabled = true;
                    labelEnd.Enabled = true;
                    textBoxTrimEnd.Enabled = true;
                    // The move buttons are enabled only where a neighbour exists: up is off for
                    // the first item and down is off for the last.
                    buttonMoveFieldUp.Enabled = listBoxFields.SelectedIndex > 0;
                    buttonMoveFieldDown.Enabled = listBoxFields.SelectedIndex < listBoxFields.Items.Count - 1;
                    comboBoxLeft.Enabled = true;
                    comboBoxRight.Enabled = true;
                    checkBoxIgnore.Enabled = true;
                    checkBoxZero.Enabled = true;
                }
            }
            // The date format boxes are enabled only while the date type is selected, whatever the
            // other states are.
            labelDateIn.Enabled = comboBoxType.SelectedIndex == (int)MdxFieldType.date;
            labelDateOut.Enabled = comboBoxType.SelectedIndex == (int)MdxFieldType.date;
            textBoxDateIn.Enabled = comboBoxType.SelectedIndex == (int)MdxFieldType.date;
            textBoxDateOut.Enabled = comboBoxType.SelectedIndex == (int)MdxFieldType.date;
        }
        private void UpdateOverlay()
        {
            // The underlay and overlay path controls follow their check boxes.
            textBoxUnder.Enabled = checkBoxUnder.Checked;
            buttonUnder.Enabled = checkBoxUnder.Checked;
            textBoxOver.Enabled = checkBoxOver.Checked;
            buttonOver.Enabled = checkBoxOver.Checked;
        }
        private void buttonDeleteField_Click(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex < 0)
                return;
            // The name is read before the item is removed, because SelectedItem would no longer
            // give it afterwards.
            string fieldName = listBoxFields.SelectedItem.ToString();
            string tmp = "%AREA-" + fieldName + "%";
            listBoxFields.Items.RemoveAt(listBoxFields.SelectedIndex);

            EnableControls();
            SetDirty();
            EnablePerc();
            // The field is removed from the template, and its "%AREA-name%" placeholders are
            // removed from the output folder and file name texts.
            crtTemplate.DeleteField(fieldName);
            textBoxFolder.Text = textBoxFolder.Text.Replace(tmp, "");
            textBoxFile.Text = textBoxFile.Text.Replace(tmp, "");
            UpdateFields();
            // An empty new name tells the conditions editor to update conditions that use the
            // deleted field.
            conditionsEditor1.UpdateConditions(fieldName, "");
        }
        private void buttonMoveFieldUp_Click(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex > 0)
            {
                // Swaps the selected field with the one above it and moves the selection with it.
                // The template only sees the new order when ToTemplate rebuilds its fields.
                MdxField field = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex - 1];
                MdxField change = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                listBoxFields.Items[listBoxFields.SelectedIndex - 1] = change;
                listBoxFields.Items[listBoxFields.SelectedIndex] = field;
                listBoxFields.SelectedIndex = listBoxFields.SelectedIndex - 1;
                SetDirty();
            }
        }
        private void buttonMoveFieldDown_Click(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex < listBoxFields.Items.Count - 1)
            {
                // Mirror of the move up handler: swaps the selected field with the one below it.
                MdxField field = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex + 1];
                MdxField change = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                listBoxFields.Items[listBoxFields.SelectedIndex + 1] = change;
                listBoxFields.Items[listBoxFields.SelectedIndex] = field;
                listBoxFields.SelectedIndex = listBoxFields.SelectedIndex + 1;
                SetDirty();
            }
        }
        /// <summary>
        /// set state of buttons from rep grid
        /// </summary>
        private void EnableRep()
        {
            // The delete and move buttons stay disabled while a grid cell is being edited, and up
            // or down also needs a row on that side.
            buttonDeleteText.Enabled = dataGridViewRep.SelectedRows.Count > 0 && !dataGridViewRep.IsCurrentCellInEditMode;
            buttonMoveTextUp.Enabled = dataGridViewRep.SelectedRows.Count > 0 && dataGridViewRep.SelectedRows[0].Index > 0 && !dataGridViewRep.IsCurrentCellInEditMode;
            buttonMoveTextDown.Enabled = dataGridViewRep.SelectedRows.Count > 0 && dataGridViewRep.SelectedRows[0].Index < dataGridViewRep.Rows.Count - 1 && !dataGridViewRep.IsCurrentCellInEditMode;
        }
        private void listBoxFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // disableListEvent is set by the rename handler while it replaces the list item, so
            // the editor is not reloaded in the middle of a rename.
            if (!disableListEvent)
                if (listBoxFields.SelectedItem != null)
                {
                    // Loading values into the controls fires their change handlers, which write
                    // the same values back into the field. The template's dirty state is therefore
                    // saved here and restored after loading, so just selecting a field does not
                    // leave the template dirty.
                    bool dirty = crtTemplate.IsDirty();
                    // Setting the name text fires the rename handler, which returns at once
                    // because the name matches an existing field, namely this one.
                    textBoxField.Text = listBoxFields.SelectedItem.ToString();
                    MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                    comboBoxType.SelectedIndex = (int)fld.Type;
                    textBoxAdditional.Text = fld.Additional;
                    textBoxDefValue.Text = fld.DefValue;

                    // The regex text is set before the check box, so the check box handler copies
                    // this field's pattern and not the previously shown one.
                    if (fld.Regex.Length > 0)
                    {
                        textBoxRex.Text = fld.Regex;
                        checkBoxRex.Checked = true;
                    }
                    else
                    {
                        textBoxRex.Text = "";
                        checkBoxRex.Checked = false;
                    }
                    checkBoxSliding.Checked = fld.Sliding;
                    textBoxTrimStart.Text = fld.TrimStart;
                    textBoxTrimEnd.Text = fld.TrimEnd;
                    comboBoxLeft.SelectedIndex = fld.BlockStart ? 1 : 0;
                    comboBoxRight.SelectedIndex = fld.BlockEnd ? 1 : 0;
                    checkBoxIgnore.Checked = fld.IgnoreCase;
                    checkBoxZero.Checked = fld.RemoveZero;
                    checkBoxSpace.Checked = fld.RemoveSpaces;
                    checkBoxSubstr.Checked = fld.Substring;
                    numericUpDownFrom.Value = (decimal)fld.SubstringFrom;
                    numericUpDownTo.Value = (decimal)fld.SubstringTo;
                    textBoxDateIn.Text = fld.DateIn;
                    textBoxDateOut.Text = fld.DateOut;
                    crtTemplate.ResetDirty();
                    if (dirty) crtTemplate.SetDirty();

                    dataGridViewRep.Rows.Clear();
                    // The replacement grid is rebuilt with one row per key of the field's Replace
                    // map and the value stored for that key.
                    foreach (string key in fld.Replace.Keys)
                        dataGridViewRep.Rows.Add(key, fld.Replace[key]);

                    EnableControls();
                    EnableRep();
                }
        }
        private void textBoxField_TextChanged(object sender, EventArgs e)
        {
            string newName = textBoxField.Text;
            // Blank names and names that match any listed field, ignoring case and surrounding
            // spaces, are skipped; the field keeps its last accepted name until the text is unique
            // again.
            if (newName.Trim().Length == 0) return;
            foreach (MdxField f in listBoxFields.Items)
            {
                if (f.Name.ToLower().Trim() == newName.ToLower().Trim()) return;
            }
            if (listBoxFields.SelectedIndex >= 0)
            {
                disableListEvent = true;
                MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                string prevName = fld.Name;

                // Placeholders in the output folder and file name follow the rename, so
                // "%AREA-total%" becomes "%AREA-sum%" when "total" is renamed to "sum".
                string tmp = "%AREA-" + fld.Name + "%";
                fld.Name = newName;
                // Re-assigning the item refreshes the text the list shows; the flag set above
                // keeps this from reloading the editor.
                listBoxFields.Items[listBoxFields.SelectedIndex] = fld;

                string tmp2 = "%AREA-" + fld.Name + "%";
                textBoxFolder.Text = textBoxFolder.Text.Replace(tmp, tmp2);
                textBoxFile.Text = textBoxFile.Text.Replace(tmp, tmp2);
                SetDirty();
                disableListEvent = false;
                // The conditions, the template and UpdateFields are updated only when the change
                // came from typing, as flagged by the KeyPress handler, which runs before
                // TextChanged.
                if (keyPressed)
                {
                    UpdateFields();
                    conditionsEditor1.UpdateConditions(prevName, fld.Name);
                    crtTemplate.RenameField(prevName, fld.Name);
                    keyPressed = false;
                }
            }
        }
        /// <summary>
        /// Checking the box copies the current pattern into the field, and unchecking it empties
        /// the field's Regex. An empty Regex is what marks a field as not using a regex.
        /// </summary>
        private void checkBoxRex_CheckedChanged(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex >= 0)
            {
                MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                if (checkBoxRex.Checked)
                    fld.Regex = textBoxRex.Text;
                else
                    fld.Regex = "";
                EnableControls();
                SetDirty();
            }
        }
        /// <summary>
        /// Pattern edits go straight into the selected field, even while the regex box is
        /// unchecked; they are cleared again when EnableControls empties the text.
        /// </summary>
        private void textBoxRex_TextChanged(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex >= 0)
            {
                MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                fld.Regex = textBoxRex.Text;
                SetDirty();
            }
        }
        private void textBoxField_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters that Windows does not allow in file names are rejected, and any other key
            // sets keyPressed for the rename handler.
            string forbidden = "\\/:*?\"|<>";
            if (forbidden.IndexOf(e.KeyChar) >= 0)
            {
                e.Handled = true;
                return;
            }
            keyPressed = true;
        }
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelAdditional.Enabled = comboBoxType.SelectedIndex >= 0;
            textBoxAdditional.Enabled = comboBoxType.SelectedIndex >= 0;
            if (listBoxFields.SelectedIndex >= 0)
            {
                MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                // The combo index is cast straight to MdxFieldType, so the combo's item order must
                // match the enum order.
                fld.Type = (MdxFieldType)comboBoxType.SelectedIndex;
                SetDirty();
            }
            EnableControls();
        }
        /// <summary>
        /// This handler and those below write each edit straight into the selected MdxField object;
        /// nothing happens when no field is selected.
        /// </summary>
        private void textBoxTrimStart_TextChanged(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex >= 0)
            {
                MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                fld.TrimStart = textBoxTrimStart.Text;
                SetDirty();
            }
        }
        private void comboBoxLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex >= 0)
            {
                MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                // A block start is stored as true only when the second combo entry (index 1) is
                // selected; index 0 or no selection stores false.
                fld.BlockStart = comboBoxLeft.SelectedIndex == 1;
                SetDirty();
            }
        }
        private void textBoxAdditional_TextChanged(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex >= 0)
            {
                MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                fld.Additional = textBoxAdditional.Text;
                SetDirty();
            }
        }
        private void textBoxTrimEnd_TextChanged(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex >= 0)
            {
                MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                fld.TrimEnd = textBoxTrimEnd.Text;
                SetDirty();
            }
        }
        private void comboBoxRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex >= 0)
            {
                MdxField fld = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
                // Same rule for the block end: only index 1 stores true.
                fld.BlockEnd = comboBoxRight.SelectedIndex == 1;
                SetDirty();
            }
        }
        private void comboBoxDecimal_SelectedIndexChanged(object sender, EventArgs e)
        {            
            // Only marks the template dirty; the separator index is read in ToTemplate.
            SetDirty();
        }
    }
}
