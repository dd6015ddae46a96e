/*
 * Lets a user create or edit one watched folder's settings in a modal tabbed dialog, and writes
 * them to a renteBexFolder only after OK passes its checks. The constructor copies an existing
 * folder's values into the controls, or sets defaults for a new one. btnOk_Click then checks the
 * three trimmed paths and rejects an input path that another folder already uses. It also lets the
 * action control veto and may ask for confirmation, and only then copies every control back into
 * Folder. Combo indexes map directly to AfterFileProcessed values and to the PDF and XML flags, so
 * the load and save mappings must change together.
 */
using System;
using System.Windows.Forms;
using NETCommon;
using NETCommon.Shell;
using NETCommon.UI;
using NETCommon.UI.Utils;
using renteBex.Core;
using renteBex.Core.Properties;

namespace renteBex.UI
{
	/// <summary>
	/// Dialog that creates a watched folder when given null, or edits the one passed in. Folder
	/// holds the result once DialogResult is OK.
	/// </summary>
	public class FolderForm : Form
	{
		/// <summary>
		/// Disposed in Dispose only when disposing is true and it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private NETCommon.UI.Controls.CustomTabControl customTabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtFolderPath;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl3;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl2;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl1;
		private System.Windows.Forms.Button btnErrorFolder;
		private System.Windows.Forms.TextBox txtErrorFolder;
		private System.Windows.Forms.Button btnArchiveFolder;
		private System.Windows.Forms.TextBox txtArchiveFolder;
		private System.Windows.Forms.Button btnFolderPath;
		private System.Windows.Forms.CheckBox chkEnabled;
		/// <summary>
		/// This and the next two fields pair a browse button with a path text box as folder
		/// pickers; InitializeComponent does the wiring.
		/// </summary>
		private NETCommon.FileFolderBrowserExtension fdInput;
		private NETCommon.FileFolderBrowserExtension fdArchive;
		private NETCommon.FileFolderBrowserExtension fdError;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl4;
		private System.Windows.Forms.TextBox txtFolderName;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmdErrorAction;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbProcessAction;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl5;
		private System.Windows.Forms.CheckBox chkSubfolders;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl6;
		private System.Windows.Forms.CheckBox chkDeleteBatchPages;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbFileTypes;
		private System.Windows.Forms.TabPage tabPage3;
		private renteBex.Core.UI.ActionSettingsControl actionSettingsControl1;
		private System.Windows.Forms.TabPage pageEmail;
		private System.Windows.Forms.Button btnSubject;
		private System.Windows.Forms.CheckBox chkAttachLog;
		private System.Windows.Forms.CheckBox chkAttachDocument;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtBody;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtSubject;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtEmailTo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtEmailFrom;
		private System.Windows.Forms.CheckBox chkSendErrorEmail;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl7;
		private System.Windows.Forms.Button btnBody;
		/// <summary>
		/// This and varBody bind the subject and body boxes to their buttons, with the same list of
		/// variable names delimited by '%'.
		/// </summary>
		private NETCommon.VariableExtension varSubject;
		private NETCommon.VariableExtension varBody;
		private System.Windows.Forms.CheckBox chkAttachXML;
		private System.Windows.Forms.CheckBox chkStopAfterFirstError;

		/// <summary>
		/// Fixed at construction. It stays true for a new folder even after Folder has been created
		/// on OK.
		/// </summary>
		private readonly bool isNewFolder;

#region Properties

		/// <summary>
		/// For an edit this is the instance passed in, and OK changes it in place. For a new folder
		/// it stays null until the path checks in btnOk_Click pass.
		/// </summary>
		public renteBexFolder Folder {get; private set;}

#endregion

		#region Constructor

