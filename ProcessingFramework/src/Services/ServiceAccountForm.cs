using System;
using System.Windows.Forms;

namespace ProcessingFramework.Services
{
    /// <summary>
    /// Defines a work service account form.
    /// </summary>
    internal class ServiceAccountForm : Form
    {
        /// <summary>
        /// Written into the password box when an existing custom account is loaded. If the box
        /// still holds this text on OK, a null password is sent so the stored password is kept.
        /// </summary>
        private const string dummyPassword = "~dummypassword12434";

        private System.ComponentModel.IContainer components;
        private RadioButton rLocalSystem;
        private RadioButton rCustom;
        private TextBox txtUserName;
        private Label labelUserName;
        private Label labelPassword;
        private TextBox txtPassword;
        private Label labelDomain;
        private TextBox txtDomain;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Label and text-box controls that are enabled only when the custom-account option is
        /// selected.
        /// </summary>
        private Control[] customs;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceAccountForm));
            this.rLocalSystem = new RadioButton();
            this.rCustom = new RadioButton();
            this.txtUserName = new TextBox();
            this.labelUserName = new Label();
            this.labelPassword = new Label();
            this.txtPassword = new TextBox();
            this.labelDomain = new Label();
            this.txtDomain = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // rLocalSystem
            // 
            resources.ApplyResources(this.rLocalSystem, "rLocalSystem");
            this.rLocalSystem.Name = "rLocalSystem";
            this.rLocalSystem.TabStop = true;
            this.rLocalSystem.UseVisualStyleBackColor = true;
            this.rLocalSystem.CheckedChanged += new EventHandler(this.rLocalSystem_CheckedChanged);
            // 
            // rCustom
            // 
            resources.ApplyResources(this.rCustom, "rCustom");
            this.rCustom.Name = "rCustom";
            this.rCustom.TabStop = true;
            this.rCustom.UseVisualStyleBackColor = true;
            this.rCustom.CheckedChanged += new EventHandler(this.rCustom_CheckedChanged);
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            // 
            // labelUserName
            // 
            resources.ApplyResources(this.labelUserName, "labelUserName");
            this.labelUserName.Name = "labelUserName";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // labelDomain
            // 
            resources.ApplyResources(this.labelDomain, "labelDomain");
            this.labelDomain.Name = "labelDomain";
            // 
            // txtDomain
            // 
            resources.ApplyResources(this.txtDomain, "txtDomain");
            this.txtDomain.Name = "txtDomain";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ServiceAccountForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labelDomain);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.rCustom);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.rLocalSystem);
            this.Controls.Add(this.txtUserName);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServiceAccountForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Gets or sets the service name of the work service for which you want to enter its account.
        /// </summary>
        public string ServiceName = "";

        /// <summary>
        /// At <see cref="ServiceAccountForm"/> creation.
        /// </summary>
        public ServiceAccountForm() : base()
        {
            this.InitializeComponent();
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            // OK has no automatic result, so the dialog stays open until btnOK_Click sets
            // DialogResult after a successful change.
            this.btnOK.DialogResult = DialogResult.None;
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.customs = new Control[] { this.labelUserName, this.txtUserName, this.labelDomain, this.txtDomain, this.labelPassword, this.txtPassword };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Loads current work service account
            try
            {
                // If the account cannot be read, the exception is caught below, loading stops
                // silently and the fields keep their designer defaults.
                using (ProcessingFramework.Services.SCM scm = new ProcessingFramework.Services.SCM())
                {
                    string account = scm.GetServiceAccount(this.ServiceName);

                    if (account.ToLower() == "localsystem")
                    {
                        this.rCustom.Checked = false;
                        this.rLocalSystem.Checked = true;
                    }
                    else
                    {
                        this.rCustom.Checked = true;
                        this.rLocalSystem.Checked = false;

                        int pos = account.IndexOf('\\');

                        if (pos >= 0)
                        {
                            this.txtUserName.Text = account.Substring(pos + 1);
                            this.txtDomain.Text = account.Substring(0, pos);
                        }
                        else
                        {
                            pos = account.IndexOf('@');

                            if (pos >= 0)
                            {
                                this.txtDomain.Text = account.Substring(pos + 1);
                                this.txtUserName.Text = account.Substring(0, pos);
                            }
                        }

                        this.txtPassword.Text = dummyPassword;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Enables/disables form input controls.
        /// </summary>
        /// <param name="enable">specifies whether it should be enable or disable form input controls.</param>
        private void EnableCustomControls(bool enable)
        {
            // Called from both radio-button handlers so the custom fields follow whichever option
            // is selected.
            foreach (Control c in this.customs)
                c.Enabled = enable;
        }

        #region Event Handlers

        private void rLocalSystem_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableCustomControls(!this.rLocalSystem.Checked);
        }

        private void rCustom_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableCustomControls(this.rCustom.Checked);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string user = this.rCustom.Checked ? this.txtUserName.Text : "LocalSystem";
                string pass = this.rCustom.Checked ? this.txtPassword.Text : "";
                string domain = "";

                if (this.rCustom.Checked)
                {
                    domain = txtDomain.Text.Trim();

                    // An empty domain becomes ".", so user "svc" is saved as ".\svc", which
                    // ChangeServiceAccount trims back to "svc" when granting the logon right.
                    if (string.IsNullOrEmpty(domain))
                        domain = ".";
                }

                if (user != "LocalSystem")
                {
                    user = string.Format("{0}\\{1}", domain, user);

                    // An unchanged dummy password becomes null, so the existing password stays in
                    // place.
                    if (pass == dummyPassword)
                        pass = null;
                }

                using (ProcessingFramework.Services.SCM scm = new ProcessingFramework.Services.SCM())
                {
                    // On failure the dialog shows an error and stays open so the user can correct
                    // the input.
                    if (!scm.ChangeServiceAccount(this.ServiceName, user, pass))
                    {
                        MessageBox.Show(Properties.Resources.strErrorChangeAccount, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                this.DialogResult = DialogResult.OK;
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Resources.strErrorChangeAccount, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Keeps the dialog open after an unexpected error instead of closing it with a
                // result.
                this.DialogResult = DialogResult.None;
            }
        }

        #endregion

    }
}
