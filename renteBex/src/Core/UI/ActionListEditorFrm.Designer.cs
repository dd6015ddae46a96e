namespace renteBex.Core.UI
{
    partial class ActionListEditorFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.actionSettingsControl1 = new renteBex.Core.UI.ActionSettingsControl();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // actionSettingsControl1
            //
            this.actionSettingsControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.actionSettingsControl1.Location = new System.Drawing.Point(8, 8);
            this.actionSettingsControl1.Name = "actionSettingsControl1";
            this.actionSettingsControl1.Size = new System.Drawing.Size(600, 380);
            this.actionSettingsControl1.TabIndex = 0;
            //
            // btnOk
            //
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(533, 396);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            //
            // ActionListEditorFrm
            //
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(616, 428);
            this.Controls.Add(this.actionSettingsControl1);
            this.Controls.Add(this.btnOk);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "ActionListEditorFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Actions";
            this.ResumeLayout(false);
        }

        #endregion

        private renteBex.Core.UI.ActionSettingsControl actionSettingsControl1;
        private System.Windows.Forms.Button btnOk;
    }
}
