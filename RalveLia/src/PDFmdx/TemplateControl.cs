/*
 * A Windows Forms control that edits one merge template: FromTemplate copies every setting of a
 * template into the tabs for output, OCR, stationery, signing, metadata, conditions and email, and
 * returns the template's layouts. The constructor fills the OCR language and certificate lists,
 * picks a German or English OCR fallback from the thread culture, and records how many fixed
 * entries contextMenuStripPerc has. That count lets ClearMenuFields drop the per-field
 * "%AREA-...%" entries that FromTemplate appends. UpdateFields passes the field list on to the
 * conditions editor and the stationery field combo, so it must run after the field list and
 * stationery grid are filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CertificateExplorer;
using SpiceLogic.WinHTMLEditor;

namespace PDFmdx
{
    public partial class TemplateControl : UserControl
    {
        /// <summary>
        /// Replaced by the template's MergeResult in FromTemplate; the merge check box is then
        /// ticked only when its Split string is non-empty.
        /// </summary>
        private MergeSettings mergeResult = new MergeSettings();
        private bool disableListEvent = false;
        /// <summary>
        /// Number of fixed items in contextMenuStripPerc, taken in the constructor before any field
        /// entries exist; ClearMenuFields trims the menu back to this count.
        /// </summary>
        private int menuItemsCount = 0;
        /// <summary>
        /// Template last passed to FromTemplate; null until the first call.
        /// </summary>
        private MdxTemplate crtTemplate = null;
        /// <summary>
        /// Fallback OCR language name, used when the template's own language is not in
        /// comboBoxOCRLanguage; the constructor switches it to "German" for German cultures.
        /// </summary>
        private string ocrLanguage = "English";
        /// <summary>
        /// Raised in FromTemplate only while checkBoxMerge and checkBoxStop are being set, and
        /// lowered straight after, so code reading it during those assignments can tell a load from
        /// a user click.
        /// </summary>
        private bool disableCheckEvent = false;

        private bool allowMultiUpdate = true;


        private DirtyDelegate DirtyEvent;

        //did the user press a key? is only valid within the KeyPress event!
        private bool keyPressed = false;

        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TextBox textBoxName;
        private Label labelName;
        private CheckBox checkBoxSingle;
        private RadioButton radioButtonXls;
        private RadioButton radioButtonCsv;
        private RadioButton radioButtonIdx;
        private CheckBox checkBoxXml;
        private Label labelOutput;
        private Label labelFolder;
        private TextBox textBoxFolder;
        private CheckBox checkBoxHeader;
        private Button buttonFolder;
        private TextBox textBoxSep;
        private Button buttonFolderPerc;
        private Label labelSep;
        private Label labelIdx;
        private TextBox textBoxString;
        private TextBox textBoxFile;
        private Label labelString;
        private Button buttonFilePerc;
        private TextBox textBoxExt;
        private TextBox textBoxData;
        private Label labelExt;
        private Button buttonData;
        private Button buttonDataPerc;
        private Label labelFile;
        private TextBox textBoxIdx;
        private Button buttonIdx;
        private Label labelCounter;
        private NumericUpDown numericUpDownCounter;
        private TabPage tabPage2;
        private TextBox textBoxRex;
        private CheckBox checkBoxRex;
        private TextBox textBoxDateOut;
        private TextBox textBoxDateIn;
        private Label labelDateOut;
        private Label labelDateIn;
        private Label labelTo;
        private NumericUpDown numericUpDownTo;
        private Label labelFr;
        private NumericUpDown numericUpDownFrom;
        private CheckBox checkBoxSubstr;
        private Label labelFields;
        private ListBox listBoxFields;
        private TextBox textBoxField;
        private DataGridView dataGridViewRep;
        private CheckBox checkBoxSpace;
        private ComboBox comboBoxRight;
        private CheckBox checkBoxZero;
        private Label labelType;
        private ComboBox comboBoxLeft;
        private ComboBox comboBoxType;
        private CheckBox checkBoxIgnore;
        private Label labelAdditional;
        private Label labelField;
        private TextBox textBoxAdditional;
        private TextBox textBoxTrimEnd;
        private Label labelStart;
        private Label labelEnd;
        private TextBox textBoxTrimStart;
        private ComboBox comboBoxOCRRes;
        private ComboBox comboBoxOCRLanguage;
        private Label labelOcrLang;
        private Label labelOcrRes;
        private Button buttonMoveTextDown;
        private ToolTip toolTip1;
        private Button buttonMoveTextUp;
        private Button buttonDeleteText;
        private Button buttonAddText;
        private Button buttonMoveFieldDown;
        private Button buttonMoveFieldUp;
        private Button buttonDeleteField;
        private Button buttonAddField;
        private ContextMenuStrip contextMenuStripDest;
        private ToolStripMenuItem dATEToolStripMenuItem;
        private ToolStripMenuItem tIMEToolStripMenuItem;
        private ToolStripMenuItem wSNAMEToolStripMenuItem;
        private ToolStripMenuItem uSERNAMEToolStripMenuItem;
        private ToolStripMenuItem pROFILECATEGORYToolStripMenuItem;
        private ToolStripMenuItem tEMPLATEToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ContextMenuStrip contextMenuStripFile;
        private ToolStripMenuItem dATEToolStripMenuItem1;
        private ToolStripMenuItem tIMEToolStripMenuItem1;
        private ToolStripMenuItem wSNAMEToolStripMenuItem1;
        private ToolStripMenuItem uSERNAMEToolStripMenuItem1;
        private ToolStripMenuItem fILENAMEToolStripMenuItem;
        private ToolStripMenuItem fILEFOLDERToolStripMenuItem;
        private ToolStripMenuItem fULLPATHToolStripMenuItem;
        private ToolStripMenuItem pROFILECATEGORYToolStripMenuItem1;
        private ToolStripMenuItem tEMPLATEToolStripMenuItem1;
        private ToolStripMenuItem oUTFILENAMEToolStripMenuItem;
        private ToolStripMenuItem oUTFOLDERToolStripMenuItem;
        private ToolStripMenuItem oUTPATHToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private Label labelTexts;
        private Label label2;
        private Label labelDec;
        private ComboBox comboBoxDecimal;
        private Label labelTh;
        private ComboBox comboBoxTh;
        private ComboBox comboBoxOcr;
        private Label label1;
        private Label labelRef;
        private TabPage tabPage4;
        /// <summary>
        /// Receives the layout names, the field names from UpdateFields, and the template's
        /// condition and split settings.
        /// </summary>
        private PDFmdxCore.ConditionsEditor conditionsEditor1;
        private CheckBox checkBoxSliding;
        private TabPage tabPage5;
        private TextBox textBoxUnder;
        private CheckBox checkBoxUnder;
        private Button buttonUnder;
        private ComboBox comboBoxMethod;
        private CheckBox checkBoxOver;
        private Label labelMethod;
        private TextBox textBoxOver;
        private Button buttonOver;
        private TabPage tabPage6;
        /// <summary>
        /// Percentage value for the signature image, loaded from CertPerc; the only designer field
        /// here that is public.
        /// </summary>
        public NumericUpDown numericUpDownPerc;
        private Label labelPosition;
        private ComboBox comboBoxMode;
        private TextBox textBoxContact;
        private NumericUpDown numericUpDownPage;
        private Label label11;
        private RadioButton radioButtonNr;
        private Label label12;
        private RadioButton radioButtonLast;
        private ComboBox comboBoxCert;
        private RadioButton radioButtonFirst;
        private TextBox textBoxLocation;
        private Label label22;
        private Label label8;
        private CheckBox checkBoxVisible;
        private CheckBox checkBoxSign;
        private Label labelH;
        private Label label13;
        private TextBox textBoxH;
        private TextBox textBoxReason;
        private Label labelW;
        private Label labelImage;
        private TextBox textBoxW;
        private TextBox textBoxImg;
        private Label labelSize;
        private Button buttonImg;
        private ComboBox comboBoxFrom;
        private TextBox textBoxX;
        private Label labelFrom;
        private Label labelX;
        private Label labelY;
        private TextBox textBoxY;
        private TabPage tabPage7;
        private Panel panel1;
        private TextBox textBoxCreator;
        private Label label6;
        private Button buttonTitle;
        private TextBox textBoxTitle;
        private Label label17;
        private Button buttonSubject;
        private Label label16;
        private Button buttonKeywords;
        private TextBox textBoxKeywords;
        private Label label14;
        private Button buttonCreator;
        private Label label10;
        private Button buttonAuthor;
        private TextBox textBoxAuthor;
        private Label label7;
        /// <summary>
        /// Insert menu whose first menuItemsCount items are fixed; one "%AREA-name%" item per
        /// template field is appended after them.
        /// </summary>
        private ContextMenuStrip contextMenuStripPerc;
        private ToolStripMenuItem sOURCEMETADATAToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripSeparator toolStripSeparator2;
        private Label label9;
        private NumericUpDown numericUpDownTolerance;
        private Label label5;
        private Label labelToler;
        private NumericUpDown numericUpDownMinHeight;
        private ComboBox comboBoxVert;
        private Label label20;
        private ComboBox comboBoxHorz;
        private Label label21;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem oUTPUTPATHToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItem14;
        private Button buttonRem;
        private ContextMenuStrip contextMenuStripArea;
        private CheckBox checkBoxSend;
        private Button buttonAdd;
        private Label label23;
        private ToolStripMenuItem toolStripMenuItem15;
        private TabPage tabPage9;
        private TextBox textBoxFrom;
        private CheckBox checkBoxFrom;
        private Button buttonDoc;
        private Button buttonSubj;
        private Button buttonBcc;
        private Button buttonCc;
        private Button buttonTo;
        private Label label24;
        private TextBox textBoxBcc;
        private Label label25;
        private TextBox textBoxCc;
        private Label label26;
        private TextBox textBoxTo;
        private Label label27;
        private TextBox textBoxEmailSubj;
        private CheckBox checkBoxSendEmail;
        private ListBox listBoxAtt;
        private Label label28;
        private Button buttonAttDel;
        private Button buttonAttAdd;
        private Button buttonBody;
        private Panel panel2;
        private Label label29;
        private TextBox textBoxDefValue;
        private Label label30;
        private CheckBox checkBoxSkip;
        private TextBox textBoxSubject;
        private CheckBox checkBoxToler;
        private Label label19;
        private Label label4;
        private Button buttonMerge;
        private CheckBox checkBoxMerge;
        private Panel panel3;
        private CheckBox checkBoxStop;
        private Panel panel4;
        private Panel panelSize;
        private DataGridViewTextBoxColumn OldText;
        private DataGridViewTextBoxColumn NewText;
        private ComboBox comboBoxStationeryMode;
        private Label label36;
        private TextBox textBoxStationeryValue;
        private Label label35;
        private ComboBox comboBoxStationeryField;
        private Label label34;
        private Label label33;
        private Button buttonMultiPerc;
        private Label label32;
        private TextBox textBoxMultiPath;
        private Button buttonMultiSta;
        private Button buttonDeleteStationery;
        private Button buttonAddStationery;
        /// <summary>
        /// Each row shows a stationery file path in cell 0 and keeps its MultiStationery object in
        /// the row Tag, which UpdateFields casts back.
        /// </summary>
        private DataGridView dataGridViewStationeries;
        private Label label31;
        private RadioButton radioButtonMultiStationery;
        private RadioButton radioButtonSingleStationery;
        private Panel panelMulti;
        private RadioButton radioButtonTypeOverlay;
        private RadioButton radioButtonTypeUnderlay;
        private DataGridViewTextBoxColumn ColumnFile;
        private Label label37;
        private Panel panelSingle;
        private Panel panelRow;
        private ContextMenuStrip contextMenuStripSta;
        private Button buttonMultiError;
        private TextBox textBoxMultiError;
        private Label label38;
        /// <summary>
        /// Holds the email body as HTML through DocumentHtml.
        /// </summary>
        private HTMLEditor htmlEditorBody;
        private NumericUpDown numericUpDownPages;

        /// <summary>
        /// Builds the designer controls, fills the lookup lists, sets stationery defaults and then
        /// updates which controls are enabled.
        /// </summary>
        public TemplateControl()
        {
            InitializeComponent();

            // Culture names such as "de-DE" or "de-CH" start with "de", so any German culture gets
            // "German" as the OCR fallback; every other culture keeps "English".
            if (Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2) == "de") ocrLanguage = "German";

            // Items are Language objects; FromTemplate matches them against the template by
            // lowercased ToString text.
            foreach (Language lng in Languages.GetLanguages())
            {
                comboBoxOCRLanguage.Items.Add(lng);
            }
            //fill certificate list
            foreach (string s in CertificateExplorer.CertificateExplorer.GetCertificates())
            {
                comboBoxCert.Items.Add(s);
            }

            //menu items
            this.menuItemsCount = this.contextMenuStripPerc.Items.Count;
            //move the tabpages
            panel3.Size = new Size(panel3.Size.Width, panelSize.Size.Height);

            // These defaults give the stationery panels and mode combo a defined state before
            // EnableControls runs and before any template is loaded.
            radioButtonSingleStationery.Checked = true;
            comboBoxStationeryMode.SelectedIndex = 0;



            // Runs last so it sees the defaults set above.
            this.EnableControls();
        }

        /// <summary>
        /// These three methods forward layout name changes to the conditions editor, which keeps
        /// its own list of layout names.
        /// </summary>
        public void RenameLayout(string oldName, string newName)
        {
            this.conditionsEditor1.RenameLayout(oldName, newName);
        }
        public void DeleteLayout(string name)
        {
            this.conditionsEditor1.DeleteLayout(name);
        }
        public void AddLayout(string name)
        {
            this.conditionsEditor1.AddLayout(name);
        }

        #region From / To Template
        /// <summary>
        /// Loads all template settings into the controls and remembers the template in crtTemplate.
        /// Integer settings such as HorzPosition, StationeryMethod or CertMode are used directly as
        /// combo indexes, and numbers go into NumericUpDown controls; an index past the item count,
        /// or a value outside a control's Minimum/Maximum, makes WinForms throw
        /// ArgumentOutOfRangeException. Returns the template's layouts as an array.
        /// </summary>
        public MdxLayout[] FromTemplate(MdxTemplate template)
        {
            this.crtTemplate = template;

            // Set before checkBoxMerge and checkBoxStop are ticked and cleared right after, so the
            // flag covers only those two assignments.
            this.disableCheckEvent = true;

            this.textBoxFolder.Text = template.OutputFolder;
            this.mergeResult = template.MergeResult;
            // For example, Split "" leaves merging unchecked, while any non-empty split text
            // checks it.
            this.checkBoxMerge.Checked = (mergeResult.Split.Length > 0);

            this.checkBoxStop.Checked = template.StopOnError;
            this.disableCheckEvent = false;

            this.textBoxData.Text = template.DataFolder;
            this.textBoxFile.Text = template.FileName;
            this.textBoxIdx.Text = template.IdxSyntax;
            this.textBoxExt.Text = template.IdxExt;
            this.textBoxSep.Text = template.IdxSep;
            this.textBoxString.Text = template.IdxDelim;
            this.checkBoxHeader.Checked = template.IdxHeader;

            // The comparison is exact and case-sensitive: "IDX" selects the index radio button,
            // "CSV" the CSV one, and anything else, including "csv" or null, falls through to
            // Excel.
            if (template.OutputLink == "IDX")
            {
                this.radioButtonCsv.Checked = false;
                this.radioButtonIdx.Checked = true;
                this.radioButtonXls.Checked = false;
            }
            else if (template.OutputLink == "CSV")
            {
                this.radioButtonCsv.Checked = true;
                this.radioButtonIdx.Checked = false;
                this.radioButtonXls.Checked = false;
            }
            else
            {
                this.radioButtonCsv.Checked = false;
                this.radioButtonIdx.Checked = false;
                this.radioButtonXls.Checked = true;
            }

            this.checkBoxXml.Checked = template.OutputXml;
            this.checkBoxSingle.Checked = template.SingleCsv;
            this.textBoxName.Text = template.CsvName;
            // A blank or whitespace-only CSV name is replaced by the template's own name.
            if (textBoxName.Text.Trim().Length == 0) textBoxName.Text = template.Name;

            #region one template
            // Index of the fallback language (ocrLanguage) in the combo, or -1 if it has not been
            // seen yet.
            int foundenglish = -1;
            comboBoxOCRRes.Text = template.OcrResolution.ToString();
            // Scans the language list once, stopping at the first case-insensitive match on the
            // template's language. Until that stop it also notes where the fallback language is.
            // If the template language is missing, the scan runs to the end, so the fallback index
            // is known whenever that language is in the list.
            for (int i = 0; i < comboBoxOCRLanguage.Items.Count; i++)
            {
                if (comboBoxOCRLanguage.Items[i].ToString().ToLower() == template.OcrLanguage.ToLower())
                {
                    comboBoxOCRLanguage.SelectedIndex = i;
                    break;
                }
                if (comboBoxOCRLanguage.Items[i].ToString().ToLower() == ocrLanguage.ToLower()) foundenglish = i;
            }
            // When nothing matched, the fallback language is chosen, or the first item if the
            // fallback is also absent.
            if (comboBoxOCRLanguage.SelectedIndex < 0)
            {
                if (foundenglish >= 0) comboBoxOCRLanguage.SelectedIndex = foundenglish;
                else comboBoxOCRLanguage.SelectedIndex = 0;
            }

            this.checkBoxSkip.Checked = template.SkipGroup;
            this.comboBoxHorz.SelectedIndex = template.HorzPosition;
            this.comboBoxVert.SelectedIndex = template.VertPosition;
            // A tolerance above 999 means "no tolerance": the check box is cleared and the numeric
            // value is left as it was. For example, 1000 unchecks the box, while 5 shows 5 and
            // checks it.
            if (template.Tolerance > 999) this.checkBoxToler.Checked = false;
            else
            {
                this.numericUpDownTolerance.Value = (decimal)template.Tolerance;
                this.checkBoxToler.Checked = true;
            }
            this.numericUpDownMinHeight.Value = (decimal)template.MinHeight;

            checkBoxUnder.Checked = template.UseUnderlay;
            textBoxUnder.Text = template.UnderlayPath;
            checkBoxOver.Checked = template.UseOverlay;
            textBoxOver.Text = template.OverlayPath;
            comboBoxMethod.SelectedIndex = template.StationeryMethod;
            // StationeryPages is cast to decimal for the NumericUpDown.
            this.numericUpDownPages.Value = (decimal)template.StationeryPages;

            this.checkBoxSign.Checked = template.SignDocument;
            this.textBoxContact.Text = template.CertContactInfo;
            this.textBoxLocation.Text = template.CertLocation;
            this.textBoxReason.Text = template.CertReasson;
            this.textBoxImg.Text = template.CertImage;
            // Position and size are shown as plain integer text in four text boxes.
            this.textBoxX.Text = template.CertPosition.X.ToString();
            this.textBoxY.Text = template.CertPosition.Y.ToString();
            this.comboBoxFrom.SelectedIndex = template.CertAlignement;
            this.textBoxW.Text = template.CertSize.Width.ToString();
            this.textBoxH.Text = template.CertSize.Height.ToString();
            this.checkBoxVisible.Checked = template.CertVisible;
            // CertPage is coded as -1 for the first page and 0 for the last page; any other value
            // selects the page-number option and shows that number, so 3 means page 3.
            if (template.CertPage == -1) radioButtonFirst.Checked = true;
            else if (template.CertPage == 0) radioButtonLast.Checked = true;
            else
            {
                radioButtonNr.Checked = true;
                numericUpDownPage.Value = (decimal)template.CertPage;
            }
            this.comboBoxMode.SelectedIndex = template.CertMode;
            this.numericUpDownPerc.Value = (decimal)template.CertPerc;

            this.textBoxTitle.Text = template.MetaTitle;
            this.textBoxAuthor.Text = template.MetaAuthor;
            this.textBoxSubject.Text = template.MetaSubject;
            string crStr = template.MetaCreator;
            // Strips a leading "PDFmdx" from the creator before showing it, so "PDFmdx Writer" is
            // shown as " Writer". The length check keeps Substring from throwing on creators
            // shorter than six characters.
            if (crStr.Length >= 6 && crStr.Substring(0, 6) == "PDFmdx")
                crStr = crStr.Substring(6);
            this.textBoxCreator.Text = crStr;
            this.textBoxKeywords.Text = template.MetaKeywords;
            

            // Cleared first so a certificate chosen for an earlier template does not stay
            // selected. The match is case-insensitive, and if nothing matches the first
            // certificate is used whenever the list is not empty.
            this.comboBoxCert.SelectedIndex = -1;
            foreach (object s in this.comboBoxCert.Items)
            {
                if (s.ToString().ToLower() == template.Certificate.ToLower())
                {
                    this.comboBoxCert.SelectedItem = s;
                    break;
                }
            }
            if (this.comboBoxCert.SelectedIndex < 0 && this.comboBoxCert.Items.Count > 0)
                this.comboBoxCert.SelectedIndex = 0;


            //counter
            this.numericUpDownCounter.Value = (decimal)MdxCounter.GetCounter(template.Name);

            //fields
            this.listBoxFields.Items.Clear();
            // Removes the previous template's area entries before new ones are appended. For
            // example, with 20 fixed items and 3 fields the menu grows to 23, and the next load
            // trims it back to 20 first.
            this.ClearMenuFields();
            // Each field goes into the list box as an object, and a matching "%AREA-name%" insert
            // entry is added to the menu.
            foreach (MdxField f in template.GetFields())
            {
                this.listBoxFields.Items.Add(f);
                this.contextMenuStripPerc.Items.Add("%AREA-" + f.Name + "%");
            }
            // Selecting the first field lets the field editor show it; with no fields the editor
            // is reset to its defaults.
            if (this.listBoxFields.Items.Count > 0) this.listBoxFields.SelectedIndex = 0;
            else this.ClearField();

            this.comboBoxOcr.SelectedIndex = template.OcrSettings;
            this.comboBoxDecimal.SelectedIndex = template.DecimalSeparator;
            this.comboBoxTh.SelectedIndex = template.ThousandsSeparator;

            // Only one of the two stationery radio buttons is checked, chosen by MultiStationery.
            if(template.MultiStationery)
                radioButtonMultiStationery.Checked = true;
            else
                radioButtonSingleStationery.Checked = true;

            // The grid is rebuilt from the template; each row keeps its MultiStationery object in
            // Tag so UpdateFields can read and change its Condition.
            this.dataGridViewStationeries.Rows.Clear();
            foreach(MultiStationery ms in template.MultiStationaries)
            {
                DataGridViewRow r = new DataGridViewRow();
                r.CreateCells(this.dataGridViewStationeries);
                r.Cells[0].Value = ms.FilePath;
                r.Tag = ms;
                this.dataGridViewStationeries.Rows.Add(r);
            }
            // Text shown in the multi-stationery error box, taken from the template's MultiError.
            this.textBoxMultiError.Text = template.MultiError;

            // Must come after the field list and the stationery grid are filled, because
            // UpdateFields reads both.
            this.UpdateFields();
            // Condition and split settings are given to the editor after UpdateFields has passed
            // it the current field names.
            this.conditionsEditor1.SetCondition(template.Condition,null);
            conditionsEditor1.SplitDocument = template.SplitDocument;
            conditionsEditor1.SplitPages = template.SplitPages;
            conditionsEditor1.SplitOnChange = template.SplitOnChange;
            conditionsEditor1.SplitOnCondition = template.SplitOnCondition;
            conditionsEditor1.SplitCount = template.SplitCount;
            conditionsEditor1.SplitArea = template.SplitArea;
            #endregion

            #region emails
            this.EnableFrom();
            checkBoxFrom.Checked = template.EmailSettings.CustomFrom;
            textBoxFrom.Text = template.EmailSettings.From;
            // Recipient lists are joined with a ";" after every entry, so {"A","B"} becomes
            // "A;B;"; a null list shows an empty box. Cc and Bcc below follow the same rule.
            if (template.EmailSettings.To != null)
            {
                string to = "";
                foreach (string s in template.EmailSettings.To) to += s + ";";
                textBoxTo.Text = to;
            }
            else textBoxTo.Text = "";
            if (template.EmailSettings.Cc != null)
            {
                string cc = "";
                foreach (string s in template.EmailSettings.Cc) cc += s + ";";
                textBoxCc.Text = cc;
            }
            else textBoxCc.Text = "";
            if (template.EmailSettings.Bcc != null)
            {
                string cc = "";
                foreach (string s in template.EmailSettings.Bcc) cc += s + ";";
                textBoxBcc.Text = cc;
            }
            else textBoxBcc.Text = "";
            textBoxEmailSubj.Text = template.EmailSettings.Subject;
            htmlEditorBody.DocumentHtml = template.EmailSettings.HtmlBody;
            
            
            // Attachments are replaced, not added; a null attachment list leaves the box empty.
            this.listBoxAtt.Items.Clear();
            if (template.EmailSettings.Attachments != null)
            {
                foreach (string s in template.EmailSettings.Attachments)
                    this.listBoxAtt.Items.Add(s);
            }
            this.checkBoxSendEmail.Checked = template.EmailSettings.EnableEmail;
            #endregion

            // Layouts are returned so the caller can handle them; this control only keeps their
            // names through the conditions editor.
            return template.Layouts.ToArray();
        }


        /// <summary>
        /// Removes menu items from the end until only the fixed ones counted in the constructor
        /// remain; it does nothing if the menu already has that many or fewer.
        /// </summary>
        private void ClearMenuFields()
        {
            while (this.contextMenuStripPerc.Items.Count > this.menuItemsCount)
            {
                this.contextMenuStripPerc.Items.RemoveAt(this.contextMenuStripPerc.Items.Count - 1);
            }
        }
        /// <summary>
        /// Sends the current field names to the conditions editor and rebuilds the stationery field
        /// combo, keeping the earlier choice when a field with that name (ignoring case) still
        /// exists. It then clears the condition of every stationery row whose condition no longer
        /// names a field, and finally refreshes the multi-stationery view.
        /// </summary>
        private void UpdateFields()
        {
            List<string> fields = new List<string>();
            foreach (object ob in this.listBoxFields.Items)
                fields.Add(ob.ToString());

            this.conditionsEditor1.SetFields(fields.ToArray());


            // The current text is saved before the items are cleared so the same field can be
            // selected again by name afterwards.
            string s = this.comboBoxStationeryField.Text;
            this.comboBoxStationeryField.Items.Clear();
            foreach (object o in this.listBoxFields.Items)
                this.comboBoxStationeryField.Items.Add(o.ToString());
            for (int i = 0; i < this.comboBoxStationeryField.Items.Count; i++)
            {
                if (this.comboBoxStationeryField.Items[i].ToString().ToLower()
                    == s.ToLower())
                {
                    this.comboBoxStationeryField.SelectedIndex = i;
                    break;
                }
            }
            //update stationery conditions

            foreach(DataGridViewRow r in this.dataGridViewStationeries.Rows)
            {
                MultiStationery ms = (MultiStationery)r.Tag;
                // Stays true when no field name matches the row's condition; in that case the
                // condition is reset to "".
                bool found = true;
                foreach (object o in this.comboBoxStationeryField.Items)
                {
                    if (o.ToString().ToLower() == ms.Condition.ToLower())
                    {
                        found = false;
                        break;
                    }
                }
                if (found) ms.Condition = "";
            }

            // Runs after the conditions may have been cleared, so the view shows the updated rows.
            this.ShowMulti();
        }
        /// <summary>
        /// Resets the field editor to defaults: no regex, first type, substring 1 to 1, no padding
        /// flags, empty trims with the first side options, default date formats, and no replacement
        /// rows.
        /// </summary>
        private void ClearField()
        {
            this.textBoxField.Clear();

            this.checkBoxRex.Checked = false;
            this.textBoxRex.Clear();
            this.comboBoxType.SelectedIndex = 0;
            this.checkBoxSubstr.Checked = false;
            this.numericUpDownFrom.Value = 1;
            this.numericUpDownTo.Value = 1;
            this.checkBoxSpace.Checked = false;
            this.checkBoxZero.Checked = false;
            this.textBoxAdditional.Clear();
            this.checkBoxIgnore.Checked = false;
            this.textBoxTrimStart.Clear();
            this.comboBoxLeft.SelectedIndex = 0;
            this.textBoxTrimEnd.Clear();
            this.comboBoxRight.SelectedIndex = 0;
            // Default input date format is "dd.mm.yyyy" and default output format is "yyyymmdd".
            this.textBoxDateIn.Text = "dd.mm.yyyy";
            this.textBoxDateOut.Text = "yyyymmdd";

            this.dataGridViewRep.Rows.Clear();
        }
        #endregion
    }
}
