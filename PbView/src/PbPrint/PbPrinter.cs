/*
 * PrintPDF picks the page indexes with GetPages and copies the chosen settings onto a
 * PrintDocument in SetupJob. Then, for each sheet the print event asks for, PrintSheet lays out
 * cells and PrintPage draws one page per cell, followed by the text and image watermarks. Every
 * setting read goes through From, which picks this printer's or the parent set's settings, and
 * through Device, which skips the setting so the device default stays. Millimetre values become
 * hundredths of an inch with Hundredths before layout. The sheet counter next is shared by the
 * BeginPrint and PrintPage handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace PbView.PbPrint
{
	/// <summary>
	/// One installed printer with its own print settings and the usage that says, per setting,
	/// whether the printer's settings, the parent print set's settings or the device's default
	/// apply. PrintPDF renders the pages of PDFDocument onto a PrintDocument for this printer.
	/// Lengths in the settings are millimetres; the print graphics works in hundredths of an inch.
	/// </summary>
	public class PbPrinter : IComparable
	{
		string printerName;
		bool selected;
		PbPrinterSettings pbSettings = new PbPrinterSettings();
		PbPrinterSettingsUsage settingsUsage = new PbPrinterSettingsUsage();
		PbPrintSet parentSet;
		/// <summary>
		/// Must be set before PrintPDF; with null or a document of no pages, nothing prints.
		/// </summary>
		PbViewDoc pdfDocument;

		public PbPrinter(string printerName)
		{
			this.printerName = printerName;
		}

		public string PrinterName
		{
			get { return printerName; }
		}

		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}

		public PbPrinterSettings PbSettings
		{
			get { return pbSettings; }
			set { pbSettings = value; }
		}

		public PbPrinterSettingsUsage SettingsUsage
		{
			get { return settingsUsage; }
			set { settingsUsage = value; }
		}

		public PbPrintSet ParentSet
		{
			get { return parentSet; }
			set { parentSet = value; }
		}

		public PbViewDoc PDFDocument
		{
			get { return pdfDocument; }
			set { pdfDocument = value; }
		}

		/// <summary>
		/// Each call builds fresh PrinterSettings aimed at this printer, so PaperSizes and
		/// PaperSources query the device again every time they are read.
		/// </summary>
		PrinterSettings NewPrinterSettings()
		{
			PrinterSettings ps = new PrinterSettings();
			ps.PrinterName = printerName;
			return ps;
		}

		public PaperSize[] PaperSizes
		{
			get
			{
				List<PaperSize> sizes = new List<PaperSize>();
				foreach (PaperSize size in NewPrinterSettings().PaperSizes)
					sizes.Add(size);
				return sizes.ToArray();
			}
		}

		public PaperSource[] PaperSources
		{
			get
			{
				List<PaperSource> sources = new List<PaperSource>();
				foreach (PaperSource source in NewPrinterSettings().PaperSources)
					sources.Add(source);
				return sources.ToArray();
			}
		}

		/// <summary>
		/// Orders printers by name with the culture-sensitive string comparison; obj must be a
		/// non-null PbPrinter, or the cast or field access throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			return printerName.CompareTo(((PbPrinter)obj).printerName);
		}

		/// <summary>
		/// Page setup of this printer: paper, tray, orientation and margins go back into PbSettings.
		/// </summary>
		public void ShowPrinterPageSetup()
		{
			// Paper, orientation and margins come from PbSettings directly, not through From, so
			// the dialog shows this printer's own values whatever the usage says.
			PageSettings pg = new PageSettings(NewPrinterSettings());
			ApplyPaper(pg.PrinterSettings, pg, pbSettings);
			pg.Landscape = pbSettings.Landscape;
			// Margins takes whole hundredths of an inch, so 25.4 mm becomes 100 and 10 mm becomes
			// 39.
			pg.Margins = new Margins(Hundredths(pbSettings.Margins.Left), Hundredths(pbSettings.Margins.Right),
				Hundredths(pbSettings.Margins.Top), Hundredths(pbSettings.Margins.Bottom));
			using (PageSetupDialog dlg = new PageSetupDialog())
			{
				dlg.PageSettings = pg;
				dlg.EnableMetric = true;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// Values are copied back only on OK; Cancel leaves PbSettings untouched.
					pbSettings.PaperSize = pg.PaperSize;
					// With no paper source reported, the stored tray name is kept.
					if (pg.PaperSource != null)
						pbSettings.PaperTray = pg.PaperSource.SourceName;
					pbSettings.Landscape = pg.Landscape;
					pbSettings.Margins = new PbMargins(Mm(pg.Margins.Left), Mm(pg.Margins.Right), Mm(pg.Margins.Top), Mm(pg.Margins.Bottom));
				}
			}
		}

		static int Hundredths(float mm)
		{
			// Rounds to whole hundredths: 10 mm gives 10 * 100 / 25.4 = 39.37, so 39.
			return (int)Math.Round(mm * 100f / 25.4f);
		}

		static float Mm(float hundredths)
		{
			// No rounding here, so 39 hundredths gives 9.906 mm; a page setup round trip can move
			// a margin by up to half a hundredth of an inch, 0.127 mm.
			return hundredths * 25.4f / 100f;
		}

		/// <summary>
		/// The settings a setting type is taken from: the parent set's when the usage says so and
		/// there is a parent set, else this printer's own.
		/// </summary>
		PbPrinterSettings From(PbPrinterSettingsUsage.SettingType type)
		{
			// Without a parent set, a printset usage falls back to this printer's settings; device
			// usage also returns the own settings, so callers test Device separately.
			if (parentSet != null && settingsUsage.GetUsage(type) == PbPrinterSettingsUsage.SettingUsage.printset)
				return parentSet.PbSettings;
			return pbSettings;
		}

		/// <summary>
		/// True when the setting is left to the printer device's own default.
		/// </summary>
		bool Device(PbPrinterSettingsUsage.SettingType type)
		{
			// A type with no stored usage counts as printer, so this is then false.
			return settingsUsage.GetUsage(type) == PbPrinterSettingsUsage.SettingUsage.device;
		}

		static void ApplyPaper(PrinterSettings ps, PageSettings pg, PbPrinterSettings s)
		{
			// A null PaperSize leaves the page's paper unchanged.
			if (s.PaperSize != null)
			{
				PaperSize found = null;
				// Names compare case-insensitively through ToLower; with several matches the last
				// one wins, and with none the stored PaperSize object is assigned as it is.
				foreach (PaperSize size in ps.PaperSizes)
					if (size.PaperName.ToLower() == s.PaperSize.PaperName.ToLower())
						found = size;
				pg.PaperSize = found != null ? found : s.PaperSize;
			}
		}

		/// <summary>
		/// Zero-based indexes of the pages to print: the selected pages ("1-3;5", one-based, ',' or
		/// ';' between parts; empty means all), then odd or even pages only, then reversed.
		/// </summary>
		internal List<int> GetPages(int pageCount)
		{
			List<int> pages = new List<int>();
			string list = From(PbPrinterSettingsUsage.SettingType.pages).SelectedPages;
			// Device usage for pages, or a null or blank list, selects every index from 0 to
			// pageCount - 1.
			if (Device(PbPrinterSettingsUsage.SettingType.pages) || list == null || list.Trim().Length == 0)
			{
				for (int i = 0; i < pageCount; i++)
					pages.Add(i);
			}
			else
			{
				// Example with pageCount 4 and "3-1;5,x": 3-1 counts down and adds indexes 2, 1,
				// 0; 5 is past the end and adds nothing; x fails to parse and is skipped.
				// Duplicates are kept, so "1,1" prints the first page twice.
				foreach (string part in list.Split(';', ','))
				{
					string[] ends = part.Split('-');
					int from, till;
					// A part with more than one '-' or an unparsable start is skipped; "-3" has an
					// empty start, so it is skipped too. A single number is a range of one.
					if (ends.Length > 2 || !int.TryParse(ends[0].Trim(), out from))
						continue;
					till = from;
					if (ends.Length == 2 && !int.TryParse(ends[1].Trim(), out till))
						continue;
					// The loop walks toward till in either direction and stops on it, so it always
					// ends; numbers outside 1..pageCount are walked over but not added.
					int step = from <= till ? 1 : -1;
					for (int p = from; ; p += step)
					{
						if (p >= 1 && p <= pageCount)
							pages.Add(p - 1);
						if (p == till)
							break;
					}
				}
			}
			PbPrinterSettings.PagesPrintOption option = From(PbPrinterSettingsUsage.SettingType.pagesOption).PagesOption;
			// The test uses the one-based page number, not the position in the list: with odd,
			// index 0 (page 1) stays and index 1 (page 2) is removed.
			if (!Device(PbPrinterSettingsUsage.SettingType.pagesOption) && option != PbPrinterSettings.PagesPrintOption.all)
				pages.RemoveAll(delegate(int i) { return ((i + 1) % 2 == 1) != (option == PbPrinterSettings.PagesPrintOption.odd); });
			// Reversal comes after the odd/even filter, so "1-4" with even and reverse prints page
			// 4, then page 2.
			if (!Device(PbPrinterSettingsUsage.SettingType.reverseOrder) && From(PbPrinterSettingsUsage.SettingType.reverseOrder).ReverseOrder)
				pages.Reverse();
			return pages;
		}

		/// <summary>
		/// Sets the job's device settings from the print settings, then the stored device settings
		/// when they are to be used.
		/// </summary>
		void SetupJob(PrinterSettings ps, PageSettings pg)
		{
			// Each setting is written only when it is not left to the device; otherwise the job
			// keeps the printer's defaults from the PrintDocument.
			if (!Device(PbPrinterSettingsUsage.SettingType.copies))
				ps.Copies = (short)From(PbPrinterSettingsUsage.SettingType.copies).Copies;
			if (!Device(PbPrinterSettingsUsage.SettingType.collate))
				ps.Collate = From(PbPrinterSettingsUsage.SettingType.collate).Collate;
			// Duplex is set only when the printer reports it can duplex; true maps to
			// Duplex.Vertical, false to Simplex.
			if (!Device(PbPrinterSettingsUsage.SettingType.duplex) && ps.CanDuplex)
				ps.Duplex = From(PbPrinterSettingsUsage.SettingType.duplex).PrintDuplex ? Duplex.Vertical : Duplex.Simplex;
			if (!Device(PbPrinterSettingsUsage.SettingType.color))
				pg.Color = From(PbPrinterSettingsUsage.SettingType.color).Color;
			if (!Device(PbPrinterSettingsUsage.SettingType.landscape))
				pg.Landscape = From(PbPrinterSettingsUsage.SettingType.landscape).Landscape;
			if (!Device(PbPrinterSettingsUsage.SettingType.paperSize))
				ApplyPaper(ps, pg, From(PbPrinterSettingsUsage.SettingType.paperSize));
			if (!Device(PbPrinterSettingsUsage.SettingType.paperTray))
			{
				string tray = From(PbPrinterSettingsUsage.SettingType.paperTray).PaperTray;
				// Trays match by case-insensitive name; a null tray or no match leaves the default
				// source, and with several matches the last one wins.
				foreach (PaperSource source in ps.PaperSources)
					if (tray != null && source.SourceName.ToLower() == tray.ToLower())
						pg.PaperSource = source;
			}
			if (!Device(PbPrinterSettingsUsage.SettingType.resolution))
			{
				PbPrinterSettings s = From(PbPrinterSettingsUsage.SettingType.resolution);
				// Any Resolutions value other than the four named ones is matched by exact X and Y
				// dots instead of by kind.
				PrinterResolutionKind kind = PrinterResolutionKind.Custom;
				switch (s.Resolution)
				{
					case PbPrinterSettings.Resolutions.draft: kind = PrinterResolutionKind.Draft; break;
					case PbPrinterSettings.Resolutions.low: kind = PrinterResolutionKind.Low; break;
					case PbPrinterSettings.Resolutions.medium: kind = PrinterResolutionKind.Medium; break;
					case PbPrinterSettings.Resolutions.high: kind = PrinterResolutionKind.High; break;
				}
				// The last matching resolution wins; with no match the page keeps its default
				// resolution.
				foreach (PrinterResolution res in ps.PrinterResolutions)
					if ((kind != PrinterResolutionKind.Custom && res.Kind == kind) ||
						(kind == PrinterResolutionKind.Custom && res.X == s.ResolutionX && res.Y == s.ResolutionY))
						pg.PrinterResolution = res;
			}
			// The stored device mode is applied after everything else, so any field it sets
			// replaces the value written above.
			PbPrinterSettings dm = From(PbPrinterSettingsUsage.SettingType.devmode);
			if (!Device(PbPrinterSettingsUsage.SettingType.devmode) && dm.UseDevmode && dm.DevMode != null)
				dm.DevMode.ApplyTo(ps, pg);
		}

		/// <summary>
		/// Prints the document's pages on this printer, one page per sheet, or as many as fit when
		/// the resize option is thumbnails.
		/// </summary>
		public void PrintPDF()
		{
			// doc is captured once, so the print handlers keep drawing the same document even if
			// PDFDocument is reassigned meanwhile.
			PbViewDoc doc = pdfDocument;
			if (doc == null || doc.PageCount == 0)
				return;
			// Pages are chosen before any job exists; an empty selection returns without starting
			// one.
			List<int> pages = GetPages(doc.PageCount);
			if (pages.Count == 0)
				return;
			using (PrintDocument pd = new PrintDocument())
			{
				pd.PrinterSettings.PrinterName = printerName;
				pd.DocumentName = Path.GetFileName(doc.PdfPath);
				// StandardPrintController prints without the default status dialog.
				pd.PrintController = new StandardPrintController();
				// Writing DefaultPageSettings here means each page's PageSettings starts from
				// these values.
				SetupJob(pd.PrinterSettings, pd.DefaultPageSettings);
				int next = 0;
				// BeginPrint resets next, so a print run starts from the first selected page.
				pd.BeginPrint += delegate { next = 0; };
				pd.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					// One event fills one sheet; with thumbnails, next can advance by several
					// pages per sheet.
					next = PrintSheet(e, doc, pages, next);
					e.HasMorePages = next < pages.Count;
				};
				pd.Print();
			}
		}

		int PrintSheet(PrintPageEventArgs e, PbViewDoc doc, List<int> pages, int next)
		{
			Graphics g = e.Graphics;
			float hx = e.PageSettings.HardMarginX;
			float hy = e.PageSettings.HardMarginY;
			// The graphics origin is the corner of the printable area.
			RectangleF area = new RectangleF(-hx, -hy, e.PageBounds.Width, e.PageBounds.Height);
			// Unless borderless applies, the area shrinks by the hard margins on every side:
			// Inflate(-hx, -hy) moves X from -hx to 0 and takes 2 * hx off the width.
			if (Device(PbPrinterSettingsUsage.SettingType.borderless) || !From(PbPrinterSettingsUsage.SettingType.borderless).Borderless)
				area.Inflate(-hx, -hy);
			PbPrinterSettings ms = From(PbPrinterSettingsUsage.SettingType.margins);
			// Page margins count from the edge of the area above, and only with UsePageMargins; 10
			// mm on the left and the right take 39 + 39 = 78 hundredths off the width.
			if (!Device(PbPrinterSettingsUsage.SettingType.margins) && ms.UsePageMargins)
			{
				area.X += Hundredths(ms.Margins.Left);
				area.Y += Hundredths(ms.Margins.Top);
				area.Width -= Hundredths(ms.Margins.Left) + Hundredths(ms.Margins.Right);
				area.Height -= Hundredths(ms.Margins.Top) + Hundredths(ms.Margins.Bottom);
			}

			// Resize left to the device means printing at actual size.
			PbPrinterSettings.Resize resize = Device(PbPrinterSettingsUsage.SettingType.resize) ?
				PbPrinterSettings.Resize.none : From(PbPrinterSettingsUsage.SettingType.resize).ResizeOption;
			List<RectangleF> cells = new List<RectangleF>();
			// If the thumbnails setting is left to the device, a thumbnails resize gets one cell
			// covering the area, and PrintPage still fits the page into it.
			if (resize == PbPrinterSettings.Resize.thumbnails && !Device(PbPrinterSettingsUsage.SettingType.thumbnails))
			{
				SizeF thumb = From(PbPrinterSettingsUsage.SettingType.thumbnails).ThumbnailsSize;
				float w = Hundredths(thumb.Width);
				float h = Hundredths(thumb.Height);
				// The grid holds the whole count of thumbnails that fit, and at least one: an area
				// 800 wide with thumbnails 300 wide gives 2 columns.
				int cols = Math.Max(1, (int)(area.Width / w));
				int rows = Math.Max(1, (int)(area.Height / h));
				for (int r = 0; r < rows; r++)
					for (int c = 0; c < cols; c++)
						cells.Add(new RectangleF(area.X + c * w, area.Y + r * h, w, h));
			}
			else
				cells.Add(area);

			// Cells fill row by row; cells left over when the selection runs out stay empty.
			foreach (RectangleF cell in cells)
			{
				if (next >= pages.Count)
					break;
				// Both events carry the position within the selection, not the page index.
				doc.FirePrintersInitializationEvent(pages.Count, next, PrinterProgressEventArgs.Reason.printingDocument, printerName);
				RectangleF r = PrintPage(g, doc, pages[next], cell, resize);
				doc.FirePrintingPageEvent(g, Rectangle.Round(r), pages.Count, next, printerName);
				next++;
			}
			return next;
		}

		/// <summary>
		/// Returns where an item of size starts within a span: with length 800 and size 600, centre
		/// gives start + 100 and far gives start + 200; any other value means near.
		/// </summary>
		static float Align(int alignment, float start, float length, float size)
		{
			// 0 is center, 1 near, 2 far, as in both Alignment enums.
			if (alignment == 0)
				return start + (length - size) / 2;
			if (alignment == 2)
				return start + length - size;
			return start;
		}

		/// <summary>
		/// Draws one page into cell (hundredths of an inch) and returns the page rectangle.
		/// </summary>
		RectangleF PrintPage(Graphics g, PbViewDoc doc, int index, RectangleF cell, PbPrinterSettings.Resize resize)
		{
			// The size comes in inches and is turned into hundredths to match the cell.
			SizeF size = doc.GetPageSize(PbView.PbUnit.inch, index);
			size = new SizeF(size.Width * 100f, size.Height * 100f);
			PageRotation rotation = Device(PbPrinterSettingsUsage.SettingType.rotation) ?
				PageRotation.none : From(PbPrinterSettingsUsage.SettingType.rotation).Rotation;
			// A quarter turn swaps width and height before fitting.
			if (rotation == PageRotation.left || rotation == PageRotation.right)
				size = new SizeF(size.Height, size.Width);
			// rotate2fit adds a quarter turn, the next PageRotation value modulo 4, when page and
			// cell differ in orientation: an 1100x850 page in an 800x1000 cell becomes 850x1100.
			if (resize == PbPrinterSettings.Resize.rotate2fit && (size.Width > size.Height) != (cell.Width > cell.Height))
			{
				rotation = (PageRotation)(((int)rotation + 1) % 4);
				size = new SizeF(size.Height, size.Width);
			}
			float scale = 1f;
			// These modes take the tighter ratio: 850x1100 in 800x1000 gives min(0.941, 0.909) =
			// 0.909. scaleFactor 150 gives 1.5, and any other mode keeps 1.
			if (resize == PbPrinterSettings.Resize.fit || resize == PbPrinterSettings.Resize.rotate2fit || resize == PbPrinterSettings.Resize.thumbnails)
				scale = Math.Min(cell.Width / size.Width, cell.Height / size.Height);
			if (resize == PbPrinterSettings.Resize.scaleFactor)
				scale = From(PbPrinterSettingsUsage.SettingType.resize).ScaleFactorPercent / 100f;
			size = new SizeF(size.Width * scale, size.Height * scale);

			// Alignment left to the device stays at 1, near on both axes.
			int horz = 1, vert = 1;
			if (!Device(PbPrinterSettingsUsage.SettingType.alignment))
			{
				horz = (int)From(PbPrinterSettingsUsage.SettingType.alignment).HorzAlign;
				vert = (int)From(PbPrinterSettingsUsage.SettingType.alignment).VertAlign;
			}
			PointF offset = PointF.Empty;
			if (!Device(PbPrinterSettingsUsage.SettingType.offset))
				offset = From(PbPrinterSettingsUsage.SettingType.offset).Offset;
			// The offset is added after alignment, so it can push the page past the cell.
			RectangleF r = new RectangleF(Align(horz, cell.X, cell.Width, size.Width) + Hundredths(offset.X),
				Align(vert, cell.Y, cell.Height, size.Height) + Hundredths(offset.Y), size.Width, size.Height);

			// Annotations print when the setting is left to the device.
			bool annotations = Device(PbPrinterSettingsUsage.SettingType.printAnnotations) ||
				From(PbPrinterSettingsUsage.SettingType.printAnnotations).PrintAnnotations;
			// The page renders at device pixels.
			float kx = g.DpiX / 100f;
			float ky = g.DpiY / 100f;
			PdfPage page = doc.OpenPage(index);
			// The hundredths rectangle is scaled by DPI / 100, so at 600 dpi an X of 100 becomes
			// 600.
			page.Render(g, new RectangleF(r.X * kx, r.Y * ky, r.Width * kx, r.Height * ky), rotation, annotations, false, true);
			page.Close();

			// The graphics state is saved and restored around each watermark, so its clip to the
			// page rectangle does not reach the next watermark or page.
			if (!Device(PbPrinterSettingsUsage.SettingType.watermarks))
				foreach (PbWatermark wm in From(PbPrinterSettingsUsage.SettingType.watermarks).Watermarks)
				{
					GraphicsState state = g.Save();
					g.SetClip(r);
					if (wm is PbTextWatermark)
						DrawText(g, (PbTextWatermark)wm, r);
					if (wm is PbImageWatermark)
						DrawImage(g, (PbImageWatermark)wm, r);
					g.Restore(state);
				}
			return r;
		}

		static void DrawText(Graphics g, PbTextWatermark wm, RectangleF r)
		{
			if (wm.Text == null || wm.Text.Length == 0)
				return;
			// An unparsable font string is ignored, and a 20 pt generic sans serif font is used
			// instead.
			Font font = null;
			try
			{
				font = (Font)new FontConverter().ConvertFromInvariantString(wm.Font);
			}
			catch
			{
			}
			if (font == null)
				font = new Font(FontFamily.GenericSansSerif, 20f);
			using (font)
			using (GraphicsPath path = new GraphicsPath())
			using (Brush fill = new SolidBrush(wm.FillColor))
			using (Pen outline = new Pen(wm.OutlineColor, Hundredths(wm.OutlineThickness)))
			{
				// The em size is given in world units, hundredths of an inch: 72 pt becomes 100.
				path.AddString(wm.Text, font.FontFamily, (int)font.Style, font.SizeInPoints * 100f / 72f, PointF.Empty, StringFormat.GenericTypographic);
				RectangleF b = path.GetBounds();
				// The text turns by Angle about its centre.
				using (Matrix m = new Matrix())
				{
					// The path's centre moves to the origin before the rotation, so each placement
					// below only needs a translation to the wanted centre.
					m.Translate(-b.X - b.Width / 2, -b.Y - b.Height / 2, MatrixOrder.Append);
					m.Rotate(wm.Angle, MatrixOrder.Append);
					path.Transform(m);
				}
				// The bounds are taken again because the rotated text needs a larger box.
				b = path.GetBounds();
				List<PointF> places = new List<PointF>();
				// With pattern fill, rows step by two box heights and columns by one and a half
				// box widths; a 200-wide box on a page spanning 0..1000 puts centres at x = 100,
				// 400, 700 and 1000, the last one clipped. Otherwise Align gives the box's left
				// edge, and half the width is added to reach its centre.
				if (wm.PatternFill)
				{
					// The page is tiled with the text, a text box apart.
					for (float y = r.Top + b.Height / 2; y - b.Height / 2 < r.Bottom; y += 2 * b.Height)
						for (float x = r.Left + b.Width / 2; x - b.Width / 2 < r.Right; x += 1.5f * b.Width)
							places.Add(new PointF(x, y));
				}
				else
					places.Add(new PointF(
						Align((int)wm.HorizontalAlignment, r.X, r.Width, b.Width) + b.Width / 2 + Hundredths(wm.Offset.X),
						Align((int)wm.VerticalAlignment, r.Y, r.Height, b.Height) + b.Height / 2 + Hundredths(wm.Offset.Y)));
				// Anti-aliasing is set only for these paths; the previous mode is restored
				// afterwards.
				SmoothingMode mode = g.SmoothingMode;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				foreach (PointF p in places)
				{
					// Each place gets its own clone, so translations do not pile up on the shared
					// path.
					using (GraphicsPath placed = (GraphicsPath)path.Clone())
					using (Matrix m = new Matrix())
					{
						m.Translate(p.X, p.Y);
						placed.Transform(m);
						g.FillPath(fill, placed);
						if (wm.OutlineThickness > 0)
							g.DrawPath(outline, placed);
					}
				}
				g.SmoothingMode = mode;
			}
		}

		static void DrawImage(Graphics g, PbImageWatermark wm, RectangleF r)
		{
			Image image = wm.Image;
			if (image == null)
				return;
			SizeF size;
			// Without a watermark size, the natural size comes from pixels and DPI times the
			// percent: 300 px at 150 dpi at 100% gives 200 hundredths.
			if (wm.ScaleMode == PbImageWatermark.ImageScaleMode.useWatermarkSize)
				size = new SizeF(Hundredths(wm.WatermarkSize.Width), Hundredths(wm.WatermarkSize.Height));
			else
				size = new SizeF(image.Width * 100f / image.HorizontalResolution * wm.ScaleFactorPercent / 100f,
					image.Height * 100f / image.VerticalResolution * wm.ScaleFactorPercent / 100f);
			RectangleF dest = new RectangleF(
				Align((int)wm.HorizontalAlignment, r.X, r.Width, size.Width) + Hundredths(wm.Offset.X),
				Align((int)wm.VerticalAlignment, r.Y, r.Height, size.Height) + Hundredths(wm.Offset.Y), size.Width, size.Height);
			ColorMatrix cm = new ColorMatrix();
			// Matrix33 scales alpha: 25% transparency leaves 0.75, and 100% makes the image
			// invisible.
			cm.Matrix33 = 1f - wm.TransparencyPercent / 100f;
			using (ImageAttributes attr = new ImageAttributes())
			{
				attr.SetColorMatrix(cm);
				// The three points are the upper-left, upper-right and lower-left corners, so the
				// whole image is stretched into dest.
				g.DrawImage(image, new PointF[] { dest.Location, new PointF(dest.Right, dest.Top), new PointF(dest.Left, dest.Bottom) },
					new RectangleF(0, 0, image.Width, image.Height), GraphicsUnit.Pixel, attr);
			}
		}
	}
}
