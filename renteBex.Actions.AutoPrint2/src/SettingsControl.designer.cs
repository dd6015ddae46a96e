namespace renteBex.Actions.AutoPrint2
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
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
			this.label1 = new System.Windows.Forms.Label();
			this.txtFolderPath = new System.Windows.Forms.TextBox();
			this.btnFolder = new System.Windows.Forms.Button();
			this.cmbPrinters = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
			this.panelServerPrinting = new System.Windows.Forms.Panel();
			this.rServerPrinting = new System.Windows.Forms.RadioButton();
			this.rLocalPrinting = new System.Windows.Forms.RadioButton();
			this.panelLocalPrinting = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbLocalPrinters = new System.Windows.Forms.ComboBox();
			this.panelServerPrinting.SuspendLayout();
			this.panelLocalPrinting.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// txtFolderPath
			// 
			this.txtFolderPath.AccessibleDescription = null;
			this.txtFolderPath.AccessibleName = null;
			resources.ApplyResources(this.txtFolderPath, "txtFolderPath");
			this.txtFolderPath.BackgroundImage = null;
			this.txtFolderPath.Font = null;
			this.txtFolderPath.Name = "txtFolderPath";
			this.txtFolderPath.ReadOnly = true;
			// 
			// btnFolder
			// 
			this.btnFolder.AccessibleDescription = null;
			this.btnFolder.AccessibleName = null;
			resources.ApplyResources(this.btnFolder, "btnFolder");
			this.btnFolder.BackgroundImage = null;
			this.btnFolder.Font = null;
			this.btnFolder.Name = "btnFolder";
			this.btnFolder.UseVisualStyleBackColor = true;
			// 
			// cmbPrinters
			// 
			this.cmbPrinters.AccessibleDescription = null;
			this.cmbPrinters.AccessibleName = null;
			resources.ApplyResources(this.cmbPrinters, "cmbPrinters");
			this.cmbPrinters.BackgroundImage = null;
			this.cmbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPrinters.Font = null;
			this.cmbPrinters.FormattingEnabled = true;
			this.cmbPrinters.Name = "cmbPrinters";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// fileFolderBrowserExtension1
			// 
			this.fileFolderBrowserExtension1.Button = this.btnFolder;
			this.fileFolderBrowserExtension1.Filter = "";
			this.fileFolderBrowserExtension1.TextBox = this.txtFolderPath;
			this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
			this.fileFolderBrowserExtension1.FileFolderSelected += new System.EventHandler(this.fileFolderBrowserExtension1_FileFolderSelected);
			// 
			// panelServerPrinting
			// 
			this.panelServerPrinting.AccessibleDescription = null;
			this.panelServerPrinting.AccessibleName = null;
			resources.ApplyResources(this.panelServerPrinting, "panelServerPrinting");
			this.panelServerPrinting.BackgroundImage = null;
			this.panelServerPrinting.Controls.Add(this.label1);
			this.panelServerPrinting.Controls.Add(this.label2);
			this.panelServerPrinting.Controls.Add(this.txtFolderPath);
			this.panelServerPrinting.Controls.Add(this.cmbPrinters);
			this.panelServerPrinting.Controls.Add(this.btnFolder);
			this.panelServerPrinting.Font = null;
			this.panelServerPrinting.Name = "panelServerPrinting";
			// 
			// rServerPrinting
			// 
			this.rServerPrinting.AccessibleDescription = null;
			this.rServerPrinting.AccessibleName = null;
			resources.ApplyResources(this.rServerPrinting, "rServerPrinting");
			this.rServerPrinting.BackgroundImage = null;
			this.rServerPrinting.Font = null;
			this.rServerPrinting.Name = "rServerPrinting";
			this.rServerPrinting.TabStop = true;
			this.rServerPrinting.UseVisualStyleBackColor = true;
			this.rServerPrinting.CheckedChanged += new System.EventHandler(this.rServerPrinting_CheckedChanged);
			// 
			// rLocalPrinting
			// 
			this.rLocalPrinting.AccessibleDescription = null;
			this.rLocalPrinting.AccessibleName = null;
			resources.ApplyResources(this.rLocalPrinting, "rLocalPrinting");
			this.rLocalPrinting.BackgroundImage = null;
			this.rLocalPrinting.Font = null;
			this.rLocalPrinting.Name = "rLocalPrinting";
			this.rLocalPrinting.TabStop = true;
			this.rLocalPrinting.UseVisualStyleBackColor = true;
			this.rLocalPrinting.CheckedChanged += new System.EventHandler(this.rLocalPrinting_CheckedChanged);
			// 
			// panelLocalPrinting
			// 
			this.panelLocalPrinting.AccessibleDescription = null;
			this.panelLocalPrinting.AccessibleName = null;
			resources.ApplyResources(this.panelLocalPrinting, "panelLocalPrinting");
			this.panelLocalPrinting.BackgroundImage = null;
			this.panelLocalPrinting.Controls.Add(this.label3);
			this.panelLocalPrinting.Controls.Add(this.cmbLocalPrinters);
			this.panelLocalPrinting.Font = null;
			this.panelLocalPrinting.Name = "panelLocalPrinting";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// cmbLocalPrinters
			// 
			this.cmbLocalPrinters.AccessibleDescription = null;
			this.cmbLocalPrinters.AccessibleName = null;
			resources.ApplyResources(this.cmbLocalPrinters, "cmbLocalPrinters");
			this.cmbLocalPrinters.BackgroundImage = null;
			this.cmbLocalPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLocalPrinters.Font = null;
			this.cmbLocalPrinters.FormattingEnabled = true;
			this.cmbLocalPrinters.Name = "cmbLocalPrinters";
			// 
			// SettingsControl
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.panelLocalPrinting);
			this.Controls.Add(this.rLocalPrinting);
			this.Controls.Add(this.rServerPrinting);
			this.Controls.Add(this.panelServerPrinting);
			this.Name = "SettingsControl";
			this.panelServerPrinting.ResumeLayout(false);
			this.panelServerPrinting.PerformLayout();
			this.panelLocalPrinting.ResumeLayout(false);
			this.panelLocalPrinting.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFolderPath;
		private System.Windows.Forms.Button btnFolder;
		private System.Windows.Forms.ComboBox cmbPrinters;
		private System.Windows.Forms.Label label2;
		private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension1;
		private System.Windows.Forms.Panel panelServerPrinting;
		private System.Windows.Forms.RadioButton rServerPrinting;
		private System.Windows.Forms.RadioButton rLocalPrinting;
		private System.Windows.Forms.Panel panelLocalPrinting;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbLocalPrinters;
	}
}
