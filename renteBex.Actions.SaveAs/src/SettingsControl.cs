/*
 * A user control whose text boxes and check boxes are the storage for the save-as settings, each
 * property mapping straight to one widget. The save-last-folder box is enabled only while
 * show-save-as is checked and "savelast" is not among the disabled options. DisableControls
 * remembers the options it receives so that DisableClientFeatures and the check handler can reuse
 * them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace renteBex.Actions.SaveAs {
	public partial class SettingsControl : UserControl {
		public SettingsControl() {
			InitializeComponent();
			// Runs once so that the save-last box starts in step with the show-save-as box. No
			// disabled options are stored yet at this point.
			chkShowSaveAs_CheckedChanged(null, null);
		}

		/// <summary>
		/// Disables controls based on the specified specification
		/// </summary>
		public void DisableClientFeatures() {
			// Reapplies the options last passed to DisableControls. If none were passed, nothing
			// happens.
			DisableControls(disabledOptions);
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FolderPath {
			get { return txtFolder.Text; }
			set { txtFolder.Text = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FileName {
			get { return txtFileName.Text; }
			set { txtFileName.Text = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Overwrite {
			get { return chkOverwrite.Checked; }
			set { chkOverwrite.Checked = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowSaveAs {
			get { return chkShowSaveAs.Checked; }
			set { chkShowSaveAs.Checked = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SaveLastSelected {
			get { return chkSaveLast.Checked; }
			set { chkSaveLast.Checked = value; }
		}

		private DisabledOptions disabledOptions;

		private void chkShowSaveAs_CheckedChanged(object sender, EventArgs e) {
			// For example, show-save-as checked with "savelast" disabled gives false, and
			// show-save-as unchecked gives false whatever the options hold.
			chkSaveLast.Enabled = chkShowSaveAs.Checked && !(disabledOptions != null && disabledOptions.Options.Contains("savelast"));
		}

		public void DisableControls(DisabledOptions disabled) {
			// The options are stored even when null, which clears what the check handler consults.
			// This method only disables widgets and never enables them again.
			this.disabledOptions = disabled;

			if (disabled == null) {
				return;
			}

			if (disabled.Options.Contains("folder")) {
				labelFolder.Enabled = txtFolder.Enabled = btnFolder.Enabled = false;
			}

			if (disabled.Options.Contains("filename")) {
				labelFileName.Enabled = txtFileName.Enabled = btnFileName.Enabled = false;
			}

			if (disabled.Options.Contains("overwrite")) {
				chkOverwrite.Enabled = false;
			}

			if (disabled.Options.Contains("showsaveas")) {
				chkShowSaveAs.Enabled = false;
			}

			if (disabled.Options.Contains("savelast")) {
				chkSaveLast.Enabled = false;
			}
		}

		private void variableExtension1_AddingCustomVariables(object sender, NETCommon.CustomVariablesEventArgs e) {
			try {
				// Reads custom variable names stored in the application domain's data. An
				// exception, such as from a failed cast, leaves e.Variables unchanged.
				string[] vars = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
				e.Variables = vars;
			}
			catch {
			}
		}

	}
}