		public FolderForm(renteBexFolder folder)
		{
			InitializeComponent();

			// Only Cancel carries a DialogResult. OK closes the dialog through btnOk_Click, so a
			// failed check can keep it open.
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// Enter triggers btnOk's click, so it runs the same checks as clicking OK.
			this.AcceptButton = this.btnOk;
			// Escape closes with Cancel, and no control value is written back to Folder.
			this.CancelButton = this.btnCancel;

			this.Folder = folder;
			this.isNewFolder = folder == null;

			// For a new folder this default means PDF only when the dialog is saved.
			this.cmbFileTypes.SelectedIndex = 0;

			// Set for both new and edited folders, to the same value the designer already assigns.
			this.actionSettingsControl1.IgnoreStationeryAction = false;

			if (folder != null)
			{
				this.txtFolderPath.Text = folder.FolderPath;
				this.txtArchiveFolder.Text = folder.ArchiveFolder;
				this.txtErrorFolder.Text = folder.ErrorFolder;
				this.chkSubfolders.Checked = folder.ProcessSubfolders;


				// The combo index is the AfterFileProcessed value, so item order must match the
				// enum; line 855 casts it back.
				this.cmbProcessAction.SelectedIndex = (int)folder.ProcessedAction;
				this.cmdErrorAction.SelectedIndex = (int)folder.ErrorAction;

				this.txtFolderName.Text = folder.Name;
				this.chkEnabled.Checked = folder.Enabled;
				this.chkDeleteBatchPages.Checked = folder.DeleteBatchPages;
				this.chkStopAfterFirstError.Checked = folder.StopOnFirstError;

				// Maps the two flags to a combo index: PDF only is 0, XML only is 1, both is 2. If
				// neither flag is set, the index stays at the 0 set above.
				if (folder.ProcessPdfFiles && folder.ProcessXmlFiles)
					this.cmbFileTypes.SelectedIndex = 2;
				else if (folder.ProcessXmlFiles)
					this.cmbFileTypes.SelectedIndex = 1;
				else if (folder.ProcessPdfFiles)
					this.cmbFileTypes.SelectedIndex = 0;

				// Turned off before Actions is assigned, so the folder's own actions are shown
				// without defaults added.
				this.actionSettingsControl1.LoadDefaultActions = false;
				// Folder is the same object as folder at this point.
				this.actionSettingsControl1.Actions = this.Folder.Actions;
				// Runs on every loaded action before the user can edit them.
				foreach (renteBex.Actions.IAction action in actionSettingsControl1.Actions)
					action.DisableClientFeatures();

				this.chkSendErrorEmail.Checked = folder.SendErrorEmail;
				this.txtEmailFrom.Text = folder.EmailFrom;
				this.txtEmailTo.Text = folder.EmailTo;
				this.txtSubject.Text = folder.EmailSubject;
				this.txtBody.Text = folder.EmailBody;
				this.chkAttachDocument.Checked = folder.AttachErrorFile;
				this.chkAttachLog.Checked = folder.AttachErrorLog;
				this.chkAttachXML.Checked = folder.AttachErrorXml;
			}
			else
			{
				// Set for new folders as well, so the control never supplies its default actions
				// here.
				this.actionSettingsControl1.LoadDefaultActions = false;
				// A new folder starts with index 1 in both action combos, enabled, and with no
				// actions.
				this.cmbProcessAction.SelectedIndex = this.cmdErrorAction.SelectedIndex = 1;
				this.chkEnabled.Checked = true;
				this.actionSettingsControl1.Actions.Clear();
			}
		}

#endregion

