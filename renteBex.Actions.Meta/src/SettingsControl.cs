/*
 * Provides the editor for the metadata settings. Four text boxes for title, subject, author and
 * keywords are each paired with a button through a VariableExtension, which offers a fixed list of
 * variable names plus any names stored in app-domain data. A keep-metadata checkbox disables the
 * whole field panel while it is checked. The Meta* properties expose the controls' values directly
 * and serve as the storage the action reads and writes. DisableControls switches off the fields
 * named in a DisabledOptions list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NETCommon;
using renteBex.Actions.Meta.Properties;
using NETCommon.DataAccessLayer;
namespace renteBex.Actions.Meta
{
    public class SettingsControl : UserControl
    {
        private IContainer components;
        private Panel panel1;
        private CheckBox chkKeepMetadata;
        private Button btnKeywords;
        private Button btnAuthor;
        private Button btnSubject;
        private Button btnTitle;
        private Label labelKeywords;
        private TextBox txtKeywords;
        private Label labelAuthor;
        private TextBox txtAuthor;
        private Label labelSubject;
        private TextBox txtSubject;
        private Label labelTitle;
        private TextBox txtTitle;

        /// <summary>
        /// Each one links a single button to a single text box and offers variable names that are
        /// inserted with '%' as the separator.
        /// </summary>
        private VariableExtension veTitle;
        private VariableExtension veSubject;
        private VariableExtension veAuthor;
        private VariableExtension veKeywords;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnKeywords = new System.Windows.Forms.Button();
            this.btnAuthor = new System.Windows.Forms.Button();
            this.btnSubject = new System.Windows.Forms.Button();
            this.btnTitle = new System.Windows.Forms.Button();
            this.labelKeywords = new System.Windows.Forms.Label();
            this.txtKeywords = new System.Windows.Forms.TextBox();
            this.labelAuthor = new System.Windows.Forms.Label();
            this.txtAuthor = new System.Windows.Forms.TextBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.chkKeepMetadata = new System.Windows.Forms.CheckBox();
            this.veTitle = new NETCommon.VariableExtension();
            this.veSubject = new NETCommon.VariableExtension();
            this.veAuthor = new NETCommon.VariableExtension();
            this.veKeywords = new NETCommon.VariableExtension();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnKeywords);
            this.panel1.Controls.Add(this.btnAuthor);
            this.panel1.Controls.Add(this.btnSubject);
            this.panel1.Controls.Add(this.btnTitle);
            this.panel1.Controls.Add(this.labelKeywords);
            this.panel1.Controls.Add(this.txtKeywords);
            this.panel1.Controls.Add(this.labelAuthor);
            this.panel1.Controls.Add(this.txtAuthor);
            this.panel1.Controls.Add(this.labelSubject);
            this.panel1.Controls.Add(this.txtSubject);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Controls.Add(this.txtTitle);
            this.panel1.Name = "panel1";
            // 
            // btnKeywords
            // 
            resources.ApplyResources(this.btnKeywords, "btnKeywords");
            this.btnKeywords.Name = "btnKeywords";
            this.btnKeywords.UseVisualStyleBackColor = true;
            // 
            // btnAuthor
            // 
            resources.ApplyResources(this.btnAuthor, "btnAuthor");
            this.btnAuthor.Name = "btnAuthor";
            this.btnAuthor.UseVisualStyleBackColor = true;
            // 
            // btnSubject
            // 
            resources.ApplyResources(this.btnSubject, "btnSubject");
            this.btnSubject.Name = "btnSubject";
            this.btnSubject.UseVisualStyleBackColor = true;
            // 
            // btnTitle
            // 
            resources.ApplyResources(this.btnTitle, "btnTitle");
            this.btnTitle.Name = "btnTitle";
            this.btnTitle.UseVisualStyleBackColor = true;
            // 
            // labelKeywords
            // 
            resources.ApplyResources(this.labelKeywords, "labelKeywords");
            this.labelKeywords.Name = "labelKeywords";
            // 
            // txtKeywords
            // 
            resources.ApplyResources(this.txtKeywords, "txtKeywords");
            this.txtKeywords.Name = "txtKeywords";
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            this.labelAuthor.Name = "labelAuthor";
            // 
            // txtAuthor
            // 
            resources.ApplyResources(this.txtAuthor, "txtAuthor");
            this.txtAuthor.Name = "txtAuthor";
            // 
            // labelSubject
            // 
            resources.ApplyResources(this.labelSubject, "labelSubject");
            this.labelSubject.Name = "labelSubject";
            // 
            // txtSubject
            // 
            resources.ApplyResources(this.txtSubject, "txtSubject");
            this.txtSubject.Name = "txtSubject";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // txtTitle
            // 
            resources.ApplyResources(this.txtTitle, "txtTitle");
            this.txtTitle.Name = "txtTitle";
            // 
            // chkKeepMetadata
            // 
            resources.ApplyResources(this.chkKeepMetadata, "chkKeepMetadata");
            this.chkKeepMetadata.Name = "chkKeepMetadata";
            this.chkKeepMetadata.UseVisualStyleBackColor = true;
            this.chkKeepMetadata.CheckedChanged += new System.EventHandler(this.chkKeepMetadata_CheckedChanged);
            // 
            // veTitle
            // 
            this.veTitle.Button = this.btnTitle;
            this.veTitle.TextBox = this.txtTitle;
            this.veTitle.Variables = new string[] {
        "ORIG_TITLE",
        "ORIG_SUBJECT",
        "ORIG_AUTHOR",
        "ORIG_KEYWORDS",
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FILENAME"};
            this.veTitle.VariableSeparator = '%';
            this.veTitle.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.veTitle_AddingCustomVariables);
            // 
            // veSubject
            // 
            this.veSubject.Button = this.btnSubject;
            this.veSubject.TextBox = this.txtSubject;
            this.veSubject.Variables = new string[] {
        "ORIG_TITLE",
        "ORIG_SUBJECT",
        "ORIG_AUTHOR",
        "ORIG_KEYWORDS",
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FILENAME"};
            this.veSubject.VariableSeparator = '%';
            this.veSubject.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.veSubject_AddingCustomVariables);
            // 
            // veAuthor
            // 
            this.veAuthor.Button = this.btnAuthor;
            this.veAuthor.TextBox = this.txtAuthor;
            this.veAuthor.Variables = new string[] {
        "ORIG_TITLE",
        "ORIG_SUBJECT",
        "ORIG_AUTHOR",
        "ORIG_KEYWORDS",
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FILENAME"};
            this.veAuthor.VariableSeparator = '%';
            this.veAuthor.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.veAuthor_AddingCustomVariables);
            // 
            // veKeywords
            // 
            this.veKeywords.Button = this.btnKeywords;
            this.veKeywords.TextBox = this.txtKeywords;
            this.veKeywords.Variables = new string[] {
        "ORIG_TITLE",
        "ORIG_SUBJECT",
        "ORIG_AUTHOR",
        "ORIG_KEYWORDS",
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FILENAME"};
            this.veKeywords.VariableSeparator = '%';
            this.veKeywords.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.veKeywords_AddingCustomVariables);
            // 
            // SettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkKeepMetadata);
            this.Controls.Add(this.panel1);
            this.Name = "SettingsControl";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The checkbox handler is called once with null arguments, which it ignores, so that the
        /// panel's enabled state matches the checkbox's starting state.
        /// </summary>
        public SettingsControl()
        {
            try
            {
                InitializeComponent();
            }
            catch{}
            chkKeepMetadata_CheckedChanged(null, null);
        }

        private void chkKeepMetadata_CheckedChanged(object sender, EventArgs e)
        {
            // Checked means the existing metadata is kept, so the template fields are disabled.
            // Unchecking enables the panel again, but fields that DisableControls turned off stay
            // off, because those controls were disabled individually.
            panel1.Enabled = !chkKeepMetadata.Checked;
	    }

        #region Action-Specific

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so the value is not
        /// written into designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool MetaKeepExisting
        {
            get { return chkKeepMetadata.Checked; }
            set { chkKeepMetadata.Checked = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MetaTitle
        {
            get { return txtTitle.Text; }
            set { txtTitle.Text = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MetaSubject
        {
            get { return txtSubject.Text; }
            set { txtSubject.Text = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MetaAuthor
        {
            get { return txtAuthor.Text; }
            set { txtAuthor.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string MetaKeywords
        {
            get { return txtKeywords.Text; }
            set { txtKeywords.Text = value; }
        }
        #endregion

        /// <summary>
        /// Looks for the keys "title", "subject", "author", "keywords" and "keep-metadata" and
        /// disables the matching label, text box and button, or the checkbox. It never enables
        /// anything, and other keys are ignored.
        /// </summary>
        internal void DisableControls(DisabledOptions DisabledOptions)
        {
            if (DisabledOptions.Options.Contains("title"))
            {
                labelTitle.Enabled = txtTitle.Enabled = btnTitle.Enabled = false;
            }

            if (DisabledOptions.Options.Contains("subject"))
            {
                labelSubject.Enabled = txtSubject.Enabled = btnSubject.Enabled = false;
            }

            if (DisabledOptions.Options.Contains("author"))
            {
                labelAuthor.Enabled = txtAuthor.Enabled = btnAuthor.Enabled = false;
            }

            if (DisabledOptions.Options.Contains("keywords"))
            { 
                labelKeywords.Enabled = txtKeywords.Enabled = btnKeywords.Enabled = false;
            }

            if (DisabledOptions.Options.Contains("keep-metadata"))
            {
                chkKeepMetadata.Enabled = false;
            }

        }

        /// <summary>
        /// Supplies extra variable names from app-domain data stored under "ExtrVar.Names". If that
        /// data is missing, null is assigned. If it is not a string array, the failed cast is
        /// swallowed and e.Variables is left unchanged. The three handlers below do the same.
        /// </summary>
        private void veTitle_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] env = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                e.Variables = env;
            }
            catch
            {
            }
        }
        private void veSubject_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] env = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                e.Variables = env;
            }
            catch
            {
            }
        }
        private void veAuthor_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] env = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                e.Variables = env;
            }
            catch
            {
            }
        }
        private void veKeywords_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] env = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                e.Variables = env;
            }
            catch
            {
            }
        }
    }
}
