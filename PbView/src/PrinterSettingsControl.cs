/*
 * Edits a PbPrinterSettings through the controls that InitializeComponent builds, and reads the
 * result back out of them. LoadFromPrinter fills the devmode names, the settings, the paper sizes
 * and the trays from a PbPrinter. The Settings getter copies every control into a new
 * PbPrinterSettings, which SaveToPrinter hands back to the printer. The wanted paper and tray are
 * kept by name in fields, so they can be picked again whenever the item lists are replaced.
 * Watermarks live as objects in the grid rows' Tag: selecting a row opens the matching editor, and
 * the editor's change events write the edited object back into that row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using PbView.PbPrint;
using PbView.Properties;
using System.Drawing.Imaging;

namespace PbView {
  public partial class PrinterSettingsControl : UserControl {

    SettingsType settingsType;
    /// <summary>
    /// Paper and tray requested by the last Settings assignment. SetPaper and SetTray match them by
    /// name against whatever items the combo boxes hold at the time they run.
    /// </summary>
    PaperSize paperSize = null;
    string paperTray = "";
    /// <summary>
    /// Set only by LoadFromPrinter. buttonDevmodes_Click passes it to the devmode dialog.
    /// </summary>
    string printerName;

    public SettingsType Type {
      get {
        return settingsType;
      }
      set {
        settingsType = value;
      }
    }

    public PrinterSettingsControl() {
      InitializeComponent();
      // Makes the combo boxes show the PaperName and SourceName of the PaperSize and PaperSource
      // objects they hold, not their ToString text.
      comboBoxPaperSize.DisplayMember = "PaperName";
      comboBoxTray.DisplayMember = "SourceName";
      labelTitle.BackColor = SystemColors.Control;
      labelTitle1.BackColor = SystemColors.Control;
      labelWater.BackColor = SystemColors.Control;
      // Both watermark editors sit at the same origin and fill the client area.
      // dataGridViewWater_SelectionChanged toggles Visible so that at most one of them shows.
      imageWatermarkControl.Location = new Point(0, 0);
      textWatermarkControl.Location = new Point(0, 0); 
      imageWatermarkControl.Size = ClientRectangle.Size;
      textWatermarkControl.Size = ClientRectangle.Size;
    }

    /// <summary>
    /// The order of these calls matters. Devmode names must be loaded before Settings, so the
    /// setter can find and select the saved devmode. Settings must come before PaperSizes and
    /// PaperSources, so the stored paper and tray names are already in the fields when those
    /// setters reapply them to the fresh lists.
    /// </summary>
    public void LoadFromPrinter(PbPrinter printer) {
      printerName = printer.PrinterName;
      DevModes = DevMode.GetDevModes();
      Settings = printer.PbSettings;
      PaperSizes = printer.PaperSizes;
      PaperSources = printer.PaperSources;
    }

    public void SaveToPrinter(PbPrinter printer) {
      printer.PbSettings = Settings;
    }       

    /// <summary>
    /// Replaces the paper list, dropping entries whose PaperName is empty. The combo box and its
    /// label are disabled when no entries remain, and SetPaper then reselects the wanted paper.
    /// </summary>
    public PaperSize[] PaperSizes {
      set {
        comboBoxPaperSize.SuspendLayout();
        comboBoxPaperSize.Items.Clear();
        if (value != null) {
          foreach (PaperSize ps in value) {
            if (ps.PaperName.Length > 0) {
              comboBoxPaperSize.Items.Add(ps);
            }
          }
        }
        comboBoxPaperSize.Enabled = comboBoxPaperSize.Items.Count > 0;
        labelPaperSize.Enabled = comboBoxPaperSize.Items.Count > 0;
        SetPaper();
        comboBoxPaperSize.ResumeLayout();
      }
    }

    /// <summary>
    /// Picks the item whose name matches paperSize, ignoring case, and returns on the first match.
    /// Otherwise it picks the last item named "a4", or item 0 if there is none. Example: with items
    /// [A3, A4, Letter] and paperSize null, index becomes 1. With [A3, Letter], index stays at 0.
    /// </summary>
    void SetPaper() {
      int index=0;
      for (int i = 0; i < comboBoxPaperSize.Items.Count; i++) {
        PaperSize ps = (PaperSize)comboBoxPaperSize.Items[i];
        if ((paperSize != null) && (ps.PaperName.ToLower() == paperSize.PaperName.ToLower())) {
          comboBoxPaperSize.SelectedIndex = i;
          return;
        }
        if (ps.PaperName.ToLower() == "a4") {
          index = i;
        }
      }
      if (comboBoxPaperSize.Items.Count > 0) {
        comboBoxPaperSize.SelectedIndex = index;
      }
    }
    /// <summary>
    /// Unlike SetPaper there is no named fallback. When no source name matches, an existing
    /// selection is kept, and item 0 is chosen only if nothing is selected yet.
    /// </summary>
    void SetTray() {
      for (int i = 0; i < comboBoxTray.Items.Count; i++) {
        PaperSource ps = (PaperSource)comboBoxTray.Items[i];
        if ((paperTray != null) && (ps.SourceName.ToLower() == paperTray.ToLower()))  {
          comboBoxTray.SelectedIndex = i;
          return;
        }
      }
      if (comboBoxTray.Items.Count > 0) {
        if (comboBoxTray.SelectedIndex < 0) {
          comboBoxTray.SelectedIndex = 0;
        }
      }
      
    }



    public PaperSource[] PaperSources {
      set {
        comboBoxTray.SuspendLayout();
        comboBoxTray.Items.Clear();
        if (value != null) {
          foreach (PaperSource ps in value) {
            comboBoxTray.Items.Add(ps);
          }
        }
        SetTray();
        comboBoxTray.ResumeLayout();
        comboBoxTray.Enabled = comboBoxTray.Items.Count > 0;
        labelTray.Enabled = comboBoxTray.Items.Count > 0;
      }
    }

    /// <summary>
    /// The index tests follow the item order that the resource strings give the combo boxes. Fit
    /// item 3 enables the scale percentage and fit item 4 enables the thumbnail size. Resolution
    /// item 4 enables the custom X and Y resolution.
    /// </summary>
    void EnableControls() {
      labelMarginsLeft.Enabled = checkBoxMargins.Checked;
      labelMarginsRight.Enabled = checkBoxMargins.Checked;
      labelMarginsTop.Enabled = checkBoxMargins.Checked;
      labelMarginsBottom.Enabled = checkBoxMargins.Checked;
      numericUpDownMarginsLeft.Enabled = checkBoxMargins.Checked;
      numericUpDownMarginsRight.Enabled = checkBoxMargins.Checked;
      numericUpDownMarginsTop.Enabled = checkBoxMargins.Checked;
      numericUpDownMarginsBottom.Enabled = checkBoxMargins.Checked;
      labelScale.Enabled = comboBoxFit.SelectedIndex == 3;
      numericUpDownScale.Enabled = comboBoxFit.SelectedIndex == 3;

      labelResX.Enabled = comboBoxResolution.SelectedIndex == 4;
      labelResY.Enabled = comboBoxResolution.SelectedIndex == 4;
      numericUpDownResX.Enabled = comboBoxResolution.SelectedIndex == 4;
      numericUpDownResY.Enabled = comboBoxResolution.SelectedIndex == 4;
      labelThumbs.Enabled = labelThumbW.Enabled = labelThumbsH.Enabled = numericUpDownThumbsW.Enabled = numericUpDownThumbsH.Enabled = comboBoxFit.SelectedIndex == 4;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string[] DevModes {
      // Replaces the listed devmode names. The combo box is Sorted, so the names show in
      // alphabetical order, not in the order given.
      set {
        comboBoxDevmodes.Items.Clear();
        foreach (string s in value) {
          comboBoxDevmodes.Items.Add(s);
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public PbPrinterSettings Settings {
      // Builds a new object on every call, so changing the result does not change the control. The
      // combo box SelectedIndex values are cast straight to enums, so each combo's item order must
      // match its enum's order.
      get {
        PbPrinterSettings settings = new PbPrinterSettings();

        settings.PrintDuplex = checkBoxDuplex.Checked;
        settings.Color = checkBoxColor.Checked;
        settings.Landscape = checkBoxOrientation.Checked;

        settings.PrintAnnotations = checkBoxAnn.Checked;
        settings.Collate = checkBoxCollate.Checked;
        settings.ReverseOrder = checkBoxReverse.Checked;
        settings.UsePageMargins = checkBoxMargins.Checked;
        settings.Margins.Left = (float)numericUpDownMarginsLeft.Value;
        settings.Margins.Right = (float)numericUpDownMarginsRight.Value;
        settings.Margins.Top = (float)numericUpDownMarginsTop.Value;
        settings.Margins.Bottom = (float)numericUpDownMarginsBottom.Value;
        settings.Rotation = (PageRotation)comboBoxRot.SelectedIndex;
        settings.HorzAlign = (PbPrinterSettings.Alignment)comboBoxHorz.SelectedIndex;
        settings.VertAlign = (PbPrinterSettings.Alignment)comboBoxVert.SelectedIndex;
        settings.ResizeOption = (PbPrinterSettings.Resize)comboBoxFit.SelectedIndex;
        settings.ScaleFactorPercent = (float)numericUpDownScale.Value;
        settings.Copies = (int)numericUpDownCopies.Value;
        settings.PagesOption = (PbPrinterSettings.PagesPrintOption)comboBoxMode.SelectedIndex;
        settings.SelectedPages = textBoxList.Text;
        settings.Resolution = (PbPrinterSettings.Resolutions)comboBoxResolution.SelectedIndex;
        settings.ResolutionX = (int)numericUpDownResX.Value;
        settings.ResolutionY = (int)numericUpDownResY.Value;
        settings.Offset = new PointF((float)numericUpDownOffsX.Value, (float)numericUpDownOffsY.Value);
        settings.ThumbnailsSize = new SizeF((float)numericUpDownThumbsW.Value, (float)numericUpDownThumbsH.Value);
        // With no paper or tray selected, the new settings keep their own defaults for these
        // values.
        if (comboBoxPaperSize.SelectedIndex >= 0) {
          settings.PaperSize = (PaperSize)comboBoxPaperSize.SelectedItem;
        }
        if (comboBoxTray.SelectedIndex >= 0) {
          settings.PaperTray = ((PaperSource)comboBoxTray.SelectedItem).SourceName;
        }
        settings.Borderless = checkBoxBorderless.Checked;
        // The watermarks are the row Tag objects, in grid order, so edits written back by the
        // editor events are included.
        settings.Watermarks.Clear();
        foreach (DataGridViewRow row in dataGridViewWater.Rows) {
          settings.Watermarks.Add((PbWatermark)row.Tag);
        }
        settings.UseDevmode = checkBoxDevmodeUse.Checked;
        // The devmode is loaded by the selected name every time the getter runs, whatever the
        // state of the UseDevmode box. It stays null when no name is selected.
        settings.DevMode = null;
        if (comboBoxDevmodes.SelectedItem != null) {
          settings.DevMode = DevMode.Load(comboBoxDevmodes.SelectedItem.ToString());
        }
        return settings;
      }
      set {

        // A NumericUpDown throws ArgumentOutOfRangeException when given a value outside its
        // Minimum and Maximum. So values must fit the designer ranges, such as 10 to 500 for the
        // scale and 1 or more for copies.
        checkBoxDuplex.Checked = value.PrintDuplex;
        checkBoxColor.Checked = value.Color;
        checkBoxOrientation.Checked = value.Landscape;

        checkBoxAnn.Checked = value.PrintAnnotations;
        checkBoxCollate.Checked = value.Collate;
        checkBoxReverse.Checked = value.ReverseOrder;
        checkBoxMargins.Checked = value.UsePageMargins;
        numericUpDownMarginsLeft.Value = (decimal)value.Margins.Left;
        numericUpDownMarginsRight.Value = (decimal)value.Margins.Right;
        numericUpDownMarginsTop.Value = (decimal)value.Margins.Top;
        numericUpDownMarginsBottom.Value = (decimal)value.Margins.Bottom;
        comboBoxRot.SelectedIndex = (int)value.Rotation;
        comboBoxHorz.SelectedIndex = (int)value.HorzAlign;
        comboBoxVert.SelectedIndex = (int)value.VertAlign;
        comboBoxFit.SelectedIndex = (int)value.ResizeOption;
        numericUpDownScale.Value = (decimal)value.ScaleFactorPercent;
        numericUpDownCopies.Value = (decimal)value.Copies;
        comboBoxMode.SelectedIndex = (int)value.PagesOption;
        textBoxList.Text = value.selectedPages;
        comboBoxResolution.SelectedIndex = (int)value.Resolution;
        numericUpDownResX.Value = value.ResolutionX;
        numericUpDownResY.Value = value.ResolutionY;
        numericUpDownOffsX.Value = (decimal)value.Offset.X;
        numericUpDownOffsY.Value = (decimal)value.Offset.Y;
        numericUpDownThumbsW.Value = (decimal)value.ThumbnailsSize.Width;
        numericUpDownThumbsH.Value = (decimal)value.ThumbnailsSize.Height;
        checkBoxBorderless.Checked = value.Borderless;

        // The names are kept in the fields before SetPaper and SetTray run, so PaperSizes or
        // PaperSources assigned later can pick them again.
        paperSize = value.PaperSize;
        paperTray = value.PaperTray;
        SetPaper();
        SetTray();

        SetWater(value.Watermarks);
        checkBoxDevmodeUse.Checked = value.UseDevmode;
        // The selection is cleared first, so a devmode name that is not in the list leaves nothing
        // selected instead of keeping the previous choice.
        comboBoxDevmodes.SelectedIndex = -1;
        if (value.DevMode != null) {
          foreach (object item in comboBoxDevmodes.Items) {
            if (item.ToString().ToLower() == value.DevMode.Name.ToLower()) {
              comboBoxDevmodes.SelectedItem = item;
              break;
            }
          }
        }
        // The change handlers fire only when a value actually changes, so the enabled state is set
        // here explicitly to match the newly loaded values.
        EnableControls();
      }
    }

    /// <summary>
    /// Rebuilds the grid, one row per watermark. The first cell reads "text" only when the exact
    /// type is PbTextWatermark, and "image" otherwise. The object itself goes into Tag, which the
    /// Settings getter and the save handler read back.
    /// </summary>
    void SetWater(PbWatermarks pbWatermarks) {
      dataGridViewWater.Rows.Clear();
      DataGridViewRow dr;
      foreach (PbWatermark pw in pbWatermarks) {
        dr = new DataGridViewRow();
        dr.CreateCells(dataGridViewWater);
        dr.Cells[0].Value = pw.GetType() == typeof(PbTextWatermark) ? "text" : "image";
        dr.Cells[1].Value = pw.Name;
        dr.Tag = pw;
        dataGridViewWater.Rows.Add(dr);
      }
      EnableButtons();
    }

    void checkBoxMargins_CheckedChanged(object sender, EventArgs e) {
      EnableControls();
    }

    void comboBoxResolution_SelectedIndexChanged(object sender, EventArgs e) {
      EnableControls();
    }

    void comboBoxFit_SelectedIndexChanged(object sender, EventArgs e) {
      EnableControls();
    }

    /// <summary>
    /// The exact runtime type decides which editor is shown. The editor receives the row's object,
    /// so its edits apply to that watermark. With no row selected, both editors are hidden.
    /// </summary>
    void dataGridViewWater_SelectionChanged(object sender, EventArgs e) {
      if (dataGridViewWater.SelectedRows.Count > 0) {
        PbWatermark pw = (PbWatermark)dataGridViewWater.SelectedRows[0].Tag;
        if (pw != null) {
          if (pw.GetType() == typeof(PbTextWatermark)) {
            this.imageWatermarkControl.Visible = false;
            this.textWatermarkControl.Visible = true;
            textWatermarkControl.Watermark = (PbTextWatermark)pw;
          }
          if (pw.GetType() == typeof(PbImageWatermark)) {
            this.imageWatermarkControl.Visible = true;
            this.textWatermarkControl.Visible = false;
            imageWatermarkControl.Watermark = (PbImageWatermark)pw;
          }
        }
      }
      else {
        this.imageWatermarkControl.Visible = false;
        this.textWatermarkControl.Visible = false;
      }
      EnableButtons();
    }

    /// <summary>
    /// Stores the editor's current watermark back in the selected row and refreshes the name cell,
    /// so a renamed watermark shows at once.
    /// </summary>
    void imageWatermarkControl_WatermarkChanged(EventArgs e) {
      if (dataGridViewWater.SelectedRows.Count > 0) {
        PbImageWatermark pw = imageWatermarkControl.Watermark;
        dataGridViewWater.SelectedRows[0].Tag = pw;
        dataGridViewWater.SelectedRows[0].Cells[1].Value = pw.Name;
      }
    }
    void textWatermarkControl_WatermarkChanged(EventArgs e) {
      if (dataGridViewWater.SelectedRows.Count > 0) {
        PbTextWatermark pw = textWatermarkControl.Watermark;
        dataGridViewWater.SelectedRows[0].Tag = pw;
        dataGridViewWater.SelectedRows[0].Cells[1].Value = pw.Name;
      }
    }

    /// <summary>
    /// On OK the loaded set replaces every row in the grid. Rows that were not saved are lost.
    /// </summary>
    void buttonLoad_Click(object sender, EventArgs e) {
      LoadXml lx = new LoadXml("Load Watermarks", PbWatermarks.GetWatermarksNames());
      if (lx.ShowDialog() == DialogResult.OK) {
        PbWatermarks pbWatermarks = new PbWatermarks();
        pbWatermarks.Load(lx.SelectedFileName);
        SetWater(pbWatermarks);
      }
    }

    /// <summary>
    /// Saves all rows, not just the selected one, under the name chosen in the dialog.
    /// </summary>
    void buttonSave_Click(object sender, EventArgs e) {
      SaveXml sx = new SaveXml("Save Watermarks", PbWatermarks.GetWatermarksNames(), true);
      if (sx.ShowDialog() == DialogResult.OK) {
        PbWatermarks pbWatermarks = new PbWatermarks();
        foreach (DataGridViewRow row in dataGridViewWater.Rows) {
          pbWatermarks.Add((PbWatermark)row.Tag);
        }
        pbWatermarks.Save(sx.SelectedFileName);
      }
    }

    void buttonRem_Click(object sender, EventArgs e) {
      if (dataGridViewWater.SelectedRows.Count > 0) {
        dataGridViewWater.Rows.Remove(dataGridViewWater.SelectedRows[0]);
      }
      EnableButtons();
    }

    /// <summary>
    /// Selecting the new row raises SelectionChanged, which opens the text editor on this
    /// watermark.
    /// </summary>
    void buttonText_Click(object sender, EventArgs e) {
      PbTextWatermark pw = new PbTextWatermark();
      pw.Name = "New text";
      pw.Text = "Watermark text";
      pw.Angle = 0;
      pw.FillColor = Color.Silver;
      pw.OutlineColor = Color.Black;
      pw.OutlineThickness = 1;
      pw.PatternFill = true;
      pw.Font = "Arial, 20pt";

      DataGridViewRow dr = new DataGridViewRow();
      dr.CreateCells(dataGridViewWater);
      dr.Cells[0].Value = "text";
      dr.Cells[1].Value = pw.Name;
      dr.Tag = pw;
      int index = dataGridViewWater.Rows.Add(dr);
      dataGridViewWater.Rows[index].Selected = true;
      EnableButtons();
    }

    /// <summary>
    /// Remove and Save are both enabled only while a row is selected.
    /// </summary>
    void EnableButtons() {
      if (dataGridViewWater.SelectedRows.Count > 0) {
        buttonRem.Enabled = buttonSave.Enabled = true;
      }
      else {
        buttonRem.Enabled = buttonSave.Enabled = false;
      }
    }

    /// <summary>
    /// The new image watermark starts at 50% scale factor and 50% transparency, sized 40×60 through
    /// useWatermarkSize. The later alignment assignments leave it at near/near.
    /// </summary>
    void buttonImg_Click(object sender, EventArgs e) {


      PbImageWatermark pw = new PbImageWatermark();

      pw.Name = "New image";
      pw.ScaleFactorPercent = 50;
      pw.HorizontalAlignment = PbWatermark.Alignment.center;
      pw.VerticalAlignment = PbWatermark.Alignment.center;
      pw.TransparencyPercent = 50;
      pw.ScaleMode = PbImageWatermark.ImageScaleMode.useWatermarkSize;
      pw.WatermarkSize = new SizeF(40, 60);
      pw.HorizontalAlignment = PbWatermark.Alignment.near;
      pw.VerticalAlignment = PbWatermark.Alignment.near;


      DataGridViewRow dr = new DataGridViewRow();
      dr.CreateCells(dataGridViewWater);
      dr.Cells[0].Value = "image";
      dr.Cells[1].Value = pw.Name;
      dr.Tag = pw;
      int index = dataGridViewWater.Rows.Add(dr);
      dataGridViewWater.Rows[index].Selected = true;
      EnableButtons();
    }

    void pictureBoxInfo_MouseEnter(object sender, EventArgs e) {
      // The tooltip text is set on hover, and the designer sets the tooltip's delays to 0.
      toolTip1.SetToolTip(pictureBoxInfo, Resources.PageListExplain);
    }

    /// <summary>
    /// The devmode list and its button can be used only while the devmode box is checked.
    /// </summary>
    void checkBoxDevmodeUse_CheckedChanged(object sender, EventArgs e) {
      comboBoxDevmodes.Enabled = checkBoxDevmodeUse.Checked;
      buttonDevmodes.Enabled = checkBoxDevmodeUse.Checked;
    }

    void buttonDevmodes_Click(object sender, EventArgs e) {
      // Remembers the selected name before the dialog, because the list is cleared and reloaded
      // afterwards, whatever the dialog returns. The name is then matched again ignoring case. If
      // that devmode is gone, nothing is selected. The using block disposes the dialog.
      using (DevModesForm dlg = new DevModesForm(printerName)) {
        string devmod = "";
        if (comboBoxDevmodes.SelectedItem != null) {
          devmod = comboBoxDevmodes.SelectedItem.ToString();
        }
        dlg.ShowDialog();
        this.comboBoxDevmodes.Items.Clear();          
        foreach (string s in DevMode.GetDevModes()) {
          this.comboBoxDevmodes.Items.Add(s);
        }
        foreach (object item in comboBoxDevmodes.Items) {
          if (item.ToString().ToLower() == devmod.ToLower()) {
            comboBoxDevmodes.SelectedItem = item;
            break;
          }
        }

      }
    }

  }
}
