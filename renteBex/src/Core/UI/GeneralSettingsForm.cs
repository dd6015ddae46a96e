/*
 * Edits the application's shared configuration in a settings dialog. The constructor copies folder
 * paths, SMTP settings and auto-start flags from Application.Current.Config into the controls.
 * btnOK_Click checks both folders, writes the values back and reloads stationeries, then sets
 * DialogResult.OK. The isService flag, given once to the constructor, disables the auto-start
 * checkboxes and skips every auto-start read and write. Other buttons open the two folders in the
 * shell, send a test email through the SMTP values as typed, and start service account
 * configuration.
 */
using System;
using System.Windows.Forms;
using renteBex.Actions;
using NETCommon.Shell;
using NETCommon.UI.Controls;
using NETCommon.UI.Utils;
using NETCommon.App;
using renteBex.Core.Properties;

namespace renteBex.Core.UI
{
    public partial class GeneralSettingsForm : Form
    {
        /// <summary>
        /// Must be set before the form loads; when true, OnLoad selects the last tab page, which
        /// holds the about control.
        /// </summary>
        public bool ShowInfo { get; set; }
        private bool isService;
        private bool isTS;

        public GeneralSettingsForm(bool isService)
        {
            InitializeComponent();

            ShowInfo = false;

            this.isService = isService;

            commonAboutControl1.Init("renteBex.NET-Server", "http://www.vendor.example", "mailto:support@vendor.example");
            commonAboutControl1.SetLogo(Resources.rentebex_server_logo_48);

            txtStationeryFolder.Text = Application.Current.Config.StationeryFolder;
            txtLogFolder.Text = Application.Current.Config.LogFolder;
            txtSMTPServer.Text = Application.Current.Config.SmtpServer;
            txtSMTPPort.Text = Application.Current.Config.SmtpPort.ToString();
            txtSMTPUser.Text = Application.Current.Config.SmtpUser;
            txtSMTPPassword.Text = Application.Current.Config.SmtpPassword;

            if (isService)
            {
                chkAutoStartApp.Enabled = false;
                chkAutoStartProcessing.Enabled = false;
            }
            else
            {
                chkAutoStartProcessing.Checked = Application.Current.Config.AutoStartProcessing;

                bool result = false;
                // GetAutoStart returns whether the setting could be read and puts the current
                // state in result; if it cannot be read, the checkbox is disabled rather than
                // shown unchecked.
                if (!NETCommon.App.NETApplication.GetAutoStart(true, ref result))
                {
                    chkAutoStartApp.Enabled = false;
                }
                else
                {
                    chkAutoStartApp.Checked = result;
                }
            }

            if (this.DesignMode)
                return;

            if (!Application.Current.IsProtected)
            {
                commonAboutControl1.HideActivateButton(false);
            }
        }

        private void fileFolderBrowserExtension1_FileFolderSelected(object sender, EventArgs e)
        {

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The service configuration button shows only when the application is installed as a
            // service.
            btnServiceConfiguration.Visible = Application.InstalledAsService;

            if (ShowInfo)
            {
                // Count - 1 picks the last page; with the four pages added in InitializeComponent,
                // that is index 3.
                customTabControl1.SelectedIndex = customTabControl1.TabPages.Count - 1;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string f = txtStationeryFolder.Text.Trim();
            // Only the stationery path has environment variables expanded. The expanded form is
            // checked and used to read files, while the typed text f is what gets stored, so a
            // value like %APPDATA%\Stationery stays as written in the config.
            string sf = Environment.ExpandEnvironmentVariables(f);
            if (!FileName.SafeFolderExists(sf))
            {
                AppMessageBox.DisplayWarning(Resources.strAccessStationeryFolder);
                txtStationeryFolder.Focus();
                return;
            }

            string lf = txtLogFolder.Text.Trim();
            // The log folder is checked and stored exactly as typed, after trimming.
            if (!FileName.SafeFolderExists(lf))
            {
                AppMessageBox.DisplayWarning(Resources.strAccessLogFolder);
                txtLogFolder.Focus();
                return;
            }

            // Auto-start is changed before any config value is written, so a failure here returns
            // with the config untouched.
            if (!isService)
            {
                if (!NETApplication.SetAutoStart(true, chkAutoStartApp.Checked, ""))
                {
                    AppMessageBox.DisplayWarning(Resources.strFailedToChangeAutostart);
                    return;
                }
            }

            int port = 0;
            // A non-numeric or empty port falls back to 25 without a warning; for example, "abc"
            // is saved as 25.
            if (!int.TryParse(txtSMTPPort.Text, out port))
            {
                port = 25;
            }

            Application.Current.Config.SmtpServer = txtSMTPServer.Text;
            Application.Current.Config.SmtpPort = port;
            Application.Current.Config.SmtpUser = txtSMTPUser.Text;
            Application.Current.Config.SmtpPassword = txtSMTPPassword.Text;
            Application.Current.Config.StationeryFolder = f;
            Application.Current.Config.LogFolder = lf;


            // Reloads the stationery set from the expanded folder with fresh defaults, so the new
            // folder takes effect before the dialog closes.
            Application.Current.Stationeries.ReadFiles(sf, Application.Current.Config.CreateStationeryDefaults());

            if (!isService)
            {
                Application.Current.Config.AutoStartProcessing = chkAutoStartProcessing.Checked;
            }

            // Closes the modal dialog with OK; each early return above instead leaves it open with
            // focus on the rejected field.
            DialogResult = DialogResult.OK;
        }


        private void btnOpenStat_Click(object sender, EventArgs e)
        {
            OpenFolder(txtStationeryFolder.Text);
        }

        private void btnOpenLog_Click(object sender, EventArgs e)
        {
            OpenFolder(txtLogFolder.Text);
        }

        private void OpenFolder(string f)
        {
            try
            {
                // Process.Start with a folder path opens it in the shell; the returned object is
                // disposed at once, and any exception, such as for a missing folder, is ignored.
                using (System.Diagnostics.Process.Start(f))
                {
                }
            }
            catch
            { }
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                // int.Parse throws on a non-numeric port, so unlike btnOK_Click there is no
                // fallback to 25; the exception reaches the catch and is reported as a failed
                // test.
                System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(txtSMTPServer.Text, int.Parse(txtSMTPPort.Text));
                // Credentials are attached only when a user name is entered.
                if (!string.IsNullOrEmpty(txtSMTPUser.Text))
                    client.Credentials = new System.Net.NetworkCredential(txtSMTPUser.Text, txtSMTPPassword.Text);
                
                // Uses the values currently in the boxes rather than the saved config, so settings
                // can be tested before OK is pressed.
                client.Send(txtTestFrom.Text, txtTestTo.Text, "Test", "test");

                AppMessageBox.DisplayMessage(Resources.strTestEmailSuccess);
            }
            catch (Exception ex)
            {
                AppMessageBox.DisplayError(Resources.strTestEmailFailed, ex);
            }
        }

        private void btnServiceConfiguration_Click(object sender, EventArgs e)
        {
            ProcessingFramework.Services.SCM.ConfigureServiceAccount("renteBexServer");
        }
    }
}
