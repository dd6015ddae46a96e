/*
 * Captures a printer's job settings from the system print dialog into plain fields, writes them as
 * attributes of a single XML element in the file name.dmx, and reads them back with range checks.
 * ApplyTo is the way back: it pushes the fields onto PrinterSettings and PageSettings, both to
 * seed the dialog with earlier settings and for a print job. Save and Load wrap any failure in a
 * PbViewException naming the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PbView.PbHelpers;

namespace PbView.PbPrint
{
	/// <summary>
	/// Named device settings of a printer, taken from the printer dialog and kept as name.dmx under
	/// PbViewStorage.XmlFolder. Printing with them applies them to the job's printer settings.
	/// </summary>
	public class DevMode
	{
		string name = "";
		string printerName = "";
		/// <summary>
		/// Defaults for a new instance, matched by Load's fallbacks: one copy, the printer's
		/// default duplex, colour on.
		/// </summary>
		short copies = 1;
		bool collate;
		Duplex duplex = Duplex.Default;
		bool landscape;
		bool color = true;
		string paperName = "";
		/// <summary>
		/// Paper size as PaperSize reports it, in hundredths of an inch; 0 when the page settings
		/// had no paper size.
		/// </summary>
		int paperWidth;
		int paperHeight;
		string paperSource = "";
		int resolutionX;
		int resolutionY;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		static string GetPath(string name)
		{
			// The name goes straight into the file name, joined to the folder with a backslash, so
			// it must be valid as a file name.
			return PbViewStorage.XmlFolder + "\\" + name + ".dmx";
		}

		public static string[] GetDevModes()
		{
			List<string> names = new List<string>();
			// Empty when the folder does not exist yet; the names are the file names without .dmx.
			if (Directory.Exists(PbViewStorage.XmlFolder))
				foreach (string f in Directory.GetFiles(PbViewStorage.XmlFolder, "*.dmx"))
					names.Add(Path.GetFileNameWithoutExtension(f));
			return names.ToArray();
		}

		/// <summary>
		/// Shows the printer dialog for printerName, starting from initial when given. Returns null
		/// when the dialog is cancelled.
		/// </summary>
		public static DevMode FromPrinterDialog(string name, string printerName, DevMode initial, IntPtr owner)
		{
			PrinterSettings ps = new PrinterSettings();
			ps.PrinterName = printerName;
			// Earlier settings are applied first so the dialog opens showing them.
			if (initial != null)
				initial.ApplyTo(ps, ps.DefaultPageSettings);
			using (PrintDialog dlg = new PrintDialog())
			{
				dlg.PrinterSettings = ps;
				dlg.UseEXDialog = true;
				if (dlg.ShowDialog(Control.FromHandle(owner)) != DialogResult.OK)
					return null;
			}
			// The dialog writes its choices back into ps, so the fields are read from ps after it
			// closes.
			DevMode dm = new DevMode();
			dm.name = name;
			dm.printerName = ps.PrinterName;
			dm.copies = ps.Copies;
			dm.collate = ps.Collate;
			dm.duplex = ps.Duplex;
			PageSettings pg = ps.DefaultPageSettings;
			dm.landscape = pg.Landscape;
			dm.color = pg.Color;
			// Paper, tray and resolution keep their empty or 0 defaults when the page settings
			// lack them.
			if (pg.PaperSize != null)
			{
				dm.paperName = pg.PaperSize.PaperName;
				dm.paperWidth = pg.PaperSize.Width;
				dm.paperHeight = pg.PaperSize.Height;
			}
			if (pg.PaperSource != null)
				dm.paperSource = pg.PaperSource.SourceName;
			if (pg.PrinterResolution != null)
			{
				dm.resolutionX = pg.PrinterResolution.X;
				dm.resolutionY = pg.PrinterResolution.Y;
			}
			return dm;
		}

		/// <summary>
		/// Sets these device settings on a print job; paper, tray and resolution only where the
		/// printer offers them.
		/// </summary>
		internal void ApplyTo(PrinterSettings ps, PageSettings pg)
		{
			ps.Copies = copies;
			ps.Collate = collate;
			if (ps.CanDuplex)
				ps.Duplex = duplex;
			pg.Landscape = landscape;
			pg.Color = color;
			// Paper, tray and resolution are matched by name, or by X and Y, against what the
			// printer lists; with no match pg keeps its current value, and with several matches
			// the last one wins.
			foreach (PaperSize size in ps.PaperSizes)
				if (size.PaperName == paperName)
					pg.PaperSize = size;
			foreach (PaperSource src in ps.PaperSources)
				if (src.SourceName == paperSource)
					pg.PaperSource = src;
			foreach (PrinterResolution res in ps.PrinterResolutions)
				if (res.X == resolutionX && res.Y == resolutionY)
					pg.PrinterResolution = res;
		}

		public void Save()
		{
			// Writes under the current Name, replacing any file of that name.
			string path = GetPath(name);
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				XmlDocument xd = new XmlDocument();
				XmlElement e = xd.CreateElement("devmode-root");
				xd.AppendChild(e);
				XmlHelper.SetValue(xd, e, "name", name);
				XmlHelper.SetValue(xd, e, "printer-name", printerName);
				XmlHelper.SetValue(xd, e, "copies", copies);
				XmlHelper.SetValue(xd, e, "collate", collate);
				XmlHelper.SetValue(xd, e, "duplex", (int)duplex);
				XmlHelper.SetValue(xd, e, "landscape", landscape);
				XmlHelper.SetValue(xd, e, "color", color);
				XmlHelper.SetValue(xd, e, "paper-name", paperName);
				XmlHelper.SetValue(xd, e, "paper-width", paperWidth);
				XmlHelper.SetValue(xd, e, "paper-height", paperHeight);
				XmlHelper.SetValue(xd, e, "paper-source", paperSource);
				XmlHelper.SetValue(xd, e, "resolution-x", resolutionX);
				XmlHelper.SetValue(xd, e, "resolution-y", resolutionY);
				xd.Save(path);
			}
			catch (Exception ex)
			{
				throw new PbViewException("Cannot save: " + path, ex);
			}
		}

		/// <summary>
		/// Returns null when no device settings of that name are stored.
		/// </summary>
		public static DevMode Load(string name)
		{
			string path = GetPath(name);
			if (!File.Exists(path))
				return null;
			try
			{
				XmlDocument xd = new XmlDocument();
				xd.Load(path);
				// The name comes from the argument, not from the file's name attribute.
				XmlElement e = xd.DocumentElement;
				DevMode dm = new DevMode();
				dm.name = name;
				dm.printerName = XmlHelper.GetValue(e, "printer-name", "");
				dm.copies = (short)XmlHelper.GetValue(e, "copies", 1, 1, short.MaxValue);
				dm.collate = XmlHelper.GetValue(e, "collate", false);
				// Duplex values outside Duplex.Default to Duplex.Horizontal fall back to Default,
				// as copies outside 1 to short.MaxValue fall back to 1.
				dm.duplex = (Duplex)XmlHelper.GetValue(e, "duplex", (int)Duplex.Default, (int)Duplex.Default, (int)Duplex.Horizontal);
				dm.landscape = XmlHelper.GetValue(e, "landscape", false);
				dm.color = XmlHelper.GetValue(e, "color", true);
				dm.paperName = XmlHelper.GetValue(e, "paper-name", "");
				dm.paperWidth = XmlHelper.GetValue(e, "paper-width", 0, 0, 100000);
				dm.paperHeight = XmlHelper.GetValue(e, "paper-height", 0, 0, 100000);
				dm.paperSource = XmlHelper.GetValue(e, "paper-source", "");
				// Resolution accepts negative values down to -10 as well as positive ones;
				// anything else reads as 0.
				dm.resolutionX = XmlHelper.GetValue(e, "resolution-x", 0, -10, 100000);
				dm.resolutionY = XmlHelper.GetValue(e, "resolution-y", 0, -10, 100000);
				return dm;
			}
			catch (Exception ex)
			{
				throw new PbViewException("Cannot load: " + path, ex);
			}
		}
	}
}
