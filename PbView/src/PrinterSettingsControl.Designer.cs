namespace PbView {
  partial class PrinterSettingsControl {

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSettingsControl));
      PbView.PbPrint.PbImageWatermark pbImageWatermark2 = new PbView.PbPrint.PbImageWatermark();
      PbView.PbPrint.PbTextWatermark pbTextWatermark2 = new PbView.PbPrint.PbTextWatermark();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.panel4 = new PbLightPanel();
      this.imageWatermarkControl = new ImageWatermarkControl();
      this.textWatermarkControl = new TextWatermarkControl();
      this.panel3 = new PbLightPanel();
      this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
      this.label11 = new System.Windows.Forms.Label();
      this.numericUpDownThumbsH = new System.Windows.Forms.NumericUpDown();
      this.labelThumbsH = new System.Windows.Forms.Label();
      this.numericUpDownThumbsW = new System.Windows.Forms.NumericUpDown();
      this.labelThumbW = new System.Windows.Forms.Label();
      this.labelThumbs = new System.Windows.Forms.Label();
      this.checkBoxBorderless = new System.Windows.Forms.CheckBox();
      this.label10 = new System.Windows.Forms.Label();
      this.numericUpDownOffsY = new System.Windows.Forms.NumericUpDown();
      this.label4 = new System.Windows.Forms.Label();
      this.numericUpDownOffsX = new System.Windows.Forms.NumericUpDown();
      this.label7 = new System.Windows.Forms.Label();
      this.labelTitle1 = new System.Windows.Forms.Label();
      this.comboBoxHorz = new System.Windows.Forms.ComboBox();
      this.label5 = new System.Windows.Forms.Label();
      this.comboBoxFit = new System.Windows.Forms.ComboBox();
      this.comboBoxVert = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.labelScale = new System.Windows.Forms.Label();
      this.numericUpDownScale = new System.Windows.Forms.NumericUpDown();
      this.comboBoxMode = new System.Windows.Forms.ComboBox();
      this.comboBoxRot = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.labelList = new System.Windows.Forms.Label();
      this.textBoxList = new System.Windows.Forms.TextBox();
      this.checkBoxAnn = new System.Windows.Forms.CheckBox();
      this.checkBoxReverse = new System.Windows.Forms.CheckBox();
      this.panel1 = new PbLightPanel();
      this.buttonSave = new System.Windows.Forms.Button();
      this.buttonLoad = new System.Windows.Forms.Button();
      this.buttonRem = new System.Windows.Forms.Button();
      this.buttonImg = new System.Windows.Forms.Button();
      this.buttonText = new System.Windows.Forms.Button();
      this.dataGridViewWater = new System.Windows.Forms.DataGridView();
      this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.labelWater = new System.Windows.Forms.Label();
      this.panel2 = new PbLightPanel();
      this.buttonDevmodes = new System.Windows.Forms.Button();
      this.comboBoxDevmodes = new System.Windows.Forms.ComboBox();
      this.checkBoxDevmodeUse = new System.Windows.Forms.CheckBox();
      this.label12 = new System.Windows.Forms.Label();
      this.checkBoxOrientation = new System.Windows.Forms.CheckBox();
      this.checkBoxColor = new System.Windows.Forms.CheckBox();
      this.labelTitle = new System.Windows.Forms.Label();
      this.comboBoxPaperSize = new System.Windows.Forms.ComboBox();
      this.labelPaperSize = new System.Windows.Forms.Label();
      this.comboBoxTray = new System.Windows.Forms.ComboBox();
      this.numericUpDownResY = new System.Windows.Forms.NumericUpDown();
      this.labelResY = new System.Windows.Forms.Label();
      this.numericUpDownResX = new System.Windows.Forms.NumericUpDown();
      this.labelResX = new System.Windows.Forms.Label();
      this.comboBoxResolution = new System.Windows.Forms.ComboBox();
      this.label6 = new System.Windows.Forms.Label();
      this.numericUpDownMarginsBottom = new System.Windows.Forms.NumericUpDown();
      this.labelMarginsBottom = new System.Windows.Forms.Label();
      this.numericUpDownMarginsTop = new System.Windows.Forms.NumericUpDown();
      this.labelMarginsTop = new System.Windows.Forms.Label();
      this.numericUpDownMarginsRight = new System.Windows.Forms.NumericUpDown();
      this.labelMarginsRight = new System.Windows.Forms.Label();
      this.numericUpDownMarginsLeft = new System.Windows.Forms.NumericUpDown();
      this.labelMarginsLeft = new System.Windows.Forms.Label();
      this.labelTray = new System.Windows.Forms.Label();
      this.numericUpDownCopies = new System.Windows.Forms.NumericUpDown();
      this.checkBoxMargins = new System.Windows.Forms.CheckBox();
      this.checkBoxCollate = new System.Windows.Forms.CheckBox();
      this.checkBoxDuplex = new System.Windows.Forms.CheckBox();
      this.label3 = new System.Windows.Forms.Label();
      this.panel4.SuspendLayout();
      this.panel3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThumbsH)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThumbsW)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOffsY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOffsX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWater)).BeginInit();
      this.panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarginsBottom)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarginsTop)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarginsRight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarginsLeft)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCopies)).BeginInit();
      this.SuspendLayout();
      // 
      // toolTip1
      // 
      this.toolTip1.AutomaticDelay = 0;
      this.toolTip1.AutoPopDelay = 0;
      this.toolTip1.InitialDelay = 0;
      this.toolTip1.ReshowDelay = 0;
      // 
      // panel4
      // 
      this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
      this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panel4.Controls.Add(this.imageWatermarkControl);
      this.panel4.Controls.Add(this.textWatermarkControl);
      resources.ApplyResources(this.panel4, "panel4");
      this.panel4.Name = "panel4";
      // 
      // imageWatermarkControl
      // 
      resources.ApplyResources(this.imageWatermarkControl, "imageWatermarkControl");
      this.imageWatermarkControl.Name = "imageWatermarkControl";
      pbImageWatermark2.HorizontalAlignment = PbView.PbPrint.PbWatermark.Alignment.center;
      pbImageWatermark2.Image = null;
      pbImageWatermark2.ImagePath = "";
      pbImageWatermark2.Name = "";
      pbImageWatermark2.Offset = ((System.Drawing.PointF)(resources.GetObject("pbImageWatermark2.Offset")));
      pbImageWatermark2.ScaleFactorPercent = 100F;
      pbImageWatermark2.ScaleMode = PbView.PbPrint.PbImageWatermark.ImageScaleMode.useScaleFactor;
      pbImageWatermark2.TransparencyPercent = 0;
      pbImageWatermark2.VerticalAlignment = PbView.PbPrint.PbWatermark.Alignment.center;
      pbImageWatermark2.WatermarkSize = new System.Drawing.SizeF(100F, 100F);
      this.imageWatermarkControl.Watermark = pbImageWatermark2;
      this.imageWatermarkControl.WatermarkChanged += new ImageWatermarkControl.WatermarkChangedDelegate(this.imageWatermarkControl_WatermarkChanged);
      // 
      // textWatermarkControl
      // 
      resources.ApplyResources(this.textWatermarkControl, "textWatermarkControl");
      this.textWatermarkControl.Name = "textWatermarkControl";
      pbTextWatermark2.Angle = 0F;
      pbTextWatermark2.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      pbTextWatermark2.Font = "Arial, 20pt";
      pbTextWatermark2.HorizontalAlignment = PbView.PbPrint.PbWatermark.Alignment.near;
      pbTextWatermark2.Name = "";
      pbTextWatermark2.Offset = ((System.Drawing.PointF)(resources.GetObject("pbTextWatermark2.Offset")));
      pbTextWatermark2.OutlineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      pbTextWatermark2.OutlineThickness = 0.3F;
      pbTextWatermark2.PatternFill = false;
      pbTextWatermark2.Text = "";
      pbTextWatermark2.VerticalAlignment = PbView.PbPrint.PbWatermark.Alignment.near;
      this.textWatermarkControl.Watermark = pbTextWatermark2;
      this.textWatermarkControl.WatermarkChanged += new TextWatermarkControl.WatermarkChangedDelegate(this.textWatermarkControl_WatermarkChanged);
      // 
      // panel3
      // 
      this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
      this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panel3.Controls.Add(this.pictureBoxInfo);
      this.panel3.Controls.Add(this.label11);
      this.panel3.Controls.Add(this.numericUpDownThumbsH);
      this.panel3.Controls.Add(this.labelThumbsH);
      this.panel3.Controls.Add(this.numericUpDownThumbsW);
      this.panel3.Controls.Add(this.labelThumbW);
      this.panel3.Controls.Add(this.labelThumbs);
      this.panel3.Controls.Add(this.checkBoxBorderless);
      this.panel3.Controls.Add(this.label10);
      this.panel3.Controls.Add(this.numericUpDownOffsY);
      this.panel3.Controls.Add(this.label4);
      this.panel3.Controls.Add(this.numericUpDownOffsX);
      this.panel3.Controls.Add(this.label7);
      this.panel3.Controls.Add(this.labelTitle1);
      this.panel3.Controls.Add(this.comboBoxHorz);
      this.panel3.Controls.Add(this.label5);
      this.panel3.Controls.Add(this.comboBoxFit);
      this.panel3.Controls.Add(this.comboBoxVert);
      this.panel3.Controls.Add(this.label2);
      this.panel3.Controls.Add(this.label8);
      this.panel3.Controls.Add(this.labelScale);
      this.panel3.Controls.Add(this.numericUpDownScale);
      this.panel3.Controls.Add(this.comboBoxMode);
      this.panel3.Controls.Add(this.comboBoxRot);
      this.panel3.Controls.Add(this.label1);
      this.panel3.Controls.Add(this.label9);
      this.panel3.Controls.Add(this.labelList);
      this.panel3.Controls.Add(this.textBoxList);
      this.panel3.Controls.Add(this.checkBoxAnn);
      this.panel3.Controls.Add(this.checkBoxReverse);
      resources.ApplyResources(this.panel3, "panel3");
      this.panel3.Name = "panel3";
      // 
      // pictureBoxInfo
      // 
      this.pictureBoxInfo.Image = global::PbView.Properties.Resources.about;
      resources.ApplyResources(this.pictureBoxInfo, "pictureBoxInfo");
      this.pictureBoxInfo.Name = "pictureBoxInfo";
      this.pictureBoxInfo.TabStop = false;
      this.pictureBoxInfo.MouseEnter += new System.EventHandler(this.pictureBoxInfo_MouseEnter);
      // 
      // label11
      // 
      this.label11.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      this.label11.AllowDrop = true;
      resources.ApplyResources(this.label11, "label11");
      this.label11.Name = "label11";
      // 
      // numericUpDownThumbsH
      // 
      resources.ApplyResources(this.numericUpDownThumbsH, "numericUpDownThumbsH");
      this.numericUpDownThumbsH.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      this.numericUpDownThumbsH.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
      this.numericUpDownThumbsH.Name = "numericUpDownThumbsH";
      // 
      // labelThumbsH
      // 
      this.labelThumbsH.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      resources.ApplyResources(this.labelThumbsH, "labelThumbsH");
      this.labelThumbsH.Name = "labelThumbsH";
      // 
      // numericUpDownThumbsW
      // 
      resources.ApplyResources(this.numericUpDownThumbsW, "numericUpDownThumbsW");
      this.numericUpDownThumbsW.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      this.numericUpDownThumbsW.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
      this.numericUpDownThumbsW.Name = "numericUpDownThumbsW";
      // 
      // labelThumbW
      // 
      this.labelThumbW.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      this.labelThumbW.AllowDrop = true;
      resources.ApplyResources(this.labelThumbW, "labelThumbW");
      this.labelThumbW.Name = "labelThumbW";
      // 
      // labelThumbs
      // 
      resources.ApplyResources(this.labelThumbs, "labelThumbs");
      this.labelThumbs.Name = "labelThumbs";
      // 
      // checkBoxBorderless
      // 
      resources.ApplyResources(this.checkBoxBorderless, "checkBoxBorderless");
      this.checkBoxBorderless.Name = "checkBoxBorderless";
      this.checkBoxBorderless.UseVisualStyleBackColor = true;
      // 
      // label10
      // 
      resources.ApplyResources(this.label10, "label10");
      this.label10.Name = "label10";
      // 
      // numericUpDownOffsY
      // 
      resources.ApplyResources(this.numericUpDownOffsY, "numericUpDownOffsY");
      this.numericUpDownOffsY.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      this.numericUpDownOffsY.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
      this.numericUpDownOffsY.Name = "numericUpDownOffsY";
      // 
      // label4
      // 
      this.label4.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // numericUpDownOffsX
      // 
      resources.ApplyResources(this.numericUpDownOffsX, "numericUpDownOffsX");
      this.numericUpDownOffsX.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      this.numericUpDownOffsX.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
      this.numericUpDownOffsX.Name = "numericUpDownOffsX";
      // 
      // label7
      // 
      this.label7.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // labelTitle1
      // 
      this.labelTitle1.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.labelTitle1, "labelTitle1");
      this.labelTitle1.Name = "labelTitle1";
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
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // comboBoxFit
      // 
      this.comboBoxFit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxFit.FormattingEnabled = true;
      this.comboBoxFit.Items.AddRange(new object[] {
            resources.GetString("comboBoxFit.Items"),
            resources.GetString("comboBoxFit.Items1"),
            resources.GetString("comboBoxFit.Items2"),
            resources.GetString("comboBoxFit.Items3"),
            resources.GetString("comboBoxFit.Items4")});
      resources.ApplyResources(this.comboBoxFit, "comboBoxFit");
      this.comboBoxFit.Name = "comboBoxFit";
      this.comboBoxFit.SelectedIndexChanged += new System.EventHandler(this.comboBoxFit_SelectedIndexChanged);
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
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      // 
      // labelScale
      // 
      this.labelScale.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      resources.ApplyResources(this.labelScale, "labelScale");
      this.labelScale.Name = "labelScale";
      // 
      // numericUpDownScale
      // 
      resources.ApplyResources(this.numericUpDownScale, "numericUpDownScale");
      this.numericUpDownScale.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
      this.numericUpDownScale.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
      this.numericUpDownScale.Name = "numericUpDownScale";
      this.numericUpDownScale.Value = new decimal(new int[] { 100, 0, 0, 0 });
      // 
      // comboBoxMode
      // 
      this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxMode.FormattingEnabled = true;
      this.comboBoxMode.Items.AddRange(new object[] {
            resources.GetString("comboBoxMode.Items"),
            resources.GetString("comboBoxMode.Items1"),
            resources.GetString("comboBoxMode.Items2")});
      resources.ApplyResources(this.comboBoxMode, "comboBoxMode");
      this.comboBoxMode.Name = "comboBoxMode";
      // 
      // comboBoxRot
      // 
      this.comboBoxRot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxRot.FormattingEnabled = true;
      this.comboBoxRot.Items.AddRange(new object[] {
            resources.GetString("comboBoxRot.Items"),
            resources.GetString("comboBoxRot.Items1"),
            resources.GetString("comboBoxRot.Items2"),
            resources.GetString("comboBoxRot.Items3")});
      resources.ApplyResources(this.comboBoxRot, "comboBoxRot");
      this.comboBoxRot.Name = "comboBoxRot";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // 
      // labelList
      // 
      resources.ApplyResources(this.labelList, "labelList");
      this.labelList.Name = "labelList";
      // 
      // textBoxList
      // 
      resources.ApplyResources(this.textBoxList, "textBoxList");
      this.textBoxList.Name = "textBoxList";
      // 
      // checkBoxAnn
      // 
      resources.ApplyResources(this.checkBoxAnn, "checkBoxAnn");
      this.checkBoxAnn.Checked = true;
      this.checkBoxAnn.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxAnn.Name = "checkBoxAnn";
      this.checkBoxAnn.UseVisualStyleBackColor = true;
      // 
      // checkBoxReverse
      // 
      resources.ApplyResources(this.checkBoxReverse, "checkBoxReverse");
      this.checkBoxReverse.Name = "checkBoxReverse";
      this.checkBoxReverse.UseVisualStyleBackColor = true;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panel1.Controls.Add(this.buttonSave);
      this.panel1.Controls.Add(this.buttonLoad);
      this.panel1.Controls.Add(this.buttonRem);
      this.panel1.Controls.Add(this.buttonImg);
      this.panel1.Controls.Add(this.buttonText);
      this.panel1.Controls.Add(this.dataGridViewWater);
      this.panel1.Controls.Add(this.labelWater);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // buttonSave
      // 
      this.buttonSave.BackColor = System.Drawing.SystemColors.ButtonFace;
      resources.ApplyResources(this.buttonSave, "buttonSave");
      this.buttonSave.Name = "buttonSave";
      this.buttonSave.UseVisualStyleBackColor = false;
      this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
      // 
      // buttonLoad
      // 
      this.buttonLoad.BackColor = System.Drawing.SystemColors.ButtonFace;
      resources.ApplyResources(this.buttonLoad, "buttonLoad");
      this.buttonLoad.Name = "buttonLoad";
      this.buttonLoad.UseVisualStyleBackColor = false;
      this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
      // 
      // buttonRem
      // 
      this.buttonRem.BackColor = System.Drawing.SystemColors.ButtonFace;
      resources.ApplyResources(this.buttonRem, "buttonRem");
      this.buttonRem.Name = "buttonRem";
      this.buttonRem.UseVisualStyleBackColor = false;
      this.buttonRem.Click += new System.EventHandler(this.buttonRem_Click);
      // 
      // buttonImg
      // 
      this.buttonImg.BackColor = System.Drawing.SystemColors.ButtonFace;
      resources.ApplyResources(this.buttonImg, "buttonImg");
      this.buttonImg.Name = "buttonImg";
      this.buttonImg.UseVisualStyleBackColor = false;
      this.buttonImg.Click += new System.EventHandler(this.buttonImg_Click);
      // 
      // buttonText
      // 
      this.buttonText.BackColor = System.Drawing.SystemColors.ButtonFace;
      resources.ApplyResources(this.buttonText, "buttonText");
      this.buttonText.Name = "buttonText";
      this.buttonText.UseVisualStyleBackColor = false;
      this.buttonText.Click += new System.EventHandler(this.buttonText_Click);
      // 
      // dataGridViewWater
      // 
      this.dataGridViewWater.AllowUserToAddRows = false;
      this.dataGridViewWater.AllowUserToDeleteRows = false;
      this.dataGridViewWater.AllowUserToResizeColumns = false;
      this.dataGridViewWater.AllowUserToResizeRows = false;
      this.dataGridViewWater.BackgroundColor = System.Drawing.SystemColors.Window;
      this.dataGridViewWater.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.dataGridViewWater.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewWater.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnType,
            this.ColumnName});
      resources.ApplyResources(this.dataGridViewWater, "dataGridViewWater");
      this.dataGridViewWater.MultiSelect = false;
      this.dataGridViewWater.Name = "dataGridViewWater";
      this.dataGridViewWater.ReadOnly = true;
      this.dataGridViewWater.RowHeadersVisible = false;
      this.dataGridViewWater.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewWater.SelectionChanged += new System.EventHandler(this.dataGridViewWater_SelectionChanged);
      // 
      // ColumnType
      // 
      this.ColumnType.FillWeight = 40F;
      resources.ApplyResources(this.ColumnType, "ColumnType");
      this.ColumnType.Name = "ColumnType";
      this.ColumnType.ReadOnly = true;
      // 
      // ColumnName
      // 
      this.ColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.ColumnName, "ColumnName");
      this.ColumnName.Name = "ColumnName";
      this.ColumnName.ReadOnly = true;
      // 
      // labelWater
      // 
      this.labelWater.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.labelWater, "labelWater");
      this.labelWater.Name = "labelWater";
      // 
      // panel2
      // 
      this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
      this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panel2.Controls.Add(this.buttonDevmodes);
      this.panel2.Controls.Add(this.comboBoxDevmodes);
      this.panel2.Controls.Add(this.checkBoxDevmodeUse);
      this.panel2.Controls.Add(this.label12);
      this.panel2.Controls.Add(this.checkBoxOrientation);
      this.panel2.Controls.Add(this.checkBoxColor);
      this.panel2.Controls.Add(this.labelTitle);
      this.panel2.Controls.Add(this.comboBoxPaperSize);
      this.panel2.Controls.Add(this.labelPaperSize);
      this.panel2.Controls.Add(this.comboBoxTray);
      this.panel2.Controls.Add(this.numericUpDownResY);
      this.panel2.Controls.Add(this.labelResY);
      this.panel2.Controls.Add(this.numericUpDownResX);
      this.panel2.Controls.Add(this.labelResX);
      this.panel2.Controls.Add(this.comboBoxResolution);
      this.panel2.Controls.Add(this.label6);
      this.panel2.Controls.Add(this.numericUpDownMarginsBottom);
      this.panel2.Controls.Add(this.labelMarginsBottom);
      this.panel2.Controls.Add(this.numericUpDownMarginsTop);
      this.panel2.Controls.Add(this.labelMarginsTop);
      this.panel2.Controls.Add(this.numericUpDownMarginsRight);
      this.panel2.Controls.Add(this.labelMarginsRight);
      this.panel2.Controls.Add(this.numericUpDownMarginsLeft);
      this.panel2.Controls.Add(this.labelMarginsLeft);
      this.panel2.Controls.Add(this.labelTray);
      this.panel2.Controls.Add(this.numericUpDownCopies);
      this.panel2.Controls.Add(this.checkBoxMargins);
      this.panel2.Controls.Add(this.checkBoxCollate);
      this.panel2.Controls.Add(this.checkBoxDuplex);
      this.panel2.Controls.Add(this.label3);
      resources.ApplyResources(this.panel2, "panel2");
      this.panel2.Name = "panel2";
      // 
      // buttonDevmodes
      // 
      this.buttonDevmodes.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.buttonDevmodes, "buttonDevmodes");
      this.buttonDevmodes.Name = "buttonDevmodes";
      this.buttonDevmodes.UseVisualStyleBackColor = false;
      this.buttonDevmodes.Click += new System.EventHandler(this.buttonDevmodes_Click);
      // 
      // comboBoxDevmodes
      // 
      this.comboBoxDevmodes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.comboBoxDevmodes, "comboBoxDevmodes");
      this.comboBoxDevmodes.FormattingEnabled = true;
      this.comboBoxDevmodes.Name = "comboBoxDevmodes";
      this.comboBoxDevmodes.Sorted = true;
      // 
      // checkBoxDevmodeUse
      // 
      resources.ApplyResources(this.checkBoxDevmodeUse, "checkBoxDevmodeUse");
      this.checkBoxDevmodeUse.Name = "checkBoxDevmodeUse";
      this.checkBoxDevmodeUse.UseVisualStyleBackColor = true;
      this.checkBoxDevmodeUse.CheckedChanged += new System.EventHandler(this.checkBoxDevmodeUse_CheckedChanged);
      // 
      // label12
      // 
      this.label12.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.label12, "label12");
      this.label12.Name = "label12";
      // 
      // checkBoxOrientation
      // 
      resources.ApplyResources(this.checkBoxOrientation, "checkBoxOrientation");
      this.checkBoxOrientation.Name = "checkBoxOrientation";
      this.checkBoxOrientation.UseVisualStyleBackColor = true;
      // 
      // checkBoxColor
      // 
      resources.ApplyResources(this.checkBoxColor, "checkBoxColor");
      this.checkBoxColor.Name = "checkBoxColor";
      this.checkBoxColor.UseVisualStyleBackColor = true;
      // 
      // labelTitle
      // 
      this.labelTitle.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.labelTitle, "labelTitle");
      this.labelTitle.Name = "labelTitle";
      // 
      // comboBoxPaperSize
      // 
      this.comboBoxPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.comboBoxPaperSize, "comboBoxPaperSize");
      this.comboBoxPaperSize.FormattingEnabled = true;
      this.comboBoxPaperSize.Name = "comboBoxPaperSize";
      this.comboBoxPaperSize.Sorted = true;
      // 
      // labelPaperSize
      // 
      resources.ApplyResources(this.labelPaperSize, "labelPaperSize");
      this.labelPaperSize.Name = "labelPaperSize";
      // 
      // comboBoxTray
      // 
      this.comboBoxTray.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.comboBoxTray, "comboBoxTray");
      this.comboBoxTray.FormattingEnabled = true;
      this.comboBoxTray.Name = "comboBoxTray";
      this.comboBoxTray.Sorted = true;
      // 
      // numericUpDownResY
      // 
      resources.ApplyResources(this.numericUpDownResY, "numericUpDownResY");
      this.numericUpDownResY.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
      this.numericUpDownResY.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
      this.numericUpDownResY.Name = "numericUpDownResY";
      this.numericUpDownResY.Value = new decimal(new int[] { 200, 0, 0, 0 });
      // 
      // labelResY
      // 
      this.labelResY.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      resources.ApplyResources(this.labelResY, "labelResY");
      this.labelResY.Name = "labelResY";
      // 
      // numericUpDownResX
      // 
      resources.ApplyResources(this.numericUpDownResX, "numericUpDownResX");
      this.numericUpDownResX.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
      this.numericUpDownResX.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
      this.numericUpDownResX.Name = "numericUpDownResX";
      this.numericUpDownResX.Value = new decimal(new int[] { 200, 0, 0, 0 });
      // 
      // labelResX
      // 
      this.labelResX.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      resources.ApplyResources(this.labelResX, "labelResX");
      this.labelResX.Name = "labelResX";
      // 
      // comboBoxResolution
      // 
      this.comboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxResolution.FormattingEnabled = true;
      this.comboBoxResolution.Items.AddRange(new object[] {
            resources.GetString("comboBoxResolution.Items"),
            resources.GetString("comboBoxResolution.Items1"),
            resources.GetString("comboBoxResolution.Items2"),
            resources.GetString("comboBoxResolution.Items3"),
            resources.GetString("comboBoxResolution.Items4")});
      resources.ApplyResources(this.comboBoxResolution, "comboBoxResolution");
      this.comboBoxResolution.Name = "comboBoxResolution";
      this.comboBoxResolution.SelectedIndexChanged += new System.EventHandler(this.comboBoxResolution_SelectedIndexChanged);
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // numericUpDownMarginsBottom
      // 
      resources.ApplyResources(this.numericUpDownMarginsBottom, "numericUpDownMarginsBottom");
      this.numericUpDownMarginsBottom.Name = "numericUpDownMarginsBottom";
      // 
      // labelMarginsBottom
      // 
      this.labelMarginsBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
      resources.ApplyResources(this.labelMarginsBottom, "labelMarginsBottom");
      this.labelMarginsBottom.Name = "labelMarginsBottom";
      // 
      // numericUpDownMarginsTop
      // 
      resources.ApplyResources(this.numericUpDownMarginsTop, "numericUpDownMarginsTop");
      this.numericUpDownMarginsTop.Name = "numericUpDownMarginsTop";
      // 
      // labelMarginsTop
      // 
      this.labelMarginsTop.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      resources.ApplyResources(this.labelMarginsTop, "labelMarginsTop");
      this.labelMarginsTop.Name = "labelMarginsTop";
      // 
      // numericUpDownMarginsRight
      // 
      resources.ApplyResources(this.numericUpDownMarginsRight, "numericUpDownMarginsRight");
      this.numericUpDownMarginsRight.Name = "numericUpDownMarginsRight";
      // 
      // labelMarginsRight
      // 
      this.labelMarginsRight.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      resources.ApplyResources(this.labelMarginsRight, "labelMarginsRight");
      this.labelMarginsRight.Name = "labelMarginsRight";
      // 
      // numericUpDownMarginsLeft
      // 
      resources.ApplyResources(this.numericUpDownMarginsLeft, "numericUpDownMarginsLeft");
      this.numericUpDownMarginsLeft.Name = "numericUpDownMarginsLeft";
      // 
      // labelMarginsLeft
      // 
      this.labelMarginsLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      resources.ApplyResources(this.labelMarginsLeft, "labelMarginsLeft");
      this.labelMarginsLeft.Name = "labelMarginsLeft";
      // 
      // labelTray
      // 
      resources.ApplyResources(this.labelTray, "labelTray");
      this.labelTray.Name = "labelTray";
      // 
      // numericUpDownCopies
      // 
      resources.ApplyResources(this.numericUpDownCopies, "numericUpDownCopies");
      this.numericUpDownCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numericUpDownCopies.Name = "numericUpDownCopies";
      this.numericUpDownCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // checkBoxMargins
      // 
      resources.ApplyResources(this.checkBoxMargins, "checkBoxMargins");
      this.checkBoxMargins.Name = "checkBoxMargins";
      this.checkBoxMargins.UseVisualStyleBackColor = true;
      this.checkBoxMargins.CheckedChanged += new System.EventHandler(this.checkBoxMargins_CheckedChanged);
      // 
      // checkBoxCollate
      // 
      resources.ApplyResources(this.checkBoxCollate, "checkBoxCollate");
      this.checkBoxCollate.Name = "checkBoxCollate";
      this.checkBoxCollate.UseVisualStyleBackColor = true;
      // 
      // checkBoxDuplex
      // 
      resources.ApplyResources(this.checkBoxDuplex, "checkBoxDuplex");
      this.checkBoxDuplex.Name = "checkBoxDuplex";
      this.checkBoxDuplex.UseVisualStyleBackColor = true;
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // PrinterSettingsControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel4);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.panel2);
      this.Name = "PrinterSettingsControl";
      this.panel4.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.panel3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThumbsH)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThumbsW)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOffsY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOffsX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).EndInit();
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWater)).EndInit();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarginsBottom)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarginsTop)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarginsRight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarginsLeft)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCopies)).EndInit();
      this.ResumeLayout(false);

    }

    private PbLightPanel panel2;
    private System.Windows.Forms.NumericUpDown numericUpDownCopies;
    private System.Windows.Forms.NumericUpDown numericUpDownScale;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox checkBoxMargins;
    private System.Windows.Forms.Label labelScale;
    private System.Windows.Forms.CheckBox checkBoxReverse;
    private System.Windows.Forms.ComboBox comboBoxRot;
    private System.Windows.Forms.CheckBox checkBoxCollate;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.CheckBox checkBoxDuplex;
    private System.Windows.Forms.ComboBox comboBoxHorz;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox comboBoxVert;
    private System.Windows.Forms.ComboBox comboBoxFit;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.CheckBox checkBoxAnn;
    private System.Windows.Forms.ComboBox comboBoxMode;
    private PbLightPanel panel1;
    private System.Windows.Forms.TextBox textBoxList;
    private System.Windows.Forms.Label labelList;
    private System.Windows.Forms.Label labelTray;
    private System.Windows.Forms.NumericUpDown numericUpDownMarginsLeft;
    private System.Windows.Forms.Label labelMarginsLeft;
    private System.Windows.Forms.NumericUpDown numericUpDownMarginsBottom;
    private System.Windows.Forms.Label labelMarginsBottom;
    private System.Windows.Forms.NumericUpDown numericUpDownMarginsTop;
    private System.Windows.Forms.Label labelMarginsTop;
    private System.Windows.Forms.NumericUpDown numericUpDownMarginsRight;
    private System.Windows.Forms.Label labelMarginsRight;
    private System.Windows.Forms.ComboBox comboBoxResolution;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.NumericUpDown numericUpDownResX;
    private System.Windows.Forms.Label labelResX;
    private System.Windows.Forms.NumericUpDown numericUpDownResY;
    private System.Windows.Forms.Label labelResY;
    private System.Windows.Forms.ComboBox comboBoxTray;
    private System.Windows.Forms.ComboBox comboBoxPaperSize;
    private System.Windows.Forms.Label labelPaperSize;
    private PbLightPanel panel3;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label labelTitle1;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.NumericUpDown numericUpDownOffsY;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.NumericUpDown numericUpDownOffsX;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.CheckBox checkBoxBorderless;
    private System.Windows.Forms.Label labelWater;
    private System.Windows.Forms.DataGridView dataGridViewWater;
    private TextWatermarkControl textWatermarkControl;
    private PbLightPanel panel4;
    private ImageWatermarkControl imageWatermarkControl;
    private System.Windows.Forms.Button buttonSave;
    private System.Windows.Forms.Button buttonLoad;
    private System.Windows.Forms.Button buttonRem;
    private System.Windows.Forms.Button buttonImg;
    private System.Windows.Forms.Button buttonText;
    private System.Windows.Forms.NumericUpDown numericUpDownThumbsH;
    private System.Windows.Forms.Label labelThumbsH;
    private System.Windows.Forms.NumericUpDown numericUpDownThumbsW;
    private System.Windows.Forms.Label labelThumbW;
    private System.Windows.Forms.Label labelThumbs;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.PictureBox pictureBoxInfo;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
    private System.Windows.Forms.CheckBox checkBoxColor;
    private System.Windows.Forms.CheckBox checkBoxOrientation;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.CheckBox checkBoxDevmodeUse;
    private System.Windows.Forms.ComboBox comboBoxDevmodes;
    private System.Windows.Forms.Button buttonDevmodes;
  }
}
