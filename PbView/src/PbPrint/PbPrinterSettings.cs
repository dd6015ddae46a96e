/*
 * Holds the print options for a document view and stores them as named profiles, each an XML file
 * in the storage folder. Save(name) builds the document through Save(xd, xe), and Load(name) reads
 * it back through Load(xe). Enum options are stored as their integer values. The device mode is
 * stored only by its name and fetched again on load. Watermarks live in a nested element that the
 * watermarks object reads and writes itself.
 */
using xml = PbView.PbHelpers.XmlHelper;

namespace PbView.PbPrint
{
	public class PbPrinterSettings
	{
		/// <summary>
		/// Stored as its integer value (center 0, near 1, far 2), so reordering the members changes
		/// what saved profiles mean.
		/// </summary>
		public enum Alignment { center, near, far }

		/// <summary>
		/// Set here rather than in the constructor; Load replaces Width and Height one at a time,
		/// which works because this is a struct field and not a property.
		/// </summary>
		private System.Drawing.SizeF	thumbnailsSize = new System.Drawing.SizeF(21, 30);

		/// <summary>
		/// Saved only by its Name; Load rebuilds it through DevMode.Load, and an empty name leaves
		/// it null.
		/// </summary>
		private DevMode			devMode;
		private bool			useDevmode;

		private	bool			borderless;

		private Alignment		horzAlign;
		private Alignment		vertAlign;

		/// <summary>
		/// Saved as an integer; Load passes the bounds 0 and 4, which span the five members from
		/// none to thumbnails.
		/// </summary>
		public enum Resize { none, fit, rotate2fit, scaleFactor, thumbnails }
		private Resize			resizeOption;   
		private float			scaleFactor = 100.0f;

		private bool			usePageMargins;

		private bool			showAnnotations = true;
    
		public enum PagesPrintOption	{ all, odd, even }
		private PagesPrintOption	pagesOption;
		internal string	selectedPages = "";

		private PageRotation	rotation;
    
		private int				copies = 1;
		private bool			duplex;
		private bool			color = true;
		private bool			collate;
		private bool			landscape;
		private bool			reverseOrder;

		public enum Resolutions { draft, low, medium, high, custom }
		private Resolutions		resolution = Resolutions.medium;
		private int				resolutionX = 600;
		private int				resolutionY = 600;

		private System.Drawing.Printing.PaperSize	paperSize;
		private string				paperTray = "";

		private PbMargins			margins;
		private System.Drawing.PointF		offset;
		/// <summary>
		/// Created once with the object; Load fills this same instance from XML instead of
		/// replacing it.
		/// </summary>
		private PbWatermarks			watermarks = new PbWatermarks();

		//
		//	Constructor
		//
		internal PbPrinterSettings()
		{
			// Fields not set here, such as color, thumbnailsSize and watermarks, keep their
			// initializer values; devMode stays null and useDevmode and borderless stay false.
			horzAlign = Alignment.near;
			vertAlign = Alignment.near;
			resizeOption = Resize.none;
			scaleFactor = 100.0f;
			usePageMargins = true;
			showAnnotations = true;
			rotation = PageRotation.none;
			copies = 1;
			duplex = false;
			collate = true;
			landscape = false;
			reverseOrder = false;
			resolution = Resolutions.medium;
			resolutionX = 600;
			resolutionY = 600;
			// PaperSize measures in hundredths of an inch, so 827 by 1170 is 8.27 by 11.70 inches.
			paperSize = new System.Drawing.Printing.PaperSize("New paper size", 827, 1170);
			paperTray = "";
			margins = new PbMargins(0, 0, 0, 0);
			offset = new System.Drawing.PointF(0, 0);
			pagesOption = PagesPrintOption.all;
			selectedPages = "";
		}

		public DevMode DevMode { get { return devMode; } set { devMode = value; } }
		public bool UseDevmode { get { return useDevmode; } set { useDevmode = value; } }

		public bool Borderless { get { return borderless; } set { borderless = value; } }

		public Alignment HorzAlign { get { return horzAlign; } set { horzAlign = value; } }
		public Alignment VertAlign { get { return vertAlign; } set { vertAlign = value; } }

		public Resize ResizeOption { get { return resizeOption; } set { resizeOption = value; } }
		public System.Drawing.SizeF ThumbnailsSize { get { return thumbnailsSize; } set { thumbnailsSize = value; } }
		public float ScaleFactorPercent { get { return scaleFactor; } set { scaleFactor = value; } }

		public bool UsePageMargins { get { return usePageMargins; } set { usePageMargins = value; } }
		public bool PrintAnnotations { get { return showAnnotations; } set { showAnnotations = value; } }

		public PagesPrintOption PagesOption { get { return pagesOption; } set { pagesOption = value; } }
		public string SelectedPages { get { return selectedPages; } set { selectedPages = value; } }
		
		public PageRotation Rotation { get { return rotation; } set { rotation = value; } }
		public int Copies { get { return copies; } set { copies = value; } }
		public bool PrintDuplex { get { return duplex; } set { duplex = value; } }
		public bool Color { get { return color; } set { color = value; } }
		public bool Collate { get { return collate; } set { collate = value; } }
		public bool Landscape { get { return landscape; } set { landscape = value; } }
		public bool ReverseOrder { get { return reverseOrder; } set { reverseOrder = value; } }

