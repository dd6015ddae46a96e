namespace MivoVik
{
    partial class MSEMailSettingsCtrl
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Codice generato da Progettazione componenti
        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSEMailSettingsCtrl));
            this.tabEmail = new System.Windows.Forms.TabControl();
            this.tabRecipients = new System.Windows.Forms.TabPage();
            this.lbHistory = new System.Windows.Forms.ListBox();
            this.btSearchEmailSettings = new System.Windows.Forms.Button();
            this.cbSearchEmails = new System.Windows.Forms.CheckBox();
            this.btContacts = new System.Windows.Forms.Button();
            this.tbCc = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbBcc = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbTo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabMessage = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.bBodyTemplate = new System.Windows.Forms.Button();
            this.cbHtml = new System.Windows.Forms.CheckBox();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.buttonProc = new System.Windows.Forms.Button();
            this.tabAttachments = new System.Windows.Forms.TabPage();
            this.cbZip = new System.Windows.Forms.CheckBox();
            this.buttonRemAtt = new System.Windows.Forms.Button();
            this.buttonAddAtt = new System.Windows.Forms.Button();
            this.dgvAtt = new System.Windows.Forms.DataGridView();
            this.PathAtts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabEmailSetts = new System.Windows.Forms.TabPage();
            this.gbLotus = new System.Windows.Forms.GroupBox();
            this.lSendLotusOptions = new System.Windows.Forms.Label();
            this.cbSendingOption = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtLotusPassword = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtDatabaseFile = new System.Windows.Forms.TextBox();
            this.labelServer = new System.Windows.Forms.Label();
            this.txtServerName = new System.Windows.Forms.TextBox();
            this.gbSmtp = new System.Windows.Forms.GroupBox();
            this.btTestSmtp = new System.Windows.Forms.Button();
            this.checkBoxSsl = new System.Windows.Forms.CheckBox();
            this.textBoxPsw = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxTest = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxEMail = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxServer = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbInteractive = new System.Windows.Forms.CheckBox();
            this.cbShowOriginalEmailDialog = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbLotus = new System.Windows.Forms.RadioButton();
            this.rbMAPI = new System.Windows.Forms.RadioButton();
            this.rbSMTP = new System.Windows.Forms.RadioButton();
            this.rbOL = new System.Windows.Forms.RadioButton();
            this.tabAbout = new System.Windows.Forms.TabPage();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.telmeTix = new System.Windows.Forms.LinkLabel();
            this.lkAt = new System.Windows.Forms.LinkLabel();
            this.label15 = new System.Windows.Forms.Label();
            this.lAppNameV = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ctxMenuStripPerc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTime = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAttName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAttCount = new System.Windows.Forms.ToolStripMenuItem();
            this.tabEmail.SuspendLayout();
            this.tabRecipients.SuspendLayout();
            this.tabMessage.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabAttachments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtt)).BeginInit();
            this.tabEmailSetts.SuspendLayout();
            this.gbSmtp.SuspendLayout();
            this.gbLotus.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.ctxMenuStripPerc.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabEmail
            // 
            this.tabEmail.AccessibleDescription = null;
            this.tabEmail.AccessibleName = null;
            resources.ApplyResources(this.tabEmail, "tabEmail");
            this.tabEmail.BackgroundImage = null;
            this.tabEmail.Controls.Add(this.tabRecipients);
            this.tabEmail.Controls.Add(this.tabMessage);
            this.tabEmail.Controls.Add(this.tabAttachments);
            this.tabEmail.Controls.Add(this.tabEmailSetts);
            this.tabEmail.Controls.Add(this.tabAbout);
            this.tabEmail.Font = null;
            this.tabEmail.Name = "tabEmail";
            this.tabEmail.SelectedIndex = 0;
            this.toolTip1.SetToolTip(this.tabEmail, resources.GetString("tabEmail.ToolTip"));
            // 
            // tabRecipients
            // 
            this.tabRecipients.AccessibleDescription = null;
            this.tabRecipients.AccessibleName = null;
            resources.ApplyResources(this.tabRecipients, "tabRecipients");
            this.tabRecipients.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabRecipients.BackgroundImage = null;
            this.tabRecipients.Controls.Add(this.lbHistory);
            this.tabRecipients.Controls.Add(this.btSearchEmailSettings);
            this.tabRecipients.Controls.Add(this.cbSearchEmails);
            this.tabRecipients.Controls.Add(this.btContacts);
            this.tabRecipients.Controls.Add(this.tbCc);
            this.tabRecipients.Controls.Add(this.label3);
            this.tabRecipients.Controls.Add(this.tbBcc);
            this.tabRecipients.Controls.Add(this.label2);
            this.tabRecipients.Controls.Add(this.tbTo);
            this.tabRecipients.Controls.Add(this.label1);
            this.tabRecipients.Font = null;
            this.tabRecipients.Name = "tabRecipients";
            this.toolTip1.SetToolTip(this.tabRecipients, resources.GetString("tabRecipients.ToolTip"));
            // 
            // lbHistory
            // 
            this.lbHistory.AccessibleDescription = null;
            this.lbHistory.AccessibleName = null;
            resources.ApplyResources(this.lbHistory, "lbHistory");
            this.lbHistory.BackgroundImage = null;
            this.lbHistory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbHistory.Font = null;
            this.lbHistory.FormattingEnabled = true;
            this.lbHistory.Name = "lbHistory";
            this.lbHistory.Sorted = true;
            this.toolTip1.SetToolTip(this.lbHistory, resources.GetString("lbHistory.ToolTip"));
            this.lbHistory.UseTabStops = false;
            this.lbHistory.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbHistory_MouseDoubleClick);
            this.lbHistory.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.lbHistory_PreviewKeyDown);
            this.lbHistory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lbHistory_KeyPress);
            this.lbHistory.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbHistory_KeyDown);
            // 
            // btSearchEmailSettings
            // 
            this.btSearchEmailSettings.AccessibleDescription = null;
            this.btSearchEmailSettings.AccessibleName = null;
            resources.ApplyResources(this.btSearchEmailSettings, "btSearchEmailSettings");
            this.btSearchEmailSettings.BackgroundImage = null;
            this.btSearchEmailSettings.Font = null;
            this.btSearchEmailSettings.Name = "btSearchEmailSettings";
            this.toolTip1.SetToolTip(this.btSearchEmailSettings, resources.GetString("btSearchEmailSettings.ToolTip"));
            this.btSearchEmailSettings.UseVisualStyleBackColor = true;
            this.btSearchEmailSettings.Click += new System.EventHandler(this.btSearchEmailSettings_Click);
            // 
            // cbSearchEmails
            // 
            this.cbSearchEmails.AccessibleDescription = null;
            this.cbSearchEmails.AccessibleName = null;
            resources.ApplyResources(this.cbSearchEmails, "cbSearchEmails");
            this.cbSearchEmails.BackgroundImage = null;
            this.cbSearchEmails.Font = null;
            this.cbSearchEmails.Name = "cbSearchEmails";
            this.toolTip1.SetToolTip(this.cbSearchEmails, resources.GetString("cbSearchEmails.ToolTip"));
            this.cbSearchEmails.UseVisualStyleBackColor = true;
            this.cbSearchEmails.CheckedChanged += new System.EventHandler(this.cbSearchEmails_CheckedChanged);
            // 
            // btContacts
            // 
            this.btContacts.AccessibleDescription = null;
            this.btContacts.AccessibleName = null;
            resources.ApplyResources(this.btContacts, "btContacts");
            this.btContacts.BackgroundImage = null;
            this.btContacts.Font = null;
            this.btContacts.Name = "btContacts";
            this.toolTip1.SetToolTip(this.btContacts, resources.GetString("btContacts.ToolTip"));
            this.btContacts.UseVisualStyleBackColor = true;
            this.btContacts.Click += new System.EventHandler(this.btContacts_Click);
            // 
            // tbCc
            // 
            this.tbCc.AccessibleDescription = null;
            this.tbCc.AccessibleName = null;
            resources.ApplyResources(this.tbCc, "tbCc");
            this.tbCc.BackgroundImage = null;
            this.tbCc.Font = null;
            this.tbCc.Name = "tbCc";
            this.toolTip1.SetToolTip(this.tbCc, resources.GetString("tbCc.ToolTip"));
            this.tbCc.TextChanged += new System.EventHandler(this.tbCc_TextChanged);
            this.tbCc.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbCc_PreviewKeyDown);
            this.tbCc.Leave += new System.EventHandler(this.tbCc_Leave);
            this.tbCc.Enter += new System.EventHandler(this.tbCc_Enter);
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // tbBcc
            // 
            this.tbBcc.AccessibleDescription = null;
            this.tbBcc.AccessibleName = null;
            resources.ApplyResources(this.tbBcc, "tbBcc");
            this.tbBcc.BackgroundImage = null;
            this.tbBcc.Font = null;
            this.tbBcc.Name = "tbBcc";
            this.toolTip1.SetToolTip(this.tbBcc, resources.GetString("tbBcc.ToolTip"));
            this.tbBcc.TextChanged += new System.EventHandler(this.tbBcc_TextChanged);
            this.tbBcc.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbBcc_PreviewKeyDown);
            this.tbBcc.Leave += new System.EventHandler(this.tbBcc_Leave);
            this.tbBcc.Enter += new System.EventHandler(this.tbBcc_Enter);
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // tbTo
            // 
            this.tbTo.AccessibleDescription = null;
            this.tbTo.AccessibleName = null;
            resources.ApplyResources(this.tbTo, "tbTo");
            this.tbTo.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("tbTo.AutoCompleteCustomSource"),
            resources.GetString("tbTo.AutoCompleteCustomSource1"),
            resources.GetString("tbTo.AutoCompleteCustomSource2"),
            resources.GetString("tbTo.AutoCompleteCustomSource3"),
            resources.GetString("tbTo.AutoCompleteCustomSource4")});
            this.tbTo.BackgroundImage = null;
            this.tbTo.Font = null;
            this.tbTo.Name = "tbTo";
            this.toolTip1.SetToolTip(this.tbTo, resources.GetString("tbTo.ToolTip"));
            this.tbTo.TextChanged += new System.EventHandler(this.tbTo_TextChanged);
            this.tbTo.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbTo_PreviewKeyDown);
            this.tbTo.Leave += new System.EventHandler(this.tbTo_Leave);
            this.tbTo.Enter += new System.EventHandler(this.tbTo_Enter);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // tabMessage
            // 
            this.tabMessage.AccessibleDescription = null;
            this.tabMessage.AccessibleName = null;
            resources.ApplyResources(this.tabMessage, "tabMessage");
            this.tabMessage.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabMessage.BackgroundImage = null;
            this.tabMessage.Controls.Add(this.groupBox3);
            this.tabMessage.Controls.Add(this.textBoxSubject);
            this.tabMessage.Controls.Add(this.label9);
            this.tabMessage.Controls.Add(this.buttonProc);
            this.tabMessage.Font = null;
            this.tabMessage.Name = "tabMessage";
            this.toolTip1.SetToolTip(this.tabMessage, resources.GetString("tabMessage.ToolTip"));
            // 
            // groupBox3
            // 
            this.groupBox3.AccessibleDescription = null;
            this.groupBox3.AccessibleName = null;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.BackgroundImage = null;
            this.groupBox3.Controls.Add(this.bBodyTemplate);
            this.groupBox3.Controls.Add(this.cbHtml);
            this.groupBox3.Font = null;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox3, resources.GetString("groupBox3.ToolTip"));
            // 
            // bBodyTemplate
            // 
            this.bBodyTemplate.AccessibleDescription = null;
            this.bBodyTemplate.AccessibleName = null;
            resources.ApplyResources(this.bBodyTemplate, "bBodyTemplate");
            this.bBodyTemplate.BackgroundImage = null;
            this.bBodyTemplate.Font = null;
            this.bBodyTemplate.Name = "bBodyTemplate";
            this.toolTip1.SetToolTip(this.bBodyTemplate, resources.GetString("bBodyTemplate.ToolTip"));
            this.bBodyTemplate.UseVisualStyleBackColor = true;
            this.bBodyTemplate.Click += new System.EventHandler(this.bBodyTemplate_Click);
            // 
            // cbHtml
            // 
            this.cbHtml.AccessibleDescription = null;
            this.cbHtml.AccessibleName = null;
            resources.ApplyResources(this.cbHtml, "cbHtml");
            this.cbHtml.BackgroundImage = null;
            this.cbHtml.Font = null;
            this.cbHtml.Name = "cbHtml";
            this.toolTip1.SetToolTip(this.cbHtml, resources.GetString("cbHtml.ToolTip"));
            this.cbHtml.UseVisualStyleBackColor = true;
            this.cbHtml.CheckedChanged += new System.EventHandler(this.cbHtml_CheckedChanged);
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.AccessibleDescription = null;
            this.textBoxSubject.AccessibleName = null;
            resources.ApplyResources(this.textBoxSubject, "textBoxSubject");
            this.textBoxSubject.BackgroundImage = null;
            this.textBoxSubject.Font = null;
            this.textBoxSubject.Name = "textBoxSubject";
            this.toolTip1.SetToolTip(this.textBoxSubject, resources.GetString("textBoxSubject.ToolTip"));
            this.textBoxSubject.TextChanged += new System.EventHandler(this.textBoxSubject_TextChanged);
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = null;
            this.label9.Name = "label9";
            this.toolTip1.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // buttonProc
            // 
            this.buttonProc.AccessibleDescription = null;
            this.buttonProc.AccessibleName = null;
            resources.ApplyResources(this.buttonProc, "buttonProc");
            this.buttonProc.BackColor = System.Drawing.Color.Transparent;
            this.buttonProc.BackgroundImage = null;
            this.buttonProc.Font = null;
            this.buttonProc.Name = "buttonProc";
            this.toolTip1.SetToolTip(this.buttonProc, resources.GetString("buttonProc.ToolTip"));
            this.buttonProc.UseVisualStyleBackColor = false;
            this.buttonProc.Click += new System.EventHandler(this.buttonProc_Click);
            // 
            // tabAttachments
            // 
            this.tabAttachments.AccessibleDescription = null;
            this.tabAttachments.AccessibleName = null;
            resources.ApplyResources(this.tabAttachments, "tabAttachments");
            this.tabAttachments.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabAttachments.BackgroundImage = null;
            this.tabAttachments.Controls.Add(this.cbZip);
            this.tabAttachments.Controls.Add(this.buttonRemAtt);
            this.tabAttachments.Controls.Add(this.buttonAddAtt);
            this.tabAttachments.Controls.Add(this.dgvAtt);
            this.tabAttachments.Font = null;
            this.tabAttachments.Name = "tabAttachments";
            this.toolTip1.SetToolTip(this.tabAttachments, resources.GetString("tabAttachments.ToolTip"));
            // 
            // cbZip
            // 
            this.cbZip.AccessibleDescription = null;
            this.cbZip.AccessibleName = null;
            resources.ApplyResources(this.cbZip, "cbZip");
            this.cbZip.BackColor = System.Drawing.Color.Transparent;
            this.cbZip.BackgroundImage = null;
            this.cbZip.Font = null;
            this.cbZip.Name = "cbZip";
            this.toolTip1.SetToolTip(this.cbZip, resources.GetString("cbZip.ToolTip"));
            this.cbZip.UseVisualStyleBackColor = false;
            this.cbZip.CheckedChanged += new System.EventHandler(this.cbZip_CheckedChanged);
            // 
            // buttonRemAtt
            // 
            this.buttonRemAtt.AccessibleDescription = null;
            this.buttonRemAtt.AccessibleName = null;
            resources.ApplyResources(this.buttonRemAtt, "buttonRemAtt");
            this.buttonRemAtt.BackColor = System.Drawing.Color.Transparent;
            this.buttonRemAtt.BackgroundImage = null;
            this.buttonRemAtt.Font = null;
            this.buttonRemAtt.Name = "buttonRemAtt";
            this.toolTip1.SetToolTip(this.buttonRemAtt, resources.GetString("buttonRemAtt.ToolTip"));
            this.buttonRemAtt.UseVisualStyleBackColor = false;
            this.buttonRemAtt.Click += new System.EventHandler(this.buttonRemAtt_Click);
            // 
            // buttonAddAtt
            // 
            this.buttonAddAtt.AccessibleDescription = null;
            this.buttonAddAtt.AccessibleName = null;
            resources.ApplyResources(this.buttonAddAtt, "buttonAddAtt");
            this.buttonAddAtt.BackColor = System.Drawing.Color.Transparent;
            this.buttonAddAtt.BackgroundImage = null;
            this.buttonAddAtt.Font = null;
            this.buttonAddAtt.Name = "buttonAddAtt";
            this.toolTip1.SetToolTip(this.buttonAddAtt, resources.GetString("buttonAddAtt.ToolTip"));
            this.buttonAddAtt.UseVisualStyleBackColor = false;
            this.buttonAddAtt.Click += new System.EventHandler(this.buttonAddAtt_Click);
            // 
            // dgvAtt
            // 
            this.dgvAtt.AccessibleDescription = null;
            this.dgvAtt.AccessibleName = null;
            this.dgvAtt.AllowDrop = true;
            this.dgvAtt.AllowUserToAddRows = false;
            this.dgvAtt.AllowUserToDeleteRows = false;
            this.dgvAtt.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvAtt, "dgvAtt");
            this.dgvAtt.BackgroundColor = System.Drawing.Color.White;
            this.dgvAtt.BackgroundImage = null;
            this.dgvAtt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvAtt.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            this.dgvAtt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAtt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PathAtts});
            this.dgvAtt.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dgvAtt.Font = null;
            this.dgvAtt.Name = "dgvAtt";
            this.dgvAtt.RowHeadersVisible = false;
            this.dgvAtt.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvAtt.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.toolTip1.SetToolTip(this.dgvAtt, resources.GetString("dgvAtt.ToolTip"));
            this.dgvAtt.DragOver += new System.Windows.Forms.DragEventHandler(this.dgvAtt_DragOver);
            this.dgvAtt.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgvAtt_DragEnter);
            this.dgvAtt.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvAtt_DragDrop);
            this.dgvAtt.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAtt_CellContentClick);
            // 
            // PathAtts
            // 
            this.PathAtts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PathAtts.FillWeight = 320F;
            resources.ApplyResources(this.PathAtts, "PathAtts");
            this.PathAtts.Name = "PathAtts";
            this.PathAtts.ReadOnly = true;
            this.PathAtts.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabEmailSetts
            // 
            this.tabEmailSetts.AccessibleDescription = null;
            this.tabEmailSetts.AccessibleName = null;
            resources.ApplyResources(this.tabEmailSetts, "tabEmailSetts");
            this.tabEmailSetts.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabEmailSetts.BackgroundImage = null;
            this.tabEmailSetts.Controls.Add(this.gbLotus);
            this.tabEmailSetts.Controls.Add(this.gbSmtp);
            this.tabEmailSetts.Controls.Add(this.cbInteractive);
            this.tabEmailSetts.Controls.Add(this.cbShowOriginalEmailDialog);
            this.tabEmailSetts.Controls.Add(this.groupBox1);
            this.tabEmailSetts.Font = null;
            this.tabEmailSetts.Name = "tabEmailSetts";
            this.toolTip1.SetToolTip(this.tabEmailSetts, resources.GetString("tabEmailSetts.ToolTip"));
            // 
            // gbLotus
            // 
            this.gbLotus.AccessibleDescription = null;
            this.gbLotus.AccessibleName = null;
            resources.ApplyResources(this.gbLotus, "gbLotus");
            this.gbLotus.BackgroundImage = null;
            this.gbLotus.Controls.Add(this.lSendLotusOptions);
            this.gbLotus.Controls.Add(this.cbSendingOption);
            this.gbLotus.Controls.Add(this.label11);
            this.gbLotus.Controls.Add(this.txtLotusPassword);
            this.gbLotus.Controls.Add(this.label12);
            this.gbLotus.Controls.Add(this.txtDatabaseFile);
            this.gbLotus.Controls.Add(this.labelServer);
            this.gbLotus.Controls.Add(this.txtServerName);
            this.gbLotus.Font = null;
            this.gbLotus.Name = "gbLotus";
            this.gbLotus.TabStop = false;
            this.toolTip1.SetToolTip(this.gbLotus, resources.GetString("gbLotus.ToolTip"));
            // 
            // lSendLotusOptions
            // 
            this.lSendLotusOptions.AccessibleDescription = null;
            this.lSendLotusOptions.AccessibleName = null;
            resources.ApplyResources(this.lSendLotusOptions, "lSendLotusOptions");
            this.lSendLotusOptions.Font = null;
            this.lSendLotusOptions.Name = "lSendLotusOptions";
            this.toolTip1.SetToolTip(this.lSendLotusOptions, resources.GetString("lSendLotusOptions.ToolTip"));
            // 
            // cbSendingOption
            // 
            this.cbSendingOption.AccessibleDescription = null;
            this.cbSendingOption.AccessibleName = null;
            resources.ApplyResources(this.cbSendingOption, "cbSendingOption");
            this.cbSendingOption.BackgroundImage = null;
            this.cbSendingOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSendingOption.Font = null;
            this.cbSendingOption.FormattingEnabled = true;
            this.cbSendingOption.Items.AddRange(new object[] {
            resources.GetString("cbSendingOption.Items"),
            resources.GetString("cbSendingOption.Items1"),
            resources.GetString("cbSendingOption.Items2")});
            this.cbSendingOption.Name = "cbSendingOption";
            this.toolTip1.SetToolTip(this.cbSendingOption, resources.GetString("cbSendingOption.ToolTip"));
            // 
            // label11
            // 
            this.label11.AccessibleDescription = null;
            this.label11.AccessibleName = null;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Font = null;
            this.label11.Name = "label11";
            this.toolTip1.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // txtLotusPassword
            // 
            this.txtLotusPassword.AccessibleDescription = null;
            this.txtLotusPassword.AccessibleName = null;
            resources.ApplyResources(this.txtLotusPassword, "txtLotusPassword");
            this.txtLotusPassword.BackgroundImage = null;
            this.txtLotusPassword.Font = null;
            this.txtLotusPassword.Name = "txtLotusPassword";
            this.toolTip1.SetToolTip(this.txtLotusPassword, resources.GetString("txtLotusPassword.ToolTip"));
            this.txtLotusPassword.UseSystemPasswordChar = true;
            // 
            // label12
            // 
            this.label12.AccessibleDescription = null;
            this.label12.AccessibleName = null;
            resources.ApplyResources(this.label12, "label12");
            this.label12.Font = null;
            this.label12.Name = "label12";
            this.toolTip1.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // txtDatabaseFile
            // 
            this.txtDatabaseFile.AccessibleDescription = null;
            this.txtDatabaseFile.AccessibleName = null;
            resources.ApplyResources(this.txtDatabaseFile, "txtDatabaseFile");
            this.txtDatabaseFile.BackgroundImage = null;
            this.txtDatabaseFile.Font = null;
            this.txtDatabaseFile.Name = "txtDatabaseFile";
            this.toolTip1.SetToolTip(this.txtDatabaseFile, resources.GetString("txtDatabaseFile.ToolTip"));
            // 
            // labelServer
            // 
            this.labelServer.AccessibleDescription = null;
            this.labelServer.AccessibleName = null;
            resources.ApplyResources(this.labelServer, "labelServer");
            this.labelServer.Font = null;
            this.labelServer.Name = "labelServer";
            this.toolTip1.SetToolTip(this.labelServer, resources.GetString("labelServer.ToolTip"));
            // 
            // txtServerName
            // 
            this.txtServerName.AccessibleDescription = null;
            this.txtServerName.AccessibleName = null;
            resources.ApplyResources(this.txtServerName, "txtServerName");
            this.txtServerName.BackgroundImage = null;
            this.txtServerName.Font = null;
            this.txtServerName.Name = "txtServerName";
            this.toolTip1.SetToolTip(this.txtServerName, resources.GetString("txtServerName.ToolTip"));
            // 
            // gbSmtp
            // 
            this.gbSmtp.AccessibleDescription = null;
            this.gbSmtp.AccessibleName = null;
            resources.ApplyResources(this.gbSmtp, "gbSmtp");
            this.gbSmtp.BackColor = System.Drawing.Color.Transparent;
            this.gbSmtp.BackgroundImage = null;
            this.gbSmtp.Controls.Add(this.btTestSmtp);
            this.gbSmtp.Controls.Add(this.checkBoxSsl);
            this.gbSmtp.Controls.Add(this.textBoxPsw);
            this.gbSmtp.Controls.Add(this.label8);
            this.gbSmtp.Controls.Add(this.textBoxTest);
            this.gbSmtp.Controls.Add(this.label13);
            this.gbSmtp.Controls.Add(this.textBoxUser);
            this.gbSmtp.Controls.Add(this.label10);
            this.gbSmtp.Controls.Add(this.textBoxEMail);
            this.gbSmtp.Controls.Add(this.label7);
            this.gbSmtp.Controls.Add(this.textBoxPort);
            this.gbSmtp.Controls.Add(this.label6);
            this.gbSmtp.Controls.Add(this.textBoxServer);
            this.gbSmtp.Controls.Add(this.label5);
            this.gbSmtp.Font = null;
            this.gbSmtp.Name = "gbSmtp";
            this.gbSmtp.TabStop = false;
            this.toolTip1.SetToolTip(this.gbSmtp, resources.GetString("gbSmtp.ToolTip"));
            // 
            // btTestSmtp
            // 
            this.btTestSmtp.AccessibleDescription = null;
            this.btTestSmtp.AccessibleName = null;
            resources.ApplyResources(this.btTestSmtp, "btTestSmtp");
            this.btTestSmtp.BackgroundImage = null;
            this.btTestSmtp.Font = null;
            this.btTestSmtp.Name = "btTestSmtp";
            this.toolTip1.SetToolTip(this.btTestSmtp, resources.GetString("btTestSmtp.ToolTip"));
            this.btTestSmtp.UseVisualStyleBackColor = true;
            this.btTestSmtp.Click += new System.EventHandler(this.btTestSmtp_Click);
            // 
            // checkBoxSsl
            // 
            this.checkBoxSsl.AccessibleDescription = null;
            this.checkBoxSsl.AccessibleName = null;
            resources.ApplyResources(this.checkBoxSsl, "checkBoxSsl");
            this.checkBoxSsl.BackgroundImage = null;
            this.checkBoxSsl.Font = null;
            this.checkBoxSsl.Name = "checkBoxSsl";
            this.toolTip1.SetToolTip(this.checkBoxSsl, resources.GetString("checkBoxSsl.ToolTip"));
            this.checkBoxSsl.UseVisualStyleBackColor = true;
            // 
            // textBoxPsw
            // 
            this.textBoxPsw.AccessibleDescription = null;
            this.textBoxPsw.AccessibleName = null;
            resources.ApplyResources(this.textBoxPsw, "textBoxPsw");
            this.textBoxPsw.BackgroundImage = null;
            this.textBoxPsw.Font = null;
            this.textBoxPsw.Name = "textBoxPsw";
            this.toolTip1.SetToolTip(this.textBoxPsw, resources.GetString("textBoxPsw.ToolTip"));
            this.textBoxPsw.UseSystemPasswordChar = true;
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            this.toolTip1.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // textBoxTest
            // 
            this.textBoxTest.AccessibleDescription = null;
            this.textBoxTest.AccessibleName = null;
            resources.ApplyResources(this.textBoxTest, "textBoxTest");
            this.textBoxTest.BackgroundImage = null;
            this.textBoxTest.Font = null;
            this.textBoxTest.Name = "textBoxTest";
            this.toolTip1.SetToolTip(this.textBoxTest, resources.GetString("textBoxTest.ToolTip"));
            // 
            // label13
            // 
            this.label13.AccessibleDescription = null;
            this.label13.AccessibleName = null;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Font = null;
            this.label13.Name = "label13";
            this.toolTip1.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // textBoxUser
            // 
            this.textBoxUser.AccessibleDescription = null;
            this.textBoxUser.AccessibleName = null;
            resources.ApplyResources(this.textBoxUser, "textBoxUser");
            this.textBoxUser.BackgroundImage = null;
            this.textBoxUser.Font = null;
            this.textBoxUser.Name = "textBoxUser";
            this.toolTip1.SetToolTip(this.textBoxUser, resources.GetString("textBoxUser.ToolTip"));
            // 
            // label10
            // 
            this.label10.AccessibleDescription = null;
            this.label10.AccessibleName = null;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Font = null;
            this.label10.Name = "label10";
            this.toolTip1.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // textBoxEMail
            // 
            this.textBoxEMail.AccessibleDescription = null;
            this.textBoxEMail.AccessibleName = null;
            resources.ApplyResources(this.textBoxEMail, "textBoxEMail");
            this.textBoxEMail.BackgroundImage = null;
            this.textBoxEMail.Font = null;
            this.textBoxEMail.Name = "textBoxEMail";
            this.toolTip1.SetToolTip(this.textBoxEMail, resources.GetString("textBoxEMail.ToolTip"));
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            this.toolTip1.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // textBoxPort
            // 
            this.textBoxPort.AccessibleDescription = null;
            this.textBoxPort.AccessibleName = null;
            resources.ApplyResources(this.textBoxPort, "textBoxPort");
            this.textBoxPort.BackgroundImage = null;
            this.textBoxPort.Font = null;
            this.textBoxPort.Name = "textBoxPort";
            this.toolTip1.SetToolTip(this.textBoxPort, resources.GetString("textBoxPort.ToolTip"));
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            this.toolTip1.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // textBoxServer
            // 
            this.textBoxServer.AccessibleDescription = null;
            this.textBoxServer.AccessibleName = null;
            resources.ApplyResources(this.textBoxServer, "textBoxServer");
            this.textBoxServer.BackgroundImage = null;
            this.textBoxServer.Font = null;
            this.textBoxServer.Name = "textBoxServer";
            this.toolTip1.SetToolTip(this.textBoxServer, resources.GetString("textBoxServer.ToolTip"));
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            this.toolTip1.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // cbInteractive
            // 
            this.cbInteractive.AccessibleDescription = null;
            this.cbInteractive.AccessibleName = null;
            resources.ApplyResources(this.cbInteractive, "cbInteractive");
            this.cbInteractive.BackColor = System.Drawing.Color.Transparent;
            this.cbInteractive.BackgroundImage = null;
            this.cbInteractive.Font = null;
            this.cbInteractive.Name = "cbInteractive";
            this.toolTip1.SetToolTip(this.cbInteractive, resources.GetString("cbInteractive.ToolTip"));
            this.cbInteractive.UseVisualStyleBackColor = false;
            this.cbInteractive.CheckedChanged += new System.EventHandler(this.cbInteractive_CheckedChanged);
            // 
            // cbShowOriginalEmailDialog
            // 
            this.cbShowOriginalEmailDialog.AccessibleDescription = null;
            this.cbShowOriginalEmailDialog.AccessibleName = null;
            resources.ApplyResources(this.cbShowOriginalEmailDialog, "cbShowOriginalEmailDialog");
            this.cbShowOriginalEmailDialog.BackColor = System.Drawing.Color.Transparent;
            this.cbShowOriginalEmailDialog.BackgroundImage = null;
            this.cbShowOriginalEmailDialog.Font = null;
            this.cbShowOriginalEmailDialog.Name = "cbShowOriginalEmailDialog";
            this.toolTip1.SetToolTip(this.cbShowOriginalEmailDialog, resources.GetString("cbShowOriginalEmailDialog.ToolTip"));
            this.cbShowOriginalEmailDialog.UseVisualStyleBackColor = false;
            this.cbShowOriginalEmailDialog.CheckedChanged += new System.EventHandler(this.cbShowOriginalEmailDialog_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.rbLotus);
            this.groupBox1.Controls.Add(this.rbMAPI);
            this.groupBox1.Controls.Add(this.rbSMTP);
            this.groupBox1.Controls.Add(this.rbOL);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
            // 
            // rbLotus
            // 
            this.rbLotus.AccessibleDescription = null;
            this.rbLotus.AccessibleName = null;
            resources.ApplyResources(this.rbLotus, "rbLotus");
            this.rbLotus.BackgroundImage = null;
            this.rbLotus.Font = null;
            this.rbLotus.Name = "rbLotus";
            this.rbLotus.TabStop = true;
            this.toolTip1.SetToolTip(this.rbLotus, resources.GetString("rbLotus.ToolTip"));
            this.rbLotus.UseVisualStyleBackColor = true;
            this.rbLotus.CheckedChanged += new System.EventHandler(this.rbLotus_CheckedChanged);
            // 
            // rbMAPI
            // 
            this.rbMAPI.AccessibleDescription = null;
            this.rbMAPI.AccessibleName = null;
            resources.ApplyResources(this.rbMAPI, "rbMAPI");
            this.rbMAPI.BackgroundImage = null;
            this.rbMAPI.Font = null;
            this.rbMAPI.Name = "rbMAPI";
            this.toolTip1.SetToolTip(this.rbMAPI, resources.GetString("rbMAPI.ToolTip"));
            this.rbMAPI.UseVisualStyleBackColor = true;
            this.rbMAPI.CheckedChanged += new System.EventHandler(this.rbMAPI_CheckedChanged);
            // 
            // rbSMTP
            // 
            this.rbSMTP.AccessibleDescription = null;
            this.rbSMTP.AccessibleName = null;
            resources.ApplyResources(this.rbSMTP, "rbSMTP");
            this.rbSMTP.BackgroundImage = null;
            this.rbSMTP.Font = null;
            this.rbSMTP.Name = "rbSMTP";
            this.toolTip1.SetToolTip(this.rbSMTP, resources.GetString("rbSMTP.ToolTip"));
            this.rbSMTP.UseVisualStyleBackColor = true;
            this.rbSMTP.CheckedChanged += new System.EventHandler(this.rbSMTP_CheckedChanged);
            // 
            // rbOL
            // 
            this.rbOL.AccessibleDescription = null;
            this.rbOL.AccessibleName = null;
            resources.ApplyResources(this.rbOL, "rbOL");
            this.rbOL.BackgroundImage = null;
            this.rbOL.Checked = true;
            this.rbOL.Font = null;
            this.rbOL.Name = "rbOL";
            this.rbOL.TabStop = true;
            this.toolTip1.SetToolTip(this.rbOL, resources.GetString("rbOL.ToolTip"));
            this.rbOL.UseVisualStyleBackColor = true;
            this.rbOL.CheckedChanged += new System.EventHandler(this.rbOL_CheckedChanged);
            // 
            // tabAbout
            // 
            this.tabAbout.AccessibleDescription = null;
            this.tabAbout.AccessibleName = null;
            resources.ApplyResources(this.tabAbout, "tabAbout");
            this.tabAbout.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabAbout.BackgroundImage = null;
            this.tabAbout.Controls.Add(this.pbLogo);
            this.tabAbout.Controls.Add(this.telmeTix);
            this.tabAbout.Controls.Add(this.lkAt);
            this.tabAbout.Controls.Add(this.label15);
            this.tabAbout.Controls.Add(this.lAppNameV);
            this.tabAbout.Font = null;
            this.tabAbout.Name = "tabAbout";
            this.toolTip1.SetToolTip(this.tabAbout, resources.GetString("tabAbout.ToolTip"));
            // 
            // pbLogo
            // 
            this.pbLogo.AccessibleDescription = null;
            this.pbLogo.AccessibleName = null;
            resources.ApplyResources(this.pbLogo, "pbLogo");
            this.pbLogo.BackgroundImage = null;
            this.pbLogo.Font = null;
            this.pbLogo.Image = ResourceEMailCtrl.selverel;
            this.pbLogo.ImageLocation = null;
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.TabStop = false;
            this.toolTip1.SetToolTip(this.pbLogo, resources.GetString("pbLogo.ToolTip"));
            // 
            // telmeTix
            // 
            this.telmeTix.AccessibleDescription = null;
            this.telmeTix.AccessibleName = null;
            resources.ApplyResources(this.telmeTix, "telmeTix");
            this.telmeTix.Name = "telmeTix";
            this.telmeTix.TabStop = true;
            this.toolTip1.SetToolTip(this.telmeTix, resources.GetString("telmeTix.ToolTip"));
            this.telmeTix.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.telmeTix_LinkClicked);
            // 
            // lkAt
            // 
            this.lkAt.AccessibleDescription = null;
            this.lkAt.AccessibleName = null;
            resources.ApplyResources(this.lkAt, "lkAt");
            this.lkAt.Name = "lkAt";
            this.lkAt.TabStop = true;
            this.toolTip1.SetToolTip(this.lkAt, resources.GetString("lkAt.ToolTip"));
            this.lkAt.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkAt_LinkClicked);
            // 
            // label15
            // 
            this.label15.AccessibleDescription = null;
            this.label15.AccessibleName = null;
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            this.toolTip1.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // lAppNameV
            // 
            this.lAppNameV.AccessibleDescription = null;
            this.lAppNameV.AccessibleName = null;
            resources.ApplyResources(this.lAppNameV, "lAppNameV");
            this.lAppNameV.Name = "lAppNameV";
            this.toolTip1.SetToolTip(this.lAppNameV, resources.GetString("lAppNameV.ToolTip"));
            // 
            // ctxMenuStripPerc
            // 
            this.ctxMenuStripPerc.AccessibleDescription = null;
            this.ctxMenuStripPerc.AccessibleName = null;
            resources.ApplyResources(this.ctxMenuStripPerc, "ctxMenuStripPerc");
            this.ctxMenuStripPerc.BackgroundImage = null;
            this.ctxMenuStripPerc.Font = null;
            this.ctxMenuStripPerc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDate,
            this.toolStripMenuItemTime,
            this.toolStripMenuItemWS,
            this.toolStripMenuItemUser,
            this.toolStripMenuItemAttName,
            this.toolStripMenuItemAttCount});
            this.ctxMenuStripPerc.Name = "contextMenuStripPerc";
            this.toolTip1.SetToolTip(this.ctxMenuStripPerc, resources.GetString("ctxMenuStripPerc.ToolTip"));
            // 
            // toolStripMenuItemDate
            // 
            this.toolStripMenuItemDate.AccessibleDescription = null;
            this.toolStripMenuItemDate.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemDate, "toolStripMenuItemDate");
            this.toolStripMenuItemDate.BackgroundImage = null;
            this.toolStripMenuItemDate.Name = "toolStripMenuItemDate";
            this.toolStripMenuItemDate.ShortcutKeyDisplayString = null;
            this.toolStripMenuItemDate.Click += new System.EventHandler(this.toolStripMenuItemDate_Click);
            // 
            // toolStripMenuItemTime
            // 
            this.toolStripMenuItemTime.AccessibleDescription = null;
            this.toolStripMenuItemTime.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemTime, "toolStripMenuItemTime");
            this.toolStripMenuItemTime.BackgroundImage = null;
            this.toolStripMenuItemTime.Name = "toolStripMenuItemTime";
            this.toolStripMenuItemTime.ShortcutKeyDisplayString = null;
            this.toolStripMenuItemTime.Click += new System.EventHandler(this.toolStripMenuItemTime_Click);
            // 
            // toolStripMenuItemWS
            // 
            this.toolStripMenuItemWS.AccessibleDescription = null;
            this.toolStripMenuItemWS.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemWS, "toolStripMenuItemWS");
            this.toolStripMenuItemWS.BackgroundImage = null;
            this.toolStripMenuItemWS.Name = "toolStripMenuItemWS";
            this.toolStripMenuItemWS.ShortcutKeyDisplayString = null;
            this.toolStripMenuItemWS.Click += new System.EventHandler(this.toolStripMenuItemWS_Click);
            // 
            // toolStripMenuItemUser
            // 
            this.toolStripMenuItemUser.AccessibleDescription = null;
            this.toolStripMenuItemUser.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemUser, "toolStripMenuItemUser");
            this.toolStripMenuItemUser.BackgroundImage = null;
            this.toolStripMenuItemUser.Name = "toolStripMenuItemUser";
            this.toolStripMenuItemUser.ShortcutKeyDisplayString = null;
            this.toolStripMenuItemUser.Click += new System.EventHandler(this.toolStripMenuItemUser_Click);
            // 
            // toolStripMenuItemAttName
            // 
            this.toolStripMenuItemAttName.AccessibleDescription = null;
            this.toolStripMenuItemAttName.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemAttName, "toolStripMenuItemAttName");
            this.toolStripMenuItemAttName.BackgroundImage = null;
            this.toolStripMenuItemAttName.Name = "toolStripMenuItemAttName";
            this.toolStripMenuItemAttName.ShortcutKeyDisplayString = null;
            this.toolStripMenuItemAttName.Click += new System.EventHandler(this.toolStripMenuItemAttName_Click);
            // 
            // toolStripMenuItemAttCount
            // 
            this.toolStripMenuItemAttCount.AccessibleDescription = null;
            this.toolStripMenuItemAttCount.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemAttCount, "toolStripMenuItemAttCount");
            this.toolStripMenuItemAttCount.BackgroundImage = null;
            this.toolStripMenuItemAttCount.Name = "toolStripMenuItemAttCount";
            this.toolStripMenuItemAttCount.ShortcutKeyDisplayString = null;
            this.toolStripMenuItemAttCount.Click += new System.EventHandler(this.toolStripMenuItemAttCount_Click);
            // 
            // MSEMailSettingsCtrl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.tabEmail);
            this.Font = null;
            this.Name = "MSEMailSettingsCtrl";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.MSEMailSettingsCtrl_Load);
            this.Leave += new System.EventHandler(this.MSEMailSettingsCtrl_Leave);
            this.tabEmail.ResumeLayout(false);
            this.tabRecipients.ResumeLayout(false);
            this.tabRecipients.PerformLayout();
            this.tabMessage.ResumeLayout(false);
            this.tabMessage.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabAttachments.ResumeLayout(false);
            this.tabAttachments.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtt)).EndInit();
            this.tabEmailSetts.ResumeLayout(false);
            this.tabEmailSetts.PerformLayout();
            this.gbSmtp.ResumeLayout(false);
            this.gbSmtp.PerformLayout();
            this.gbLotus.ResumeLayout(false);
            this.gbLotus.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabAbout.ResumeLayout(false);
            this.tabAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ctxMenuStripPerc.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        private System.Windows.Forms.TabControl tabEmail;
        private System.Windows.Forms.TabPage tabRecipients;
        private System.Windows.Forms.ListBox lbHistory;
        private System.Windows.Forms.Button btSearchEmailSettings;
        private System.Windows.Forms.CheckBox cbSearchEmails;
        private System.Windows.Forms.Button btContacts;
        private System.Windows.Forms.TextBox tbCc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbBcc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbTo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabMessage;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button bBodyTemplate;
        private System.Windows.Forms.CheckBox cbHtml;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button buttonProc;
        private System.Windows.Forms.TabPage tabAttachments;
        private System.Windows.Forms.CheckBox cbZip;
        private System.Windows.Forms.Button buttonRemAtt;
        private System.Windows.Forms.Button buttonAddAtt;
        private System.Windows.Forms.DataGridView dgvAtt;
        private System.Windows.Forms.TabPage tabEmailSetts;
        private System.Windows.Forms.GroupBox gbLotus;
        private System.Windows.Forms.Label lSendLotusOptions;
        private System.Windows.Forms.ComboBox cbSendingOption;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtLotusPassword;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtDatabaseFile;
        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.TextBox txtServerName;
        private System.Windows.Forms.GroupBox gbSmtp;
        private System.Windows.Forms.Button btTestSmtp;
        private System.Windows.Forms.CheckBox checkBoxSsl;
        private System.Windows.Forms.TextBox textBoxPsw;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxTest;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxEMail;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxServer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox cbInteractive;
        private System.Windows.Forms.CheckBox cbShowOriginalEmailDialog;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbLotus;
        private System.Windows.Forms.RadioButton rbMAPI;
        private System.Windows.Forms.RadioButton rbSMTP;
        private System.Windows.Forms.RadioButton rbOL;
        private System.Windows.Forms.TabPage tabAbout;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.LinkLabel telmeTix;
        private System.Windows.Forms.LinkLabel lkAt;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lAppNameV;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip ctxMenuStripPerc;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTime;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWS;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUser;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAttName;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAttCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn PathAtts;
    }
}
