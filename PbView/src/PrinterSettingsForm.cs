/*
 * Builds a fixed dialog in code: the settings control at the top, the usage control below it only
 * for the printer type, and OK and Cancel under both, with the client size following the stacked
 * bottoms. Printer fills the settings control from a printer, Usage passes usage in and out, and
 * Settings reads the edited values back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PbView.PbPrint;

namespace PbView
{
	/// <summary>
	/// Dialog around PrinterSettingsControl for one printer; for a printer of a print set
	/// (SettingsType.printer) the SettingsUsageControl below it says where each setting comes from.
	/// </summary>
	public class PrinterSettingsForm : Form
	{
		PrinterSettingsControl printerSettingsControl = new PrinterSettingsControl();
		SettingsUsageControl settingsUsageControl = new SettingsUsageControl();

		public PrinterSettingsForm(SettingsType type)
		{
			Text = "Printer Settings";
			printerSettingsControl.Type = type;
			printerSettingsControl.Location = new Point(0, 0);
			Controls.Add(printerSettingsControl);
			// y tracks the bottom of the stack, so each control and the buttons go below the one
			// before.
			int y = printerSettingsControl.Bottom;
			if (type == SettingsType.printer)
			{
				settingsUsageControl.ParentType = SettingsUsageControl.UsageParentType.pbPrinter;
				settingsUsageControl.Location = new Point(0, y);
				Controls.Add(settingsUsageControl);
				y = settingsUsageControl.Bottom;
			}
			Button buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.DialogResult = DialogResult.OK;
			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			int width = Math.Max(printerSettingsControl.Width, settingsUsageControl.Width);
			// Both buttons sit right-aligned, 85 units apart, 8 below the last control.
			buttonOk.Location = new Point(width - 170, y + 8);
			buttonCancel.Location = new Point(width - 85, y + 8);
			Controls.Add(buttonOk);
			Controls.Add(buttonCancel);
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			ClientSize = new Size(width, y + 40);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public PbPrinter Printer
		{
			set
			{
				// Only the settings control is loaded here; usage must be passed separately
				// through Usage.
				Text = "Printer Settings - " + value.PrinterName;
				printerSettingsControl.LoadFromPrinter(value);
			}
		}

		public PbPrinterSettingsUsage Usage
		{
			get { return settingsUsageControl.Usage; }
			set { settingsUsageControl.Usage = value; }
		}

		public PbPrinterSettings Settings
		{
			// The form writes nothing back to a PbPrinter; the values stay in the controls until
			// read here.
			get { return printerSettingsControl.Settings; }
		}
	}
}
