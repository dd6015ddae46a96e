using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NETCommon.Shell;

namespace renteBex.Actions.Stationery
{
	/// <summary>
	/// The PDFmdx set-up dialog: the template editor (RalveLia.MdxControl) on the stationery folder,
	/// its layouts limited to the names of the stationeries. The control saves the current template
	/// when the dialog closes.
	/// </summary>
	public class MdxForm : Form
	{
		private RalveLia.MdxControl mdxControl;

		public MdxForm()
		{
			mdxControl = new RalveLia.MdxControl();
			mdxControl.Dock = DockStyle.Fill;
			this.Text = "PDFmdx";
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.Controls.Add(mdxControl);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			string folder = renteBex.Core.Application.Current.Config.GetSolvedStationeryFolder();
			FileName.SafeCreateFolder(folder);

			List<string> names = new List<string>();
			foreach (Stationery stat in renteBex.Core.Application.Current.Stationeries)
				names.Add(stat.FormName);

			mdxControl.SetNames(folder, names.ToArray());
		}
	}
}
