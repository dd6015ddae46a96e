/*
 * A WinForms user control that holds two optional PDF paths, one to insert before the target and
 * one to append after it. Each path has a checkbox, a text box and a browse button joined by a
 * FileFolderBrowserExtension with a PDF filter. The checkbox state decides whether its text box
 * and button are enabled. Each checkbox handler then calls DisableClientActions, so any disabled
 * options override that state. Public properties expose the checkbox values and the trimmed text
 * that MergeAction reads and writes.
 */
namespace renteBex.Actions.Merge
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public class SettingsControl : UserControl
    {
        #region Member Variables
        private IContainer components;
        private TextBox txtInsert;
        private CheckBox chkInsert;
        private CheckBox chkAppend;
        private TextBox txtAppend;
        private Button btnInsert;
        private Button btnAppend;
        private NETCommon.FileFolderBrowserExtension fdInsert;
        private NETCommon.FileFolderBrowserExtension fdAppend;
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.txtInsert = new System.Windows.Forms.TextBox();
            this.chkInsert = new System.Windows.Forms.CheckBox();
            this.chkAppend = new System.Windows.Forms.CheckBox();
            this.txtAppend = new System.Windows.Forms.TextBox();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnAppend = new System.Windows.Forms.Button();
            this.fdInsert = new NETCommon.FileFolderBrowserExtension();
            this.fdAppend = new NETCommon.FileFolderBrowserExtension();
            this.SuspendLayout();
            // 
            // txtInsert
            // 
            this.txtInsert.AccessibleDescription = null;
            this.txtInsert.AccessibleName = null;
            resources.ApplyResources(this.txtInsert, "txtInsert");
            this.txtInsert.BackgroundImage = null;
            this.txtInsert.Font = null;
            this.txtInsert.Name = "txtInsert";
            // 
            // chkInsert
            // 
            this.chkInsert.AccessibleDescription = null;
            this.chkInsert.AccessibleName = null;
            resources.ApplyResources(this.chkInsert, "chkInsert");
            this.chkInsert.BackgroundImage = null;
            this.chkInsert.Font = null;
            this.chkInsert.Name = "chkInsert";
            this.chkInsert.UseVisualStyleBackColor = true;
            this.chkInsert.CheckedChanged += new System.EventHandler(this.chkInsert_CheckedChanged);
            // 
            // chkAppend
            // 
            this.chkAppend.AccessibleDescription = null;
            this.chkAppend.AccessibleName = null;
            resources.ApplyResources(this.chkAppend, "chkAppend");
            this.chkAppend.BackgroundImage = null;
            this.chkAppend.Font = null;
            this.chkAppend.Name = "chkAppend";
            this.chkAppend.UseVisualStyleBackColor = true;
            this.chkAppend.CheckedChanged += new System.EventHandler(this.chkAppend_CheckedChanged);
            // 
            // txtAppend
            // 
            this.txtAppend.AccessibleDescription = null;
            this.txtAppend.AccessibleName = null;
            resources.ApplyResources(this.txtAppend, "txtAppend");
            this.txtAppend.BackgroundImage = null;
            this.txtAppend.Font = null;
            this.txtAppend.Name = "txtAppend";
            this.txtAppend.TextChanged += new System.EventHandler(this.txtAppend_TextChanged);
            // 
            // btnInsert
            // 
            this.btnInsert.AccessibleDescription = null;
            this.btnInsert.AccessibleName = null;
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.BackgroundImage = null;
            this.btnInsert.Font = null;
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.UseVisualStyleBackColor = true;
            // 
            // btnAppend
            // 
            this.btnAppend.AccessibleDescription = null;
            this.btnAppend.AccessibleName = null;
            resources.ApplyResources(this.btnAppend, "btnAppend");
            this.btnAppend.BackgroundImage = null;
            this.btnAppend.Font = null;
            this.btnAppend.Name = "btnAppend";
            this.btnAppend.UseVisualStyleBackColor = true;
            // 
            // fdInsert
            // 
            this.fdInsert.Button = this.btnInsert;
            this.fdInsert.Filter = "PDF (*.PDF)|*.PDF";
            this.fdInsert.TextBox = this.txtInsert;
            this.fdInsert.Type = NETCommon.FileFolderBrowserExtensionType.OpenFile;
            this.fdInsert.FileFolderSelected += new System.EventHandler(this.fdInsert_FileFolderSelected);
            // 
            // fdAppend
            // 
            this.fdAppend.Button = this.btnAppend;
            this.fdAppend.Filter = "PDF (*.PDF)|*.PDF";
            this.fdAppend.TextBox = this.txtAppend;
            this.fdAppend.Type = NETCommon.FileFolderBrowserExtensionType.OpenFile;
            this.fdAppend.FileFolderSelected += new System.EventHandler(this.fdAppend_FileFolderSelected);
            // 
            // SettingsControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnAppend);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.chkAppend);
            this.Controls.Add(this.txtAppend);
            this.Controls.Add(this.chkInsert);
            this.Controls.Add(this.txtInsert);
            this.Name = "SettingsControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Properties
        /// <summary>
        /// Stays null until DisableControls is called; while it is null, DisableClientActions does
        /// nothing.
        /// </summary>
        internal DisabledOptions DisabledOptions { get; set; }
        #endregion

        #region Constructor
        public SettingsControl()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception)
            {
                
                //we get a design time error here...
            }

            DisabledOptions = null;

            // Running both handlers once brings the enabled state of each text box and button in
            // line with its checkbox as it stands after initialization.
            chkInsert_CheckedChanged(chkInsert, System.EventArgs.Empty);
            chkAppend_CheckedChanged(chkAppend, System.EventArgs.Empty);
        }
        #endregion

        #region Client Features
        /// <summary>
        /// Stores the given options, even null, which stops later reapplication by
        /// DisableClientActions. It then disables each control whose key appears and never
        /// re-enables anything. Example: Options contains "insertfile", so txtInsert and btnInsert
        /// become disabled even while chkInsert is checked.
        /// </summary>
        internal void DisableControls(DisabledOptions DisabledOptions)
        {
            this.DisabledOptions = DisabledOptions;
            #region Hide options according to the parameters
            //Hide options according to the parameters
            if (this.DisabledOptions == null)
            {
                return;
            }

            if (this.DisabledOptions.Options.Contains("enableinsert"))
            {
                chkInsert.Enabled = false;
            }
            
            if (this.DisabledOptions.Options.Contains("insertfile"))
            {
                txtInsert.Enabled = false;
                btnInsert.Enabled = false;
            }
            
            if (this.DisabledOptions.Options.Contains("enableappend"))
            {
                chkAppend.Enabled = false;
            }
            
            if (this.DisabledOptions.Options.Contains("appendfile"))
            {
                txtAppend.Enabled = false;
                btnAppend.Enabled = false;
            }
            #endregion
        }
        #endregion

        #region Public properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool InsertEnabled
        {
            get { return chkInsert.Checked; }
            set { chkInsert.Checked = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InsertFilePath
        {
            // The getter trims, so leading or trailing spaces never reach the file-existence
            // checks; the setter stores the text as given.
            get { return txtInsert.Text.Trim(); }
            set { txtInsert.Text = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AppendEnabled
        {
            get { return chkAppend.Checked; }
            set { chkAppend.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string AppendFilePath
        {
            get { return txtAppend.Text.Trim(); }
            set { txtAppend.Text = value; }
        }
        #endregion

        #region Event Handling - overriding

        internal void DisableClientActions()
        {
            if (DisabledOptions!=null)
            {
                DisableControls(DisabledOptions);
            }
        }

        #region UI Event Handling
        private void txtAppend_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void chkAppend_CheckedChanged(object sender, System.EventArgs e)
        {
            // The checkbox first sets the enabled state of its text box and button, then the
            // disabled options run. If the order were reversed, checking the box would re-enable a
            // control the options had disabled.
            btnAppend.Enabled = txtAppend.Enabled = chkAppend.Checked;
            this.DisableClientActions();
        }

        private void fdInsert_FileFolderSelected(object sender, System.EventArgs e)
        {

        }

        private void fdAppend_FileFolderSelected(object sender, System.EventArgs e)
        {

        }

        private void chkInsert_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same order as the append handler: checkbox state first, then the disabled options,
            // so a disabled key wins over a checked box.
            btnInsert.Enabled = txtInsert.Enabled = chkInsert.Checked;
            DisableClientActions();
        }
        #endregion
        #endregion
    }
}
