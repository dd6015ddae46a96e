/*
 * A WinForms user control that hosts ExtractVarsEditorControl as the editor for an
 * ExtractVariablesAction's definitions. LoadFrom hands the action's varDefs to the editor, and
 * SaveTo assigns the editor's collection back to the action; the action calls these during
 * ReadFromXml and WriteToXml. Whenever the editor raises VariablesChanged, the current
 * "extrvar."-prefixed names are published as AppDomain data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using ContextObject = System.Collections.Generic.Dictionary<string, object>;
using ExtractVars;
using renteBex.Actions.Variables.Properties;
using NETCommon;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions.Variables
{
	public class SettingsControl : UserControl
	{
		public const int IDOK = 1;
		public const int IDCANCEL = 2;
		private System.ComponentModel.IContainer components;
		private ExtractVars.ExtractVarsEditorControl extractVarsEditorControl1;
		private ExtractVariablesAction action;
		bool isLoading;


		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer-created components are disposed here, and only when disposing
			// explicitly rather than from a finalizer.
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}



		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
			this.extractVarsEditorControl1 = new ExtractVars.ExtractVarsEditorControl();
			this.SuspendLayout();
			// 
			// extractVarsEditorControl1
			// 
			this.extractVarsEditorControl1.AccessibleDescription = null;
			this.extractVarsEditorControl1.AccessibleName = null;
			resources.ApplyResources(this.extractVarsEditorControl1, "extractVarsEditorControl1");
			this.extractVarsEditorControl1.BackgroundImage = null;
			this.extractVarsEditorControl1.Font = null;
			this.extractVarsEditorControl1.Name = "extractVarsEditorControl1";
			this.extractVarsEditorControl1.VariablesChanged += new System.EventHandler(this.extractVarsEditorControl1_VariablesChanged);
			// 
			// SettingsControl
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.extractVarsEditorControl1);
			this.Name = "SettingsControl";
			this.ResumeLayout(false);

		}
		#endregion

		public SettingsControl()
		{
			InitializeComponent();

		}

		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged(e);
		}

		// called when editing a batch action
		// CAN to be called for multiple instances of batch action
		// use ONLY action, which is the action we're editing
		void ProcessDisabledOptions()
		{
			// Does nothing until LoadFrom or SaveTo has assigned an action.
			if (action != null)
			{
				ProcessDisabledOptions(action);
			} 
			
		}

		// called by full UI 
		void ProcessDisabledOptions(ExtractVariablesAction a)
		{
			bool isServerPrintingEnabled = !a.DisabledOptions.Options.Contains("server-printing");
			bool isPrinterSelectionEnabled = !a.DisabledOptions.Options.Contains("printer-selection");
			bool isFolderPathEnabled = !a.DisabledOptions.Options.Contains("folder-path");
			bool isLocalPrinterNameEnabled = !a.DisabledOptions.Options.Contains("local-printer-name");
			bool isLocalPrintingEnabled = !a.DisabledOptions.Options.Contains("is-local-printing");

			
		}


		internal void LoadFrom(ExtractVariablesAction a)
		{
			// isLoading is true only while LoadFrom runs. The finally block resets it even if
			// loading throws.
			isLoading = true;
			try
			{
				action = a;
				// The editor receives the action's own collection object rather than a separate
				// list.
				extractVarsEditorControl1.Variables = action.varDefs;

				ProcessDisabledOptions(a);
			} 
			finally
			{
				isLoading = false;
			}

		}

	

	
		internal void SaveTo(ExtractVariablesAction a)
		{
			action = a;
			// The action's collection is replaced by whatever collection the editor currently
			// holds.
			action.varDefs = extractVarsEditorControl1.Variables;
		}

		private void extractVarsEditorControl1_VariablesChanged(object sender, EventArgs e)
		{
			List<string> varNames = new List<string>();
			foreach (VarDef def in extractVarsEditorControl1.Variables)
				varNames.Add("extrvar." + def.Name);

			// Each change replaces the array stored under "ExtrVar.Names", so any code in the same
			// AppDomain can read the latest names through GetData.
			AppDomain.CurrentDomain.SetData("ExtrVar.Names", varNames.ToArray());
		}



	}
}