		public Resolutions Resolution { get { return resolution; } set { resolution = value; } }
		public int ResolutionX { get { return resolutionX; } set { resolutionX = value; } }
		public int ResolutionY { get { return resolutionY; } set { resolutionY = value; } }

		public System.Drawing.Printing.PaperSize PaperSize { get { return paperSize; } set { paperSize = value; } }
		public string PaperTray { get { return paperTray; } set { paperTray = value; } }

		public PbMargins Margins { get { return margins; } set { margins = value; } }
		public System.Drawing.PointF Offset { get { return offset; } set { offset = value; } }

		public PbWatermarks Watermarks { get { return watermarks; } set { watermarks = value; } }

		//
		//	Settings
		//
		string GetSettingsPath(string name) { return PbViewStorage.XmlFolder + @"\" + name + ".xps"; }

		/// <summary>
		/// Strips the .xps extension from each matching file in the storage folder, which reverses
		/// the path GetSettingsPath builds. Returns an empty array when the folder does not exist
		/// yet, as before the first Save.
		/// </summary>
		public static string[] GetSettingsNames()
		{
			System.Collections.Generic.List<string> settings = new System.Collections.Generic.List<string>();
			if (System.IO.Directory.Exists(PbViewStorage.XmlFolder))
			{
				foreach (string path in System.IO.Directory.GetFiles(PbViewStorage.XmlFolder, "*.xps"))
				{
					settings.Add(System.IO.Path.GetFileNameWithoutExtension(path));
				}
			}

			return settings.ToArray();
		}

		/// <summary>
		/// A failure here is rethrown as PbViewException naming the path, with the original as the
		/// inner exception. This covers a missing file, bad XML or an error inside Load(xe). Fields
		/// assigned before the failing step keep their new values.
		/// </summary>
		public void Load(string name)
		{
			string path = GetSettingsPath(name);
			try
			{
				System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
				xd.Load(path);

				// The root element's name is not checked; Save writes settings-root, but any root
				// is passed on.
				System.Xml.XmlElement xe = xd.DocumentElement;
				Load(xe);
			}
			catch (System.Exception e)
			{
				throw new PbViewException("Cannot load: " + path, e);
			}
		}

		/// <summary>
		/// Creates the storage folder on first use. Any older profile of the same name is deleted
		/// once the new document is built, so a failure while building keeps the old one.
		/// </summary>
		public void Save(string name)
		{
			string path = GetSettingsPath(name);
			try
			{
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
				System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
				// Save(xd, xe) adds every setting under this root, and Load(string) later hands
				// that same root to Load(xe).
				System.Xml.XmlElement xe = xd.CreateElement("settings-root");
				xd.AppendChild(xe);
				Save(xd, xe);
				if (System.IO.File.Exists(path))
				{
					System.IO.File.Delete(path);
				}
				xd.Save(path);
			}
			catch (System.Exception e)
			{
				throw new PbViewException("Cannot save: " + path, e);
			}
		}

		public void Load(System.Xml.XmlElement xe)
		{
			// Each read passes the key, a fallback and, for numbers, two bounds. The integers are
			// cast straight back to the enums that Save wrote as integers.
			horzAlign = (Alignment)xml.GetValue(xe, "horz-align", 0, 0, 2);
			vertAlign = (Alignment)xml.GetValue(xe, "vert-align", 0, 0, 2);
			resizeOption = (Resize)xml.GetValue(xe, "resize-option", 1, 0, 4);
			scaleFactor = xml.GetValue(xe, "scale-factor", 100f, 1f, 10000f);
			usePageMargins = xml.GetValue(xe, "use-margins", true);
			showAnnotations = xml.GetValue(xe, "show-annotations", true);
			rotation = (PageRotation)xml.GetValue(xe, "rotation", 0, 0, 3);
			copies  = xml.GetValue(xe, "copies", 1, 1, 1000);
			duplex = xml.GetValue(xe, "duplex", false);
			color = xml.GetValue(xe, "color", true);
			collate = xml.GetValue(xe, "collate", true);
			landscape = xml.GetValue(xe, "landscape", false);
			reverseOrder = xml.GetValue(xe, "reverse-order", false);
			resolution = (Resolutions)xml.GetValue(xe, "resolution", (int)Resolutions.medium, (int)Resolutions.draft, (int)Resolutions.custom);
			resolutionX = xml.GetValue(xe, "resolution-x", 600, 10, 10000);
			resolutionY = xml.GetValue(xe, "resolution-y", 600, 10, 10000);
			// Save writes the name and both dimensions as three separate keys, so they are read
			// one by one and combined into a new PaperSize.
			paperSize = new System.Drawing.Printing.PaperSize(
				xml.GetValue(xe, "paper-size", "A4"),
				xml.GetValue(xe, "paper-width", 827, 10, 10000),
				xml.GetValue(xe, "paper-height", 1170, 10, 10000)
				);
			paperTray = xml.GetValue(xe, "paper-source", "");

			// Margins and offset are rebuilt from new values and then filled, so each side comes
			// only from the profile and not from earlier settings.
			margins = new PbMargins();
			margins.Left = xml.GetValue(xe, "left-margin", 0f, -100f, 100f);
			margins.Top = xml.GetValue(xe, "top-margin", 0f, -100f, 100f);
			margins.Right = xml.GetValue(xe, "right-margin", 0f, -100f, 100f);
			margins.Bottom = xml.GetValue(xe, "bottom-margin", 0f, -100f, 100f);

			// offset is a struct field, so setting X and Y below changes it in place.
			offset = new System.Drawing.PointF(0, 0);
			offset.X = xml.GetValue(xe, "offset-x", 0f, -1000f, 1000f);
			offset.Y = xml.GetValue(xe, "offset-y", 0f, -1000f, 1000f);

			pagesOption = (PagesPrintOption)xml.GetValue(xe, "pages-option", 0, 0, 3);
			selectedPages = xml.GetValue(xe, "selected-pages", "");

			//
			//	Blanks
			//

			useDevmode = xml.GetValue(xe, "use-devmode", false);
			// An empty name clears devMode instead of calling DevMode.Load; Save writes an empty
			// name when devMode is null.
			string devname = xml.GetValue(xe, "devmode-name", "");
			if (devname.Length > 0)
			{
				devMode = DevMode.Load(devname);
			}
			else
			{
				devMode = null;
			}

			borderless = xml.GetValue(xe, "borderless", false);

			thumbnailsSize.Width = xml.GetValue(xe, "thumbnail-width", 21f, 10f, 100f);
			thumbnailsSize.Height = xml.GetValue(xe, "thumbnail-height", 30f, 12f, 150f);

			//
			//	watermarks
			//
			System.Xml.XmlElement xw = xe["watermarks"];
			// Without a watermarks element, the current watermarks are kept and not reset.
			if (xw != null)
			{
				watermarks.Load(xw);
			}
		}

		/// <summary>
		/// Writes the same keys that Load(xe) reads, so a new setting needs a matching line in both
		/// methods; enums are written as integers.
		/// </summary>
		public void Save(System.Xml.XmlDocument xd, System.Xml.XmlElement xe)
		{
			xml.SetValue(xd, xe, "horz-align", (int)horzAlign);
			xml.SetValue(xd, xe, "vert-align", (int)vertAlign);
			xml.SetValue(xd, xe, "resize-option", (int)resizeOption);
			xml.SetValue(xd, xe, "scale-factor", scaleFactor);
			xml.SetValue(xd, xe, "use-margins", usePageMargins);
			xml.SetValue(xd, xe, "show-annotations", showAnnotations);
			xml.SetValue(xd, xe, "rotation", (int)rotation);
			xml.SetValue(xd, xe, "copies", copies);
			xml.SetValue(xd, xe, "duplex", duplex);
			xml.SetValue(xd, xe, "color", color);
			xml.SetValue(xd, xe, "collate", collate);
			xml.SetValue(xd, xe, "landscape", landscape);
			xml.SetValue(xd, xe, "reverse-order", reverseOrder);
			xml.SetValue(xd, xe, "resolution", (int)resolution);
			xml.SetValue(xd, xe, "resolution-x", resolutionX);
			xml.SetValue(xd, xe, "resolution-y", resolutionY);
			xml.SetValue(xd, xe, "paper-size", paperSize.PaperName);
			xml.SetValue(xd, xe, "paper-width", paperSize.Width);
			xml.SetValue(xd, xe, "paper-height", paperSize.Height);
			xml.SetValue(xd, xe, "paper-source", paperTray);

			xml.SetValue(xd, xe, "left-margin", margins.Left);
			xml.SetValue(xd, xe, "top-margin", margins.Top);
			xml.SetValue(xd, xe, "right-margin", margins.Right);
			xml.SetValue(xd, xe, "bottom-margin", margins.Bottom);

			xml.SetValue(xd, xe, "offset-x", offset.X);
			xml.SetValue(xd, xe, "offset-y", offset.Y);

			xml.SetValue(xd, xe, "pages-option", (int)pagesOption);
			xml.SetValue(xd, xe, "selected-pages", selectedPages);

			//
			//	blanks
			//
			xml.SetValue(xd, xe, "use-devmode", useDevmode);
			// A null devMode is written as an empty name, which Load turns back into null.
			string devname = "";
			if (devMode != null) devname = devMode.Name;
			xml.SetValue(xd, xe, "devmode-name", devname);

			xml.SetValue(xd, xe, "borderless", borderless);

			xml.SetValue(xd, xe, "thumbnail-width", thumbnailsSize.Width);
			xml.SetValue(xd, xe, "thumbnail-height", thumbnailsSize.Height);

			//
			//	watermarks
			//
			System.Xml.XmlElement xw = xd.CreateElement("watermarks");
			watermarks.Save(xd, xw);
			xe.AppendChild(xw);
		}
	}
}