		/// <summary>
		/// Standard pattern: the designer container is released only on an explicit dispose, never
		/// from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the tabs, in order general paths, actions, processing options and error email.
		/// Captions, layout and combo item texts come from the form's resources, so the item order
		/// there is what the index mappings depend on. Only btnOk gets a Click handler; the browse
		/// and variable buttons are attached to extension components through their Button property.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderForm));
			this.customTabControl1 = new NETCommon.UI.Controls.CustomTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.chkSubfolders = new System.Windows.Forms.CheckBox();
			this.groupHeaderControl4 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.txtFolderName = new System.Windows.Forms.TextBox();
			this.groupHeaderControl3 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.groupHeaderControl2 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.groupHeaderControl1 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.btnErrorFolder = new System.Windows.Forms.Button();
			this.txtErrorFolder = new System.Windows.Forms.TextBox();
			this.btnArchiveFolder = new System.Windows.Forms.Button();
			this.txtArchiveFolder = new System.Windows.Forms.TextBox();
			this.btnFolderPath = new System.Windows.Forms.Button();
			this.txtFolderPath = new System.Windows.Forms.TextBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.actionSettingsControl1 = new renteBex.Core.UI.ActionSettingsControl();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chkStopAfterFirstError = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbFileTypes = new System.Windows.Forms.ComboBox();
			this.groupHeaderControl6 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.chkDeleteBatchPages = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cmdErrorAction = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbProcessAction = new System.Windows.Forms.ComboBox();
			this.groupHeaderControl5 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.pageEmail = new System.Windows.Forms.TabPage();
			this.chkAttachXML = new System.Windows.Forms.CheckBox();
			this.btnBody = new System.Windows.Forms.Button();
			this.btnSubject = new System.Windows.Forms.Button();
			this.chkAttachLog = new System.Windows.Forms.CheckBox();
			this.chkAttachDocument = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.txtBody = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtSubject = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtEmailTo = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtEmailFrom = new System.Windows.Forms.TextBox();
			this.chkSendErrorEmail = new System.Windows.Forms.CheckBox();
			this.groupHeaderControl7 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.chkEnabled = new System.Windows.Forms.CheckBox();
			this.fdInput = new NETCommon.FileFolderBrowserExtension();
			this.fdArchive = new NETCommon.FileFolderBrowserExtension();
			this.fdError = new NETCommon.FileFolderBrowserExtension();
			this.varSubject = new NETCommon.VariableExtension();
			this.varBody = new NETCommon.VariableExtension();
			this.customTabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.pageEmail.SuspendLayout();
			this.SuspendLayout();
			// 
			// customTabControl1
			// 
			this.customTabControl1.AccessibleDescription = null;
			this.customTabControl1.AccessibleName = null;
			resources.ApplyResources(this.customTabControl1, "customTabControl1");
			this.customTabControl1.BackgroundImage = null;
			this.customTabControl1.Controls.Add(this.tabPage1);
			this.customTabControl1.Controls.Add(this.tabPage3);
			this.customTabControl1.Controls.Add(this.tabPage2);
			this.customTabControl1.Controls.Add(this.pageEmail);
			this.customTabControl1.Font = null;
			this.customTabControl1.Name = "customTabControl1";
			this.customTabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.AccessibleDescription = null;
			this.tabPage1.AccessibleName = null;
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.BackgroundImage = null;
			this.tabPage1.Controls.Add(this.chkSubfolders);
			this.tabPage1.Controls.Add(this.groupHeaderControl4);
			this.tabPage1.Controls.Add(this.txtFolderName);
			this.tabPage1.Controls.Add(this.groupHeaderControl3);
			this.tabPage1.Controls.Add(this.groupHeaderControl2);
			this.tabPage1.Controls.Add(this.groupHeaderControl1);
			this.tabPage1.Controls.Add(this.btnErrorFolder);
			this.tabPage1.Controls.Add(this.txtErrorFolder);
			this.tabPage1.Controls.Add(this.btnArchiveFolder);
			this.tabPage1.Controls.Add(this.txtArchiveFolder);
			this.tabPage1.Controls.Add(this.btnFolderPath);
			this.tabPage1.Controls.Add(this.txtFolderPath);
			this.tabPage1.Font = null;
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// chkSubfolders
			// 
			this.chkSubfolders.AccessibleDescription = null;
			this.chkSubfolders.AccessibleName = null;
			resources.ApplyResources(this.chkSubfolders, "chkSubfolders");
			this.chkSubfolders.BackgroundImage = null;
			this.chkSubfolders.Font = null;
			this.chkSubfolders.Name = "chkSubfolders";
			this.chkSubfolders.UseVisualStyleBackColor = true;
			// 
			// groupHeaderControl4
			// 
			this.groupHeaderControl4.AccessibleDescription = null;
			this.groupHeaderControl4.AccessibleName = null;
			resources.ApplyResources(this.groupHeaderControl4, "groupHeaderControl4");
			this.groupHeaderControl4.BackgroundImage = null;
			this.groupHeaderControl4.Name = "groupHeaderControl4";
			// 
			// txtFolderName
			// 
			this.txtFolderName.AccessibleDescription = null;
			this.txtFolderName.AccessibleName = null;
			resources.ApplyResources(this.txtFolderName, "txtFolderName");
			this.txtFolderName.BackgroundImage = null;
			this.txtFolderName.Font = null;
			this.txtFolderName.Name = "txtFolderName";
			// 
			// groupHeaderControl3
			// 
			this.groupHeaderControl3.AccessibleDescription = null;
			this.groupHeaderControl3.AccessibleName = null;
			resources.ApplyResources(this.groupHeaderControl3, "groupHeaderControl3");
			this.groupHeaderControl3.BackgroundImage = null;
			this.groupHeaderControl3.Name = "groupHeaderControl3";
			// 
			// groupHeaderControl2
			// 
			this.groupHeaderControl2.AccessibleDescription = null;
			this.groupHeaderControl2.AccessibleName = null;
			resources.ApplyResources(this.groupHeaderControl2, "groupHeaderControl2");
			this.groupHeaderControl2.BackgroundImage = null;
			this.groupHeaderControl2.Name = "groupHeaderControl2";
			// 
			// groupHeaderControl1
			// 
			this.groupHeaderControl1.AccessibleDescription = null;
			this.groupHeaderControl1.AccessibleName = null;
			resources.ApplyResources(this.groupHeaderControl1, "groupHeaderControl1");
			this.groupHeaderControl1.BackgroundImage = null;
			this.groupHeaderControl1.Name = "groupHeaderControl1";
			// 
			// btnErrorFolder
			// 
			this.btnErrorFolder.AccessibleDescription = null;
			this.btnErrorFolder.AccessibleName = null;
			resources.ApplyResources(this.btnErrorFolder, "btnErrorFolder");
			this.btnErrorFolder.BackgroundImage = null;
			this.btnErrorFolder.Font = null;
			this.btnErrorFolder.Name = "btnErrorFolder";
			this.btnErrorFolder.UseVisualStyleBackColor = true;
			// 
			// txtErrorFolder
			// 
			this.txtErrorFolder.AccessibleDescription = null;
			this.txtErrorFolder.AccessibleName = null;
			resources.ApplyResources(this.txtErrorFolder, "txtErrorFolder");
			this.txtErrorFolder.BackgroundImage = null;
			this.txtErrorFolder.Font = null;
			this.txtErrorFolder.Name = "txtErrorFolder";
			// 
			// btnArchiveFolder
			// 
			this.btnArchiveFolder.AccessibleDescription = null;
			this.btnArchiveFolder.AccessibleName = null;
			resources.ApplyResources(this.btnArchiveFolder, "btnArchiveFolder");
			this.btnArchiveFolder.BackgroundImage = null;
			this.btnArchiveFolder.Font = null;
			this.btnArchiveFolder.Name = "btnArchiveFolder";
			this.btnArchiveFolder.UseVisualStyleBackColor = true;
			// 
			// txtArchiveFolder
			// 
			this.txtArchiveFolder.AccessibleDescription = null;
			this.txtArchiveFolder.AccessibleName = null;
			resources.ApplyResources(this.txtArchiveFolder, "txtArchiveFolder");
			this.txtArchiveFolder.BackgroundImage = null;
			this.txtArchiveFolder.Font = null;
			this.txtArchiveFolder.Name = "txtArchiveFolder";
			// 
			// btnFolderPath
			// 
			this.btnFolderPath.AccessibleDescription = null;
			this.btnFolderPath.AccessibleName = null;
			resources.ApplyResources(this.btnFolderPath, "btnFolderPath");
			this.btnFolderPath.BackgroundImage = null;
			this.btnFolderPath.Font = null;
			this.btnFolderPath.Name = "btnFolderPath";
			this.btnFolderPath.UseVisualStyleBackColor = true;
			// 
			// txtFolderPath
			// 
			this.txtFolderPath.AccessibleDescription = null;
			this.txtFolderPath.AccessibleName = null;
			resources.ApplyResources(this.txtFolderPath, "txtFolderPath");
			this.txtFolderPath.BackgroundImage = null;
			this.txtFolderPath.Font = null;
			this.txtFolderPath.Name = "txtFolderPath";
			// 
			// tabPage3
			// 
			this.tabPage3.AccessibleDescription = null;
			this.tabPage3.AccessibleName = null;
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.BackgroundImage = null;
			this.tabPage3.Controls.Add(this.actionSettingsControl1);
			this.tabPage3.Font = null;
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// actionSettingsControl1
			// 
			this.actionSettingsControl1.AccessibleDescription = null;
			this.actionSettingsControl1.AccessibleName = null;
			resources.ApplyResources(this.actionSettingsControl1, "actionSettingsControl1");
			this.actionSettingsControl1.BackgroundImage = null;
			this.actionSettingsControl1.IgnoreStationeryAction = false;
			this.actionSettingsControl1.LoadDefaultActions = true;
			this.actionSettingsControl1.Name = "actionSettingsControl1";
			// 
			// tabPage2
			// 
			this.tabPage2.AccessibleDescription = null;
			this.tabPage2.AccessibleName = null;
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.BackgroundImage = null;
			this.tabPage2.Controls.Add(this.chkStopAfterFirstError);
			this.tabPage2.Controls.Add(this.label3);
			this.tabPage2.Controls.Add(this.cmbFileTypes);
			this.tabPage2.Controls.Add(this.groupHeaderControl6);
			this.tabPage2.Controls.Add(this.chkDeleteBatchPages);
			this.tabPage2.Controls.Add(this.label2);
			this.tabPage2.Controls.Add(this.cmdErrorAction);
			this.tabPage2.Controls.Add(this.label1);
			this.tabPage2.Controls.Add(this.cmbProcessAction);
			this.tabPage2.Controls.Add(this.groupHeaderControl5);
			this.tabPage2.Font = null;
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// chkStopAfterFirstError
			// 
			this.chkStopAfterFirstError.AccessibleDescription = null;
			this.chkStopAfterFirstError.AccessibleName = null;
			resources.ApplyResources(this.chkStopAfterFirstError, "chkStopAfterFirstError");
			this.chkStopAfterFirstError.BackgroundImage = null;
			this.chkStopAfterFirstError.Font = null;
			this.chkStopAfterFirstError.Name = "chkStopAfterFirstError";
			this.chkStopAfterFirstError.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// cmbFileTypes
			// 
			this.cmbFileTypes.AccessibleDescription = null;
			this.cmbFileTypes.AccessibleName = null;
			resources.ApplyResources(this.cmbFileTypes, "cmbFileTypes");
			this.cmbFileTypes.BackgroundImage = null;
			this.cmbFileTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFileTypes.Font = null;
			this.cmbFileTypes.FormattingEnabled = true;
			this.cmbFileTypes.Items.AddRange(new object[] {
			resources.GetString("cmbFileTypes.Items"),
			resources.GetString("cmbFileTypes.Items1"),
			resources.GetString("cmbFileTypes.Items2")});
			this.cmbFileTypes.Name = "cmbFileTypes";
			// 
			// groupHeaderControl6
			// 
			this.groupHeaderControl6.AccessibleDescription = null;
			this.groupHeaderControl6.AccessibleName = null;
			resources.ApplyResources(this.groupHeaderControl6, "groupHeaderControl6");
			this.groupHeaderControl6.BackgroundImage = null;
			this.groupHeaderControl6.Name = "groupHeaderControl6";
			// 
			// chkDeleteBatchPages
			// 
			this.chkDeleteBatchPages.AccessibleDescription = null;
			this.chkDeleteBatchPages.AccessibleName = null;
			resources.ApplyResources(this.chkDeleteBatchPages, "chkDeleteBatchPages");
			this.chkDeleteBatchPages.BackgroundImage = null;
			this.chkDeleteBatchPages.Checked = true;
			this.chkDeleteBatchPages.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkDeleteBatchPages.Font = null;
			this.chkDeleteBatchPages.Name = "chkDeleteBatchPages";
			this.chkDeleteBatchPages.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// cmdErrorAction
			// 
			this.cmdErrorAction.AccessibleDescription = null;
			this.cmdErrorAction.AccessibleName = null;
			resources.ApplyResources(this.cmdErrorAction, "cmdErrorAction");
			this.cmdErrorAction.BackgroundImage = null;
			this.cmdErrorAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmdErrorAction.Font = null;
			this.cmdErrorAction.FormattingEnabled = true;
			this.cmdErrorAction.Items.AddRange(new object[] {
			resources.GetString("cmdErrorAction.Items"),
			resources.GetString("cmdErrorAction.Items1")});
			this.cmdErrorAction.Name = "cmdErrorAction";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// cmbProcessAction
			// 
			this.cmbProcessAction.AccessibleDescription = null;
			this.cmbProcessAction.AccessibleName = null;
			resources.ApplyResources(this.cmbProcessAction, "cmbProcessAction");
			this.cmbProcessAction.BackgroundImage = null;
			this.cmbProcessAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbProcessAction.Font = null;
			this.cmbProcessAction.FormattingEnabled = true;
			this.cmbProcessAction.Items.AddRange(new object[] {
			resources.GetString("cmbProcessAction.Items"),
			resources.GetString("cmbProcessAction.Items1")});
			this.cmbProcessAction.Name = "cmbProcessAction";
			// 
			// groupHeaderControl5
			// 
			this.groupHeaderControl5.AccessibleDescription = null;
			this.groupHeaderControl5.AccessibleName = null;
			resources.ApplyResources(this.groupHeaderControl5, "groupHeaderControl5");
			this.groupHeaderControl5.BackgroundImage = null;
			this.groupHeaderControl5.Name = "groupHeaderControl5";
			// 
			// pageEmail
			// 
			this.pageEmail.AccessibleDescription = null;
			this.pageEmail.AccessibleName = null;
			resources.ApplyResources(this.pageEmail, "pageEmail");
			this.pageEmail.BackgroundImage = null;
			this.pageEmail.Controls.Add(this.chkAttachXML);
			this.pageEmail.Controls.Add(this.btnBody);
			this.pageEmail.Controls.Add(this.btnSubject);
			this.pageEmail.Controls.Add(this.chkAttachLog);
			this.pageEmail.Controls.Add(this.chkAttachDocument);
			this.pageEmail.Controls.Add(this.label9);
			this.pageEmail.Controls.Add(this.label8);
			this.pageEmail.Controls.Add(this.label7);
			this.pageEmail.Controls.Add(this.txtBody);
			this.pageEmail.Controls.Add(this.label6);
			this.pageEmail.Controls.Add(this.txtSubject);
			this.pageEmail.Controls.Add(this.label5);
			this.pageEmail.Controls.Add(this.txtEmailTo);
			this.pageEmail.Controls.Add(this.label4);
			this.pageEmail.Controls.Add(this.txtEmailFrom);
			this.pageEmail.Controls.Add(this.chkSendErrorEmail);
			this.pageEmail.Controls.Add(this.groupHeaderControl7);
			this.pageEmail.Font = null;
			this.pageEmail.Name = "pageEmail";
			this.pageEmail.UseVisualStyleBackColor = true;
			// 
			// chkAttachXML
			// 
			this.chkAttachXML.AccessibleDescription = null;
			this.chkAttachXML.AccessibleName = null;
			resources.ApplyResources(this.chkAttachXML, "chkAttachXML");
			this.chkAttachXML.BackgroundImage = null;
			this.chkAttachXML.Font = null;
			this.chkAttachXML.Name = "chkAttachXML";
			this.chkAttachXML.UseVisualStyleBackColor = true;
			// 
			// btnBody
			// 
			this.btnBody.AccessibleDescription = null;
			this.btnBody.AccessibleName = null;
			resources.ApplyResources(this.btnBody, "btnBody");
			this.btnBody.BackgroundImage = null;
			this.btnBody.Font = null;
			this.btnBody.Name = "btnBody";
			this.btnBody.UseVisualStyleBackColor = true;
			// 
			// btnSubject
			// 
			this.btnSubject.AccessibleDescription = null;
			this.btnSubject.AccessibleName = null;
			resources.ApplyResources(this.btnSubject, "btnSubject");
			this.btnSubject.BackgroundImage = null;
			this.btnSubject.Font = null;
			this.btnSubject.Name = "btnSubject";
			this.btnSubject.UseVisualStyleBackColor = true;
			// 
			// chkAttachLog
			// 
			this.chkAttachLog.AccessibleDescription = null;
			this.chkAttachLog.AccessibleName = null;
			resources.ApplyResources(this.chkAttachLog, "chkAttachLog");
			this.chkAttachLog.BackgroundImage = null;
			this.chkAttachLog.Font = null;
			this.chkAttachLog.Name = "chkAttachLog";
			this.chkAttachLog.UseVisualStyleBackColor = true;
			// 
			// chkAttachDocument
			// 
			this.chkAttachDocument.AccessibleDescription = null;
			this.chkAttachDocument.AccessibleName = null;
			resources.ApplyResources(this.chkAttachDocument, "chkAttachDocument");
			this.chkAttachDocument.BackgroundImage = null;
			this.chkAttachDocument.Font = null;
			this.chkAttachDocument.Name = "chkAttachDocument";
			this.chkAttachDocument.UseVisualStyleBackColor = true;
			// 
			// label9
			// 
			this.label9.AccessibleDescription = null;
			this.label9.AccessibleName = null;
			resources.ApplyResources(this.label9, "label9");
			this.label9.Font = null;
			this.label9.Name = "label9";
			// 
			// label8
			// 
			this.label8.AccessibleDescription = null;
			this.label8.AccessibleName = null;
			resources.ApplyResources(this.label8, "label8");
			this.label8.Font = null;
			this.label8.Name = "label8";
			// 
			// label7
			// 
			this.label7.AccessibleDescription = null;
			this.label7.AccessibleName = null;
			resources.ApplyResources(this.label7, "label7");
			this.label7.Font = null;
			this.label7.Name = "label7";
			// 
			// txtBody
			// 
			this.txtBody.AcceptsReturn = true;
			this.txtBody.AccessibleDescription = null;
			this.txtBody.AccessibleName = null;
			resources.ApplyResources(this.txtBody, "txtBody");
			this.txtBody.BackgroundImage = null;
			this.txtBody.Font = null;
			this.txtBody.Name = "txtBody";
			// 
			// label6
			// 
			this.label6.AccessibleDescription = null;
			this.label6.AccessibleName = null;
			resources.ApplyResources(this.label6, "label6");
			this.label6.Font = null;
			this.label6.Name = "label6";
			// 
			// txtSubject
			// 
			this.txtSubject.AccessibleDescription = null;
			this.txtSubject.AccessibleName = null;
			resources.ApplyResources(this.txtSubject, "txtSubject");
			this.txtSubject.BackgroundImage = null;
			this.txtSubject.Font = null;
			this.txtSubject.Name = "txtSubject";
			// 
			// label5
			// 
			this.label5.AccessibleDescription = null;
			this.label5.AccessibleName = null;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Font = null;
			this.label5.Name = "label5";
			// 
			// txtEmailTo
			// 
			this.txtEmailTo.AccessibleDescription = null;
			this.txtEmailTo.AccessibleName = null;
			resources.ApplyResources(this.txtEmailTo, "txtEmailTo");
			this.txtEmailTo.BackgroundImage = null;
			this.txtEmailTo.Font = null;
			this.txtEmailTo.Name = "txtEmailTo";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// txtEmailFrom
			// 
			this.txtEmailFrom.AccessibleDescription = null;
			this.txtEmailFrom.AccessibleName = null;
			resources.ApplyResources(this.txtEmailFrom, "txtEmailFrom");
			this.txtEmailFrom.BackgroundImage = null;
			this.txtEmailFrom.Font = null;
			this.txtEmailFrom.Name = "txtEmailFrom";
			// 
			// chkSendErrorEmail
			// 
			this.chkSendErrorEmail.AccessibleDescription = null;
			this.chkSendErrorEmail.AccessibleName = null;
			resources.ApplyResources(this.chkSendErrorEmail, "chkSendErrorEmail");
			this.chkSendErrorEmail.BackgroundImage = null;
			this.chkSendErrorEmail.Font = null;
			this.chkSendErrorEmail.Name = "chkSendErrorEmail";
			this.chkSendErrorEmail.UseVisualStyleBackColor = true;
			// 
			// groupHeaderControl7
			// 
			this.groupHeaderControl7.AccessibleDescription = null;
			this.groupHeaderControl7.AccessibleName = null;
			resources.ApplyResources(this.groupHeaderControl7, "groupHeaderControl7");
			this.groupHeaderControl7.BackgroundImage = null;
			this.groupHeaderControl7.Name = "groupHeaderControl7";
			// 
			// btnOk
			// 
			this.btnOk.AccessibleDescription = null;
			this.btnOk.AccessibleName = null;
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.BackgroundImage = null;
			this.btnOk.Font = null;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = null;
			this.btnCancel.AccessibleName = null;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackgroundImage = null;
			this.btnCancel.Font = null;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// chkEnabled
			// 
			this.chkEnabled.AccessibleDescription = null;
			this.chkEnabled.AccessibleName = null;
			resources.ApplyResources(this.chkEnabled, "chkEnabled");
			this.chkEnabled.BackgroundImage = null;
			this.chkEnabled.Font = null;
			this.chkEnabled.Name = "chkEnabled";
			this.chkEnabled.UseVisualStyleBackColor = true;
			// 
			// fdInput
			// 
			this.fdInput.Button = this.btnFolderPath;
			this.fdInput.Filter = "";
			this.fdInput.TextBox = this.txtFolderPath;
			this.fdInput.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
			// 
			// fdArchive
			// 
			this.fdArchive.Button = this.btnArchiveFolder;
			this.fdArchive.Filter = "";
			this.fdArchive.TextBox = this.txtArchiveFolder;
			this.fdArchive.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
			// 
			// fdError
			// 
			this.fdError.Button = this.btnErrorFolder;
			this.fdError.Filter = "";
			this.fdError.TextBox = this.txtErrorFolder;
			this.fdError.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
			// 
			// varSubject
			// 
			this.varSubject.Button = this.btnSubject;
			this.varSubject.TextBox = this.txtSubject;
			this.varSubject.Variables = new string[] {
			"DATE",
			"TIME",
			"WSNAME",
			"NTUSER",
			"FOLDER_NAME",
			"FOLDER_PATH",
			"FILENAME",
			"FILEPATH",
			"ERROR_PATH",
			"ACTION"};
			this.varSubject.VariableSeparator = '%';
			// 
			// varBody
			// 
			this.varBody.Button = this.btnBody;
			this.varBody.TextBox = this.txtBody;
			this.varBody.Variables = new string[] {
			"DATE",
			"TIME",
			"WSNAME",
			"NTUSER",
			"FOLDER_NAME",
			"FOLDER_PATH",
			"FILENAME",
			"FILEPATH",
			"ERROR_PATH",
			"ACTION"};
			this.varBody.VariableSeparator = '%';
			// 
			// FolderForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.chkEnabled);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.customTabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FolderForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.customTabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.pageEmail.ResumeLayout(false);
			this.pageEmail.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region Methods

