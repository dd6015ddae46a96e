using System;
using System.Windows.Forms;

namespace renteBex.Actions.Stationery
{
	/// <summary>
	/// Chooses the alternate stationery file of a form: the PDF laid on pages whose orientation
	/// differs from the stationery's. OK writes it to Stat.AlternateFilePath ("" = none).
	/// </summary>
	public class AltStatForm : Form
	{
		private Label labelFile;
		private TextBox txtFile;
		private Button btnBrowse;
		private Button btnClear;
		private Button btnOK;
		private Button btnCancel;
		private Stationery stat;

		public AltStatForm()
		{
			InitializeComponent();
		}

		public Stationery Stat
		{
			get { return stat; }
			set
			{
				stat = value;
				txtFile.Text = stat != null ? stat.AlternateFilePath : "";
			}
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "PDF (*.pdf)|*.pdf";
				dlg.FileName = txtFile.Text;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					txtFile.Text = dlg.FileName;
			}
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			txtFile.Text = "";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (stat != null)
				stat.AlternateFilePath = txtFile.Text.Trim();
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			labelFile = new Label();
			txtFile = new TextBox();
			btnBrowse = new Button();
			btnClear = new Button();
			btnOK = new Button();
			btnCancel = new Button();
			this.SuspendLayout();

			labelFile.Text = "Stationery file for pages of the other orientation:";
			labelFile.Location = new System.Drawing.Point(12, 12);
			labelFile.Size = new System.Drawing.Size(400, 16);

			txtFile.Location = new System.Drawing.Point(12, 32);
			txtFile.Size = new System.Drawing.Size(330, 20);

			btnBrowse.Text = "...";
			btnBrowse.Location = new System.Drawing.Point(348, 31);
			btnBrowse.Size = new System.Drawing.Size(30, 22);
			btnBrowse.Click += new EventHandler(btnBrowse_Click);

			btnClear.Text = "X";
			btnClear.Location = new System.Drawing.Point(382, 31);
			btnClear.Size = new System.Drawing.Size(30, 22);
			btnClear.Click += new EventHandler(btnClear_Click);

			btnOK.Text = "OK";
			btnOK.Location = new System.Drawing.Point(256, 66);
			btnOK.Size = new System.Drawing.Size(75, 23);
			btnOK.Click += new EventHandler(btnOK_Click);

			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(337, 66);
			btnCancel.Size = new System.Drawing.Size(75, 23);

			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new System.Drawing.Size(424, 101);
			this.Controls.Add(labelFile);
			this.Controls.Add(txtFile);
			this.Controls.Add(btnBrowse);
			this.Controls.Add(btnClear);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Alternate orientation";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
