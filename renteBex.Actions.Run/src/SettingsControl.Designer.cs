namespace renteBex.Actions.Run
{
    partial class SettingsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
            this.txtExecutable = new System.Windows.Forms.TextBox();
            this.btnExecutable = new System.Windows.Forms.Button();
            this.labelExeFile = new System.Windows.Forms.Label();
            this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
            this.labelCommandLine = new System.Windows.Forms.Label();
            this.txtCommandLine = new System.Windows.Forms.TextBox();
            this.btnCommandLine = new System.Windows.Forms.Button();
            this.variableExtension1 = new NETCommon.VariableExtension();
            this.chkWait = new System.Windows.Forms.CheckBox();
            this.labelTimeout = new System.Windows.Forms.Label();
            this.updTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelTimeout1 = new System.Windows.Forms.Label();
            this.chkInteractive = new System.Windows.Forms.CheckBox();
            this.chkShellExec = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.updTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // txtExecutable
            // 
            this.txtExecutable.AccessibleDescription = null;
            this.txtExecutable.AccessibleName = null;
            resources.ApplyResources(this.txtExecutable, "txtExecutable");
            this.txtExecutable.BackgroundImage = null;
            this.txtExecutable.Font = null;
            this.txtExecutable.Name = "txtExecutable";
            // 
            // btnExecutable
            // 
            this.btnExecutable.AccessibleDescription = null;
            this.btnExecutable.AccessibleName = null;
            resources.ApplyResources(this.btnExecutable, "btnExecutable");
            this.btnExecutable.BackgroundImage = null;
            this.btnExecutable.Font = null;
            this.btnExecutable.Name = "btnExecutable";
            this.btnExecutable.UseVisualStyleBackColor = true;
            // 
            // labelExeFile
            // 
            this.labelExeFile.AccessibleDescription = null;
            this.labelExeFile.AccessibleName = null;
            resources.ApplyResources(this.labelExeFile, "labelExeFile");
            this.labelExeFile.Font = null;
            this.labelExeFile.Name = "labelExeFile";
            // 
            // fileFolderBrowserExtension1
            // 
            this.fileFolderBrowserExtension1.Button = this.btnExecutable;
            this.fileFolderBrowserExtension1.Filter = "Executable files |*.exe;*.cmd;*.bat;*.vbs;*.js|All files|*.*;";
            this.fileFolderBrowserExtension1.TextBox = this.txtExecutable;
            this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.OpenFile;
            // 
            // labelCommandLine
            // 
            this.labelCommandLine.AccessibleDescription = null;
            this.labelCommandLine.AccessibleName = null;
            resources.ApplyResources(this.labelCommandLine, "labelCommandLine");
            this.labelCommandLine.Font = null;
            this.labelCommandLine.Name = "labelCommandLine";
            // 
            // txtCommandLine
            // 
            this.txtCommandLine.AccessibleDescription = null;
            this.txtCommandLine.AccessibleName = null;
            resources.ApplyResources(this.txtCommandLine, "txtCommandLine");
            this.txtCommandLine.BackgroundImage = null;
            this.txtCommandLine.Font = null;
            this.txtCommandLine.Name = "txtCommandLine";
            // 
            // btnCommandLine
            // 
            this.btnCommandLine.AccessibleDescription = null;
            this.btnCommandLine.AccessibleName = null;
            resources.ApplyResources(this.btnCommandLine, "btnCommandLine");
            this.btnCommandLine.BackgroundImage = null;
            this.btnCommandLine.Font = null;
            this.btnCommandLine.Name = "btnCommandLine";
            this.btnCommandLine.UseVisualStyleBackColor = true;
            // 
            // variableExtension1
            // 
            this.variableExtension1.Button = this.btnCommandLine;
            this.variableExtension1.TextBox = this.txtCommandLine;
            this.variableExtension1.Variables = new string[] {
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FILE",
        "FILENAME",
        "FILEEXT"};
            this.variableExtension1.VariableSeparator = '%';
            this.variableExtension1.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.variableExtension1_AddingCustomVariables);
            // 
            // chkWait
            // 
            this.chkWait.AccessibleDescription = null;
            this.chkWait.AccessibleName = null;
            resources.ApplyResources(this.chkWait, "chkWait");
            this.chkWait.BackgroundImage = null;
            this.chkWait.Font = null;
            this.chkWait.Name = "chkWait";
            this.chkWait.UseVisualStyleBackColor = true;
            // 
            // labelTimeout
            // 
            this.labelTimeout.AccessibleDescription = null;
            this.labelTimeout.AccessibleName = null;
            resources.ApplyResources(this.labelTimeout, "labelTimeout");
            this.labelTimeout.Font = null;
            this.labelTimeout.Name = "labelTimeout";
            // 
            // updTimeout
            // 
            this.updTimeout.AccessibleDescription = null;
            this.updTimeout.AccessibleName = null;
            resources.ApplyResources(this.updTimeout, "updTimeout");
            this.updTimeout.Font = null;
            this.updTimeout.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.updTimeout.Name = "updTimeout";
            this.updTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // labelTimeout1
            // 
            this.labelTimeout1.AccessibleDescription = null;
            this.labelTimeout1.AccessibleName = null;
            resources.ApplyResources(this.labelTimeout1, "labelTimeout1");
            this.labelTimeout1.Font = null;
            this.labelTimeout1.Name = "labelTimeout1";
            // 
            // chkInteractive
            // 
            this.chkInteractive.AccessibleDescription = null;
            this.chkInteractive.AccessibleName = null;
            resources.ApplyResources(this.chkInteractive, "chkInteractive");
            this.chkInteractive.BackgroundImage = null;
            this.chkInteractive.Font = null;
            this.chkInteractive.Name = "chkInteractive";
            this.chkInteractive.UseVisualStyleBackColor = true;
            // 
            // chkShellExec
            // 
            this.chkShellExec.AccessibleDescription = null;
            this.chkShellExec.AccessibleName = null;
            resources.ApplyResources(this.chkShellExec, "chkShellExec");
            this.chkShellExec.BackgroundImage = null;
            this.chkShellExec.Font = null;
            this.chkShellExec.Name = "chkShellExec";
            this.chkShellExec.UseVisualStyleBackColor = true;
            // 
            // SettingsControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.chkShellExec);
            this.Controls.Add(this.chkInteractive);
            this.Controls.Add(this.labelTimeout1);
            this.Controls.Add(this.updTimeout);
            this.Controls.Add(this.labelTimeout);
            this.Controls.Add(this.chkWait);
            this.Controls.Add(this.btnCommandLine);
            this.Controls.Add(this.labelCommandLine);
            this.Controls.Add(this.txtCommandLine);
            this.Controls.Add(this.labelExeFile);
            this.Controls.Add(this.btnExecutable);
            this.Controls.Add(this.txtExecutable);
            this.Name = "SettingsControl";
            ((System.ComponentModel.ISupportInitialize)(this.updTimeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox txtExecutable;
        private System.Windows.Forms.Button btnExecutable;
        private System.Windows.Forms.Label labelExeFile;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension1;
        private System.Windows.Forms.Label labelCommandLine;
        private System.Windows.Forms.TextBox txtCommandLine;
        private System.Windows.Forms.Button btnCommandLine;
        private NETCommon.VariableExtension variableExtension1;
        private System.Windows.Forms.CheckBox chkWait;
        private System.Windows.Forms.Label labelTimeout;
        private System.Windows.Forms.NumericUpDown updTimeout;
        private System.Windows.Forms.Label labelTimeout1;
        private System.Windows.Forms.CheckBox chkInteractive;
        private System.Windows.Forms.CheckBox chkShellExec;


    }
}
