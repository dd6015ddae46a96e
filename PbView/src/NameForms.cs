/*
 * Three small modal dialogs for choosing a name: NewName asks for a fresh device-settings name,
 * LoadXml picks one of the stored names, and SaveXml takes a typed or picked name to save under.
 * NameDialogs.AddButtons gives all three the same OK and Cancel pair, Enter and Escape keys, fixed
 * border and size, with the button row at a y each form passes in. Each dialog starts with OK
 * disabled and enables it once its input is usable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PbView
{
	/// <summary>
	/// Asks for the name under which new device settings of a printer are saved.
	/// </summary>
	class NewName : Form
	{
		TextBox textBoxName = new TextBox();
		Button buttonOk = new Button();

		public NewName(string printerName)
		{
			Text = "New Device Settings";
			Label label = new Label();
			label.Text = "Name of the device settings for " + printerName + ":";
			label.Location = new Point(12, 12);
			label.Size = new Size(300, 16);
			textBoxName.Location = new Point(12, 32);
			textBoxName.Width = 300;
			// OK needs non-blank text without characters invalid in a file name; the check runs on
			// the untrimmed text, while SettingsName returns it trimmed.
			textBoxName.TextChanged += delegate { buttonOk.Enabled = textBoxName.Text.Trim().Length > 0 && textBoxName.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0; };
			Controls.Add(label);
			Controls.Add(textBoxName);
			NameDialogs.AddButtons(this, buttonOk, 64);
			// Disabled after AddButtons so an empty name cannot be confirmed before any typing.
			buttonOk.Enabled = false;
		}

		public string SettingsName
		{
			get { return textBoxName.Text.Trim(); }
		}
	}

	/// <summary>
	/// Picks one of the stored names (watermarks, settings) to load.
	/// </summary>
	class LoadXml : Form
	{
		ListBox listBoxNames = new ListBox();
		Button buttonOk = new Button();

		public LoadXml(string title, string[] names)
		{
			Text = title;
			listBoxNames.Location = new Point(12, 12);
			listBoxNames.Size = new Size(300, 160);
			listBoxNames.Sorted = true;
			listBoxNames.Items.AddRange(names);
			listBoxNames.SelectedIndexChanged += delegate { buttonOk.Enabled = listBoxNames.SelectedItem != null; };
			// A double-click on an entry accepts it at once, like OK.
			listBoxNames.DoubleClick += delegate { if (listBoxNames.SelectedItem != null) DialogResult = DialogResult.OK; };
			Controls.Add(listBoxNames);
			NameDialogs.AddButtons(this, buttonOk, 184);
			buttonOk.Enabled = false;
		}

		public string SelectedFileName
		{
			// Empty string rather than null when nothing is selected.
			get { return listBoxNames.SelectedItem == null ? "" : listBoxNames.SelectedItem.ToString(); }
		}
	}

	/// <summary>
	/// Asks for the name to save under; the stored names are listed, and with confirmOverwrite an
	/// existing name is saved over only after a Yes.
	/// </summary>
	class SaveXml : Form
	{
		ListBox listBoxNames = new ListBox();
		TextBox textBoxName = new TextBox();
		Button buttonOk = new Button();
		string[] names;
		bool confirmOverwrite;

		public SaveXml(string title, string[] names, bool confirmOverwrite)
		{
			Text = title;
			this.names = names;
			this.confirmOverwrite = confirmOverwrite;
			listBoxNames.Location = new Point(12, 12);
			listBoxNames.Size = new Size(300, 130);
			listBoxNames.Sorted = true;
			listBoxNames.Items.AddRange(names);
			// Picking a stored name copies it into the text box, whose TextChanged then re-checks
			// OK.
			listBoxNames.SelectedIndexChanged += delegate { if (listBoxNames.SelectedItem != null) textBoxName.Text = listBoxNames.SelectedItem.ToString(); };
			textBoxName.Location = new Point(12, 150);
			textBoxName.Width = 300;
			textBoxName.TextChanged += delegate { buttonOk.Enabled = SelectedFileName.Length > 0 && SelectedFileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0; };
			Controls.Add(listBoxNames);
			Controls.Add(textBoxName);
			NameDialogs.AddButtons(this, buttonOk, 184);
			buttonOk.Enabled = false;
			// Overrides the OK result AddButtons set, so a click or Enter no longer closes the
			// form by itself; buttonOk_Click decides.
			buttonOk.DialogResult = DialogResult.None;
			buttonOk.Click += new EventHandler(buttonOk_Click);
		}

		/// <summary>
		/// Names are compared case-insensitively; answering No to the warning keeps the dialog open
		/// for another name. Without confirmOverwrite any valid name is accepted.
		/// </summary>
		void buttonOk_Click(object sender, EventArgs e)
		{
			if (confirmOverwrite)
				foreach (string n in names)
					if (n.ToLower() == SelectedFileName.ToLower() &&
						MessageBox.Show("\"" + SelectedFileName + "\" already exists. Do you want to overwrite it?", "Warning",
							MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
						return;
			DialogResult = DialogResult.OK;
		}

		public string SelectedFileName
		{
			get { return textBoxName.Text.Trim(); }
		}
	}

	static class NameDialogs
	{
		/// <summary>
		/// y is the top of the button row and the client area ends 35 pixels below it. The Cancel
		/// button is created here and held only by the form.
		/// </summary>
		internal static void AddButtons(Form form, Button buttonOk, int y)
		{
			Button buttonCancel = new Button();
			buttonOk.Text = "OK";
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.Location = new Point(156, y);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(237, y);
			form.Controls.Add(buttonOk);
			form.Controls.Add(buttonCancel);
			form.AcceptButton = buttonOk;
			form.CancelButton = buttonCancel;
			form.ClientSize = new Size(324, y + 35);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.CenterParent;
		}
	}
}
