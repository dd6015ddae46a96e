namespace MivoVik
{
    partial class SendEMailSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendEMailSettings));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btContacts = new System.Windows.Forms.Button();
            this.tbCc = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbBcc = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbTo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbHistory = new System.Windows.Forms.ListBox();
            this.tbSubject = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.htmlBody = new HtmlEmailBody();
            this.dgvAtt = new System.Windows.Forms.DataGridView();
            this.PathAtts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonRemAtt = new System.Windows.Forms.Button();
            this.buttonAddAtt = new System.Windows.Forms.Button();
            this.ctxMenuStripPerc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTime = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAttName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAttCount = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtt)).BeginInit();
            this.ctxMenuStripPerc.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.btContacts);
            this.groupBox2.Controls.Add(this.tbCc);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.tbBcc);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbTo);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btContacts
            // 
            resources.ApplyResources(this.btContacts, "btContacts");
            this.btContacts.Name = "btContacts";
            this.btContacts.UseVisualStyleBackColor = true;
            this.btContacts.Click += new System.EventHandler(this.btContacts_Click);
            // 
            // tbCc
            // 
            resources.ApplyResources(this.tbCc, "tbCc");
            this.tbCc.Name = "tbCc";
            this.tbCc.TextChanged += new System.EventHandler(this.tbCc_TextChanged);
            this.tbCc.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbCc_PreviewKeyDown);
            this.tbCc.Enter += new System.EventHandler(this.tbCc_Enter);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbBcc
            // 
            resources.ApplyResources(this.tbBcc, "tbBcc");
            this.tbBcc.Name = "tbBcc";
            this.tbBcc.TextChanged += new System.EventHandler(this.tbBcc_TextChanged);
            this.tbBcc.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbBcc_PreviewKeyDown);
            this.tbBcc.Enter += new System.EventHandler(this.tbBcc_Enter);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbTo
            // 
            resources.ApplyResources(this.tbTo, "tbTo");
            this.tbTo.Name = "tbTo";
            this.tbTo.TextChanged += new System.EventHandler(this.tbTo_TextChanged);
            this.tbTo.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbTo_PreviewKeyDown);
            this.tbTo.Enter += new System.EventHandler(this.tbTo_Enter);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lbHistory
            // 
            this.lbHistory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbHistory.FormattingEnabled = true;
            resources.ApplyResources(this.lbHistory, "lbHistory");
            this.lbHistory.Name = "lbHistory";
            this.lbHistory.Sorted = true;
            this.lbHistory.UseTabStops = false;
            this.lbHistory.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbHistory_MouseDoubleClick);
            this.lbHistory.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.lbHistory_PreviewKeyDown);
            this.lbHistory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lbHistory_KeyPress);
            // 
            // tbSubject
            // 
            resources.ApplyResources(this.tbSubject, "tbSubject");
            this.tbSubject.Name = "tbSubject";
            this.tbSubject.TextChanged += new System.EventHandler(this.tbSubject_TextChanged);
            this.tbSubject.Enter += new System.EventHandler(this.tbSubject_Enter);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Name = "label9";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.htmlBody);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // htmlBody
            // 
            resources.ApplyResources(this.htmlBody, "htmlBody");
            this.htmlBody.BodyFormat = HtmlEmailBody.bodyTextFormat.html;
            this.htmlBody.BodyText = resources.GetString("htmlBody.BodyText");
            this.htmlBody.IsDirty = false;
            this.htmlBody.Name = "htmlBody";
            this.htmlBody.PathImages = "C:\\Users\\User1\\AppData\\Local\\Temp\\";
            this.htmlBody.ShowClose = false;
            this.htmlBody.ShowSave = false;
            this.htmlBody.ShowTemplates = false;
            this.htmlBody.DragDrop += new System.Windows.Forms.DragEventHandler(this.htmlBody_DragDrop);
            this.htmlBody.Enter += new System.EventHandler(this.htmlBody_Enter);
            this.htmlBody.DragEnter += new System.Windows.Forms.DragEventHandler(this.htmlBody_DragEnter);
            // 
            // dgvAtt
            // 
            this.dgvAtt.AllowDrop = true;
            this.dgvAtt.AllowUserToAddRows = false;
            this.dgvAtt.AllowUserToDeleteRows = false;
            this.dgvAtt.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvAtt, "dgvAtt");
            this.dgvAtt.BackgroundColor = System.Drawing.Color.White;
            this.dgvAtt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvAtt.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            this.dgvAtt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAtt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PathAtts});
            this.dgvAtt.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dgvAtt.Name = "dgvAtt";
            this.dgvAtt.RowHeadersVisible = false;
            this.dgvAtt.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvAtt.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAtt.Enter += new System.EventHandler(this.dgvAtt_Enter);
            this.dgvAtt.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAtt_CellDoubleClick);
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
            // buttonRemAtt
            // 
            resources.ApplyResources(this.buttonRemAtt, "buttonRemAtt");
            this.buttonRemAtt.BackColor = System.Drawing.Color.Transparent;
            this.buttonRemAtt.Image = ResourceEMailCtrl.paperclip_delete;
            this.buttonRemAtt.Name = "buttonRemAtt";
            this.buttonRemAtt.UseVisualStyleBackColor = false;
            this.buttonRemAtt.Click += new System.EventHandler(this.buttonRemAtt_Click);
            // 
            // buttonAddAtt
            // 
            resources.ApplyResources(this.buttonAddAtt, "buttonAddAtt");
            this.buttonAddAtt.BackColor = System.Drawing.Color.Transparent;
            this.buttonAddAtt.Image = ResourceEMailCtrl.paperclip_add;
            this.buttonAddAtt.Name = "buttonAddAtt";
            this.buttonAddAtt.UseVisualStyleBackColor = false;
            this.buttonAddAtt.Click += new System.EventHandler(this.buttonAddAtt_Click);
            // 
            // ctxMenuStripPerc
            // 
            this.ctxMenuStripPerc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDate,
            this.toolStripMenuItemTime,
            this.toolStripMenuItemWS,
            this.toolStripMenuItemUser,
            this.toolStripMenuItemAttName,
            this.toolStripMenuItemAttCount});
            this.ctxMenuStripPerc.Name = "contextMenuStripPerc";
            resources.ApplyResources(this.ctxMenuStripPerc, "ctxMenuStripPerc");
            // 
            // toolStripMenuItemDate
            // 
            this.toolStripMenuItemDate.Name = "toolStripMenuItemDate";
            resources.ApplyResources(this.toolStripMenuItemDate, "toolStripMenuItemDate");
            // 
            // toolStripMenuItemTime
            // 
            this.toolStripMenuItemTime.Name = "toolStripMenuItemTime";
            resources.ApplyResources(this.toolStripMenuItemTime, "toolStripMenuItemTime");
            // 
            // toolStripMenuItemWS
            // 
            this.toolStripMenuItemWS.Name = "toolStripMenuItemWS";
            resources.ApplyResources(this.toolStripMenuItemWS, "toolStripMenuItemWS");
            // 
            // toolStripMenuItemUser
            // 
            this.toolStripMenuItemUser.Name = "toolStripMenuItemUser";
            resources.ApplyResources(this.toolStripMenuItemUser, "toolStripMenuItemUser");
            // 
            // toolStripMenuItemAttName
            // 
            this.toolStripMenuItemAttName.Name = "toolStripMenuItemAttName";
            resources.ApplyResources(this.toolStripMenuItemAttName, "toolStripMenuItemAttName");
            // 
            // toolStripMenuItemAttCount
            // 
            this.toolStripMenuItemAttCount.Name = "toolStripMenuItemAttCount";
            resources.ApplyResources(this.toolStripMenuItemAttCount, "toolStripMenuItemAttCount");
            // 
            // SendEMailSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonRemAtt);
            this.Controls.Add(this.buttonAddAtt);
            this.Controls.Add(this.dgvAtt);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbHistory);
            this.Controls.Add(this.tbSubject);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.groupBox2);
            this.Name = "SendEMailSettings";
            this.Load += new System.EventHandler(this.SendEMailSettingsCtrl_Load);
            this.Leave += new System.EventHandler(this.SendEMailSettingsCtrl_Leave);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtt)).EndInit();
            this.ctxMenuStripPerc.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btContacts;
        private System.Windows.Forms.TextBox tbCc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbBcc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbTo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbHistory;
        private System.Windows.Forms.TextBox tbSubject;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgvAtt;
        private System.Windows.Forms.Button buttonRemAtt;
        private System.Windows.Forms.Button buttonAddAtt;
        private HtmlEmailBody htmlBody;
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
