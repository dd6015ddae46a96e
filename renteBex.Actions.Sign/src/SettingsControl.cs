using System;
using System.Windows.Forms;

namespace renteBex.Actions.Sign
{
	/// <summary>
	/// Settings panel of the Sign action: the certificate from the user's store, the page, the signature's
	/// rectangle in mm, the image with its fit mode and alignment, and the texts stored with the signature.
	/// </summary>
	public partial class SettingsControl : UserControl
	{
		public SettingsControl()
		{
			InitializeComponent();

			foreach (string s in CertificateExplorer.CertificateExplorer.GetCertificates())
			{
				comboBoxCertificates.Items.Add(s);
			}
		}

		private void radioButtonPage_CheckedChanged(object sender, EventArgs e)
		{
			textBoxPageNumber.Enabled = radioButtonSpecificPage.Checked;
		}

		private void buttonBrowseImage_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Images (*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tif|All files (*.*)|*.*";
				dialog.FileName = textBoxBrowseImage.Text;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					textBoxBrowseImage.Text = dialog.FileName;
			}
		}

		private void checkBoxHidden_CheckedChanged(object sender, EventArgs e)
		{
			// The placement controls only mean something for a visible signature.
			foreach (Control c in new Control[] { groupBoxPage, groupBoxPosition, groupBoxImage })
				c.Enabled = checkBoxHidden.Checked;
		}
	}
}