		/// <summary>
		/// Each check below returns early, before any field of Folder is written. The order is
		/// paths, duplicate path, action veto, metadata confirmation.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			string inputPath = txtFolderPath.Text.Trim();
			string archivePath = txtArchiveFolder.Text.Trim();
			string errorPath = txtErrorFolder.Text.Trim();

			// Trimmed paths are both checked and stored. An empty or missing folder stops the save
			// with a warning.
			if (!FileName.SafeFolderExists(inputPath))
			{
				AppMessageBox.DisplayWarning("The input folder was not specified or it does not exist");
				return;
			}
			if (!FileName.SafeFolderExists(archivePath))
			{
				AppMessageBox.DisplayWarning("The archive folder was not specified or it does not exist");
				return;
			}
			if (!FileName.SafeFolderExists(errorPath))
			{
				AppMessageBox.DisplayWarning("The error folder was not specified or it does not exists");
				return;
			}

			// Captured before Folder is replaced, because Folder stops being null once
			// CreateElement runs.
			bool isNewElement = isNewFolder;
			// After a later check fails, a second click finds Folder already set and reuses it,
			// while isNewFolder still marks it as new.
			if (Folder == null)
				Folder = Core.Application.Current.Folders.CreateElement();

			// A path may belong to only one folder. Editing is allowed when the match is the
			// folder being edited; a new folder may never reuse a path.
			renteBexFolder existingInputFolderPath = Core.Application.Current.Folders.FindByPath(inputPath);
			if (existingInputFolderPath != null)
			{
				if (isNewElement)
				{
					AppMessageBox.DisplayWarning(Core.Properties.Resources.strFolderExists);
					return;
				}
				// Example: editing folder A with folder B's input path finds B, which is not A, so
				// the save stops.
				if (Folder != existingInputFolderPath)
				{
					AppMessageBox.DisplayWarning(Core.Properties.Resources.strFolderExists);
					return;
				}
			}

