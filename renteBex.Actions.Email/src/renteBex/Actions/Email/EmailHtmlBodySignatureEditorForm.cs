/*
 * A dialog for editing an HTML message body and a signature on two tabs, which hands back the
 * values the user accepts. The constructor keeps the incoming texts and flag. OnLoad copies them
 * into the editors and restores a window rectangle saved in an AppDomain slot. Moving or resizing
 * the window writes that rectangle back. OK copies the editors into the properties and closes with
 * DialogResult.OK. Picking a variable inserts it into the editor on the active tab.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace renteBex.Actions.Email
{
	public class EmailHtmlBodySignatureEditorForm : Form
	{
		#region Controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Button btnVariables;
		private System.Windows.Forms.CheckBox chkSignature;
		private NETCommon.VariableExtension variableExtension1;
		private System.Windows.Forms.TextBox txtDummy;
		private NETCommon.UI.Controls.CustomTabControl customTabControl1;
		private EmailHtmlBodyControl bodyEditor;
		private EmailHtmlBodyControl signatureEditor;
		#endregion

		#region dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion 

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailHtmlBodySignatureEditorForm));
			this.bodyEditor = new EmailHtmlBodyControl();

			this.signatureEditor = new EmailHtmlBodyControl();
			this.customTabControl1 = new NETCommon.UI.Controls.CustomTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chkSignature = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnVariables = new System.Windows.Forms.Button();
			this.variableExtension1 = new NETCommon.VariableExtension();
			this.txtDummy = new System.Windows.Forms.TextBox();
			this.customTabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// bodyEditor
			// 
			this.bodyEditor.AccessibleDescription = null;
			this.bodyEditor.AccessibleName = null;
			resources.ApplyResources(this.bodyEditor, "bodyEditor");
			this.bodyEditor.BackgroundImage = null;
			this.bodyEditor.Font = null;
			this.bodyEditor.Name = "bodyEditor";
			// 
			// signatureEditor
			// 
			this.signatureEditor.AccessibleDescription = null;
			this.signatureEditor.AccessibleName = null;
			resources.ApplyResources(this.signatureEditor, "signatureEditor");
			this.signatureEditor.BackgroundImage = null;
			this.signatureEditor.Font = null;
			this.signatureEditor.Name = "signatureEditor";
			// 
			// customTabControl1
			// 
			this.customTabControl1.AccessibleDescription = null;
			this.customTabControl1.AccessibleName = null;
			resources.ApplyResources(this.customTabControl1, "customTabControl1");
			this.customTabControl1.BackgroundImage = null;
			this.customTabControl1.Controls.Add(this.tabPage1);
			this.customTabControl1.Controls.Add(this.tabPage2);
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
			this.tabPage1.Controls.Add(this.bodyEditor);
			this.tabPage1.Font = null;
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.AccessibleDescription = null;
			this.tabPage2.AccessibleName = null;
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.BackgroundImage = null;
			this.tabPage2.Controls.Add(this.chkSignature);
			this.tabPage2.Controls.Add(this.signatureEditor);
			this.tabPage2.Font = null;
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// chkSignature
			// 
			this.chkSignature.AccessibleDescription = null;
			this.chkSignature.AccessibleName = null;
			resources.ApplyResources(this.chkSignature, "chkSignature");
			this.chkSignature.BackgroundImage = null;
			this.chkSignature.Font = null;
			this.chkSignature.Name = "chkSignature";
			this.chkSignature.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackgroundImage = null;
			this.btnOK.Font = null;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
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
			// btnVariables
			// 
			this.btnVariables.AccessibleDescription = null;
			this.btnVariables.AccessibleName = null;
			resources.ApplyResources(this.btnVariables, "btnVariables");
			this.btnVariables.BackgroundImage = null;
			this.btnVariables.Font = null;
			this.btnVariables.Name = "btnVariables";
			this.btnVariables.UseVisualStyleBackColor = true;
			// 
			// variableExtension1
			// 
			this.variableExtension1.Button = this.btnVariables;
			this.variableExtension1.TextBox = this.txtDummy;
			this.variableExtension1.Variables = new string[] {
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FILENAME",
        "FILEEXT"};
			this.variableExtension1.VariableSeparator = '%';
			this.variableExtension1.VariableSelected += new System.EventHandler<NETCommon.VariableExtensionEventArgs>(this.variableExtension1_VariableSelected);
			// 
			// txtDummy
			// 
			this.txtDummy.AccessibleDescription = null;
			this.txtDummy.AccessibleName = null;
			resources.ApplyResources(this.txtDummy, "txtDummy");
			this.txtDummy.BackgroundImage = null;
			this.txtDummy.Font = null;
			this.txtDummy.Name = "txtDummy";
			// 
			// EmailHtmlBodySignatureEditorForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.txtDummy);
			this.Controls.Add(this.btnVariables);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.customTabControl1);
			this.Icon = null;
			this.Name = "EmailHtmlBodySignatureEditorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.customTabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public string BodyText {get;private set;} 
		public string SignatureText { get; private set; }
		public bool EnableSignature { get; private set; }


		public EmailHtmlBodySignatureEditorForm(
			string bodyText,string signatureText, bool enableSignature)
		{
			InitializeComponent();
			// Setting both the button's DialogResult and the form's CancelButton lets the button
			// or Esc close the dialog as Cancel with no handler.
			btnCancel.DialogResult = DialogResult.Cancel;
			CancelButton = btnCancel;
			BodyText = bodyText;
			SignatureText = signatureText;
			EnableSignature = enableSignature;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			bodyEditor.Text = BodyText;
			signatureEditor.Text = SignatureText;
			chkSignature.Checked = EnableSignature;

			//load location and size
			try {
				// The slot is shared by every instance in the AppDomain, so the last bounds saved
				// by any dialog are used for the next one.
				Rectangle rect = (Rectangle) AppDomain.CurrentDomain.GetData("HtmlBodyRect");
				if (!rect.IsEmpty) {
					StartPosition = FormStartPosition.Manual;
					this.Location = rect.Location;
					this.Size = rect.Size;
				}
				// The handlers are attached only after the restore, so setting Location and Size
				// above does not write the slot again.
				LocationChanged += UpdateLocationSize;
				SizeChanged += UpdateLocationSize;
			}
			catch { }
		}

		private void UpdateLocationSize(object sender, EventArgs e)
		{
			//save location and size
			try {
				Rectangle rect = Bounds;
				// A location of (0,0) or a zero width or height is never stored, so such bounds
				// cannot overwrite a saved rectangle.
				if (!rect.Location.IsEmpty && rect.Width > 0 && rect.Height > 0) {
					AppDomain.CurrentDomain.SetData("HtmlBodyRect", rect);
				}
			}
			catch { }
		}

		#region Event handlers
		private void btnOK_Click(object sender, EventArgs e)
		{
			// Values are copied back only here, so after Cancel the properties still hold the
			// constructor arguments.
			BodyText = bodyEditor.Text;
			SignatureText = signatureEditor.Text;
			EnableSignature = chkSignature.Checked;
			DialogResult = DialogResult.OK;
		}

		private void variableExtension1_VariableSelected(object sender, NETCommon.VariableExtensionEventArgs e)
		{
			// Tab 0 holds the body editor and tab 1 the signature editor, so the selected index
			// picks where the variable goes.
			if(0==customTabControl1.SelectedIndex)
				bodyEditor.AddTextToCurrentPosition(e.Value);
			else if(1==customTabControl1.SelectedIndex)
				signatureEditor.AddTextToCurrentPosition(e.Value);
			e.Cancel = true;
		}

		private void variableExtension1_AddingCustomVariables(object sender, NETCommon.CustomVariablesEventArgs e)
		{
			try
			{
				string[] oldVariableNames = ( string[]) AppDomain.CurrentDomain.GetData("ExtrVar.Names");

				e.Variables = oldVariableNames; 
			}
			catch
			{			
			}
		}
		#endregion

	}
}
