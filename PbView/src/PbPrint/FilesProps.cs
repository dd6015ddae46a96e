/*
 * Dialog for a print set made of listed files: the constructor builds a fixed layout, fills it
 * from an existing PbFiles or with defaults for a new one, and wires the buttons. The caller reads
 * the result through the internal properties after OK; only printer settings are written straight
 * into the PbPrinters objects passed in, from the Settings button. EnableOK runs after each change
 * to the name or the file list and keeps OK disabled until the entry is valid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PbView.PbPrint
{
	/// <summary>
	/// Dialog for creating or editing a print set of listed files, the counterpart of FolderProps;
	/// a null files set means a new entry.
	/// </summary>
	public class FilesProps : Form
	{
		TextBox textBoxName = new TextBox();
		ListBox listBoxFiles = new ListBox();
		Button buttonAdd = new Button();
		Button buttonRemove = new Button();
		ComboBox comboBoxPriority = new ComboBox();
		TextBox textBoxPass = new TextBox();
		CheckBox checkBoxEnabled = new CheckBox();
		CheckedListBox checkedListBoxPrinters = new CheckedListBox();
		Button buttonSettings = new Button();
		Button buttonOk = new Button();
		/// <summary>
		/// Names of the existing print sets, checked by EnableOK so a name does not clash.
		/// </summary>
		string[] names;
		/// <summary>
		/// The set being edited, or null for a new one.
		/// </summary>
		PbFiles files;
		PbPrinters printers;

		public FilesProps(string name, string[] names, PbFiles files, PbPrinters printers)
		{
			this.names = names;
			this.files = files;
			this.printers = printers;
			Text = "Files";
			int y = 12;
			// Rows stack downward from y by the given height; list boxes get that height minus 6,
			// while text and combo boxes keep their own.
			AddRow("Name:", textBoxName, ref y, 24);
			AddRow("Files:", listBoxFiles, ref y, 110);
			// MultiExtended lets Remove take several files at once with Shift or Ctrl.
			listBoxFiles.SelectionMode = SelectionMode.MultiExtended;
			buttonAdd.Text = "Add...";
			buttonAdd.Location = new Point(372, listBoxFiles.Top);
			buttonRemove.Text = "Remove";
			buttonRemove.Location = new Point(372, listBoxFiles.Top + 28);
			Controls.Add(buttonAdd);
			Controls.Add(buttonRemove);
			AddRow("Priority:", comboBoxPriority, ref y, 28);
			comboBoxPriority.DropDownStyle = ComboBoxStyle.DropDownList;
			AddRow("PDF password:", textBoxPass, ref y, 28);
			textBoxPass.UseSystemPasswordChar = true;
			checkBoxEnabled.Text = "Enabled";
			checkBoxEnabled.Location = new Point(110, y);
			Controls.Add(checkBoxEnabled);
			y += 28;
			AddRow("Printers:", checkedListBoxPrinters, ref y, 100);
			buttonSettings.Text = "Settings...";
			buttonSettings.Location = new Point(372, checkedListBoxPrinters.Top);
			buttonSettings.Enabled = false;
			Controls.Add(buttonSettings);
			NameDialogsButtons(y);

			foreach (PbPrinter printer in printers.Printers)
				checkedListBoxPrinters.Items.Add(printer.PrinterName);
			foreach (string str in Enum.GetNames(typeof(PbPrintSet.Priorities)))
				comboBoxPriority.Items.Add(str);
			textBoxName.Text = name;
			if (files == null)
			{
				// A new set starts enabled, at the third priority name in enum order.
				comboBoxPriority.SelectedIndex = 2;
				checkBoxEnabled.Checked = true;
			}
			else
			{
				listBoxFiles.Items.AddRange(files.Files);
				// Setting Text on a DropDownList selects the item with that name.
				comboBoxPriority.Text = files.Priority.ToString();
				checkBoxEnabled.Checked = files.Enabled;
				textBoxPass.Text = files.PDFPassword;
				// A printer is ticked when the set lists it under the same name, ignoring case,
				// and marks it Selected.
				for (int i = 0; i < checkedListBoxPrinters.Items.Count; i++)
					foreach (PbPrinter printer in files.Printers.Printers)
						if (printer.PrinterName.ToLower() == checkedListBoxPrinters.Items[i].ToString().ToLower() && printer.Selected)
							checkedListBoxPrinters.SetItemChecked(i, true);
			}

			textBoxName.TextChanged += delegate { EnableOK(); };
			buttonAdd.Click += new EventHandler(buttonAdd_Click);
			buttonRemove.Click += delegate
			{
				// Selected items are copied first because removing them changes SelectedItems
				// while it is being walked.
				List<object> selected = new List<object>();
				foreach (object o in listBoxFiles.SelectedItems)
					selected.Add(o);
				foreach (object o in selected)
					listBoxFiles.Items.Remove(o);
				EnableOK();
			};
			checkedListBoxPrinters.SelectedIndexChanged += delegate { buttonSettings.Enabled = checkedListBoxPrinters.SelectedIndex >= 0; };
			buttonSettings.Click += new EventHandler(buttonSettings_Click);
			EnableOK();
		}

		void AddRow(string text, Control c, ref int y, int height)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(12, y + 3);
			label.Size = new Size(95, 16);
			c.Location = new Point(110, y);
			c.Width = 255;
			// TextBox and ComboBox size their own height, so only other controls are stretched to
			// the row.
			if (!(c is TextBox) && !(c is ComboBox))
				c.Height = height - 6;
			Controls.Add(label);
			Controls.Add(c);
			y += height;
		}

		void NameDialogsButtons(int y)
		{
			Button buttonCancel = new Button();
			buttonOk.Text = "OK";
			buttonOk.DialogResult = DialogResult.OK;
			// OK and Cancel sit 8 pixels below the last row, with Cancel lined up under the Add
			// and Settings buttons at x 372.
			buttonOk.Location = new Point(291, y + 8);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(372, y + 8);
			Controls.Add(buttonOk);
			Controls.Add(buttonCancel);
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			ClientSize = new Size(460, y + 42);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// OK needs a valid name not used by another set, and at least one file.
		/// </summary>
		void EnableOK()
		{
			// Example: editing the set "Daily" while names holds "daily" leaves OK on, since the
			// clash is with the set's own name; for a new set the same name disables it.
			string name = textBoxName.Text.Trim().ToLower();
			bool ok = name.Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && listBoxFiles.Items.Count > 0;
			if (ok)
				foreach (string str in names)
					if (str.ToLower() == name && (files == null || files.PrintSetName.ToLower() != name))
						ok = false;
			buttonOk.Enabled = ok;
		}

		void buttonAdd_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "PDF files|*.pdf|All files|*.*";
				dlg.Multiselect = true;
				// Chosen files are appended as they are, so the same file can be listed twice.
				if (dlg.ShowDialog() == DialogResult.OK)
					listBoxFiles.Items.AddRange(dlg.FileNames);
			}
			EnableOK();
		}

		void buttonSettings_Click(object sender, EventArgs e)
		{
			// Settings are edited on the PbPrinter object held in printers and stored there only
			// when that dialog returns OK, independent of this form's OK or Cancel.
			PbPrinter printer = printers.GetPrinter(checkedListBoxPrinters.SelectedItem.ToString());
			PrinterSettingsForm f = new PrinterSettingsForm(SettingsType.printer);
			f.Printer = printer;
			f.Usage = printer.SettingsUsage;
			if (f.ShowDialog() == DialogResult.OK)
			{
				printer.PbSettings = f.Settings;
				printer.SettingsUsage = f.Usage;
			}
		}

		/// <summary>
		/// Returns the name untrimmed, although EnableOK checked the trimmed text.
		/// </summary>
		internal string FolderName
		{
			get { return textBoxName.Text; }
		}

		internal string[] Files
		{
			get
			{
				List<string> list = new List<string>();
				foreach (object o in listBoxFiles.Items)
					list.Add(o.ToString());
				return list.ToArray();
			}
		}

		internal PbPrintSet.Priorities Priority
		{
			// Parses the chosen item's text back into the enum, since the combo lists the enum
			// names.
			get { return (PbPrintSet.Priorities)Enum.Parse(typeof(PbPrintSet.Priorities), comboBoxPriority.SelectedItem.ToString()); }
		}

		internal string Password
		{
			get { return textBoxPass.Text; }
		}

		internal bool ItemEnabled
		{
			get { return checkBoxEnabled.Checked; }
		}

		/// <summary>
		/// Names of the ticked printers, in list order.
		/// </summary>
		internal string[] SelectedPrinters
		{
			get
			{
				List<string> pr = new List<string>();
				foreach (object o in checkedListBoxPrinters.CheckedItems)
					pr.Add(o.ToString());
				return pr.ToArray();
			}
		}
	}
}
