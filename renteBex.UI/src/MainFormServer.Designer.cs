namespace renteBex.UI
{
    partial class MainFormServer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormServer));
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.btnStart = new System.Windows.Forms.ToolStripButton();
            this.btnStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAddFolder = new System.Windows.Forms.ToolStripButton();
            this.btnEditFolder = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuViewLog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSettings = new System.Windows.Forms.ToolStripButton();
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.labelFolders = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelTotalFiles = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelCurrentFile = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelErrors = new System.Windows.Forms.ToolStripStatusLabel();
            this.gridFolders = new NETCommon.DataAccessLayer.BasicDbGrid();
            this.ctxFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxFoldersAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxFoldersEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxFolderRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxFoldersOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.trayIcon1 = new NETCommon.UI.TrayIcon();
            this.ctxApp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxAppStart = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxAppStop = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.mnuInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxAppExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mainToolStrip.SuspendLayout();
            this.mainStatusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFolders)).BeginInit();
            this.ctxFolders.SuspendLayout();
            this.ctxApp.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.AccessibleDescription = null;
            this.mainToolStrip.AccessibleName = null;
            resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
            this.mainToolStrip.BackgroundImage = null;
            this.mainToolStrip.Font = null;
            this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnStart,
            this.btnStop,
            this.toolStripSeparator2,
            this.btnAddFolder,
            this.btnEditFolder,
            this.btnRemoveFolder,
            this.toolStripSeparator1,
            this.toolStripButton1,
            this.toolStripSeparator3,
            this.btnSettings});
            this.mainToolStrip.Name = "mainToolStrip";
            // 
            // btnStart
            // 
            this.btnStart.AccessibleDescription = null;
            this.btnStart.AccessibleName = null;
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.BackgroundImage = null;
            this.btnStart.Image = global::renteBex.UI.Properties.Resources.gear_run;
            this.btnStart.Name = "btnStart";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.AccessibleDescription = null;
            this.btnStop.AccessibleName = null;
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.BackgroundImage = null;
            this.btnStop.Image = global::renteBex.UI.Properties.Resources.gears_stop;
            this.btnStop.Name = "btnStop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.AccessibleDescription = null;
            this.toolStripSeparator2.AccessibleName = null;
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.AccessibleDescription = null;
            this.btnAddFolder.AccessibleName = null;
            resources.ApplyResources(this.btnAddFolder, "btnAddFolder");
            this.btnAddFolder.BackgroundImage = null;
            this.btnAddFolder.Image = global::renteBex.UI.Properties.Resources.folder_add;
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnEditFolder
            // 
            this.btnEditFolder.AccessibleDescription = null;
            this.btnEditFolder.AccessibleName = null;
            resources.ApplyResources(this.btnEditFolder, "btnEditFolder");
            this.btnEditFolder.BackgroundImage = null;
            this.btnEditFolder.Image = global::renteBex.UI.Properties.Resources.folder_preferences;
            this.btnEditFolder.Name = "btnEditFolder";
            this.btnEditFolder.Click += new System.EventHandler(this.btnEditFolder_Click);
            // 
            // btnRemoveFolder
            // 
            this.btnRemoveFolder.AccessibleDescription = null;
            this.btnRemoveFolder.AccessibleName = null;
            resources.ApplyResources(this.btnRemoveFolder, "btnRemoveFolder");
            this.btnRemoveFolder.BackgroundImage = null;
            this.btnRemoveFolder.Image = global::renteBex.UI.Properties.Resources.folder_delete;
            this.btnRemoveFolder.Name = "btnRemoveFolder";
            this.btnRemoveFolder.Click += new System.EventHandler(this.btnRemoveFolder_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AccessibleDescription = null;
            this.toolStripSeparator1.AccessibleName = null;
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AccessibleDescription = null;
            this.toolStripButton1.AccessibleName = null;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.BackgroundImage = null;
            this.toolStripButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewLog,
            this.mnuClearLog});
            this.toolStripButton1.Image = global::renteBex.UI.Properties.Resources.history;
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // mnuViewLog
            // 
            this.mnuViewLog.AccessibleDescription = null;
            this.mnuViewLog.AccessibleName = null;
            resources.ApplyResources(this.mnuViewLog, "mnuViewLog");
            this.mnuViewLog.BackgroundImage = null;
            this.mnuViewLog.Name = "mnuViewLog";
            this.mnuViewLog.ShortcutKeyDisplayString = null;
            this.mnuViewLog.Click += new System.EventHandler(this.mnuViewLog_Click);
            // 
            // mnuClearLog
            // 
            this.mnuClearLog.AccessibleDescription = null;
            this.mnuClearLog.AccessibleName = null;
            resources.ApplyResources(this.mnuClearLog, "mnuClearLog");
            this.mnuClearLog.BackgroundImage = null;
            this.mnuClearLog.Name = "mnuClearLog";
            this.mnuClearLog.ShortcutKeyDisplayString = null;
            this.mnuClearLog.Click += new System.EventHandler(this.mnuClearLog_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.AccessibleDescription = null;
            this.toolStripSeparator3.AccessibleName = null;
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // btnSettings
            // 
            this.btnSettings.AccessibleDescription = null;
            this.btnSettings.AccessibleName = null;
            resources.ApplyResources(this.btnSettings, "btnSettings");
            this.btnSettings.BackgroundImage = null;
            this.btnSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSettings.Image = global::renteBex.UI.Properties.Resources.gears_preferences;
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // mainStatusStrip
            // 
            this.mainStatusStrip.AccessibleDescription = null;
            this.mainStatusStrip.AccessibleName = null;
            resources.ApplyResources(this.mainStatusStrip, "mainStatusStrip");
            this.mainStatusStrip.BackgroundImage = null;
            this.mainStatusStrip.Font = null;
            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelFolders,
            this.labelTotalFiles,
            this.labelCurrentFile,
            this.labelErrors});
            this.mainStatusStrip.Name = "mainStatusStrip";
            // 
            // labelFolders
            // 
            this.labelFolders.AccessibleDescription = null;
            this.labelFolders.AccessibleName = null;
            resources.ApplyResources(this.labelFolders, "labelFolders");
            this.labelFolders.BackgroundImage = null;
            this.labelFolders.Name = "labelFolders";
            // 
            // labelTotalFiles
            // 
            this.labelTotalFiles.AccessibleDescription = null;
            this.labelTotalFiles.AccessibleName = null;
            resources.ApplyResources(this.labelTotalFiles, "labelTotalFiles");
            this.labelTotalFiles.BackgroundImage = null;
            this.labelTotalFiles.Name = "labelTotalFiles";
            // 
            // labelCurrentFile
            // 
            this.labelCurrentFile.AccessibleDescription = null;
            this.labelCurrentFile.AccessibleName = null;
            resources.ApplyResources(this.labelCurrentFile, "labelCurrentFile");
            this.labelCurrentFile.BackgroundImage = null;
            this.labelCurrentFile.Name = "labelCurrentFile";
            // 
            // labelErrors
            // 
            this.labelErrors.AccessibleDescription = null;
            this.labelErrors.AccessibleName = null;
            resources.ApplyResources(this.labelErrors, "labelErrors");
            this.labelErrors.BackgroundImage = null;
            this.labelErrors.Name = "labelErrors";
            // 
            // gridFolders
            // 
            this.gridFolders.AccessibleDescription = null;
            this.gridFolders.AccessibleName = null;
            this.gridFolders.AllowUserToAddRows = false;
            this.gridFolders.AllowUserToDeleteRows = false;
            this.gridFolders.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridFolders, "gridFolders");
            this.gridFolders.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridFolders.BackgroundImage = null;
            this.gridFolders.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridFolders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFolders.ContextMenuStrip = this.ctxFolders;
            this.gridFolders.Font = null;
            this.gridFolders.Name = "gridFolders";
            this.gridFolders.ReadOnly = true;
            this.gridFolders.RowHeadersVisible = false;
            this.gridFolders.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridFolders.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFolders_CellDoubleClick);
            this.gridFolders.SelectionChanged += new System.EventHandler(this.gridFolders_SelectionChanged);
            // 
            // ctxFolders
            // 
            this.ctxFolders.AccessibleDescription = null;
            this.ctxFolders.AccessibleName = null;
            resources.ApplyResources(this.ctxFolders, "ctxFolders");
            this.ctxFolders.BackgroundImage = null;
            this.ctxFolders.Font = null;
            this.ctxFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxFoldersAdd,
            this.ctxFoldersEdit,
            this.ctxFolderRemove,
            this.aToolStripMenuItem1,
            this.ctxFoldersOpen});
            this.ctxFolders.Name = "ctxFolders";
            // 
            // ctxFoldersAdd
            // 
            this.ctxFoldersAdd.AccessibleDescription = null;
            this.ctxFoldersAdd.AccessibleName = null;
            resources.ApplyResources(this.ctxFoldersAdd, "ctxFoldersAdd");
            this.ctxFoldersAdd.BackgroundImage = null;
            this.ctxFoldersAdd.Name = "ctxFoldersAdd";
            this.ctxFoldersAdd.ShortcutKeyDisplayString = null;
            this.ctxFoldersAdd.Click += new System.EventHandler(this.ctxFoldersAdd_Click);
            // 
            // ctxFoldersEdit
            // 
            this.ctxFoldersEdit.AccessibleDescription = null;
            this.ctxFoldersEdit.AccessibleName = null;
            resources.ApplyResources(this.ctxFoldersEdit, "ctxFoldersEdit");
            this.ctxFoldersEdit.BackgroundImage = null;
            this.ctxFoldersEdit.Name = "ctxFoldersEdit";
            this.ctxFoldersEdit.ShortcutKeyDisplayString = null;
            this.ctxFoldersEdit.Click += new System.EventHandler(this.ctxFoldersEdit_Click);
            // 
            // ctxFolderRemove
            // 
            this.ctxFolderRemove.AccessibleDescription = null;
            this.ctxFolderRemove.AccessibleName = null;
            resources.ApplyResources(this.ctxFolderRemove, "ctxFolderRemove");
            this.ctxFolderRemove.BackgroundImage = null;
            this.ctxFolderRemove.Name = "ctxFolderRemove";
            this.ctxFolderRemove.ShortcutKeyDisplayString = null;
            this.ctxFolderRemove.Click += new System.EventHandler(this.ctxFolderRemove_Click);
            // 
            // aToolStripMenuItem1
            // 
            this.aToolStripMenuItem1.AccessibleDescription = null;
            this.aToolStripMenuItem1.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem1, "aToolStripMenuItem1");
            this.aToolStripMenuItem1.Name = "aToolStripMenuItem1";
            // 
            // ctxFoldersOpen
            // 
            this.ctxFoldersOpen.AccessibleDescription = null;
            this.ctxFoldersOpen.AccessibleName = null;
            resources.ApplyResources(this.ctxFoldersOpen, "ctxFoldersOpen");
            this.ctxFoldersOpen.BackgroundImage = null;
            this.ctxFoldersOpen.Name = "ctxFoldersOpen";
            this.ctxFoldersOpen.ShortcutKeyDisplayString = null;
            this.ctxFoldersOpen.Click += new System.EventHandler(this.ctxFoldersOpen_Click);
            // 
            // trayIcon1
            // 
            this.trayIcon1.ContextMenuStrip = this.ctxApp;
            this.trayIcon1.Form = this;
            this.trayIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon1.Icon")));
            this.trayIcon1.Text = "renteBex.NET - Server";
            // 
            // ctxApp
            // 
            this.ctxApp.AccessibleDescription = null;
            this.ctxApp.AccessibleName = null;
            resources.ApplyResources(this.ctxApp, "ctxApp");
            this.ctxApp.BackgroundImage = null;
            this.ctxApp.Font = null;
            this.ctxApp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConfig,
            this.aToolStripMenuItem2,
            this.ctxAppStart,
            this.ctxAppStop,
            this.aToolStripMenuItem,
            this.mnuInfo,
            this.aToolStripMenuItem3,
            this.ctxAppExit});
            this.ctxApp.Name = "ctxApp";
            // 
            // mnuConfig
            // 
            this.mnuConfig.AccessibleDescription = null;
            this.mnuConfig.AccessibleName = null;
            resources.ApplyResources(this.mnuConfig, "mnuConfig");
            this.mnuConfig.BackgroundImage = null;
            this.mnuConfig.Name = "mnuConfig";
            this.mnuConfig.ShortcutKeyDisplayString = null;
            this.mnuConfig.Click += new System.EventHandler(this.mnuConfig_Click);
            // 
            // aToolStripMenuItem2
            // 
            this.aToolStripMenuItem2.AccessibleDescription = null;
            this.aToolStripMenuItem2.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem2, "aToolStripMenuItem2");
            this.aToolStripMenuItem2.Name = "aToolStripMenuItem2";
            // 
            // ctxAppStart
            // 
            this.ctxAppStart.AccessibleDescription = null;
            this.ctxAppStart.AccessibleName = null;
            resources.ApplyResources(this.ctxAppStart, "ctxAppStart");
            this.ctxAppStart.BackgroundImage = null;
            this.ctxAppStart.Image = global::renteBex.UI.Properties.Resources.gear_run;
            this.ctxAppStart.Name = "ctxAppStart";
            this.ctxAppStart.ShortcutKeyDisplayString = null;
            this.ctxAppStart.Click += new System.EventHandler(this.ctxAppStart_Click);
            // 
            // ctxAppStop
            // 
            this.ctxAppStop.AccessibleDescription = null;
            this.ctxAppStop.AccessibleName = null;
            resources.ApplyResources(this.ctxAppStop, "ctxAppStop");
            this.ctxAppStop.BackgroundImage = null;
            this.ctxAppStop.Image = global::renteBex.UI.Properties.Resources.gears_stop;
            this.ctxAppStop.Name = "ctxAppStop";
            this.ctxAppStop.ShortcutKeyDisplayString = null;
            this.ctxAppStop.Click += new System.EventHandler(this.ctxAppStop_Click);
            // 
            // aToolStripMenuItem
            // 
            this.aToolStripMenuItem.AccessibleDescription = null;
            this.aToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem, "aToolStripMenuItem");
            this.aToolStripMenuItem.Name = "aToolStripMenuItem";
            // 
            // mnuInfo
            // 
            this.mnuInfo.AccessibleDescription = null;
            this.mnuInfo.AccessibleName = null;
            resources.ApplyResources(this.mnuInfo, "mnuInfo");
            this.mnuInfo.BackgroundImage = null;
            this.mnuInfo.Name = "mnuInfo";
            this.mnuInfo.ShortcutKeyDisplayString = null;
            this.mnuInfo.Click += new System.EventHandler(this.mnuInfo_Click);
            // 
            // aToolStripMenuItem3
            // 
            this.aToolStripMenuItem3.AccessibleDescription = null;
            this.aToolStripMenuItem3.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem3, "aToolStripMenuItem3");
            this.aToolStripMenuItem3.Name = "aToolStripMenuItem3";
            // 
            // ctxAppExit
            // 
            this.ctxAppExit.AccessibleDescription = null;
            this.ctxAppExit.AccessibleName = null;
            resources.ApplyResources(this.ctxAppExit, "ctxAppExit");
            this.ctxAppExit.BackgroundImage = null;
            this.ctxAppExit.Name = "ctxAppExit";
            this.ctxAppExit.ShortcutKeyDisplayString = null;
            this.ctxAppExit.Click += new System.EventHandler(this.ctxAppExit_Click);
            // 
            // MainFormServer
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.gridFolders);
            this.Controls.Add(this.mainStatusStrip);
            this.Controls.Add(this.mainToolStrip);
            this.Name = "MainFormServer";
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFolders)).EndInit();
            this.ctxFolders.ResumeLayout(false);
            this.ctxApp.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ToolStripButton btnAddFolder;
        private System.Windows.Forms.ToolStripButton btnEditFolder;
        private System.Windows.Forms.ToolStripButton btnRemoveFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnSettings;
        private System.Windows.Forms.ToolStripButton btnStart;
        private System.Windows.Forms.ToolStripButton btnStop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.StatusStrip mainStatusStrip;
        private NETCommon.DataAccessLayer.BasicDbGrid gridFolders;
        private System.Windows.Forms.ToolStripStatusLabel labelFolders;
        private System.Windows.Forms.ToolStripStatusLabel labelTotalFiles;
        private System.Windows.Forms.ToolStripStatusLabel labelCurrentFile;
        private NETCommon.UI.TrayIcon trayIcon1;
        private System.Windows.Forms.ContextMenuStrip ctxApp;
        private System.Windows.Forms.ToolStripMenuItem ctxAppStart;
        private System.Windows.Forms.ToolStripMenuItem ctxAppStop;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ctxAppExit;
        private System.Windows.Forms.ContextMenuStrip ctxFolders;
        private System.Windows.Forms.ToolStripMenuItem ctxFoldersAdd;
        private System.Windows.Forms.ToolStripMenuItem ctxFoldersEdit;
        private System.Windows.Forms.ToolStripMenuItem ctxFolderRemove;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ctxFoldersOpen;
        private System.Windows.Forms.ToolStripStatusLabel labelErrors;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem mnuViewLog;
        private System.Windows.Forms.ToolStripMenuItem mnuClearLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuInfo;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuConfig;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem3;
    }
}
