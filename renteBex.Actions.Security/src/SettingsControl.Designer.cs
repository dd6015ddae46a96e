namespace renteBex.Actions.Security
{
    partial class SettingsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelUserPassword = new System.Windows.Forms.Label();
            this.txtUserPassword = new System.Windows.Forms.TextBox();
            this.labelOwnerPassword = new System.Windows.Forms.Label();
            this.txtOwnerPassword = new System.Windows.Forms.TextBox();
            this.groupPermissions = new System.Windows.Forms.GroupBox();
            this.chkPrint = new System.Windows.Forms.CheckBox();
            this.chkModify = new System.Windows.Forms.CheckBox();
            this.chkCopy = new System.Windows.Forms.CheckBox();
            this.chkAnnotations = new System.Windows.Forms.CheckBox();
            this.groupPermissions.SuspendLayout();
            this.SuspendLayout();
            //
            // labelUserPassword
            //
            this.labelUserPassword.AutoSize = true;
            this.labelUserPassword.Location = new System.Drawing.Point(8, 12);
            this.labelUserPassword.Name = "labelUserPassword";
            this.labelUserPassword.Text = "Password to open the document:";
            //
            // txtUserPassword
            //
            this.txtUserPassword.Location = new System.Drawing.Point(8, 30);
            this.txtUserPassword.Name = "txtUserPassword";
            this.txtUserPassword.PasswordChar = '*';
            this.txtUserPassword.Size = new System.Drawing.Size(260, 20);
            this.txtUserPassword.TabIndex = 0;
            //
            // labelOwnerPassword
            //
            this.labelOwnerPassword.AutoSize = true;
            this.labelOwnerPassword.Location = new System.Drawing.Point(8, 60);
            this.labelOwnerPassword.Name = "labelOwnerPassword";
            this.labelOwnerPassword.Text = "Password to change permissions:";
            //
            // txtOwnerPassword
            //
            this.txtOwnerPassword.Location = new System.Drawing.Point(8, 78);
            this.txtOwnerPassword.Name = "txtOwnerPassword";
            this.txtOwnerPassword.PasswordChar = '*';
            this.txtOwnerPassword.Size = new System.Drawing.Size(260, 20);
            this.txtOwnerPassword.TabIndex = 1;
            //
            // groupPermissions
            //
            this.groupPermissions.Controls.Add(this.chkPrint);
            this.groupPermissions.Controls.Add(this.chkModify);
            this.groupPermissions.Controls.Add(this.chkCopy);
            this.groupPermissions.Controls.Add(this.chkAnnotations);
            this.groupPermissions.Location = new System.Drawing.Point(8, 110);
            this.groupPermissions.Name = "groupPermissions";
            this.groupPermissions.Size = new System.Drawing.Size(260, 120);
            this.groupPermissions.TabIndex = 2;
            this.groupPermissions.TabStop = false;
            this.groupPermissions.Text = "Permissions";
            //
            // chkPrint
            //
            this.chkPrint.AutoSize = true;
            this.chkPrint.Location = new System.Drawing.Point(10, 20);
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.TabIndex = 0;
            this.chkPrint.Text = "Allow printing";
            //
            // chkModify
            //
            this.chkModify.AutoSize = true;
            this.chkModify.Location = new System.Drawing.Point(10, 44);
            this.chkModify.Name = "chkModify";
            this.chkModify.TabIndex = 1;
            this.chkModify.Text = "Allow changing the document";
            //
            // chkCopy
            //
            this.chkCopy.AutoSize = true;
            this.chkCopy.Location = new System.Drawing.Point(10, 68);
            this.chkCopy.Name = "chkCopy";
            this.chkCopy.TabIndex = 2;
            this.chkCopy.Text = "Allow copying text and images";
            //
            // chkAnnotations
            //
            this.chkAnnotations.AutoSize = true;
            this.chkAnnotations.Location = new System.Drawing.Point(10, 92);
            this.chkAnnotations.Name = "chkAnnotations";
            this.chkAnnotations.TabIndex = 3;
            this.chkAnnotations.Text = "Allow comments and form filling";
            //
            // SettingsControl
            //
            this.Controls.Add(this.labelUserPassword);
            this.Controls.Add(this.txtUserPassword);
            this.Controls.Add(this.labelOwnerPassword);
            this.Controls.Add(this.txtOwnerPassword);
            this.Controls.Add(this.groupPermissions);
            this.Name = "SettingsControl";
            this.Size = new System.Drawing.Size(280, 240);
            this.groupPermissions.ResumeLayout(false);
            this.groupPermissions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelUserPassword;
        private System.Windows.Forms.TextBox txtUserPassword;
        private System.Windows.Forms.Label labelOwnerPassword;
        private System.Windows.Forms.TextBox txtOwnerPassword;
        private System.Windows.Forms.GroupBox groupPermissions;
        private System.Windows.Forms.CheckBox chkPrint;
        private System.Windows.Forms.CheckBox chkModify;
        private System.Windows.Forms.CheckBox chkCopy;
        private System.Windows.Forms.CheckBox chkAnnotations;
    }
}
