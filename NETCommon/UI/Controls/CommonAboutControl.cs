/*
 * Builds an about page in code: a logo, product and version labels, two links and an activation
 * button at fixed positions. The constructor lays out the controls and reads the version from the
 * entry assembly. Init then sets the product name and link texts, keeping each link's target in
 * its Tag, and the shared click handler opens that target with Process.Start. SetLogo and
 * HideActivateButton change the page afterwards.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace NETCommon.UI.Controls
{
    /// <summary>
    /// The about page: logo, product name and version, web site and support links, and the
    /// activation button. The button decides nothing about licences; HideActivateButton sets
    /// whether it shows.
    /// </summary>
    public class CommonAboutControl : UserControl
    {
        private readonly PictureBox picLogo;
        private readonly Label lblProduct;
        private readonly Label lblVersion;
        private readonly LinkLabel lnkWeb;
        private readonly LinkLabel lnkSupport;
        private readonly Button btnActivate;

        public CommonAboutControl()
        {
            picLogo = new PictureBox { Location = new Point(8, 8), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom };
            lblProduct = new Label { Location = new Point(64, 8), AutoSize = true };
            // The bold font takes the family of the control's Font at construction time, so it
            // follows the font the control has then.
            lblProduct.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
            lblVersion = new Label { Location = new Point(64, 34), AutoSize = true };
            lnkWeb = new LinkLabel { Location = new Point(64, 60), AutoSize = true };
            lnkSupport = new LinkLabel { Location = new Point(64, 82), AutoSize = true };
            btnActivate = new Button { Location = new Point(64, 110), Size = new Size(100, 23), Text = "Activate" };
            lnkWeb.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);
            lnkSupport.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);

            Controls.Add(picLogo);
            Controls.Add(lblProduct);
            Controls.Add(lblVersion);
            Controls.Add(lnkWeb);
            Controls.Add(lnkSupport);
            Controls.Add(btnActivate);
            Size = new Size(360, 150);

            // With no entry assembly the version label stays empty.
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null)
                lblVersion.Text = "Version " + entry.GetName().Version;
        }

        /// <summary>
        /// Product name, web site address and support address (a mailto: link).
        /// </summary>
        public void Init(string productName, string webSite, string supportAddress)
        {
            lblProduct.Text = productName;
            lnkWeb.Text = webSite;
            lnkWeb.Tag = webSite;
            // A mailto: link shows only the address.
            string shown = supportAddress ?? "";
            if (shown.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
                shown = shown.Substring("mailto:".Length);
            lnkSupport.Text = shown;
            // Tag keeps the full address with its mailto: prefix, so a click opens the mail
            // program while the label shows only the bare address.
            lnkSupport.Tag = supportAddress;
        }

        public void SetLogo(Image logo)
        {
            picLogo.Image = logo;
        }

        /// <summary>
        /// The argument goes straight to Visible: true shows the button and false hides it.
        /// </summary>
        public void HideActivateButton(bool visible)
        {
            btnActivate.Visible = visible;
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A link whose Tag is empty or not a string does nothing. Any failure to start the
            // process is swallowed, so a click never throws.
            string target = ((Control)sender).Tag as string;
            if (string.IsNullOrEmpty(target))
                return;
            try
            {
                Process.Start(target);
            }
            catch
            {
            }
        }
    }
}
