namespace renteBex.Actions.SaveAs
{
	partial class SettingsControl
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.btnFolder = new System.Windows.Forms.Button();
			this.labelFolder = new System.Windows.Forms.Label();
			this.labelFileName = new System.Windows.Forms.Label();
			this.btnFileName = new System.Windows.Forms.Button();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.chkOverwrite = new System.Windows.Forms.CheckBox();
			this.fd = new NETCommon.FileFolderBrowserExtension();
			this.variableExtension1 = new NETCommon.VariableExtension();
			this.chkShowSaveAs = new System.Windows.Forms.CheckBox();
			this.chkSaveLast = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// txtFolder
			// 
			resources.ApplyResources(this.txtFolder, "txtFolder");
			this.txtFolder.Name = "txtFolder";
			// 
			// btnFolder
			// 
			resources.ApplyResources(this.btnFolder, "btnFolder");
			this.btnFolder.Name = "btnFolder";
			this.btnFolder.UseVisualStyleBackColor = true;
			// 
			// labelFolder
			// 
			resources.ApplyResources(this.labelFolder, "labelFolder");
			this.labelFolder.Name = "labelFolder";
			// 
			// labelFileName
			// 
			resources.ApplyResources(this.labelFileName, "labelFileName");
			this.labelFileName.Name = "labelFileName";
			// 
			// btnFileName
			// 
			resources.ApplyResources(this.btnFileName, "btnFileName");
			this.btnFileName.Name = "btnFileName";
			this.btnFileName.UseVisualStyleBackColor = true;
			// 
			// txtFileName
			// 
			resources.ApplyResources(this.txtFileName, "txtFileName");
			this.txtFileName.Name = "txtFileName";
			// 
			// chkOverwrite
			// 
			resources.ApplyResources(this.chkOverwrite, "chkOverwrite");
			this.chkOverwrite.Name = "chkOverwrite";
			this.chkOverwrite.UseVisualStyleBackColor = true;
			// 
			// fd
			// 
			this.fd.Button = this.btnFolder;
			this.fd.Filter = "";
			this.fd.TextBox = this.txtFolder;
			this.fd.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
			// 
			// variableExtension1
			// 
			this.variableExtension1.Button = this.btnFileName;
			this.variableExtension1.TextBox = this.txtFileName;
			this.variableExtension1.Variables = new string[] {
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "ORIGNAME",
        "ORIGEXT"};
			this.variableExtension1.VariableSeparator = '%';
			this.variableExtension1.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.variableExtension1_AddingCustomVariables);
			// 
			// chkShowSaveAs
			// 
			resources.ApplyResources(this.chkShowSaveAs, "chkShowSaveAs");
			this.chkShowSaveAs.Name = "chkShowSaveAs";
			this.chkShowSaveAs.UseVisualStyleBackColor = true;
			this.chkShowSaveAs.CheckedChanged += new System.EventHandler(this.chkShowSaveAs_CheckedChanged);
			// 
			// chkSaveLast
			// 
			resources.ApplyResources(this.chkSaveLast, "chkSaveLast");
			this.chkSaveLast.Name = "chkSaveLast";
			this.chkSaveLast.UseVisualStyleBackColor = true;
			// 
			// SettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkSaveLast);
			this.Controls.Add(this.chkShowSaveAs);
			this.Controls.Add(this.chkOverwrite);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.btnFileName);
			this.Controls.Add(this.txtFileName);
			this.Controls.Add(this.labelFolder);
			this.Controls.Add(this.btnFolder);
			this.Controls.Add(this.txtFolder);
			this.Name = "SettingsControl";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox txtFolder;
		private System.Windows.Forms.Button btnFolder;
		private System.Windows.Forms.Label labelFolder;
		private System.Windows.Forms.Label labelFileName;
		private System.Windows.Forms.Button btnFileName;
		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.CheckBox chkOverwrite;
		private NETCommon.FileFolderBrowserExtension fd;
		private NETCommon.VariableExtension variableExtension1;
		private System.Windows.Forms.CheckBox chkShowSaveAs;
		private System.Windows.Forms.CheckBox chkSaveLast;
	}
}
