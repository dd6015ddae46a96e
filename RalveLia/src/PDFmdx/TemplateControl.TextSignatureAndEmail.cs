/*
 * Keeps the field list, signature, document-info, e-mail and stationery editors of the template
 * control in step with their controls, and marks the template dirty through SetDirty on nearly
 * every edit. Per-field handlers write into the MdxField selected in listBoxFields and do nothing
 * while no field is selected. Other handlers only toggle enabled states or rebuild pop-up menus of
 * %AREA-name% placeholders. For these menus, the menu's Tag records which target gets the chosen
 * text. State shared between methods includes crtTemplate, mergeResult, disableCheckEvent and
 * allowMultiUpdate, the flag that stops the stationery controls from writing back while they are
 * being loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using PDFmdxCore;

namespace PDFmdx
{
  public partial class TemplateControl : UserControl
  {
    /// <summary>
    /// Copies the substring flag onto the selected field, then calls EnableControls before marking
    /// the template dirty. In this file it is the only handler that calls EnableControls.
    /// </summary>
    private void checkBoxSubstr_CheckedChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.Substring = checkBoxSubstr.Checked;
        EnableControls();
        SetDirty();
      }
    }

    /// <summary>
    /// Only marks the template dirty; the chosen index is not written to any object here.
    /// </summary>
    private void comboBoxTh_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    /// <summary>
    /// NumericUpDown.Value is a decimal, so the int cast drops any fraction before the start
    /// position is stored on the field.
    /// </summary>
    private void numericUpDownFrom_ValueChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.SubstringFrom = (int)numericUpDownFrom.Value;
        SetDirty();
      }
    }

    /// <summary>
    /// Same as the start position: the truncated end value goes onto the selected field.
    /// </summary>
    private void numericUpDownTo_ValueChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.SubstringTo = (int)numericUpDownTo.Value;
        SetDirty();
      }
    }

    #region Replacings

    /// <summary>
    /// Opening a cell for editing refreshes the replacement buttons through EnableRep.
    /// </summary>
    private void dataGridViewRep_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      EnableRep();
    }

    /// <summary>
    /// Rebuilds the selected field's Replace collection from scratch. It clears it, then adds one
    /// pair per grid row in row order, with column 0 as the text to find and column 1 as its
    /// replacement. Every grid change (edit, delete, move) has to call this afterwards, because the
    /// field does not follow the grid by itself.
    /// </summary>
    private void ChangeRep()
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.Replace.Clear();
        for (int i = 0; i < dataGridViewRep.Rows.Count; i++)
        {
          f.Replace.Add(
            dataGridViewRep.Rows[i].Cells[0].Value.ToString(),
            dataGridViewRep.Rows[i].Cells[1].Value.ToString());
        }
      }
    }

    private void dataGridViewRep_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      // When the first column has just been edited, the caret jumps to column 1 of the same row,
      // so a pair is entered as search text, then replacement. Any exception raised while moving
      // the current cell inside the end-edit event is discarded.
      if (e.ColumnIndex == 0)
      {
        try
        {
          dataGridViewRep.CurrentCell = dataGridViewRep.Rows[e.RowIndex].Cells[1];
          dataGridViewRep.BeginEdit(false);
        }
        catch { }
      }
      // The field is resynced after every edit, whichever column changed.
      SetDirty();
      ChangeRep();
      EnableRep();
    }

    private void dataGridViewRep_SelectionChanged(object sender, EventArgs e)
    {
      EnableRep();
    }

    /// <summary>
    /// Reuses the first row whose search text is empty instead of adding another. Example: rows
    /// "a", "", "b" put the second row into edit and add nothing. Only when no such row exists is a
    /// blank ("", "") row appended and opened. The dirty flag is set later, when the edit ends.
    /// </summary>
    private void buttonAddText_Click(object sender, EventArgs e)
    {
      foreach (DataGridViewRow row in dataGridViewRep.Rows)
      {
        if (row.Cells[0].Value.ToString().Length == 0)
        {
          row.Selected = true;
          dataGridViewRep.CurrentCell = row.Cells[0];
          dataGridViewRep.BeginEdit(false);
          return;
        }
      }
      int idx = dataGridViewRep.Rows.Add(new object[] { "", "" });
      dataGridViewRep.CurrentCell = dataGridViewRep.Rows[idx].Cells[0];
      dataGridViewRep.BeginEdit(false);
      EnableRep();
    }

    /// <summary>
    /// Removes only the first selected row, then rebuilds the field's replacements so the removed
    /// pair disappears from it too.
    /// </summary>
    private void buttonDeleteText_Click(object sender, EventArgs e)
    {
      if (dataGridViewRep.SelectedRows.Count > 0)
      {
        dataGridViewRep.Rows.Remove(dataGridViewRep.SelectedRows[0]);
        SetDirty();
        ChangeRep();
      }
      EnableRep();
    }

    /// <summary>
    /// Swaps the cell values of the selected row and the one above rather than moving row objects,
    /// then moves the current cell and selection along with the data. Example: selecting row 2
    /// swaps rows 1 and 2 and leaves row 1 selected. The top row (index 0) stays where it is.
    /// </summary>
    private void buttonMoveTextUp_Click(object sender, EventArgs e)
    {
      if (dataGridViewRep.SelectedRows.Count > 0)
      {
        int idx = dataGridViewRep.SelectedRows[0].Index;
        if (idx > 0)
        {
          string sf = dataGridViewRep.Rows[idx].Cells[0].Value.ToString();
          string st = dataGridViewRep.Rows[idx].Cells[1].Value.ToString();
          dataGridViewRep.Rows[idx].Cells[0].Value = dataGridViewRep.Rows[idx - 1].Cells[0].Value;
          dataGridViewRep.Rows[idx].Cells[1].Value = dataGridViewRep.Rows[idx - 1].Cells[1].Value;
          dataGridViewRep.Rows[idx - 1].Cells[0].Value = sf;
          dataGridViewRep.Rows[idx - 1].Cells[1].Value = st;
          dataGridViewRep.CurrentCell = dataGridViewRep.Rows[idx - 1].Cells[0];
          dataGridViewRep.Rows[idx - 1].Selected = true;
          SetDirty();
          ChangeRep();
        }
        SetDirty();
      }
      EnableRep();
    }

    /// <summary>
    /// Mirror of the move-up handler. The last row (index Count - 1) cannot move down, and a swap
    /// resyncs the field through ChangeRep.
    /// </summary>
    private void buttonMoveTextDown_Click(object sender, EventArgs e)
    {
      if (dataGridViewRep.SelectedRows.Count > 0)
      {
        int idx = dataGridViewRep.SelectedRows[0].Index;
        if (idx < dataGridViewRep.Rows.Count - 1)
        {
          string sf = dataGridViewRep.Rows[idx].Cells[0].Value.ToString();
          string st = dataGridViewRep.Rows[idx].Cells[1].Value.ToString();
          dataGridViewRep.Rows[idx].Cells[0].Value = dataGridViewRep.Rows[idx + 1].Cells[0].Value;
          dataGridViewRep.Rows[idx].Cells[1].Value = dataGridViewRep.Rows[idx + 1].Cells[1].Value;
          dataGridViewRep.Rows[idx + 1].Cells[0].Value = sf;
          dataGridViewRep.Rows[idx + 1].Cells[1].Value = st;
          dataGridViewRep.CurrentCell = dataGridViewRep.Rows[idx + 1].Cells[0];
          dataGridViewRep.Rows[idx + 1].Selected = true;
          ChangeRep();
        }
      }
      EnableRep();
    }
    
    #endregion

    /// <summary>
    /// Same pattern as the other per-field check boxes: the checked state goes onto the selected
    /// field, and nothing happens without a selection.
    /// </summary>
    private void checkBoxSpace_CheckedChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.RemoveSpaces = checkBoxSpace.Checked;
        SetDirty();
      }
    }

    private void checkBoxZero_CheckedChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.RemoveZero = checkBoxZero.Checked;
        SetDirty();
      }
    }

    private void checkBoxIgnore_CheckedChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.IgnoreCase = checkBoxIgnore.Checked;
        SetDirty();
      }
    }

    /// <summary>
    /// The input date text is stored on every keystroke as typed; no format is checked here.
    /// </summary>
    private void textBoxDateIn_TextChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.DateIn = textBoxDateIn.Text;
        SetDirty();
      }
    }

    /// <summary>
    /// The output date text is likewise stored as typed on the selected field.
    /// </summary>
    private void textBoxDateOut_TextChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.DateOut = textBoxDateOut.Text;
        SetDirty();
      }
    }

    private void comboBoxOcr_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    /// <summary>
    /// Copies the sliding flag onto the selected field.
    /// </summary>
    private void checkBoxSliding_CheckedChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.Sliding = checkBoxSliding.Checked;
        SetDirty();
      }
    }

    /// <summary>
    /// Besides marking dirty, the underlay and overlay check boxes refresh the overlay through
    /// UpdateOverlay.
    /// </summary>
    private void checkBoxUnder_CheckedChanged(object sender, EventArgs e)
    {
      SetDirty();
      UpdateOverlay();
    }

    private void checkBoxOver_CheckedChanged(object sender, EventArgs e)
    {
      SetDirty();
      UpdateOverlay();
    }

    private void textBoxUnder_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxOver_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void comboBoxMethod_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The page-count box is hidden for the other methods, but its value is not reset.
      numericUpDownPages.Visible = comboBoxMethod.SelectedIndex == 2; // (n) pages
      SetDirty();
    }

    private void buttonUnder_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog dlg = new OpenFileDialog())
      {
        // OpenFileDialog.Filter takes "label|pattern" pairs, so the resource text is shown as the
        // label for *.pdf files. Cancelling leaves the text box unchanged.
        dlg.Filter = RalveLia.Properties.Resources.pdf + "|*.pdf";
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          textBoxUnder.Text = dlg.FileName;
        }
      }
    }

    private void buttonOver_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog dlg = new OpenFileDialog())
      {
        dlg.Filter = RalveLia.Properties.Resources.pdf + "|*.pdf";
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          textBoxOver.Text = dlg.FileName;
        }
      }
    }

    /// <summary>
    /// Enables or disables every sibling of checkBoxSign in its parent container, so that check box
    /// switches the whole group. Unchecking it also clears checkBoxVisible. UpdateVisible runs
    /// last, so its narrower rules override the blanket enable for the image, position and size
    /// controls.
    /// </summary>
    private void UpdateSign()
    {
      foreach (Control ctrl in checkBoxSign.Parent.Controls)
      {
        if (ctrl != checkBoxSign)
        {
          ctrl.Enabled = checkBoxSign.Checked;
        }
      }
      if (!checkBoxSign.Checked)
      {
        checkBoxVisible.Checked = false;
      }
      UpdateVisible();
    }

    /// <summary>
    /// Every image, position and size control follows checkBoxVisible. numericUpDownPerc is set
    /// here, then immediately narrowed again by UpdatePerc.
    /// </summary>
    private void UpdateVisible()
    {
      labelImage.Enabled = checkBoxVisible.Checked;
      textBoxImg.Enabled = checkBoxVisible.Checked;
      buttonImg.Enabled = checkBoxVisible.Checked;
      labelPosition.Enabled = checkBoxVisible.Checked;
      labelX.Enabled = checkBoxVisible.Checked;
      textBoxX.Enabled = checkBoxVisible.Checked;
      labelY.Enabled = checkBoxVisible.Checked;
      textBoxY.Enabled = checkBoxVisible.Checked;
      labelFrom.Enabled = checkBoxVisible.Checked;
      comboBoxFrom.Enabled = checkBoxVisible.Checked;
      labelSize.Enabled = checkBoxVisible.Checked;
      labelW.Enabled = checkBoxVisible.Checked;
      textBoxW.Enabled = checkBoxVisible.Checked;
      labelH.Enabled = checkBoxVisible.Checked;
      textBoxH.Enabled = checkBoxVisible.Checked;
      comboBoxMode.Enabled = checkBoxVisible.Checked;
      numericUpDownPerc.Enabled = checkBoxVisible.Checked;
      UpdatePerc();
      UpdatePage();
    }

    /// <summary>
    /// The percentage box needs both a visible signature and mode index 4. Example: visible with
    /// mode 3 gives disabled; visible with mode 4 gives enabled.
    /// </summary>
    private void UpdatePerc()
    {
      numericUpDownPerc.Enabled = comboBoxMode.SelectedIndex == 4 && checkBoxVisible.Checked;
    }

    private void checkBoxSign_CheckedChanged(object sender, EventArgs e)
    {
      UpdateSign();
      SetDirty();
    }

    /// <summary>
    /// Depends only on radioButtonNr, not on the signature check boxes. Leaving the page-number
    /// option forces the page value back to 1.
    /// </summary>
    private void UpdatePage()
    {
      numericUpDownPage.Enabled = radioButtonNr.Checked;
      if (!radioButtonNr.Checked)
      {
        numericUpDownPage.Value = 1;
      }
    }

    /// <summary>
    /// WinForms raises CheckedChanged both on the radio button losing the check and on the one
    /// gaining it, so one switch can run these handlers twice. UpdatePage gives the same result
    /// each time.
    /// </summary>
    private void radioButtonFirst_CheckedChanged(object sender, EventArgs e)
    {
      SetDirty();
      UpdatePage();
    }

    private void radioButtonLast_CheckedChanged(object sender, EventArgs e)
    {
      SetDirty();
      UpdatePage();
    }

    private void radioButtonNr_CheckedChanged(object sender, EventArgs e)
    {
      SetDirty();
      UpdatePage();
    }

    private void comboBoxCert_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxContact_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxLocation_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxReason_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void numericUpDownPage_ValueChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void checkBoxVisible_CheckedChanged(object sender, EventArgs e)
    {
      SetDirty();
      UpdateVisible();
    }

    private void textBoxX_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxY_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxW_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxH_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void comboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetDirty();
      UpdatePerc();
    }

    private void numericUpDownPerc_ValueChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void buttonImg_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog dlg = new OpenFileDialog())
      {
        // Only .jpg and .bmp files are offered for the signature image.
        dlg.Filter = RalveLia.Properties.Resources.image + " (bmp,jpg)|*.jpg;*.bmp";
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          textBoxImg.Text = dlg.FileName;
          SetDirty();
        }
      }
    }

    private void textBoxImg_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }
    
    private void textBoxTitle_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxAuthor_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxSubject_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxKeywords_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxCreator_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    /// <summary>
    /// Trims the menu back to its first nine items, dropping entries appended by an earlier call,
    /// then appends one %AREA-name% entry per field of crtTemplate. Example: 12 items and fields A,
    /// B give 9 items plus %AREA-A% and %AREA-B%. Item 8 is visible only while at least one field
    /// entry follows it, and indexing it requires the menu to hold at least nine items. The target
    /// text box goes into Tag for use when an item is chosen.
    /// </summary>
    private void ShowPerc(Button b, TextBox t)
    {
      contextMenuStripPerc.Tag = t;
      while (contextMenuStripPerc.Items.Count > 9)
      {
        contextMenuStripPerc.Items.RemoveAt(contextMenuStripPerc.Items.Count - 1);
      }
      if (contextMenuStripPerc.Items.Count > 8)
      {
        contextMenuStripPerc.Items[8].Visible = false;
      }
      foreach (MdxField f in crtTemplate.GetFields())
      {
        contextMenuStripPerc.Items[8].Visible = true;
        contextMenuStripPerc.Items.Add("%AREA-" + f.Name + "%");
      }
      // PointToScreen(0, Height) is the button's bottom-left corner, so the menu drops down just
      // below the button.
      contextMenuStripPerc.Show(b.PointToScreen(new Point(0, b.Height)));
    }

    private void buttonTitle_Click(object sender, EventArgs e)
    {
      ShowPerc(buttonTitle, textBoxTitle);
    }

    private void buttonAuthor_Click(object sender, EventArgs e)
    {
      ShowPerc(buttonAuthor, textBoxAuthor);
    }

    private void buttonSubject_Click(object sender, EventArgs e)
    {
      ShowPerc(buttonSubject, textBoxSubject);
    }

    private void buttonKeywords_Click(object sender, EventArgs e)
    {
      ShowPerc(buttonKeywords, textBoxKeywords);
    }

    private void buttonCreator_Click(object sender, EventArgs e)
    {
      ShowPerc(buttonCreator, textBoxCreator);
    }

    private void comboBoxHorz_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void comboBoxVert_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void numericUpDownTolerance_ValueChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void numericUpDownMinHeight_ValueChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    /// <summary>
    /// The sender text box is editable only while its check box is ticked.
    /// </summary>
    private void EnableFrom()
    {
      textBoxFrom.Enabled = checkBoxFrom.Checked;
    }

    private void checkBoxFrom_CheckedChanged(object sender, EventArgs e)
    {
      EnableFrom();
      SetDirty();
    }

    private void textBoxFrom_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxTo_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    /// <summary>
    /// Loads every EmailSettings value of crtTemplate into the extraction dialog, together with the
    /// names from listBoxFields in list order. The values are written back, and the template marked
    /// dirty, only when the dialog returns OK. Cancelling leaves the settings as they were.
    /// </summary>
    private void buttonDoc_Click(object sender, EventArgs e)
    {
      using (EMailExtraction dlg = new EMailExtraction())
      {
        dlg.EnableExtraction = crtTemplate.EmailSettings.EmailExtraction;
        dlg.PagesList = crtTemplate.EmailSettings.PagesList;
        dlg.Excluded = crtTemplate.EmailSettings.ExcludeList;
        dlg.PageMode = crtTemplate.EmailSettings.PageMode;
        List<string> fields = new List<string>();
        foreach (MdxField f in listBoxFields.Items)
        {
          fields.Add(f.Name);
        }
        dlg.Fields = fields.ToArray();
        dlg.EmailField = crtTemplate.EmailSettings.Field;
        dlg.Key = crtTemplate.EmailSettings.Key;
        dlg.KeyCol = crtTemplate.EmailSettings.KeyCol;
        dlg.EmailCol = crtTemplate.EmailSettings.EmailCol;
        dlg.OcrSettings = crtTemplate.EmailSettings.OcrSettings;
        dlg.Path = crtTemplate.EmailSettings.EmailPath;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          crtTemplate.EmailSettings.EmailExtraction = dlg.EnableExtraction;
          crtTemplate.EmailSettings.PagesList = dlg.PagesList;
          crtTemplate.EmailSettings.ExcludeList = dlg.Excluded;
          crtTemplate.EmailSettings.PageMode = dlg.PageMode;
          crtTemplate.EmailSettings.Field = dlg.EmailField;
          crtTemplate.EmailSettings.Key = dlg.Key;
          crtTemplate.EmailSettings.KeyCol = dlg.KeyCol;
          crtTemplate.EmailSettings.EmailCol = dlg.EmailCol;
          crtTemplate.EmailSettings.OcrSettings = dlg.OcrSettings;
          crtTemplate.EmailSettings.EmailPath = dlg.Path;
          SetDirty();
        }
      }
    }

    /// <summary>
    /// Rebuilds the area menu from listBoxFields each time it opens, and sets Tag to 1 so the
    /// item-click handler writes into the To box. The Cc, Bcc, Subject and Body buttons repeat this
    /// with Tags 2 to 5 and their own anchor button.
    /// </summary>
    private void buttonTo_Click(object sender, EventArgs e)
    {
      List<string> fld = new List<string>();
      foreach (MdxField f in listBoxFields.Items)
      {
        fld.Add(f.Name);
      }
      contextMenuStripArea.Tag = 1;
      contextMenuStripArea.Items.Clear();
      if (fld != null)
      {
        foreach (string s in fld)
        {
          contextMenuStripArea.Items.Add("%AREA-" + s + "%");
        }
      }
      contextMenuStripArea.Show(buttonTo.PointToScreen(new Point(0, buttonTo.Height)));
    }

    /// <summary>
    /// Tag 2 routes the chosen placeholder to the Cc box.
    /// </summary>
    private void buttonCc_Click(object sender, EventArgs e)
    {
      List<string> fld = new List<string>();
      foreach (MdxField f in listBoxFields.Items)
      {
        fld.Add(f.Name);
      }
      contextMenuStripArea.Tag = 2;
      contextMenuStripArea.Items.Clear();
      if (fld != null)
      {
        foreach (string s in fld)
        {
          contextMenuStripArea.Items.Add("%AREA-" + s + "%");
        }
      }
      contextMenuStripArea.Show(buttonCc.PointToScreen(new Point(0, buttonCc.Height)));
    }

    /// <summary>
    /// Tag 3 routes the chosen placeholder to the Bcc box.
    /// </summary>
    private void buttonBcc_Click(object sender, EventArgs e)
    {
      List<string> fld = new List<string>();
      foreach (MdxField f in listBoxFields.Items)
      {
        fld.Add(f.Name);
      }
      contextMenuStripArea.Tag = 3;
      contextMenuStripArea.Items.Clear();
      if (fld != null)
      {
        foreach (string s in fld)
        {
          contextMenuStripArea.Items.Add("%AREA-" + s + "%");
        }
      }
      contextMenuStripArea.Show(buttonBcc.PointToScreen(new Point(0, buttonBcc.Height)));
    }

    /// <summary>
    /// Tag 4 routes the chosen placeholder to the subject box.
    /// </summary>
    private void buttonSubj_Click(object sender, EventArgs e)
    {
      List<string> fld = new List<string>();
      foreach (MdxField f in listBoxFields.Items)
      {
        fld.Add(f.Name);
      }
      contextMenuStripArea.Tag = 4;
      contextMenuStripArea.Items.Clear();
      if (fld != null)
      {
        foreach (string s in fld)
        {
          contextMenuStripArea.Items.Add("%AREA-" + s + "%");
        }
      }
      contextMenuStripArea.Show(buttonSubj.PointToScreen(new Point(0, buttonSubj.Height)));
    }

    /// <summary>
    /// Tag 5 routes the chosen placeholder into the HTML body instead of a text box.
    /// </summary>
    private void buttonBody_Click(object sender, EventArgs e)
    {
      List<string> fld = new List<string>();
      foreach (MdxField f in listBoxFields.Items)
      {
        fld.Add(f.Name);
      }
      contextMenuStripArea.Tag = 5;
      contextMenuStripArea.Items.Clear();
      if (fld != null)
      {
        foreach (string s in fld)
        {
          contextMenuStripArea.Items.Add("%AREA-" + s + "%");
        }
      }
      contextMenuStripArea.Show(buttonBody.PointToScreen(new Point(0, buttonBody.Height)));
    }

    private void listBoxAtt_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The delete button is enabled by a selection change and disabled again after a removal.
      buttonAttDel.Enabled = true;
    }

    private void buttonAttAdd_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog ofd = new OpenFileDialog())
      {
        if (ofd.ShowDialog() == DialogResult.OK)
        {
          listBoxAtt.Items.Add(ofd.FileName);
        }
      }
    }

    private void buttonAttDel_Click(object sender, EventArgs e)
    {
      // Removing needs a selected attachment; afterwards the delete button stays off until another
      // selection is made.
      if (listBoxAtt.SelectedIndex >= 0)
      {
        listBoxAtt.Items.RemoveAt(listBoxAtt.SelectedIndex);
        buttonAttDel.Enabled = false;
      }
    }
    
    private void textBoxCc_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxBcc_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void textBoxEmailSubj_TextChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    private void htmlEditorBody_HtmlChanged(object sender, SpiceLogic.WinHTMLEditor.HtmlChangedEventArgs e)
    {
      SetDirty();
    }

    /// <summary>
    /// For Tags 1 to 4, the box text is trimmed of spaces and then of semicolons, and the item is
    /// appended between semicolons. Example: " a@x;b@y; " becomes "a@x;b@y", then
    /// "a@x;b@y;%AREA-X%;". An empty box gives ";%AREA-X%;". Tag 5 passes the text to the HTML
    /// editor's InsertText and gives it focus.
    /// </summary>
    private void contextMenuStripArea_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      if ((int)contextMenuStripArea.Tag == 1)
      {
        string s = textBoxTo.Text;
        s = s.Trim();
        s = s.Trim(';');
        s = s + ";" + e.ClickedItem.Text + ";";
        textBoxTo.Text = s;
      }
      if ((int)contextMenuStripArea.Tag == 2)
      {
        string s = textBoxCc.Text;
        s = s.Trim();
        s = s.Trim(';');
        s = s + ";" + e.ClickedItem.Text + ";";
        textBoxCc.Text = s;
      }
      if ((int)contextMenuStripArea.Tag == 3)
      {
        string s = textBoxBcc.Text;
        s = s.Trim();
        s = s.Trim(';');
        s = s + ";" + e.ClickedItem.Text + ";";
        textBoxBcc.Text = s;
      }
      if ((int)contextMenuStripArea.Tag == 4)
      {
        string s = textBoxEmailSubj.Text;
        s = s.Trim();
        s = s.Trim(';');
        s = s + ";" + e.ClickedItem.Text + ";";
        textBoxEmailSubj.Text = s;
      }
      if ((int)contextMenuStripArea.Tag == 5)
      {
        htmlEditorBody.InsertText(e.ClickedItem.Text);
        htmlEditorBody.Focus();
      }
    }
    
    /// <summary>
    /// Stores the default value text on the selected field as it is typed.
    /// </summary>
    private void textBoxDefValue_TextChanged(object sender, EventArgs e)
    {
      if (listBoxFields.SelectedIndex >= 0)
      {
        MdxField f = (MdxField)listBoxFields.Items[listBoxFields.SelectedIndex];
        f.DefValue = textBoxDefValue.Text;
        SetDirty();
      }
    }

    /// <summary>
    /// Forwards the conditions editor's Dirty notification to the template's dirty flag.
    /// </summary>
    private void conditionsEditor1_Dirty()
    {
      SetDirty();
    }

    private void checkBoxSkip_CheckedChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    /// <summary>
    /// The tolerance label and value box are usable only while tolerance is ticked.
    /// </summary>
    private void checkBoxToler_CheckedChanged(object sender, EventArgs e)
    {
      labelToler.Enabled = checkBoxToler.Checked;
      numericUpDownTolerance.Enabled = checkBoxToler.Checked;
      SetDirty();
    }

    /// <summary>
    /// The merge button's enabled state and border colour are updated before the disableCheckEvent
    /// test, so they follow the box even when the rest is suppressed. Checking opens the merge
    /// dialog at once; unchecking empties mergeResult.Split. SetDirty runs even if that dialog was
    /// cancelled.
    /// </summary>
    private void checkBoxMerge_CheckedChanged(object sender, EventArgs e)
    {
      buttonMerge.Enabled = checkBoxMerge.Checked;
      buttonMerge.FlatAppearance.BorderColor = checkBoxMerge.Checked ? Color.Black : Color.Silver;
      if (disableCheckEvent)
      {
        return;
      }
      if (checkBoxMerge.Checked)
      {
        EditMerge();
      }
      else
      {
        mergeResult.Split = "";
      }
      SetDirty();
    }

    /// <summary>
    /// Offers every entry of listBoxFields, by ToString, plus %PAGENUMBER%, sorted with the default
    /// string comparison. The dialog starts from the current mergeResult, which is replaced only on
    /// OK.
    /// </summary>
    private void EditMerge()
    {
      List<string> fld = new List<string>();
      foreach (object o in listBoxFields.Items)
      {
        fld.Add(o.ToString());
      }
      fld.Add("%PAGENUMBER%");
      fld.Sort();
      using (MergeDefinition dlg = new MergeDefinition(fld.ToArray()))
      {
        dlg.MergeSettings = mergeResult;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          mergeResult = dlg.MergeSettings;
          SetDirty();
        }
      }
    }

    private void buttonMerge_Click(object sender, EventArgs e)
    {
      EditMerge();
    }

    private void checkBoxStop_CheckedChanged(object sender, EventArgs e)
    {
      SetDirty();
    }

    /// <summary>
    /// Each stationery row carries its own MultiStationery in Tag, and the grid cell only shows its
    /// path. Selecting the new row lets the selection handler load its empty values into the
    /// editors.
    /// </summary>
    private void buttonAddStationery_Click(object sender, EventArgs e)
    {
      DataGridViewRow row = new DataGridViewRow();
      row.CreateCells(dataGridViewStationeries);
      row.Tag = new MultiStationery();
      int n = dataGridViewStationeries.Rows.Add(row);
      dataGridViewStationeries.Rows[n].Selected = true;
      SetDirty();
    }

    private void radioButtonSingleStationery_CheckedChanged(object sender, EventArgs e)
    {
      EnablePanels();
      SetDirty();
    }

    /// <summary>
    /// Exactly one of the single and multi panels is usable, matching whichever radio button is
    /// checked.
    /// </summary>
    private void EnablePanels()
    {
      panelSingle.Enabled = radioButtonSingleStationery.Checked;
      panelMulti.Enabled = radioButtonMultiStationery.Checked;
    }

    private void radioButtonMultiStationery_CheckedChanged(object sender, EventArgs e)
    {
      EnablePanels();
      SetDirty();
    }

    /// <summary>
    /// Loads the selected row's MultiStationery into the editors with allowMultiUpdate off. Without
    /// that, setting the path text would run UpdateMulti while the combo still showed the previous
    /// row, and write that row's condition into this one. The condition is matched by ToString
    /// equality; no match leaves index -1. The mode index is the enum value, so the combo items
    /// must follow modeEnum's order.
    /// </summary>
    private void ShowMulti()
    {
      if (dataGridViewStationeries.SelectedRows.Count > 0)
      {
        allowMultiUpdate = false;
        MultiStationery ms = (MultiStationery)dataGridViewStationeries.SelectedRows[0].Tag;
        textBoxMultiPath.Text = ms.FilePath;
        comboBoxStationeryField.SelectedIndex = -1;
        for (int i = 0; i < comboBoxStationeryField.Items.Count; i++)
        {
          if (comboBoxStationeryField.Items[i].ToString() == ms.Condition)
          {
            comboBoxStationeryField.SelectedIndex = i;
            break;
          }
        }
        textBoxStationeryValue.Text = ms.Value;
        comboBoxStationeryMode.SelectedIndex = (int)ms.Mode;
        if (ms.Overlay == MultiStationery.typeEnum.underlay)
        {
          radioButtonTypeUnderlay.Checked = true;
        }
        else
        {
          radioButtonTypeOverlay.Checked = true;
        }
        allowMultiUpdate = true;
      }
      else
      {
        ClearMulti();
      }
    }

    private void dataGridViewStationaries_SelectionChanged(object sender, EventArgs e)
    {
      // The row editor and delete button are enabled only while a row is selected.
      panelRow.Enabled = buttonDeleteStationery.Enabled = dataGridViewStationeries.SelectedRows.Count > 0;
      ShowMulti();
      textBoxMultiPath.Focus();
    }

    /// <summary>
    /// Resets the editors to blank defaults (no condition, mode 0, underlay) under the same guard,
    /// so nothing is written back to a row.
    /// </summary>
    private void ClearMulti()
    {
      allowMultiUpdate = false;
      textBoxMultiPath.Text = "";
      comboBoxStationeryField.SelectedIndex = -1;
      textBoxStationeryValue.Text = "";
      comboBoxStationeryMode.SelectedIndex = 0;
      radioButtonTypeUnderlay.Checked = true;
      allowMultiUpdate = true;
    }

    private void buttonDeleteStationery_Click(object sender, EventArgs e)
    {
      if (dataGridViewStationeries.SelectedRows.Count > 0)
      {
        dataGridViewStationeries.Rows.Remove(dataGridViewStationeries.SelectedRows[0]);
        SetDirty();
      }
    }

    private void buttonMultiPerc_Click(object sender, EventArgs e)
    {
      contextMenuStripSta.Items.Clear();
      foreach (object o in listBoxFields.Items)
      {
        contextMenuStripSta.Items.Add("%AREA-" + o.ToString() + "%");
      }
      contextMenuStripSta.Show(buttonMultiPerc.PointToScreen(new Point(0, buttonMultiPerc.Height)));
    }

    /// <summary>
    /// Replaces the current selection in the path box with the chosen placeholder, or appends it if
    /// the selection start is negative. Example: in "C:\docs\x.pdf" with start 8 and length 1,
    /// %AREA-Id% gives "C:\docs\%AREA-Id%.pdf" with the caret at 8 + 9 = 17.
    /// </summary>
    private void contextMenuStripSta_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      int selstart = textBoxMultiPath.SelectionStart;
      int sellength = textBoxMultiPath.SelectionLength;
      if (selstart < 0)
      {
        selstart = textBoxMultiPath.Text.Length;
        sellength = 0;
      }
      textBoxMultiPath.Text = textBoxMultiPath.Text.Substring(0, selstart) + e.ClickedItem.Text + textBoxMultiPath.Text.Substring(selstart + sellength);
      textBoxMultiPath.SelectionStart = selstart + e.ClickedItem.Text.Length;
      textBoxMultiPath.Focus();
      SetDirty();
    }

    private void textBoxMultiPath_TextChanged(object sender, EventArgs e)
    {
      if (allowMultiUpdate)
      {
        UpdateMulti();
        SetDirty();
      }
    }

    /// <summary>
    /// Rewrites all five properties of the selected row's MultiStationery from the current
    /// controls, not only the one that changed. It also copies the path into the row's first cell
    /// so the grid shows it. An unselected condition combo stores an empty condition.
    /// </summary>
    private void UpdateMulti()
    {
      if (dataGridViewStationeries.SelectedRows.Count > 0)
      {
        dataGridViewStationeries.SelectedRows[0].Cells[0].Value = textBoxMultiPath.Text;
        MultiStationery ms = (MultiStationery)dataGridViewStationeries.SelectedRows[0].Tag;
        ms.FilePath = textBoxMultiPath.Text;
        if (comboBoxStationeryField.SelectedIndex >= 0)
        {
          ms.Condition = comboBoxStationeryField.SelectedItem.ToString();
        }
        else
        {
          ms.Condition = "";
        }
        ms.Value = textBoxStationeryValue.Text;
        ms.Mode = (MultiStationery.modeEnum)comboBoxStationeryMode.SelectedIndex;
        ms.Overlay = radioButtonTypeUnderlay.Checked ? MultiStationery.typeEnum.underlay : MultiStationery.typeEnum.overlay;
      }
    }

    /// <summary>
    /// When the path box becomes disabled, the editors are cleared so they do not keep showing a
    /// row's values.
    /// </summary>
    private void textBoxMultiPath_EnabledChanged(object sender, EventArgs e)
    {
      if (!textBoxMultiPath.Enabled)
      {
        ClearMulti();
      }
    }

    private void dataGridViewStationaries_EnabledChanged(object sender, EventArgs e)
    {
      // Clearing the selection leaves no selected row, so ShowMulti takes its ClearMulti branch
      // when the selection handler runs.
      if (!dataGridViewStationeries.Enabled)
      {
        dataGridViewStationeries.ClearSelection();
      }
    }

    private void comboBoxStationeryField_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Like the path box, a condition change is written back only when it comes from the user
      // rather than from ShowMulti or ClearMulti.
      if (allowMultiUpdate)
      {
        UpdateMulti();
        SetDirty();
      }
    }
  }
}
