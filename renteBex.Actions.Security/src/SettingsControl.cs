/*
 * Shows the user and owner password boxes and four permission checkboxes, and each public property
 * reads and writes its control directly. DisableControls remembers the option set it is given and
 * turns off the controls whose key the set contains. DisableClientFeatures replays that stored
 * set, and nothing here enables a control again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace renteBex.Actions.Security
{
    /// <summary>
    /// Settings panel of the security action: the two passwords and the permissions.
    /// </summary>
    public partial class SettingsControl : UserControl
    {
        /// <summary>
        /// Null until DisableControls is first called; DisableClientFeatures reads it.
        /// </summary>
        private DisabledOptions disabledOptions;

        public SettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hidden from the designer's property grid and from designer serialization, so the value
        /// lives only in the text box at run time.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UserPassword
        {
            get { return txtUserPassword.Text; }
            set { txtUserPassword.Text = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OwnerPassword
        {
            get { return txtOwnerPassword.Text; }
            set { txtOwnerPassword.Text = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PermitPrint
        {
            get { return chkPrint.Checked; }
            set { chkPrint.Checked = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PermitModify
        {
            get { return chkModify.Checked; }
            set { chkModify.Checked = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PermitCopy
        {
            get { return chkCopy.Checked; }
            set { chkCopy.Checked = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PermitAnnotations
        {
            get { return chkAnnotations.Checked; }
            set { chkAnnotations.Checked = value; }
        }

        /// <summary>
        /// Reapplies the options last passed to DisableControls.
        /// </summary>
        public void DisableClientFeatures()
        {
            DisableControls(disabledOptions);
        }

        public void DisableControls(DisabledOptions disabled)
        {
            // Stored before the null check, so passing null also clears the remembered set, and a
            // later DisableClientFeatures then does nothing.
            this.disabledOptions = disabled;

            if (disabled == null)
                return;

            // Keys must match exactly; the chained assignment disables the label and its text box
            // together.
            if (disabled.Options.Contains("user-password"))
                labelUserPassword.Enabled = txtUserPassword.Enabled = false;

            if (disabled.Options.Contains("owner-password"))
                labelOwnerPassword.Enabled = txtOwnerPassword.Enabled = false;

            // The single key "permissions" covers all four permission checkboxes.
            if (disabled.Options.Contains("permissions"))
                chkPrint.Enabled = chkModify.Enabled = chkCopy.Enabled = chkAnnotations.Enabled = false;
        }
    }
}