			// The action control can veto the save. Nothing on Folder has been written at this
			// point.
			if (!actionSettingsControl1.NotifySave())
				return;

			// If an action modifies the document after metadata, the user must confirm. Any answer
			// but Yes keeps the dialog open and leaves the folder unchanged.
			renteBex.Actions.IAction metaDataNonDisabledAction = this.actionSettingsControl1.Actions.FindModifyActionAfterMetadata();
			if (metaDataNonDisabledAction != null)
			{
				// The found action's Name fills the placeholder in the resource text.
				string content = string.Format(Core.Properties.Resources.strAskMetaProblem, metaDataNonDisabledAction.Name);
				if (AppMessageBox.AskYesNo(content) != System.Windows.Forms.DialogResult.Yes)
					return;
			}

			// Unlike the paths, the name is stored untrimmed and is not checked, so it may be
			// empty.
			Folder.Name = txtFolderName.Text;
			Folder.FolderPath = inputPath;
			Folder.ArchiveFolder = archivePath;
			Folder.ErrorFolder = errorPath;
			Folder.Enabled = chkEnabled.Checked;
			Folder.ProcessSubfolders = chkSubfolders.Checked;
			// Inverse of the constructor's mapping: index 0 or 1 becomes the AfterFileProcessed
			// value with that number.
			Folder.ProcessedAction = (renteBex.Core.AfterFileProcessed)cmbProcessAction.SelectedIndex;
			Folder.ErrorAction = (renteBex.Core.AfterFileProcessed)cmdErrorAction.SelectedIndex;
			Folder.DeleteBatchPages = chkDeleteBatchPages.Checked;
			// Both flags are cleared first so that only the file-type choice in the switch below
			// decides which one ends up set.
			Folder.ProcessPdfFiles = Folder.ProcessXmlFiles = false;
			Folder.SendErrorEmail = this.chkSendErrorEmail.Checked;
			Folder.EmailFrom = this.txtEmailFrom.Text;
			Folder.EmailTo = this.txtEmailTo.Text;
			Folder.EmailSubject = this.txtSubject.Text;
			Folder.EmailBody = this.txtBody.Text;
			Folder.AttachErrorFile = this.chkAttachDocument.Checked;
			Folder.AttachErrorLog = this.chkAttachLog.Checked;
			Folder.AttachErrorXml = this.chkAttachXML.Checked;
			Folder.StopOnFirstError = this.chkStopAfterFirstError.Checked;

			// The list has three items and an index is set at construction, so one of these cases
			// always runs. Example: index 2 sets both flags, and index 1 sets only XML while PDF
			// stays false.
			switch(cmbFileTypes.SelectedIndex)
			{
				case 0:
					Folder.ProcessPdfFiles = true;
					break;
				case 1:
					Folder.ProcessXmlFiles = true;
					break;
				case 2:
					Folder.ProcessXmlFiles = Folder.ProcessPdfFiles = true;
					break;
			}

			// Folder.Actions is rebuilt from this XML rather than given the control's list directly.
			string actionsXml = actionSettingsControl1.Actions.ToXml();


			// Runs after every other field is written, so the actions are the last setting copied.
			Folder.Actions.FromXml(actionsXml);
			// A new folder joins the collection only after every check and confirmation has
			// passed.
			if(isNewElement)
				Core.Application.Current.Folders.Add(Folder);
			
			// Setting DialogResult closes the modal dialog with OK. Each early return above leaves
			// it open for correction.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		#endregion
	}
}
