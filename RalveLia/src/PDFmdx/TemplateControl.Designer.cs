namespace PDFmdx
{
    partial class TemplateControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateControl));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.labelFolder = new System.Windows.Forms.Label();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.buttonFolderPerc = new System.Windows.Forms.Button();
            this.labelFile = new System.Windows.Forms.Label();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.buttonFilePerc = new System.Windows.Forms.Button();
            this.labelCounter = new System.Windows.Forms.Label();
            this.numericUpDownCounter = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxData = new System.Windows.Forms.TextBox();
            this.buttonData = new System.Windows.Forms.Button();
            this.buttonDataPerc = new System.Windows.Forms.Button();
            this.labelOutput = new System.Windows.Forms.Label();
            this.radioButtonXls = new System.Windows.Forms.RadioButton();
            this.radioButtonCsv = new System.Windows.Forms.RadioButton();
            this.radioButtonIdx = new System.Windows.Forms.RadioButton();
            this.checkBoxXml = new System.Windows.Forms.CheckBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.checkBoxSingle = new System.Windows.Forms.CheckBox();
            this.labelIdx = new System.Windows.Forms.Label();
            this.textBoxIdx = new System.Windows.Forms.TextBox();
            this.buttonIdx = new System.Windows.Forms.Button();
            this.labelExt = new System.Windows.Forms.Label();
            this.textBoxExt = new System.Windows.Forms.TextBox();
            this.labelSep = new System.Windows.Forms.Label();
            this.textBoxSep = new System.Windows.Forms.TextBox();
            this.labelString = new System.Windows.Forms.Label();
            this.textBoxString = new System.Windows.Forms.TextBox();
            this.checkBoxHeader = new System.Windows.Forms.CheckBox();
            this.labelRef = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxOcr = new System.Windows.Forms.ComboBox();
            this.labelOcrRes = new System.Windows.Forms.Label();
            this.comboBoxOCRRes = new System.Windows.Forms.ComboBox();
            this.labelOcrLang = new System.Windows.Forms.Label();
            this.comboBoxOCRLanguage = new System.Windows.Forms.ComboBox();
            this.labelDec = new System.Windows.Forms.Label();
            this.comboBoxDecimal = new System.Windows.Forms.ComboBox();
            this.labelTh = new System.Windows.Forms.Label();
            this.comboBoxTh = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.comboBoxHorz = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.comboBoxVert = new System.Windows.Forms.ComboBox();
            this.checkBoxToler = new System.Windows.Forms.CheckBox();
            this.numericUpDownTolerance = new System.Windows.Forms.NumericUpDown();
            this.labelToler = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownMinHeight = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.checkBoxSkip = new System.Windows.Forms.CheckBox();
            this.labelFields = new System.Windows.Forms.Label();
            this.listBoxFields = new System.Windows.Forms.ListBox();
            this.buttonAddField = new System.Windows.Forms.Button();
            this.buttonDeleteField = new System.Windows.Forms.Button();
            this.buttonMoveFieldUp = new System.Windows.Forms.Button();
            this.buttonMoveFieldDown = new System.Windows.Forms.Button();
            this.labelField = new System.Windows.Forms.Label();
            this.textBoxField = new System.Windows.Forms.TextBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.checkBoxSliding = new System.Windows.Forms.CheckBox();
            this.label29 = new System.Windows.Forms.Label();
            this.textBoxDefValue = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.labelAdditional = new System.Windows.Forms.Label();
            this.textBoxAdditional = new System.Windows.Forms.TextBox();
            this.labelDateIn = new System.Windows.Forms.Label();
            this.textBoxDateIn = new System.Windows.Forms.TextBox();
            this.labelDateOut = new System.Windows.Forms.Label();
            this.textBoxDateOut = new System.Windows.Forms.TextBox();
            this.checkBoxRex = new System.Windows.Forms.CheckBox();
            this.textBoxRex = new System.Windows.Forms.TextBox();
            this.checkBoxSubstr = new System.Windows.Forms.CheckBox();
            this.labelFr = new System.Windows.Forms.Label();
            this.numericUpDownFrom = new System.Windows.Forms.NumericUpDown();
            this.labelTo = new System.Windows.Forms.Label();
            this.numericUpDownTo = new System.Windows.Forms.NumericUpDown();
            this.labelStart = new System.Windows.Forms.Label();
            this.textBoxTrimStart = new System.Windows.Forms.TextBox();
            this.comboBoxLeft = new System.Windows.Forms.ComboBox();
            this.labelEnd = new System.Windows.Forms.Label();
            this.textBoxTrimEnd = new System.Windows.Forms.TextBox();
            this.comboBoxRight = new System.Windows.Forms.ComboBox();
            this.checkBoxSpace = new System.Windows.Forms.CheckBox();
            this.checkBoxZero = new System.Windows.Forms.CheckBox();
            this.checkBoxIgnore = new System.Windows.Forms.CheckBox();
            this.labelTexts = new System.Windows.Forms.Label();
            this.dataGridViewRep = new System.Windows.Forms.DataGridView();
            this.buttonAddText = new System.Windows.Forms.Button();
            this.buttonDeleteText = new System.Windows.Forms.Button();
            this.buttonMoveTextUp = new System.Windows.Forms.Button();
            this.buttonMoveTextDown = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.conditionsEditor1 = new PDFmdxCore.ConditionsEditor();
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkBoxMerge = new System.Windows.Forms.CheckBox();
            this.buttonMerge = new System.Windows.Forms.Button();
            this.checkBoxStop = new System.Windows.Forms.CheckBox();
            this.panelSize = new System.Windows.Forms.Panel();
            this.radioButtonSingleStationery = new System.Windows.Forms.RadioButton();
            this.panelSingle = new System.Windows.Forms.Panel();
            this.checkBoxUnder = new System.Windows.Forms.CheckBox();
            this.textBoxUnder = new System.Windows.Forms.TextBox();
            this.buttonUnder = new System.Windows.Forms.Button();
            this.checkBoxOver = new System.Windows.Forms.CheckBox();
            this.textBoxOver = new System.Windows.Forms.TextBox();
            this.buttonOver = new System.Windows.Forms.Button();
            this.labelMethod = new System.Windows.Forms.Label();
            this.comboBoxMethod = new System.Windows.Forms.ComboBox();
            this.numericUpDownPages = new System.Windows.Forms.NumericUpDown();
            this.radioButtonMultiStationery = new System.Windows.Forms.RadioButton();
            this.panelMulti = new System.Windows.Forms.Panel();
            this.label31 = new System.Windows.Forms.Label();
            this.dataGridViewStationeries = new System.Windows.Forms.DataGridView();
            this.buttonAddStationery = new System.Windows.Forms.Button();
            this.buttonDeleteStationery = new System.Windows.Forms.Button();
            this.panelRow = new System.Windows.Forms.Panel();
            this.label32 = new System.Windows.Forms.Label();
            this.textBoxMultiPath = new System.Windows.Forms.TextBox();
            this.buttonMultiSta = new System.Windows.Forms.Button();
            this.buttonMultiPerc = new System.Windows.Forms.Button();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.comboBoxStationeryField = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.comboBoxStationeryMode = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.textBoxStationeryValue = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.radioButtonTypeUnderlay = new System.Windows.Forms.RadioButton();
            this.radioButtonTypeOverlay = new System.Windows.Forms.RadioButton();
            this.label38 = new System.Windows.Forms.Label();
            this.textBoxMultiError = new System.Windows.Forms.TextBox();
            this.buttonMultiError = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.checkBoxSign = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxCert = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxContact = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxLocation = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxReason = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.radioButtonFirst = new System.Windows.Forms.RadioButton();
            this.radioButtonLast = new System.Windows.Forms.RadioButton();
            this.radioButtonNr = new System.Windows.Forms.RadioButton();
            this.numericUpDownPage = new System.Windows.Forms.NumericUpDown();
            this.checkBoxVisible = new System.Windows.Forms.CheckBox();
            this.labelImage = new System.Windows.Forms.Label();
            this.textBoxImg = new System.Windows.Forms.TextBox();
            this.buttonImg = new System.Windows.Forms.Button();
            this.labelPosition = new System.Windows.Forms.Label();
            this.labelX = new System.Windows.Forms.Label();
            this.textBoxX = new System.Windows.Forms.TextBox();
            this.labelY = new System.Windows.Forms.Label();
            this.textBoxY = new System.Windows.Forms.TextBox();
            this.labelFrom = new System.Windows.Forms.Label();
            this.comboBoxFrom = new System.Windows.Forms.ComboBox();
            this.labelSize = new System.Windows.Forms.Label();
            this.labelW = new System.Windows.Forms.Label();
            this.textBoxW = new System.Windows.Forms.TextBox();
            this.labelH = new System.Windows.Forms.Label();
            this.textBoxH = new System.Windows.Forms.TextBox();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.numericUpDownPerc = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.buttonTitle = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxAuthor = new System.Windows.Forms.TextBox();
            this.buttonAuthor = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.buttonSubject = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxKeywords = new System.Windows.Forms.TextBox();
            this.buttonKeywords = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxCreator = new System.Windows.Forms.TextBox();
            this.buttonCreator = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxSendEmail = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBoxFrom = new System.Windows.Forms.CheckBox();
            this.textBoxFrom = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.textBoxTo = new System.Windows.Forms.TextBox();
            this.buttonTo = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.textBoxCc = new System.Windows.Forms.TextBox();
            this.buttonCc = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.textBoxBcc = new System.Windows.Forms.TextBox();
            this.buttonBcc = new System.Windows.Forms.Button();
            this.buttonDoc = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.textBoxEmailSubj = new System.Windows.Forms.TextBox();
            this.buttonSubj = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.buttonBody = new System.Windows.Forms.Button();
            this.htmlEditorBody = new SpiceLogic.WinHTMLEditor.HTMLEditor();
            this.label28 = new System.Windows.Forms.Label();
            this.listBoxAtt = new System.Windows.Forms.ListBox();
            this.buttonAttAdd = new System.Windows.Forms.Button();
            this.buttonAttDel = new System.Windows.Forms.Button();
            this.checkBoxSend = new System.Windows.Forms.CheckBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRem = new System.Windows.Forms.Button();
            this.OldText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripDest = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripPerc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripArea = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripSta = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dATEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tIMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wSNAMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uSERNAMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pROFILECATEGORYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tEMPLATEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.dATEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tIMEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.wSNAMEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.uSERNAMEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fILENAMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fILEFOLDERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fULLPATHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pROFILECATEGORYToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tEMPLATEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.oUTFILENAMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oUTFOLDERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oUTPATHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.sOURCEMETADATAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.oUTPUTPATHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelSize.SuspendLayout();
            this.panelSingle.SuspendLayout();
            this.panelMulti.SuspendLayout();
            this.panelRow.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCounter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTolerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStationeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPerc)).BeginInit();
            this.contextMenuStripDest.SuspendLayout();
            this.contextMenuStripFile.SuspendLayout();
            this.contextMenuStripPerc.SuspendLayout();
            this.contextMenuStripArea.SuspendLayout();
            this.contextMenuStripSta.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage9);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.labelFolder);
            this.tabPage1.Controls.Add(this.textBoxFolder);
            this.tabPage1.Controls.Add(this.buttonFolder);
            this.tabPage1.Controls.Add(this.buttonFolderPerc);
            this.tabPage1.Controls.Add(this.labelFile);
            this.tabPage1.Controls.Add(this.textBoxFile);
            this.tabPage1.Controls.Add(this.buttonFilePerc);
            this.tabPage1.Controls.Add(this.labelCounter);
            this.tabPage1.Controls.Add(this.numericUpDownCounter);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.textBoxData);
            this.tabPage1.Controls.Add(this.buttonData);
            this.tabPage1.Controls.Add(this.buttonDataPerc);
            this.tabPage1.Controls.Add(this.labelOutput);
            this.tabPage1.Controls.Add(this.radioButtonXls);
            this.tabPage1.Controls.Add(this.radioButtonCsv);
            this.tabPage1.Controls.Add(this.radioButtonIdx);
            this.tabPage1.Controls.Add(this.checkBoxXml);
            this.tabPage1.Controls.Add(this.labelName);
            this.tabPage1.Controls.Add(this.textBoxName);
            this.tabPage1.Controls.Add(this.checkBoxSingle);
            this.tabPage1.Controls.Add(this.labelIdx);
            this.tabPage1.Controls.Add(this.textBoxIdx);
            this.tabPage1.Controls.Add(this.buttonIdx);
            this.tabPage1.Controls.Add(this.labelExt);
            this.tabPage1.Controls.Add(this.textBoxExt);
            this.tabPage1.Controls.Add(this.labelSep);
            this.tabPage1.Controls.Add(this.textBoxSep);
            this.tabPage1.Controls.Add(this.labelString);
            this.tabPage1.Controls.Add(this.textBoxString);
            this.tabPage1.Controls.Add(this.checkBoxHeader);
            this.tabPage1.Controls.Add(this.labelRef);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.comboBoxOcr);
            this.tabPage1.Controls.Add(this.labelOcrRes);
            this.tabPage1.Controls.Add(this.comboBoxOCRRes);
            this.tabPage1.Controls.Add(this.labelOcrLang);
            this.tabPage1.Controls.Add(this.comboBoxOCRLanguage);
            this.tabPage1.Controls.Add(this.labelDec);
            this.tabPage1.Controls.Add(this.comboBoxDecimal);
            this.tabPage1.Controls.Add(this.labelTh);
            this.tabPage1.Controls.Add(this.comboBoxTh);
            this.tabPage1.Controls.Add(this.label20);
            this.tabPage1.Controls.Add(this.comboBoxHorz);
            this.tabPage1.Controls.Add(this.label21);
            this.tabPage1.Controls.Add(this.comboBoxVert);
            this.tabPage1.Controls.Add(this.checkBoxToler);
            this.tabPage1.Controls.Add(this.numericUpDownTolerance);
            this.tabPage1.Controls.Add(this.labelToler);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.numericUpDownMinHeight);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.checkBoxSkip);
            this.tabPage1.AutoScroll = true;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.labelFields);
            this.tabPage2.Controls.Add(this.listBoxFields);
            this.tabPage2.Controls.Add(this.buttonAddField);
            this.tabPage2.Controls.Add(this.buttonDeleteField);
            this.tabPage2.Controls.Add(this.buttonMoveFieldUp);
            this.tabPage2.Controls.Add(this.buttonMoveFieldDown);
            this.tabPage2.Controls.Add(this.labelField);
            this.tabPage2.Controls.Add(this.textBoxField);
            this.tabPage2.Controls.Add(this.labelType);
            this.tabPage2.Controls.Add(this.comboBoxType);
            this.tabPage2.Controls.Add(this.checkBoxSliding);
            this.tabPage2.Controls.Add(this.label29);
            this.tabPage2.Controls.Add(this.textBoxDefValue);
            this.tabPage2.Controls.Add(this.label30);
            this.tabPage2.Controls.Add(this.labelAdditional);
            this.tabPage2.Controls.Add(this.textBoxAdditional);
            this.tabPage2.Controls.Add(this.labelDateIn);
            this.tabPage2.Controls.Add(this.textBoxDateIn);
            this.tabPage2.Controls.Add(this.labelDateOut);
            this.tabPage2.Controls.Add(this.textBoxDateOut);
            this.tabPage2.Controls.Add(this.checkBoxRex);
            this.tabPage2.Controls.Add(this.textBoxRex);
            this.tabPage2.Controls.Add(this.checkBoxSubstr);
            this.tabPage2.Controls.Add(this.labelFr);
            this.tabPage2.Controls.Add(this.numericUpDownFrom);
            this.tabPage2.Controls.Add(this.labelTo);
            this.tabPage2.Controls.Add(this.numericUpDownTo);
            this.tabPage2.Controls.Add(this.labelStart);
            this.tabPage2.Controls.Add(this.textBoxTrimStart);
            this.tabPage2.Controls.Add(this.comboBoxLeft);
            this.tabPage2.Controls.Add(this.labelEnd);
            this.tabPage2.Controls.Add(this.textBoxTrimEnd);
            this.tabPage2.Controls.Add(this.comboBoxRight);
            this.tabPage2.Controls.Add(this.checkBoxSpace);
            this.tabPage2.Controls.Add(this.checkBoxZero);
            this.tabPage2.Controls.Add(this.checkBoxIgnore);
            this.tabPage2.Controls.Add(this.labelTexts);
            this.tabPage2.Controls.Add(this.dataGridViewRep);
            this.tabPage2.Controls.Add(this.buttonAddText);
            this.tabPage2.Controls.Add(this.buttonDeleteText);
            this.tabPage2.Controls.Add(this.buttonMoveTextUp);
            this.tabPage2.Controls.Add(this.buttonMoveTextDown);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.AutoScroll = true;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.conditionsEditor1);
            this.tabPage4.Controls.Add(this.panel3);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.radioButtonSingleStationery);
            this.tabPage5.Controls.Add(this.panelSingle);
            this.tabPage5.Controls.Add(this.radioButtonMultiStationery);
            this.tabPage5.Controls.Add(this.panelMulti);
            this.tabPage5.AutoScroll = true;
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.panel4);
            resources.ApplyResources(this.tabPage6, "tabPage6");
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabPage7, "tabPage7");
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.checkBoxSendEmail);
            this.tabPage9.Controls.Add(this.panel2);
            this.tabPage9.AutoScroll = true;
            resources.ApplyResources(this.tabPage9, "tabPage9");
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // labelFolder
            // 
            resources.ApplyResources(this.labelFolder, "labelFolder");
            this.labelFolder.Name = "labelFolder";
            // 
            // textBoxFolder
            // 
            resources.ApplyResources(this.textBoxFolder, "textBoxFolder");
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.TextChanged += new System.EventHandler(this.textBoxFolder_TextChanged);
            // 
            // buttonFolder
            // 
            this.buttonFolder.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonFolder, "buttonFolder");
            this.buttonFolder.Name = "buttonFolder";
            this.toolTip1.SetToolTip(this.buttonFolder, resources.GetString("buttonFolder.ToolTip"));
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // buttonFolderPerc
            // 
            this.buttonFolderPerc.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonFolderPerc, "buttonFolderPerc");
            this.buttonFolderPerc.Name = "buttonFolderPerc";
            this.toolTip1.SetToolTip(this.buttonFolderPerc, resources.GetString("buttonFolderPerc.ToolTip"));
            this.buttonFolderPerc.Click += new System.EventHandler(this.buttonFolderPerc_Click);
            // 
            // labelFile
            // 
            resources.ApplyResources(this.labelFile, "labelFile");
            this.labelFile.Name = "labelFile";
            // 
            // textBoxFile
            // 
            resources.ApplyResources(this.textBoxFile, "textBoxFile");
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.TextChanged += new System.EventHandler(this.textBoxFile_TextChanged);
            // 
            // buttonFilePerc
            // 
            this.buttonFilePerc.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonFilePerc, "buttonFilePerc");
            this.buttonFilePerc.Name = "buttonFilePerc";
            this.toolTip1.SetToolTip(this.buttonFilePerc, resources.GetString("buttonFilePerc.ToolTip"));
            this.buttonFilePerc.Click += new System.EventHandler(this.buttonFilePerc_Click);
            // 
            // labelCounter
            // 
            resources.ApplyResources(this.labelCounter, "labelCounter");
            this.labelCounter.Name = "labelCounter";
            // 
            // numericUpDownCounter
            // 
            this.numericUpDownCounter.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.numericUpDownCounter.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            resources.ApplyResources(this.numericUpDownCounter, "numericUpDownCounter");
            this.numericUpDownCounter.Name = "numericUpDownCounter";
            this.numericUpDownCounter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownCounter_KeyPress);
            this.numericUpDownCounter.ValueChanged += new System.EventHandler(this.numericUpDownCounter_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxData
            // 
            resources.ApplyResources(this.textBoxData, "textBoxData");
            this.textBoxData.Name = "textBoxData";
            this.textBoxData.TextChanged += new System.EventHandler(this.textBoxData_TextChanged);
            // 
            // buttonData
            // 
            this.buttonData.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonData, "buttonData");
            this.buttonData.Name = "buttonData";
            this.toolTip1.SetToolTip(this.buttonData, resources.GetString("buttonData.ToolTip"));
            this.buttonData.Click += new System.EventHandler(this.buttonData_Click);
            // 
            // buttonDataPerc
            // 
            this.buttonDataPerc.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonDataPerc, "buttonDataPerc");
            this.buttonDataPerc.Name = "buttonDataPerc";
            this.toolTip1.SetToolTip(this.buttonDataPerc, resources.GetString("buttonDataPerc.ToolTip"));
            this.buttonDataPerc.Click += new System.EventHandler(this.buttonDataPerc_Click);
            // 
            // labelOutput
            // 
            resources.ApplyResources(this.labelOutput, "labelOutput");
            this.labelOutput.Name = "labelOutput";
            // 
            // radioButtonXls
            // 
            this.radioButtonXls.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonXls, "radioButtonXls");
            this.radioButtonXls.Name = "radioButtonXls";
            this.radioButtonXls.CheckedChanged += new System.EventHandler(this.radioButtonXls_CheckedChanged);
            // 
            // radioButtonCsv
            // 
            this.radioButtonCsv.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonCsv, "radioButtonCsv");
            this.radioButtonCsv.Name = "radioButtonCsv";
            this.radioButtonCsv.CheckedChanged += new System.EventHandler(this.radioButtonCsv_CheckedChanged);
            // 
            // radioButtonIdx
            // 
            this.radioButtonIdx.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonIdx, "radioButtonIdx");
            this.radioButtonIdx.Name = "radioButtonIdx";
            this.radioButtonIdx.CheckedChanged += new System.EventHandler(this.radioButtonIdx_CheckedChanged);
            // 
            // checkBoxXml
            // 
            this.checkBoxXml.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxXml, "checkBoxXml");
            this.checkBoxXml.Name = "checkBoxXml";
            this.checkBoxXml.CheckedChanged += new System.EventHandler(this.checkBoxXml_CheckedChanged);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // checkBoxSingle
            // 
            this.checkBoxSingle.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxSingle, "checkBoxSingle");
            this.checkBoxSingle.Name = "checkBoxSingle";
            this.checkBoxSingle.CheckedChanged += new System.EventHandler(this.checkBoxSingle_CheckedChanged);
            // 
            // labelIdx
            // 
            resources.ApplyResources(this.labelIdx, "labelIdx");
            this.labelIdx.Name = "labelIdx";
            // 
            // textBoxIdx
            // 
            resources.ApplyResources(this.textBoxIdx, "textBoxIdx");
            this.textBoxIdx.Name = "textBoxIdx";
            this.textBoxIdx.TextChanged += new System.EventHandler(this.textBoxIdx_TextChanged);
            // 
            // buttonIdx
            // 
            this.buttonIdx.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonIdx, "buttonIdx");
            this.buttonIdx.Name = "buttonIdx";
            this.toolTip1.SetToolTip(this.buttonIdx, resources.GetString("buttonIdx.ToolTip"));
            this.buttonIdx.Click += new System.EventHandler(this.buttonIdx_Click);
            // 
            // labelExt
            // 
            resources.ApplyResources(this.labelExt, "labelExt");
            this.labelExt.Name = "labelExt";
            // 
            // textBoxExt
            // 
            resources.ApplyResources(this.textBoxExt, "textBoxExt");
            this.textBoxExt.Name = "textBoxExt";
            this.textBoxExt.TextChanged += new System.EventHandler(this.textBoxExt_TextChanged);
            // 
            // labelSep
            // 
            resources.ApplyResources(this.labelSep, "labelSep");
            this.labelSep.Name = "labelSep";
            // 
            // textBoxSep
            // 
            resources.ApplyResources(this.textBoxSep, "textBoxSep");
            this.textBoxSep.Name = "textBoxSep";
            this.textBoxSep.TextChanged += new System.EventHandler(this.textBoxSep_TextChanged);
            // 
            // labelString
            // 
            resources.ApplyResources(this.labelString, "labelString");
            this.labelString.Name = "labelString";
            // 
            // textBoxString
            // 
            resources.ApplyResources(this.textBoxString, "textBoxString");
            this.textBoxString.Name = "textBoxString";
            this.textBoxString.TextChanged += new System.EventHandler(this.textBoxString_TextChanged);
            // 
            // checkBoxHeader
            // 
            this.checkBoxHeader.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxHeader, "checkBoxHeader");
            this.checkBoxHeader.Name = "checkBoxHeader";
            this.checkBoxHeader.CheckedChanged += new System.EventHandler(this.checkBoxHeader_CheckedChanged);
            // 
            // labelRef
            // 
            this.labelRef.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelRef, "labelRef");
            this.labelRef.Name = "labelRef";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxOcr
            // 
            this.comboBoxOcr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOcr.FormattingEnabled = true;
            this.comboBoxOcr.Items.AddRange(new object[] {
            resources.GetString("comboBoxOcr.Items"),
            resources.GetString("comboBoxOcr.Items1"),
            resources.GetString("comboBoxOcr.Items2")});
            resources.ApplyResources(this.comboBoxOcr, "comboBoxOcr");
            this.comboBoxOcr.Name = "comboBoxOcr";
            this.comboBoxOcr.SelectedIndexChanged += new System.EventHandler(this.comboBoxOcr_SelectedIndexChanged);
            // 
            // labelOcrRes
            // 
            resources.ApplyResources(this.labelOcrRes, "labelOcrRes");
            this.labelOcrRes.Name = "labelOcrRes";
            // 
            // comboBoxOCRRes
            // 
            this.comboBoxOCRRes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBoxOCRRes.FormattingEnabled = true;
            this.comboBoxOCRRes.Items.AddRange(new object[] {
            resources.GetString("comboBoxOCRRes.Items"),
            resources.GetString("comboBoxOCRRes.Items1"),
            resources.GetString("comboBoxOCRRes.Items2"),
            resources.GetString("comboBoxOCRRes.Items3"),
            resources.GetString("comboBoxOCRRes.Items4")});
            resources.ApplyResources(this.comboBoxOCRRes, "comboBoxOCRRes");
            this.comboBoxOCRRes.Name = "comboBoxOCRRes";
            // 
            // labelOcrLang
            // 
            resources.ApplyResources(this.labelOcrLang, "labelOcrLang");
            this.labelOcrLang.Name = "labelOcrLang";
            // 
            // comboBoxOCRLanguage
            // 
            this.comboBoxOCRLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOCRLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOCRLanguage, "comboBoxOCRLanguage");
            this.comboBoxOCRLanguage.Name = "comboBoxOCRLanguage";
            // 
            // labelDec
            // 
            resources.ApplyResources(this.labelDec, "labelDec");
            this.labelDec.Name = "labelDec";
            // 
            // comboBoxDecimal
            // 
            this.comboBoxDecimal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDecimal.FormattingEnabled = true;
            this.comboBoxDecimal.Items.AddRange(new object[] {
            resources.GetString("comboBoxDecimal.Items"),
            resources.GetString("comboBoxDecimal.Items1")});
            resources.ApplyResources(this.comboBoxDecimal, "comboBoxDecimal");
            this.comboBoxDecimal.Name = "comboBoxDecimal";
            this.comboBoxDecimal.SelectedIndexChanged += new System.EventHandler(this.comboBoxDecimal_SelectedIndexChanged);
            // 
            // labelTh
            // 
            resources.ApplyResources(this.labelTh, "labelTh");
            this.labelTh.Name = "labelTh";
            // 
            // comboBoxTh
            // 
            this.comboBoxTh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTh.FormattingEnabled = true;
            this.comboBoxTh.Items.AddRange(new object[] {
            resources.GetString("comboBoxTh.Items"),
            resources.GetString("comboBoxTh.Items1"),
            resources.GetString("comboBoxTh.Items2")});
            resources.ApplyResources(this.comboBoxTh, "comboBoxTh");
            this.comboBoxTh.Name = "comboBoxTh";
            this.comboBoxTh.SelectedIndexChanged += new System.EventHandler(this.comboBoxTh_SelectedIndexChanged);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // comboBoxHorz
            // 
            this.comboBoxHorz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHorz.FormattingEnabled = true;
            this.comboBoxHorz.Items.AddRange(new object[] {
            resources.GetString("comboBoxHorz.Items"),
            resources.GetString("comboBoxHorz.Items1"),
            resources.GetString("comboBoxHorz.Items2")});
            resources.ApplyResources(this.comboBoxHorz, "comboBoxHorz");
            this.comboBoxHorz.Name = "comboBoxHorz";
            this.comboBoxHorz.SelectedIndexChanged += new System.EventHandler(this.comboBoxHorz_SelectedIndexChanged);
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // comboBoxVert
            // 
            this.comboBoxVert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVert.FormattingEnabled = true;
            this.comboBoxVert.Items.AddRange(new object[] {
            resources.GetString("comboBoxVert.Items"),
            resources.GetString("comboBoxVert.Items1"),
            resources.GetString("comboBoxVert.Items2")});
            resources.ApplyResources(this.comboBoxVert, "comboBoxVert");
            this.comboBoxVert.Name = "comboBoxVert";
            this.comboBoxVert.SelectedIndexChanged += new System.EventHandler(this.comboBoxVert_SelectedIndexChanged);
            // 
            // checkBoxToler
            // 
            this.checkBoxToler.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxToler, "checkBoxToler");
            this.checkBoxToler.Name = "checkBoxToler";
            this.checkBoxToler.CheckedChanged += new System.EventHandler(this.checkBoxToler_CheckedChanged);
            // 
            // numericUpDownTolerance
            // 
            this.numericUpDownTolerance.DecimalPlaces = 1;
            this.numericUpDownTolerance.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numericUpDownTolerance.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            resources.ApplyResources(this.numericUpDownTolerance, "numericUpDownTolerance");
            this.numericUpDownTolerance.Name = "numericUpDownTolerance";
            this.numericUpDownTolerance.ValueChanged += new System.EventHandler(this.numericUpDownTolerance_ValueChanged);
            // 
            // labelToler
            // 
            resources.ApplyResources(this.labelToler, "labelToler");
            this.labelToler.Name = "labelToler";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // numericUpDownMinHeight
            // 
            this.numericUpDownMinHeight.DecimalPlaces = 1;
            this.numericUpDownMinHeight.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownMinHeight.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            resources.ApplyResources(this.numericUpDownMinHeight, "numericUpDownMinHeight");
            this.numericUpDownMinHeight.Name = "numericUpDownMinHeight";
            this.numericUpDownMinHeight.ValueChanged += new System.EventHandler(this.numericUpDownMinHeight_ValueChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // checkBoxSkip
            // 
            this.checkBoxSkip.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxSkip, "checkBoxSkip");
            this.checkBoxSkip.Name = "checkBoxSkip";
            this.checkBoxSkip.CheckedChanged += new System.EventHandler(this.checkBoxSkip_CheckedChanged);
            // 
            // labelFields
            // 
            resources.ApplyResources(this.labelFields, "labelFields");
            this.labelFields.Name = "labelFields";
            // 
            // listBoxFields
            // 
            this.listBoxFields.FormattingEnabled = true;
            this.listBoxFields.IntegralHeight = false;
            resources.ApplyResources(this.listBoxFields, "listBoxFields");
            this.listBoxFields.Name = "listBoxFields";
            this.listBoxFields.SelectedIndexChanged += new System.EventHandler(this.listBoxFields_SelectedIndexChanged);
            // 
            // buttonAddField
            // 
            this.buttonAddField.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonAddField, "buttonAddField");
            this.buttonAddField.Name = "buttonAddField";
            this.toolTip1.SetToolTip(this.buttonAddField, resources.GetString("buttonAddField.ToolTip"));
            this.buttonAddField.Click += new System.EventHandler(this.buttonAddField_Click);
            // 
            // buttonDeleteField
            // 
            this.buttonDeleteField.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonDeleteField, "buttonDeleteField");
            this.buttonDeleteField.Name = "buttonDeleteField";
            this.toolTip1.SetToolTip(this.buttonDeleteField, resources.GetString("buttonDeleteField.ToolTip"));
            this.buttonDeleteField.Click += new System.EventHandler(this.buttonDeleteField_Click);
            // 
            // buttonMoveFieldUp
            // 
            this.buttonMoveFieldUp.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonMoveFieldUp, "buttonMoveFieldUp");
            this.buttonMoveFieldUp.Name = "buttonMoveFieldUp";
            this.buttonMoveFieldUp.Click += new System.EventHandler(this.buttonMoveFieldUp_Click);
            // 
            // buttonMoveFieldDown
            // 
            this.buttonMoveFieldDown.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonMoveFieldDown, "buttonMoveFieldDown");
            this.buttonMoveFieldDown.Name = "buttonMoveFieldDown";
            this.buttonMoveFieldDown.Click += new System.EventHandler(this.buttonMoveFieldDown_Click);
            // 
            // labelField
            // 
            resources.ApplyResources(this.labelField, "labelField");
            this.labelField.Name = "labelField";
            // 
            // textBoxField
            // 
            resources.ApplyResources(this.textBoxField, "textBoxField");
            this.textBoxField.Name = "textBoxField";
            this.textBoxField.TextChanged += new System.EventHandler(this.textBoxField_TextChanged);
            this.textBoxField.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxField_KeyPress);
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            resources.GetString("comboBoxType.Items"),
            resources.GetString("comboBoxType.Items1"),
            resources.GetString("comboBoxType.Items2"),
            resources.GetString("comboBoxType.Items3"),
            resources.GetString("comboBoxType.Items4")});
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // checkBoxSliding
            // 
            this.checkBoxSliding.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxSliding, "checkBoxSliding");
            this.checkBoxSliding.Name = "checkBoxSliding";
            this.checkBoxSliding.CheckedChanged += new System.EventHandler(this.checkBoxSliding_CheckedChanged);
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // textBoxDefValue
            // 
            resources.ApplyResources(this.textBoxDefValue, "textBoxDefValue");
            this.textBoxDefValue.Name = "textBoxDefValue";
            this.textBoxDefValue.TextChanged += new System.EventHandler(this.textBoxDefValue_TextChanged);
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // labelAdditional
            // 
            resources.ApplyResources(this.labelAdditional, "labelAdditional");
            this.labelAdditional.Name = "labelAdditional";
            // 
            // textBoxAdditional
            // 
            resources.ApplyResources(this.textBoxAdditional, "textBoxAdditional");
            this.textBoxAdditional.Name = "textBoxAdditional";
            this.textBoxAdditional.TextChanged += new System.EventHandler(this.textBoxAdditional_TextChanged);
            // 
            // labelDateIn
            // 
            resources.ApplyResources(this.labelDateIn, "labelDateIn");
            this.labelDateIn.Name = "labelDateIn";
            // 
            // textBoxDateIn
            // 
            resources.ApplyResources(this.textBoxDateIn, "textBoxDateIn");
            this.textBoxDateIn.Name = "textBoxDateIn";
            this.textBoxDateIn.TextChanged += new System.EventHandler(this.textBoxDateIn_TextChanged);
            // 
            // labelDateOut
            // 
            resources.ApplyResources(this.labelDateOut, "labelDateOut");
            this.labelDateOut.Name = "labelDateOut";
            // 
            // textBoxDateOut
            // 
            resources.ApplyResources(this.textBoxDateOut, "textBoxDateOut");
            this.textBoxDateOut.Name = "textBoxDateOut";
            this.textBoxDateOut.TextChanged += new System.EventHandler(this.textBoxDateOut_TextChanged);
            // 
            // checkBoxRex
            // 
            this.checkBoxRex.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxRex, "checkBoxRex");
            this.checkBoxRex.Name = "checkBoxRex";
            this.checkBoxRex.CheckedChanged += new System.EventHandler(this.checkBoxRex_CheckedChanged);
            // 
            // textBoxRex
            // 
            resources.ApplyResources(this.textBoxRex, "textBoxRex");
            this.textBoxRex.Name = "textBoxRex";
            this.textBoxRex.TextChanged += new System.EventHandler(this.textBoxRex_TextChanged);
            // 
            // checkBoxSubstr
            // 
            this.checkBoxSubstr.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxSubstr, "checkBoxSubstr");
            this.checkBoxSubstr.Name = "checkBoxSubstr";
            this.checkBoxSubstr.CheckedChanged += new System.EventHandler(this.checkBoxSubstr_CheckedChanged);
            // 
            // labelFr
            // 
            resources.ApplyResources(this.labelFr, "labelFr");
            this.labelFr.Name = "labelFr";
            // 
            // numericUpDownFrom
            // 
            this.numericUpDownFrom.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDownFrom.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            resources.ApplyResources(this.numericUpDownFrom, "numericUpDownFrom");
            this.numericUpDownFrom.Name = "numericUpDownFrom";
            this.numericUpDownFrom.ValueChanged += new System.EventHandler(this.numericUpDownFrom_ValueChanged);
            // 
            // labelTo
            // 
            resources.ApplyResources(this.labelTo, "labelTo");
            this.labelTo.Name = "labelTo";
            // 
            // numericUpDownTo
            // 
            this.numericUpDownTo.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDownTo.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            resources.ApplyResources(this.numericUpDownTo, "numericUpDownTo");
            this.numericUpDownTo.Name = "numericUpDownTo";
            this.numericUpDownTo.ValueChanged += new System.EventHandler(this.numericUpDownTo_ValueChanged);
            // 
            // labelStart
            // 
            resources.ApplyResources(this.labelStart, "labelStart");
            this.labelStart.Name = "labelStart";
            // 
            // textBoxTrimStart
            // 
            resources.ApplyResources(this.textBoxTrimStart, "textBoxTrimStart");
            this.textBoxTrimStart.Name = "textBoxTrimStart";
            this.textBoxTrimStart.TextChanged += new System.EventHandler(this.textBoxTrimStart_TextChanged);
            // 
            // comboBoxLeft
            // 
            this.comboBoxLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeft.FormattingEnabled = true;
            this.comboBoxLeft.Items.AddRange(new object[] {
            resources.GetString("comboBoxLeft.Items"),
            resources.GetString("comboBoxLeft.Items1")});
            resources.ApplyResources(this.comboBoxLeft, "comboBoxLeft");
            this.comboBoxLeft.Name = "comboBoxLeft";
            this.comboBoxLeft.SelectedIndexChanged += new System.EventHandler(this.comboBoxLeft_SelectedIndexChanged);
            // 
            // labelEnd
            // 
            resources.ApplyResources(this.labelEnd, "labelEnd");
            this.labelEnd.Name = "labelEnd";
            // 
            // textBoxTrimEnd
            // 
            resources.ApplyResources(this.textBoxTrimEnd, "textBoxTrimEnd");
            this.textBoxTrimEnd.Name = "textBoxTrimEnd";
            this.textBoxTrimEnd.TextChanged += new System.EventHandler(this.textBoxTrimEnd_TextChanged);
            // 
            // comboBoxRight
            // 
            this.comboBoxRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRight.FormattingEnabled = true;
            this.comboBoxRight.Items.AddRange(new object[] {
            resources.GetString("comboBoxRight.Items"),
            resources.GetString("comboBoxRight.Items1")});
            resources.ApplyResources(this.comboBoxRight, "comboBoxRight");
            this.comboBoxRight.Name = "comboBoxRight";
            this.comboBoxRight.SelectedIndexChanged += new System.EventHandler(this.comboBoxRight_SelectedIndexChanged);
            // 
            // checkBoxSpace
            // 
            this.checkBoxSpace.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxSpace, "checkBoxSpace");
            this.checkBoxSpace.Name = "checkBoxSpace";
            this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.checkBoxSpace_CheckedChanged);
            // 
            // checkBoxZero
            // 
            this.checkBoxZero.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxZero, "checkBoxZero");
            this.checkBoxZero.Name = "checkBoxZero";
            this.checkBoxZero.CheckedChanged += new System.EventHandler(this.checkBoxZero_CheckedChanged);
            // 
            // checkBoxIgnore
            // 
            this.checkBoxIgnore.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxIgnore, "checkBoxIgnore");
            this.checkBoxIgnore.Name = "checkBoxIgnore";
            this.checkBoxIgnore.CheckedChanged += new System.EventHandler(this.checkBoxIgnore_CheckedChanged);
            // 
            // labelTexts
            // 
            resources.ApplyResources(this.labelTexts, "labelTexts");
            this.labelTexts.Name = "labelTexts";
            // 
            // dataGridViewRep
            // 
            this.dataGridViewRep.AllowUserToAddRows = false;
            this.dataGridViewRep.AllowUserToDeleteRows = false;
            this.dataGridViewRep.AllowUserToResizeRows = false;
            this.dataGridViewRep.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRep.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.OldText,
            this.NewText});
            this.dataGridViewRep.MultiSelect = false;
            this.dataGridViewRep.RowHeadersVisible = false;
            this.dataGridViewRep.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            resources.ApplyResources(this.dataGridViewRep, "dataGridViewRep");
            this.dataGridViewRep.Name = "dataGridViewRep";
            this.dataGridViewRep.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewRep_CellBeginEdit);
            this.dataGridViewRep.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRep_CellEndEdit);
            this.dataGridViewRep.SelectionChanged += new System.EventHandler(this.dataGridViewRep_SelectionChanged);
            // 
            // buttonAddText
            // 
            this.buttonAddText.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonAddText, "buttonAddText");
            this.buttonAddText.Name = "buttonAddText";
            this.buttonAddText.Click += new System.EventHandler(this.buttonAddText_Click);
            // 
            // buttonDeleteText
            // 
            this.buttonDeleteText.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonDeleteText, "buttonDeleteText");
            this.buttonDeleteText.Name = "buttonDeleteText";
            this.buttonDeleteText.Click += new System.EventHandler(this.buttonDeleteText_Click);
            // 
            // buttonMoveTextUp
            // 
            this.buttonMoveTextUp.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonMoveTextUp, "buttonMoveTextUp");
            this.buttonMoveTextUp.Name = "buttonMoveTextUp";
            this.buttonMoveTextUp.Click += new System.EventHandler(this.buttonMoveTextUp_Click);
            // 
            // buttonMoveTextDown
            // 
            this.buttonMoveTextDown.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonMoveTextDown, "buttonMoveTextDown");
            this.buttonMoveTextDown.Name = "buttonMoveTextDown";
            this.buttonMoveTextDown.Click += new System.EventHandler(this.buttonMoveTextDown_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // conditionsEditor1
            // 
            resources.ApplyResources(this.conditionsEditor1, "conditionsEditor1");
            this.conditionsEditor1.Name = "conditionsEditor1";
            this.conditionsEditor1.Dirty += new PDFmdxCore.ConditionsEditor.DirtyDelegate(this.conditionsEditor1_Dirty);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkBoxMerge);
            this.panel3.Controls.Add(this.buttonMerge);
            this.panel3.Controls.Add(this.checkBoxStop);
            this.panel3.Controls.Add(this.panelSize);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // checkBoxMerge
            // 
            this.checkBoxMerge.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxMerge, "checkBoxMerge");
            this.checkBoxMerge.Name = "checkBoxMerge";
            this.checkBoxMerge.CheckedChanged += new System.EventHandler(this.checkBoxMerge_CheckedChanged);
            // 
            // buttonMerge
            // 
            this.buttonMerge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMerge.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.buttonMerge, "buttonMerge");
            this.buttonMerge.Name = "buttonMerge";
            this.buttonMerge.Click += new System.EventHandler(this.buttonMerge_Click);
            // 
            // checkBoxStop
            // 
            this.checkBoxStop.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxStop, "checkBoxStop");
            this.checkBoxStop.Name = "checkBoxStop";
            this.checkBoxStop.CheckedChanged += new System.EventHandler(this.checkBoxStop_CheckedChanged);
            // 
            // panelSize
            // 
            resources.ApplyResources(this.panelSize, "panelSize");
            this.panelSize.Name = "panelSize";
            // 
            // radioButtonSingleStationery
            // 
            this.radioButtonSingleStationery.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonSingleStationery, "radioButtonSingleStationery");
            this.radioButtonSingleStationery.Name = "radioButtonSingleStationery";
            this.radioButtonSingleStationery.CheckedChanged += new System.EventHandler(this.radioButtonSingleStationery_CheckedChanged);
            // 
            // panelSingle
            // 
            this.panelSingle.Controls.Add(this.checkBoxUnder);
            this.panelSingle.Controls.Add(this.textBoxUnder);
            this.panelSingle.Controls.Add(this.buttonUnder);
            this.panelSingle.Controls.Add(this.checkBoxOver);
            this.panelSingle.Controls.Add(this.textBoxOver);
            this.panelSingle.Controls.Add(this.buttonOver);
            this.panelSingle.Controls.Add(this.labelMethod);
            this.panelSingle.Controls.Add(this.comboBoxMethod);
            this.panelSingle.Controls.Add(this.numericUpDownPages);
            resources.ApplyResources(this.panelSingle, "panelSingle");
            this.panelSingle.Name = "panelSingle";
            // 
            // checkBoxUnder
            // 
            this.checkBoxUnder.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxUnder, "checkBoxUnder");
            this.checkBoxUnder.Name = "checkBoxUnder";
            this.checkBoxUnder.CheckedChanged += new System.EventHandler(this.checkBoxUnder_CheckedChanged);
            // 
            // textBoxUnder
            // 
            resources.ApplyResources(this.textBoxUnder, "textBoxUnder");
            this.textBoxUnder.Name = "textBoxUnder";
            this.textBoxUnder.TextChanged += new System.EventHandler(this.textBoxUnder_TextChanged);
            // 
            // buttonUnder
            // 
            this.buttonUnder.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonUnder, "buttonUnder");
            this.buttonUnder.Name = "buttonUnder";
            this.buttonUnder.Click += new System.EventHandler(this.buttonUnder_Click);
            // 
            // checkBoxOver
            // 
            this.checkBoxOver.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxOver, "checkBoxOver");
            this.checkBoxOver.Name = "checkBoxOver";
            this.checkBoxOver.CheckedChanged += new System.EventHandler(this.checkBoxOver_CheckedChanged);
            // 
            // textBoxOver
            // 
            resources.ApplyResources(this.textBoxOver, "textBoxOver");
            this.textBoxOver.Name = "textBoxOver";
            this.textBoxOver.TextChanged += new System.EventHandler(this.textBoxOver_TextChanged);
            // 
            // buttonOver
            // 
            this.buttonOver.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonOver, "buttonOver");
            this.buttonOver.Name = "buttonOver";
            this.buttonOver.Click += new System.EventHandler(this.buttonOver_Click);
            // 
            // labelMethod
            // 
            resources.ApplyResources(this.labelMethod, "labelMethod");
            this.labelMethod.Name = "labelMethod";
            // 
            // comboBoxMethod
            // 
            this.comboBoxMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMethod.FormattingEnabled = true;
            this.comboBoxMethod.Items.AddRange(new object[] {
            resources.GetString("comboBoxMethod.Items"),
            resources.GetString("comboBoxMethod.Items1"),
            resources.GetString("comboBoxMethod.Items2")});
            resources.ApplyResources(this.comboBoxMethod, "comboBoxMethod");
            this.comboBoxMethod.Name = "comboBoxMethod";
            this.comboBoxMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxMethod_SelectedIndexChanged);
            // 
            // numericUpDownPages
            // 
            this.numericUpDownPages.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numericUpDownPages.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPages.Value = new decimal(new int[] { 1, 0, 0, 0 });
            resources.ApplyResources(this.numericUpDownPages, "numericUpDownPages");
            this.numericUpDownPages.Name = "numericUpDownPages";
            this.numericUpDownPages.ValueChanged += new System.EventHandler(this.numericUpDownPages_ValueChanged);
            // 
            // radioButtonMultiStationery
            // 
            this.radioButtonMultiStationery.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonMultiStationery, "radioButtonMultiStationery");
            this.radioButtonMultiStationery.Name = "radioButtonMultiStationery";
            this.radioButtonMultiStationery.CheckedChanged += new System.EventHandler(this.radioButtonMultiStationery_CheckedChanged);
            // 
            // panelMulti
            // 
            this.panelMulti.Controls.Add(this.label31);
            this.panelMulti.Controls.Add(this.dataGridViewStationeries);
            this.panelMulti.Controls.Add(this.buttonAddStationery);
            this.panelMulti.Controls.Add(this.buttonDeleteStationery);
            this.panelMulti.Controls.Add(this.panelRow);
            this.panelMulti.Controls.Add(this.label38);
            this.panelMulti.Controls.Add(this.textBoxMultiError);
            this.panelMulti.Controls.Add(this.buttonMultiError);
            resources.ApplyResources(this.panelMulti, "panelMulti");
            this.panelMulti.Name = "panelMulti";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // dataGridViewStationeries
            // 
            this.dataGridViewStationeries.AllowUserToAddRows = false;
            this.dataGridViewStationeries.AllowUserToDeleteRows = false;
            this.dataGridViewStationeries.AllowUserToResizeRows = false;
            this.dataGridViewStationeries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewStationeries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnFile});
            this.dataGridViewStationeries.MultiSelect = false;
            this.dataGridViewStationeries.RowHeadersVisible = false;
            this.dataGridViewStationeries.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewStationeries.ReadOnly = true;
            resources.ApplyResources(this.dataGridViewStationeries, "dataGridViewStationeries");
            this.dataGridViewStationeries.Name = "dataGridViewStationeries";
            this.dataGridViewStationeries.SelectionChanged += new System.EventHandler(this.dataGridViewStationaries_SelectionChanged);
            this.dataGridViewStationeries.EnabledChanged += new System.EventHandler(this.dataGridViewStationaries_EnabledChanged);
            // 
            // buttonAddStationery
            // 
            this.buttonAddStationery.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonAddStationery, "buttonAddStationery");
            this.buttonAddStationery.Name = "buttonAddStationery";
            this.buttonAddStationery.Click += new System.EventHandler(this.buttonAddStationery_Click);
            // 
            // buttonDeleteStationery
            // 
            this.buttonDeleteStationery.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonDeleteStationery, "buttonDeleteStationery");
            this.buttonDeleteStationery.Name = "buttonDeleteStationery";
            this.buttonDeleteStationery.Click += new System.EventHandler(this.buttonDeleteStationery_Click);
            // 
            // panelRow
            // 
            this.panelRow.Controls.Add(this.label32);
            this.panelRow.Controls.Add(this.textBoxMultiPath);
            this.panelRow.Controls.Add(this.buttonMultiSta);
            this.panelRow.Controls.Add(this.buttonMultiPerc);
            this.panelRow.Controls.Add(this.label33);
            this.panelRow.Controls.Add(this.label34);
            this.panelRow.Controls.Add(this.comboBoxStationeryField);
            this.panelRow.Controls.Add(this.label36);
            this.panelRow.Controls.Add(this.comboBoxStationeryMode);
            this.panelRow.Controls.Add(this.label35);
            this.panelRow.Controls.Add(this.textBoxStationeryValue);
            this.panelRow.Controls.Add(this.label37);
            this.panelRow.Controls.Add(this.radioButtonTypeUnderlay);
            this.panelRow.Controls.Add(this.radioButtonTypeOverlay);
            resources.ApplyResources(this.panelRow, "panelRow");
            this.panelRow.Name = "panelRow";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // textBoxMultiPath
            // 
            resources.ApplyResources(this.textBoxMultiPath, "textBoxMultiPath");
            this.textBoxMultiPath.Name = "textBoxMultiPath";
            this.textBoxMultiPath.TextChanged += new System.EventHandler(this.textBoxMultiPath_TextChanged);
            this.textBoxMultiPath.EnabledChanged += new System.EventHandler(this.textBoxMultiPath_EnabledChanged);
            // 
            // buttonMultiSta
            // 
            this.buttonMultiSta.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonMultiSta, "buttonMultiSta");
            this.buttonMultiSta.Name = "buttonMultiSta";
            this.buttonMultiSta.Click += new System.EventHandler(this.buttonMultiSta_Click);
            // 
            // buttonMultiPerc
            // 
            this.buttonMultiPerc.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonMultiPerc, "buttonMultiPerc");
            this.buttonMultiPerc.Name = "buttonMultiPerc";
            this.toolTip1.SetToolTip(this.buttonMultiPerc, resources.GetString("buttonMultiPerc.ToolTip"));
            this.buttonMultiPerc.Click += new System.EventHandler(this.buttonMultiPerc_Click);
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // comboBoxStationeryField
            // 
            this.comboBoxStationeryField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStationeryField.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxStationeryField, "comboBoxStationeryField");
            this.comboBoxStationeryField.Name = "comboBoxStationeryField";
            this.comboBoxStationeryField.SelectedIndexChanged += new System.EventHandler(this.comboBoxStationeryField_SelectedIndexChanged);
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // comboBoxStationeryMode
            // 
            this.comboBoxStationeryMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStationeryMode.FormattingEnabled = true;
            this.comboBoxStationeryMode.Items.AddRange(new object[] {
            resources.GetString("comboBoxStationeryMode.Items"),
            resources.GetString("comboBoxStationeryMode.Items1"),
            resources.GetString("comboBoxStationeryMode.Items2"),
            resources.GetString("comboBoxStationeryMode.Items3")});
            resources.ApplyResources(this.comboBoxStationeryMode, "comboBoxStationeryMode");
            this.comboBoxStationeryMode.Name = "comboBoxStationeryMode";
            this.comboBoxStationeryMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxStationeryMode_SelectedIndexChanged);
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // textBoxStationeryValue
            // 
            resources.ApplyResources(this.textBoxStationeryValue, "textBoxStationeryValue");
            this.textBoxStationeryValue.Name = "textBoxStationeryValue";
            this.textBoxStationeryValue.TextChanged += new System.EventHandler(this.textBoxStationeryValue_TextChanged);
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // radioButtonTypeUnderlay
            // 
            this.radioButtonTypeUnderlay.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonTypeUnderlay, "radioButtonTypeUnderlay");
            this.radioButtonTypeUnderlay.Name = "radioButtonTypeUnderlay";
            this.radioButtonTypeUnderlay.CheckedChanged += new System.EventHandler(this.radioButtonTypeUnderlay_CheckedChanged);
            // 
            // radioButtonTypeOverlay
            // 
            this.radioButtonTypeOverlay.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonTypeOverlay, "radioButtonTypeOverlay");
            this.radioButtonTypeOverlay.Name = "radioButtonTypeOverlay";
            this.radioButtonTypeOverlay.CheckedChanged += new System.EventHandler(this.radioButtonTypeOverlay_CheckedChanged);
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // textBoxMultiError
            // 
            resources.ApplyResources(this.textBoxMultiError, "textBoxMultiError");
            this.textBoxMultiError.Name = "textBoxMultiError";
            this.textBoxMultiError.TextChanged += new System.EventHandler(this.textBoxMultiError_TextChanged);
            // 
            // buttonMultiError
            // 
            this.buttonMultiError.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonMultiError, "buttonMultiError");
            this.buttonMultiError.Name = "buttonMultiError";
            this.buttonMultiError.Click += new System.EventHandler(this.buttonMultiError_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.checkBoxSign);
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.comboBoxCert);
            this.panel4.Controls.Add(this.label11);
            this.panel4.Controls.Add(this.textBoxContact);
            this.panel4.Controls.Add(this.label12);
            this.panel4.Controls.Add(this.textBoxLocation);
            this.panel4.Controls.Add(this.label13);
            this.panel4.Controls.Add(this.textBoxReason);
            this.panel4.Controls.Add(this.label22);
            this.panel4.Controls.Add(this.radioButtonFirst);
            this.panel4.Controls.Add(this.radioButtonLast);
            this.panel4.Controls.Add(this.radioButtonNr);
            this.panel4.Controls.Add(this.numericUpDownPage);
            this.panel4.Controls.Add(this.checkBoxVisible);
            this.panel4.Controls.Add(this.labelImage);
            this.panel4.Controls.Add(this.textBoxImg);
            this.panel4.Controls.Add(this.buttonImg);
            this.panel4.Controls.Add(this.labelPosition);
            this.panel4.Controls.Add(this.labelX);
            this.panel4.Controls.Add(this.textBoxX);
            this.panel4.Controls.Add(this.labelY);
            this.panel4.Controls.Add(this.textBoxY);
            this.panel4.Controls.Add(this.labelFrom);
            this.panel4.Controls.Add(this.comboBoxFrom);
            this.panel4.Controls.Add(this.labelSize);
            this.panel4.Controls.Add(this.labelW);
            this.panel4.Controls.Add(this.textBoxW);
            this.panel4.Controls.Add(this.labelH);
            this.panel4.Controls.Add(this.textBoxH);
            this.panel4.Controls.Add(this.comboBoxMode);
            this.panel4.Controls.Add(this.numericUpDownPerc);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // checkBoxSign
            // 
            this.checkBoxSign.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxSign, "checkBoxSign");
            this.checkBoxSign.Name = "checkBoxSign";
            this.checkBoxSign.CheckedChanged += new System.EventHandler(this.checkBoxSign_CheckedChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // comboBoxCert
            // 
            this.comboBoxCert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCert.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCert, "comboBoxCert");
            this.comboBoxCert.Name = "comboBoxCert";
            this.comboBoxCert.SelectedIndexChanged += new System.EventHandler(this.comboBoxCert_SelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // textBoxContact
            // 
            resources.ApplyResources(this.textBoxContact, "textBoxContact");
            this.textBoxContact.Name = "textBoxContact";
            this.textBoxContact.TextChanged += new System.EventHandler(this.textBoxContact_TextChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // textBoxLocation
            // 
            resources.ApplyResources(this.textBoxLocation, "textBoxLocation");
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.TextChanged += new System.EventHandler(this.textBoxLocation_TextChanged);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // textBoxReason
            // 
            resources.ApplyResources(this.textBoxReason, "textBoxReason");
            this.textBoxReason.Name = "textBoxReason";
            this.textBoxReason.TextChanged += new System.EventHandler(this.textBoxReason_TextChanged);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // radioButtonFirst
            // 
            this.radioButtonFirst.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonFirst, "radioButtonFirst");
            this.radioButtonFirst.Name = "radioButtonFirst";
            this.radioButtonFirst.CheckedChanged += new System.EventHandler(this.radioButtonFirst_CheckedChanged);
            // 
            // radioButtonLast
            // 
            this.radioButtonLast.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonLast, "radioButtonLast");
            this.radioButtonLast.Name = "radioButtonLast";
            this.radioButtonLast.CheckedChanged += new System.EventHandler(this.radioButtonLast_CheckedChanged);
            // 
            // radioButtonNr
            // 
            this.radioButtonNr.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonNr, "radioButtonNr");
            this.radioButtonNr.Name = "radioButtonNr";
            this.radioButtonNr.CheckedChanged += new System.EventHandler(this.radioButtonNr_CheckedChanged);
            // 
            // numericUpDownPage
            // 
            this.numericUpDownPage.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numericUpDownPage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPage.Value = new decimal(new int[] { 1, 0, 0, 0 });
            resources.ApplyResources(this.numericUpDownPage, "numericUpDownPage");
            this.numericUpDownPage.Name = "numericUpDownPage";
            this.numericUpDownPage.ValueChanged += new System.EventHandler(this.numericUpDownPage_ValueChanged);
            // 
            // checkBoxVisible
            // 
            this.checkBoxVisible.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxVisible, "checkBoxVisible");
            this.checkBoxVisible.Name = "checkBoxVisible";
            this.checkBoxVisible.CheckedChanged += new System.EventHandler(this.checkBoxVisible_CheckedChanged);
            // 
            // labelImage
            // 
            resources.ApplyResources(this.labelImage, "labelImage");
            this.labelImage.Name = "labelImage";
            // 
            // textBoxImg
            // 
            resources.ApplyResources(this.textBoxImg, "textBoxImg");
            this.textBoxImg.Name = "textBoxImg";
            this.textBoxImg.TextChanged += new System.EventHandler(this.textBoxImg_TextChanged);
            // 
            // buttonImg
            // 
            this.buttonImg.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonImg, "buttonImg");
            this.buttonImg.Name = "buttonImg";
            this.buttonImg.Click += new System.EventHandler(this.buttonImg_Click);
            // 
            // labelPosition
            // 
            resources.ApplyResources(this.labelPosition, "labelPosition");
            this.labelPosition.Name = "labelPosition";
            // 
            // labelX
            // 
            resources.ApplyResources(this.labelX, "labelX");
            this.labelX.Name = "labelX";
            // 
            // textBoxX
            // 
            resources.ApplyResources(this.textBoxX, "textBoxX");
            this.textBoxX.Name = "textBoxX";
            this.textBoxX.TextChanged += new System.EventHandler(this.textBoxX_TextChanged);
            // 
            // labelY
            // 
            resources.ApplyResources(this.labelY, "labelY");
            this.labelY.Name = "labelY";
            // 
            // textBoxY
            // 
            resources.ApplyResources(this.textBoxY, "textBoxY");
            this.textBoxY.Name = "textBoxY";
            this.textBoxY.TextChanged += new System.EventHandler(this.textBoxY_TextChanged);
            // 
            // labelFrom
            // 
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.Name = "labelFrom";
            // 
            // comboBoxFrom
            // 
            this.comboBoxFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFrom.FormattingEnabled = true;
            this.comboBoxFrom.Items.AddRange(new object[] {
            resources.GetString("comboBoxFrom.Items"),
            resources.GetString("comboBoxFrom.Items1"),
            resources.GetString("comboBoxFrom.Items2"),
            resources.GetString("comboBoxFrom.Items3")});
            resources.ApplyResources(this.comboBoxFrom, "comboBoxFrom");
            this.comboBoxFrom.Name = "comboBoxFrom";
            // 
            // labelSize
            // 
            resources.ApplyResources(this.labelSize, "labelSize");
            this.labelSize.Name = "labelSize";
            // 
            // labelW
            // 
            resources.ApplyResources(this.labelW, "labelW");
            this.labelW.Name = "labelW";
            // 
            // textBoxW
            // 
            resources.ApplyResources(this.textBoxW, "textBoxW");
            this.textBoxW.Name = "textBoxW";
            this.textBoxW.TextChanged += new System.EventHandler(this.textBoxW_TextChanged);
            // 
            // labelH
            // 
            resources.ApplyResources(this.labelH, "labelH");
            this.labelH.Name = "labelH";
            // 
            // textBoxH
            // 
            resources.ApplyResources(this.textBoxH, "textBoxH");
            this.textBoxH.Name = "textBoxH";
            this.textBoxH.TextChanged += new System.EventHandler(this.textBoxH_TextChanged);
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Items.AddRange(new object[] {
            resources.GetString("comboBoxMode.Items"),
            resources.GetString("comboBoxMode.Items1"),
            resources.GetString("comboBoxMode.Items2"),
            resources.GetString("comboBoxMode.Items3"),
            resources.GetString("comboBoxMode.Items4")});
            resources.ApplyResources(this.comboBoxMode, "comboBoxMode");
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxMode_SelectedIndexChanged);
            // 
            // numericUpDownPerc
            // 
            this.numericUpDownPerc.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownPerc.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPerc.Value = new decimal(new int[] { 1, 0, 0, 0 });
            resources.ApplyResources(this.numericUpDownPerc, "numericUpDownPerc");
            this.numericUpDownPerc.Name = "numericUpDownPerc";
            this.numericUpDownPerc.ValueChanged += new System.EventHandler(this.numericUpDownPerc_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.textBoxTitle);
            this.panel1.Controls.Add(this.buttonTitle);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.textBoxAuthor);
            this.panel1.Controls.Add(this.buttonAuthor);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.textBoxSubject);
            this.panel1.Controls.Add(this.buttonSubject);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.textBoxKeywords);
            this.panel1.Controls.Add(this.buttonKeywords);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.textBoxCreator);
            this.panel1.Controls.Add(this.buttonCreator);
            this.panel1.Controls.Add(this.label7);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // textBoxTitle
            // 
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.TextChanged += new System.EventHandler(this.textBoxTitle_TextChanged);
            // 
            // buttonTitle
            // 
            this.buttonTitle.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonTitle, "buttonTitle");
            this.buttonTitle.Name = "buttonTitle";
            this.buttonTitle.Click += new System.EventHandler(this.buttonTitle_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // textBoxAuthor
            // 
            resources.ApplyResources(this.textBoxAuthor, "textBoxAuthor");
            this.textBoxAuthor.Name = "textBoxAuthor";
            this.textBoxAuthor.TextChanged += new System.EventHandler(this.textBoxAuthor_TextChanged);
            // 
            // buttonAuthor
            // 
            this.buttonAuthor.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonAuthor, "buttonAuthor");
            this.buttonAuthor.Name = "buttonAuthor";
            this.buttonAuthor.Click += new System.EventHandler(this.buttonAuthor_Click);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // textBoxSubject
            // 
            resources.ApplyResources(this.textBoxSubject, "textBoxSubject");
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.TextChanged += new System.EventHandler(this.textBoxSubject_TextChanged);
            // 
            // buttonSubject
            // 
            this.buttonSubject.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonSubject, "buttonSubject");
            this.buttonSubject.Name = "buttonSubject";
            this.buttonSubject.Click += new System.EventHandler(this.buttonSubject_Click);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // textBoxKeywords
            // 
            resources.ApplyResources(this.textBoxKeywords, "textBoxKeywords");
            this.textBoxKeywords.Name = "textBoxKeywords";
            this.textBoxKeywords.TextChanged += new System.EventHandler(this.textBoxKeywords_TextChanged);
            // 
            // buttonKeywords
            // 
            this.buttonKeywords.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonKeywords, "buttonKeywords");
            this.buttonKeywords.Name = "buttonKeywords";
            this.buttonKeywords.Click += new System.EventHandler(this.buttonKeywords_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textBoxCreator
            // 
            resources.ApplyResources(this.textBoxCreator, "textBoxCreator");
            this.textBoxCreator.Name = "textBoxCreator";
            this.textBoxCreator.TextChanged += new System.EventHandler(this.textBoxCreator_TextChanged);
            // 
            // buttonCreator
            // 
            this.buttonCreator.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonCreator, "buttonCreator");
            this.buttonCreator.Name = "buttonCreator";
            this.buttonCreator.Click += new System.EventHandler(this.buttonCreator_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // checkBoxSendEmail
            // 
            this.checkBoxSendEmail.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxSendEmail, "checkBoxSendEmail");
            this.checkBoxSendEmail.Name = "checkBoxSendEmail";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBoxFrom);
            this.panel2.Controls.Add(this.textBoxFrom);
            this.panel2.Controls.Add(this.label27);
            this.panel2.Controls.Add(this.textBoxTo);
            this.panel2.Controls.Add(this.buttonTo);
            this.panel2.Controls.Add(this.label26);
            this.panel2.Controls.Add(this.textBoxCc);
            this.panel2.Controls.Add(this.buttonCc);
            this.panel2.Controls.Add(this.label25);
            this.panel2.Controls.Add(this.textBoxBcc);
            this.panel2.Controls.Add(this.buttonBcc);
            this.panel2.Controls.Add(this.buttonDoc);
            this.panel2.Controls.Add(this.label24);
            this.panel2.Controls.Add(this.textBoxEmailSubj);
            this.panel2.Controls.Add(this.buttonSubj);
            this.panel2.Controls.Add(this.label23);
            this.panel2.Controls.Add(this.buttonBody);
            this.panel2.Controls.Add(this.htmlEditorBody);
            this.panel2.Controls.Add(this.label28);
            this.panel2.Controls.Add(this.listBoxAtt);
            this.panel2.Controls.Add(this.buttonAttAdd);
            this.panel2.Controls.Add(this.buttonAttDel);
            this.panel2.Controls.Add(this.checkBoxSend);
            this.panel2.Controls.Add(this.buttonAdd);
            this.panel2.Controls.Add(this.buttonRem);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // checkBoxFrom
            // 
            this.checkBoxFrom.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxFrom, "checkBoxFrom");
            this.checkBoxFrom.Name = "checkBoxFrom";
            this.checkBoxFrom.CheckedChanged += new System.EventHandler(this.checkBoxFrom_CheckedChanged);
            // 
            // textBoxFrom
            // 
            resources.ApplyResources(this.textBoxFrom, "textBoxFrom");
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.TextChanged += new System.EventHandler(this.textBoxFrom_TextChanged);
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // textBoxTo
            // 
            resources.ApplyResources(this.textBoxTo, "textBoxTo");
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.TextChanged += new System.EventHandler(this.textBoxTo_TextChanged);
            // 
            // buttonTo
            // 
            this.buttonTo.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonTo, "buttonTo");
            this.buttonTo.Name = "buttonTo";
            this.buttonTo.Click += new System.EventHandler(this.buttonTo_Click);
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // textBoxCc
            // 
            resources.ApplyResources(this.textBoxCc, "textBoxCc");
            this.textBoxCc.Name = "textBoxCc";
            this.textBoxCc.TextChanged += new System.EventHandler(this.textBoxCc_TextChanged);
            // 
            // buttonCc
            // 
            this.buttonCc.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonCc, "buttonCc");
            this.buttonCc.Name = "buttonCc";
            this.buttonCc.Click += new System.EventHandler(this.buttonCc_Click);
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // textBoxBcc
            // 
            resources.ApplyResources(this.textBoxBcc, "textBoxBcc");
            this.textBoxBcc.Name = "textBoxBcc";
            this.textBoxBcc.TextChanged += new System.EventHandler(this.textBoxBcc_TextChanged);
            // 
            // buttonBcc
            // 
            this.buttonBcc.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonBcc, "buttonBcc");
            this.buttonBcc.Name = "buttonBcc";
            this.buttonBcc.Click += new System.EventHandler(this.buttonBcc_Click);
            // 
            // buttonDoc
            // 
            this.buttonDoc.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonDoc, "buttonDoc");
            this.buttonDoc.Name = "buttonDoc";
            this.buttonDoc.Click += new System.EventHandler(this.buttonDoc_Click);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // textBoxEmailSubj
            // 
            resources.ApplyResources(this.textBoxEmailSubj, "textBoxEmailSubj");
            this.textBoxEmailSubj.Name = "textBoxEmailSubj";
            this.textBoxEmailSubj.TextChanged += new System.EventHandler(this.textBoxEmailSubj_TextChanged);
            // 
            // buttonSubj
            // 
            this.buttonSubj.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonSubj, "buttonSubj");
            this.buttonSubj.Name = "buttonSubj";
            this.buttonSubj.Click += new System.EventHandler(this.buttonSubj_Click);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // buttonBody
            // 
            this.buttonBody.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonBody, "buttonBody");
            this.buttonBody.Name = "buttonBody";
            this.buttonBody.Click += new System.EventHandler(this.buttonBody_Click);
            // 
            // htmlEditorBody
            // 
            this.htmlEditorBody.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.htmlEditorBody, "htmlEditorBody");
            this.htmlEditorBody.Name = "htmlEditorBody";
            this.htmlEditorBody.HtmlChanged += new SpiceLogic.WinHTMLEditor.HtmlChangedEventHandler(this.htmlEditorBody_HtmlChanged);
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // listBoxAtt
            // 
            this.listBoxAtt.FormattingEnabled = true;
            this.listBoxAtt.IntegralHeight = false;
            resources.ApplyResources(this.listBoxAtt, "listBoxAtt");
            this.listBoxAtt.Name = "listBoxAtt";
            this.listBoxAtt.SelectedIndexChanged += new System.EventHandler(this.listBoxAtt_SelectedIndexChanged);
            // 
            // buttonAttAdd
            // 
            this.buttonAttAdd.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonAttAdd, "buttonAttAdd");
            this.buttonAttAdd.Name = "buttonAttAdd";
            this.buttonAttAdd.Click += new System.EventHandler(this.buttonAttAdd_Click);
            // 
            // buttonAttDel
            // 
            this.buttonAttDel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonAttDel, "buttonAttDel");
            this.buttonAttDel.Name = "buttonAttDel";
            this.buttonAttDel.Click += new System.EventHandler(this.buttonAttDel_Click);
            // 
            // checkBoxSend
            // 
            this.checkBoxSend.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxSend, "checkBoxSend");
            this.checkBoxSend.Name = "checkBoxSend";
            // 
            // buttonAdd
            // 
            this.buttonAdd.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            // 
            // buttonRem
            // 
            this.buttonRem.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonRem, "buttonRem");
            this.buttonRem.Name = "buttonRem";
            // 
            // OldText
            // 
            resources.ApplyResources(this.OldText, "OldText");
            this.OldText.Name = "OldText";
            // 
            // NewText
            // 
            resources.ApplyResources(this.NewText, "NewText");
            this.NewText.Name = "NewText";
            // 
            // ColumnFile
            // 
            resources.ApplyResources(this.ColumnFile, "ColumnFile");
            this.ColumnFile.Name = "ColumnFile";
            this.ColumnFile.ReadOnly = true;
            // 
            // contextMenuStripDest
            // 
            this.contextMenuStripDest.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dATEToolStripMenuItem,
            this.tIMEToolStripMenuItem,
            this.wSNAMEToolStripMenuItem,
            this.uSERNAMEToolStripMenuItem,
            this.pROFILECATEGORYToolStripMenuItem,
            this.tEMPLATEToolStripMenuItem,
            this.toolStripMenuItem1});
            this.contextMenuStripDest.Name = "contextMenuStripDest";
            resources.ApplyResources(this.contextMenuStripDest, "contextMenuStripDest");
            this.contextMenuStripDest.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripDest_ItemClicked);
            // 
            // dATEToolStripMenuItem
            // 
            this.dATEToolStripMenuItem.Name = "dATEToolStripMenuItem";
            resources.ApplyResources(this.dATEToolStripMenuItem, "dATEToolStripMenuItem");
            // 
            // tIMEToolStripMenuItem
            // 
            this.tIMEToolStripMenuItem.Name = "tIMEToolStripMenuItem";
            resources.ApplyResources(this.tIMEToolStripMenuItem, "tIMEToolStripMenuItem");
            // 
            // wSNAMEToolStripMenuItem
            // 
            this.wSNAMEToolStripMenuItem.Name = "wSNAMEToolStripMenuItem";
            resources.ApplyResources(this.wSNAMEToolStripMenuItem, "wSNAMEToolStripMenuItem");
            // 
            // uSERNAMEToolStripMenuItem
            // 
            this.uSERNAMEToolStripMenuItem.Name = "uSERNAMEToolStripMenuItem";
            resources.ApplyResources(this.uSERNAMEToolStripMenuItem, "uSERNAMEToolStripMenuItem");
            // 
            // pROFILECATEGORYToolStripMenuItem
            // 
            this.pROFILECATEGORYToolStripMenuItem.Name = "pROFILECATEGORYToolStripMenuItem";
            resources.ApplyResources(this.pROFILECATEGORYToolStripMenuItem, "pROFILECATEGORYToolStripMenuItem");
            // 
            // tEMPLATEToolStripMenuItem
            // 
            this.tEMPLATEToolStripMenuItem.Name = "tEMPLATEToolStripMenuItem";
            resources.ApplyResources(this.tEMPLATEToolStripMenuItem, "tEMPLATEToolStripMenuItem");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // contextMenuStripFile
            // 
            this.contextMenuStripFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dATEToolStripMenuItem1,
            this.tIMEToolStripMenuItem1,
            this.wSNAMEToolStripMenuItem1,
            this.uSERNAMEToolStripMenuItem1,
            this.fILENAMEToolStripMenuItem,
            this.fILEFOLDERToolStripMenuItem,
            this.fULLPATHToolStripMenuItem,
            this.pROFILECATEGORYToolStripMenuItem1,
            this.tEMPLATEToolStripMenuItem1,
            this.oUTFILENAMEToolStripMenuItem,
            this.oUTFOLDERToolStripMenuItem,
            this.oUTPATHToolStripMenuItem,
            this.toolStripMenuItem2});
            this.contextMenuStripFile.Name = "contextMenuStripFile";
            resources.ApplyResources(this.contextMenuStripFile, "contextMenuStripFile");
            this.contextMenuStripFile.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripFile_ItemClicked);
            // 
            // dATEToolStripMenuItem1
            // 
            this.dATEToolStripMenuItem1.Name = "dATEToolStripMenuItem1";
            resources.ApplyResources(this.dATEToolStripMenuItem1, "dATEToolStripMenuItem1");
            // 
            // tIMEToolStripMenuItem1
            // 
            this.tIMEToolStripMenuItem1.Name = "tIMEToolStripMenuItem1";
            resources.ApplyResources(this.tIMEToolStripMenuItem1, "tIMEToolStripMenuItem1");
            // 
            // wSNAMEToolStripMenuItem1
            // 
            this.wSNAMEToolStripMenuItem1.Name = "wSNAMEToolStripMenuItem1";
            resources.ApplyResources(this.wSNAMEToolStripMenuItem1, "wSNAMEToolStripMenuItem1");
            // 
            // uSERNAMEToolStripMenuItem1
            // 
            this.uSERNAMEToolStripMenuItem1.Name = "uSERNAMEToolStripMenuItem1";
            resources.ApplyResources(this.uSERNAMEToolStripMenuItem1, "uSERNAMEToolStripMenuItem1");
            // 
            // fILENAMEToolStripMenuItem
            // 
            this.fILENAMEToolStripMenuItem.Name = "fILENAMEToolStripMenuItem";
            resources.ApplyResources(this.fILENAMEToolStripMenuItem, "fILENAMEToolStripMenuItem");
            // 
            // fILEFOLDERToolStripMenuItem
            // 
            this.fILEFOLDERToolStripMenuItem.Name = "fILEFOLDERToolStripMenuItem";
            resources.ApplyResources(this.fILEFOLDERToolStripMenuItem, "fILEFOLDERToolStripMenuItem");
            // 
            // fULLPATHToolStripMenuItem
            // 
            this.fULLPATHToolStripMenuItem.Name = "fULLPATHToolStripMenuItem";
            resources.ApplyResources(this.fULLPATHToolStripMenuItem, "fULLPATHToolStripMenuItem");
            // 
            // pROFILECATEGORYToolStripMenuItem1
            // 
            this.pROFILECATEGORYToolStripMenuItem1.Name = "pROFILECATEGORYToolStripMenuItem1";
            resources.ApplyResources(this.pROFILECATEGORYToolStripMenuItem1, "pROFILECATEGORYToolStripMenuItem1");
            // 
            // tEMPLATEToolStripMenuItem1
            // 
            this.tEMPLATEToolStripMenuItem1.Name = "tEMPLATEToolStripMenuItem1";
            resources.ApplyResources(this.tEMPLATEToolStripMenuItem1, "tEMPLATEToolStripMenuItem1");
            // 
            // oUTFILENAMEToolStripMenuItem
            // 
            this.oUTFILENAMEToolStripMenuItem.Name = "oUTFILENAMEToolStripMenuItem";
            resources.ApplyResources(this.oUTFILENAMEToolStripMenuItem, "oUTFILENAMEToolStripMenuItem");
            // 
            // oUTFOLDERToolStripMenuItem
            // 
            this.oUTFOLDERToolStripMenuItem.Name = "oUTFOLDERToolStripMenuItem";
            resources.ApplyResources(this.oUTFOLDERToolStripMenuItem, "oUTFOLDERToolStripMenuItem");
            // 
            // oUTPATHToolStripMenuItem
            // 
            this.oUTPATHToolStripMenuItem.Name = "oUTPATHToolStripMenuItem";
            resources.ApplyResources(this.oUTPATHToolStripMenuItem, "oUTPATHToolStripMenuItem");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // contextMenuStripPerc
            // 
            this.contextMenuStripPerc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sOURCEMETADATAToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripSeparator2});
            this.contextMenuStripPerc.Name = "contextMenuStripPerc";
            resources.ApplyResources(this.contextMenuStripPerc, "contextMenuStripPerc");
            this.contextMenuStripPerc.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripPerc_ItemClicked);
            // 
            // sOURCEMETADATAToolStripMenuItem
            // 
            this.sOURCEMETADATAToolStripMenuItem.Name = "sOURCEMETADATAToolStripMenuItem";
            resources.ApplyResources(this.sOURCEMETADATAToolStripMenuItem, "sOURCEMETADATAToolStripMenuItem");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // contextMenuStripArea
            // 
            this.contextMenuStripArea.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.oUTPUTPATHToolStripMenuItem,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripSeparator3,
            this.toolStripMenuItem14,
            this.toolStripMenuItem15});
            this.contextMenuStripArea.Name = "contextMenuStripArea";
            resources.ApplyResources(this.contextMenuStripArea, "contextMenuStripArea");
            this.contextMenuStripArea.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripArea_ItemClicked);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            // 
            // oUTPUTPATHToolStripMenuItem
            // 
            this.oUTPUTPATHToolStripMenuItem.Name = "oUTPUTPATHToolStripMenuItem";
            resources.ApplyResources(this.oUTPUTPATHToolStripMenuItem, "oUTPUTPATHToolStripMenuItem");
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            resources.ApplyResources(this.toolStripMenuItem14, "toolStripMenuItem14");
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            resources.ApplyResources(this.toolStripMenuItem15, "toolStripMenuItem15");
            // 
            // contextMenuStripSta
            // 
            this.contextMenuStripSta.Name = "contextMenuStripSta";
            resources.ApplyResources(this.contextMenuStripSta, "contextMenuStripSta");
            this.contextMenuStripSta.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripSta_ItemClicked);
            // 
            // TemplateControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "TemplateControl";
            this.contextMenuStripDest.ResumeLayout(false);
            this.contextMenuStripFile.ResumeLayout(false);
            this.contextMenuStripPerc.ResumeLayout(false);
            this.contextMenuStripArea.ResumeLayout(false);
            this.contextMenuStripSta.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCounter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTolerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStationeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPerc)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panelRow.ResumeLayout(false);
            this.panelRow.PerformLayout();
            this.panelMulti.ResumeLayout(false);
            this.panelMulti.PerformLayout();
            this.panelSingle.ResumeLayout(false);
            this.panelSingle.PerformLayout();
            this.panelSize.ResumeLayout(false);
            this.panelSize.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
