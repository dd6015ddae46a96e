using System;
using System.Drawing;
using System.Windows.Forms;
using NETCommon.UI.Controls;

namespace renteBex.UI
{
    /// <summary>
    /// The client's about box (tray menu Info): product, version, web and support links.
    /// </summary>
    public class AboutFrm : Form
    {
        private readonly CommonAboutControl commonAboutControl1;
        private readonly Button btnOk;

        public AboutFrm()
        {
            commonAboutControl1 = new CommonAboutControl();
            commonAboutControl1.Location = new Point(8, 8);
            commonAboutControl1.Init("renteBex.NET", "http://www.vendor.example", "mailto:support@vendor.example");
            // Same rule as the general settings' about page.
            if (!renteBex.Core.Application.Current.IsProtected)
                commonAboutControl1.HideActivateButton(false);

            btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Size = new Size(75, 23);
            btnOk.Location = new Point(293, 166);

            Controls.Add(commonAboutControl1);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
            CancelButton = btnOk;
            Text = "renteBex.NET";
            ClientSize = new Size(376, 197);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
