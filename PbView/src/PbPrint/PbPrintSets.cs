namespace PbView.PbPrint
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Collections.Generic;
	using PbView.PbHelpers;
	
	/// <summary>
	/// Special unit of measure used to defined custom paper sizes for printing jobs.
	/// </summary>
	public enum PbUnit
	{
		inch,
		millimeter
	};

	#region PbWatermark classes
	/// <summary>
	/// Abstract class used to define watermarks used in print sets.
	/// </summary>
	/// <remarks>Watermarks can be of PbImageWatermark or PbTextWatermark type. </remarks>
	public abstract class PbWatermark
	{
		private string name = "";
		/// <value>Gets or sets the watermark name.</value>
		public string Name
		{
			get { return name; }
			set	{ name = value;	}
		}

		/// <summary>
		/// Specifies the vertical alignment of the watermark.
		/// </summary>
		public enum Alignment
		{
			/// <summary>Watermark is placed centered on page.</summary>
			center,
			/// <summary>Watermark is placed near edge.</summary>
			near,
			/// <summary>Watermark is placed far from edge.</summary>
			far
		};

		private Alignment vertAlign;
		/// <value>Gets or sets the watermark vertical alignment.</value>
		public Alignment VerticalAlignment
		{
			get { return vertAlign; }
			set { vertAlign = value; }
		}

		private Alignment horzAlign;
		/// <value>Gets or sets the watermark horizontal alignment.</value>
		public Alignment HorizontalAlignment 
		{
			get { return horzAlign; }
			set { horzAlign = value; }
		}

		PointF offset = new Point(0, 0); // offset by horizontal and vertical alignment of watermark
		/// <value>Gets or sets the watermark alignment offset.</value>
		public PointF Offset
		{
			get { return offset; }
			set { offset = value; }
		}

		private string GetWatermarkPath(string name)
		{ 
			// The file is the watermark name plus ".xwm", directly under PbViewStorage.XmlFolder;
			// the name is used as given.
			return PbViewStorage.XmlFolder + @"\" + name + ".xwm";
		}

		/// <summary>
		/// Returns an array of strings containing all watermark names in XmlFolder directory.
		/// </summary>
		/// <returns>An array of strings representing all watermark names in root directory.</returns>
		public static string[] GetWatermarkNames()
		{
			// If XmlFolder does not exist, the result is an empty array rather than an exception.
			List<string> slist = new List<string>();
			if (Directory.Exists(PbViewStorage.XmlFolder))
			{
				string[] pns = Directory.GetFiles(PbViewStorage.XmlFolder, "*.xwm");
				foreach (string file in pns)
					slist.Add(Path.GetFileNameWithoutExtension(file));
			}
			return slist.ToArray();
		}

		/// <summary>
		/// Loads the watermark from the .xwm file specified 
		/// by <paramref name="name"/> from the 
		/// root directory.
		/// </summary>
		/// <param name="name">Watermark name.</param>
		public void Load(string name)
		{
			string fullPath = GetWatermarkPath(name);
			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external entities and DTDs named in the file are not fetched
				// while it loads.
				doc.XmlResolver = null;
				doc.Load(fullPath);
				XmlElement xe = doc.DocumentElement;
				this.Load(xe);
			}
			catch (Exception ex)
			{
				// Any failure, whether a missing file, bad XML or a bad value, reaches the caller
				// as a PbViewException with the path in the message.
				throw new PbViewException("Cannot load: " + fullPath, ex);
			}
		}

		/// <summary>
		/// Saves the watermark to a .xwm file specified by
		/// <paramref name="name"/> to the root directory.
		/// </summary>
		/// <param name="name">Watermark name.</param>
		public void Save(string name)
		{
			string fullPath = GetWatermarkPath(name);
			try
			{
				// The folder is created first so the save works on a first run; an existing file
				// is deleted once the new document is built, so a failure while building keeps it.
				Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
				XmlDocument doc = new XmlDocument();
				XmlElement xe = doc.CreateElement("watermark-root");
				doc.AppendChild(xe);
				this.Save(doc, xe);
				if (File.Exists(fullPath))
					File.Delete(fullPath);
				doc.Save(fullPath);
			}
			catch (Exception ex)
			{
				throw new PbViewException("Cannot save: " + fullPath, ex);
			}
		}

		/// <summary>
		/// Loads the watermark from the XmlElement specified by <paramref name="xe"/>.
		/// </summary>
		/// <param name="xe">The XmlElement containing the watermark.</param>
		public void Load(XmlElement xe)
		{
			// Each value is read with a default and, for numbers, a min and max. The ranges 0..2
			// match the three Alignment members, and offsets are limited to -1000..1000.
			name = XmlHelper.GetValue(xe, "name", "");
			horzAlign = (Alignment)XmlHelper.GetValue(xe, "horz-align", 0, 0, 2);
			vertAlign = (Alignment)XmlHelper.GetValue(xe, "vert-align", 0, 0, 2);
			offset.X = XmlHelper.GetValue(xe, "offset-x", 0F, -1000F, 1000F);
			offset.Y = XmlHelper.GetValue(xe, "offset-y", 0F, -1000F, 1000F);

			// The exact type is compared, so a class derived from PbImageWatermark or
			// PbTextWatermark would load only the shared fields.
			if (this.GetType() == typeof(PbImageWatermark))
			{
				PbImageWatermark iw = (PbImageWatermark) this;
				// Input is read first because it decides where the picture comes from: 0 means
				// none, 1 means embedded and 2 means a file path.
				iw.Input = (PbImageWatermark.InputType)XmlHelper.GetValue(xe, "input", 0, 0, 2);
				if (iw.Input == PbImageWatermark.InputType.image && xe.HasChildNodes)
				{
					// store base64 string, in a CDATA node 
					if (xe.ChildNodes.Count > 0)
					{
						XmlElement img = xe["image"]; 
						// The embedded picture is base64 text held in a CDATA node, the first
						// child of the "image" element that Save writes.
						string s = (img.ChildNodes[0] as XmlCDataSection).Data;
						// The stream stays open because the image reads from it for its lifetime.
						MemoryStream ms = new MemoryStream(Convert.FromBase64String(s));
						// Assigning Image also resets Input to image through the setter.
						iw.Image = Image.FromStream(ms, true);
					}
					else
						iw.Input = PbImageWatermark.InputType.none;
				}

				if (iw.Input == PbImageWatermark.InputType.path)
				{
					// Input stays none unless the file exists and decodes. Image is assigned
					// before ImagePath because the Image setter would otherwise overwrite Input
					// with image. The ImagePath setter sets it back to path.
					iw.Input = PbImageWatermark.InputType.none;
					string path = XmlHelper.GetValue(xe, "path", "");
					if (File.Exists(path))	// verifica existenta fisierului inainte de a deschide
					{
						try
						{
							iw.Image = Image.FromFile(path, true);
							iw.Input = PbImageWatermark.InputType.path;
							iw.ImagePath = path;
						}
						catch{}
					}
				}

				// The scale is 1..1000 percent with a default of 100, transparency is 0..100, and
				// mode is 0..1 to match ImageScaleMode.
				iw.ScaleFactorPercent = XmlHelper.GetValue(xe, "scale", 100F, 1F, 1000F);
				iw.TransparencyPercent = XmlHelper.GetValue(xe, "transparency", 0, 0, 100); 
				iw.ScaleMode = (PbImageWatermark.ImageScaleMode)XmlHelper.GetValue(xe, "mode", 0, 0, 1);
				SizeFConverter szcvt = new SizeFConverter();
				// The size is the text written by SizeFConverter in Save, such as "100, 100".
				iw.WatermarkSize = (SizeF)szcvt.ConvertFromString(XmlHelper.GetValue(xe, "size", ""));
			}
			 
			if (this.GetType() == typeof(PbTextWatermark))
			{
				PbTextWatermark tw = (PbTextWatermark) this;
				tw.Text = XmlHelper.GetValue(xe, "text", "");
				tw.Angle = XmlHelper.GetValue(xe, "angle", 0F, -360F, 360F);
				ColorConverter clrcvt = new ColorConverter();
				// Colours are parsed from ColorConverter strings, the same form Save writes.
				tw.OutlineColor = (Color)clrcvt.ConvertFromString(XmlHelper.GetValue(xe, "outline", ""));
				tw.FillColor = (Color)clrcvt.ConvertFromString(XmlHelper.GetValue(xe, "fill", ""));
				FontConverter fntcvt = new FontConverter();
				XmlHelper.GetValue(xe, "fill", fntcvt.ConvertToString(tw.Font));
				// The font is kept as a string, and "Arial, 20pt" is used when the element is
				// absent.
				tw.Font = XmlHelper.GetValue(xe, "font", "Arial, 20pt");
				tw.PatternFill = XmlHelper.GetValue(xe, "pattern", false);
			}
		}

		/// <summary>
		/// Saves the watermark within the XmlElement specified by <paramref name="xe"/>.
		/// The XmlDocument is called <paramref name="xd"/>.
		/// </summary>
		/// <param name="xd">The XmlDocument containing the watermark.</param>
		/// <param name="xe">The XmlElement containing the watermark.</param>
		public void Save(XmlDocument xd, XmlElement xe)
		{
			XmlHelper.SetValue(xd, xe, "name", name);
			// Enums are stored as their integer values, so reordering an enum changes the meaning
			// of files already saved.
			XmlHelper.SetValue(xd, xe, "horz-align", (int)horzAlign);
			XmlHelper.SetValue(xd, xe, "vert-align", (int)vertAlign);
			XmlHelper.SetValue(xd, xe, "offset-x", offset.X);
			XmlHelper.SetValue(xd, xe, "offset-y", offset.Y);

			if (this.GetType() == typeof(PbImageWatermark))
			{
				PbImageWatermark iw = (PbImageWatermark) this;
				XmlHelper.SetValue(xd, xe, "input", (int)iw.Input);
				if (iw.Input == PbImageWatermark.InputType.image && iw.Image != null)
				{
					using (MemoryStream ms = new MemoryStream())
					{
						// The embedded picture is always re-encoded as PNG, whatever its source
						// format.
						iw.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
						XmlElement im = xd.CreateElement("image");
						xe.AppendChild(im);
						im.AppendChild(xd.CreateCDataSection(Convert.ToBase64String(ms.ToArray())));
					}
				}

				// A path is written only if the file exists at save time; otherwise Load finds no
				// path and leaves Input as none.
				if (iw.Input == PbImageWatermark.InputType.path && File.Exists(iw.ImagePath))
					XmlHelper.SetValue(xd, xe, "path", iw.ImagePath);
				XmlHelper.SetValue(xd, xe, "scale", iw.ScaleFactorPercent); 
				XmlHelper.SetValue(xd, xe, "transparency", iw.TransparencyPercent);
				XmlHelper.SetValue(xd, xe, "mode", (int)iw.ScaleMode);
				SizeFConverter szcvt = new SizeFConverter();
				XmlHelper.SetValue(xd, xe, "size", szcvt.ConvertToString(iw.WatermarkSize));
			}

			if (this.GetType() == typeof(PbTextWatermark))
			{
				PbTextWatermark tw = (PbTextWatermark) this;
				XmlHelper.SetValue(xd, xe, "text", tw.Text);
				XmlHelper.SetValue(xd, xe, "angle", tw.Angle);
				ColorConverter clrcvt = new ColorConverter();
				XmlHelper.SetValue(xd, xe, "outline", clrcvt.ConvertToString(tw.OutlineColor));
				XmlHelper.SetValue(xd, xe, "fill", clrcvt.ConvertToString(tw.FillColor));
				XmlHelper.SetValue(xd, xe, "font", tw.Font);
				XmlHelper.SetValue(xd, xe, "pattern", tw.PatternFill);
			}
		}
	}

	/// <summary>
	/// Class used to define image watermarks to be used in print sets.
	/// </summary>
	public class PbImageWatermark : PbWatermark
	{
		/// <summary>
		/// Used to specify if & how the image of a PbImageWatermark is scaled.
		/// </summary>
		public enum ImageScaleMode
		{ 
			/// <summary>A scale factor of size=100% is considered.</summary>
			useScaleFactor,
			/// <summary>The watermark's width & height are specified.</summary>
			useWatermarkSize
		};

		/// <summary>
		/// The way the image of the watermark is saved/loaded to/from files.
		/// </summary>
		internal enum InputType
		{
			/// <summary>
			/// The numeric values 0, 1 and 2 are what the "input" element stores.
			/// </summary>
			none, image, path
		};

		private InputType inputType;
		internal InputType Input
		{
			get { return inputType; }
			set { inputType = value; }
		}

		private ImageScaleMode scaleMode;
		/// <value>Gets or sets the way the watermark picture is sized.</value>
		public ImageScaleMode ScaleMode
		{
			get { return scaleMode; }
			set { scaleMode = value; }
		}

		private Image image;
		/// <value>Gets or sets the image used as PbImageWatermark.</value>
		public Image Image
		{
			get { return image; }
			set 
			{ 
				image = value; 
				// Setting null marks the watermark as having no picture, and any other value marks
				// it as embedded.
				if (value == null)
				{
					inputType = InputType.none;
				}
				else
				{
					inputType = InputType.image;
				}
			}
		}

		private string imagePath = "";
		/// <value>Gets or sets the path of the image used as PbImageWatermark.</value>
		public string ImagePath
		{
			get { return imagePath; }
			set 
			{ 
				imagePath = value;
				// The file must exist at the moment of assignment, or Input becomes none.
				if (File.Exists(imagePath))
				{
					inputType = InputType.path;
				}
				else
					inputType = InputType.none;
			}
		}

		private float scalePerc = 100;
		/// <value>Gets or sets the scale factor percentage of the watermark image.</value>
		public float ScaleFactorPercent
		{
			get { return scalePerc; }
			set { scalePerc = value; }
		}

		private SizeF watermarkSize = new SizeF(100, 100);
		/// <value>Gets or sets the size of the watermark image.</value>
		public SizeF WatermarkSize
		{
			get { return watermarkSize; }
			set { watermarkSize = value; }
		}

		private int transparency;
		/// <value>Gets or sets the transparency percentage of the watermark image.</value>
		public int TransparencyPercent
		{
			get { return transparency; }
			set { transparency = value; }
		}
	}

	/// <summary>
	/// Class used to define text watermarks to be used in print sets.
	/// </summary>
	public class PbTextWatermark : PbWatermark
	{
		private string text = "";
		/// <value>Gets or sets the watermark text.</value>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		private float angle;
		/// <value>Gets or sets the watermark rotation angle.</value>
		public float Angle
		{
			get { return angle; }
			set	{ angle = value; }
		}

		private bool patternFill = false;
		/// <value>Gets or sets if the page is filled entirely with the watermark text.</value>
		public bool PatternFill
		{
			get { return patternFill; }
			set	{ patternFill = value; }
		}

		private float oulineThick = 0.5F;
		/// <value>Gets or sets the thickness of the text outline.</value>
		public float OutlineThickness
		{
			get { return oulineThick; }
			set { oulineThick = value; }
		}

		private Color outlineColor = Color.Black;
		/// <value>Gets or sets the watermark's text outline color.</value>
		public Color OutlineColor
		{
			get { return outlineColor; }
			set { outlineColor = value; }
		}

		private Color fillColor = Color.Black;
		/// <value>Gets or sets the watermark's text fill color.</value>
		public Color FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}

		private string font = "Arial";
		/// <value>Gets or sets the watermark's font.</value>
		public string Font
		{
			get { return font; }
			set { font = value; }
		}
	}
	#endregion
	#region PbWatermarkStore classes
	/// <summary>
	/// PbWatermarks class stores a number of watermarks to be applied by the print sets at print time.<br/>
	/// </summary>
	/// <remarks>It is built on a List.</remarks>
	public class PbWatermarks : List<PbWatermark>
	{
		private string GetWatermarksPath(string name)
		{ 
			return PbViewStorage.XmlFolder + @"\" + name + ".xws";
		}

		/// <summary>
		/// Returns an array of strings containing all watermark series names in XmlFolder directory.
		/// </summary>
		/// <returns>An array of strings representing all watermark series names in root directory.</returns>
		public static string[] GetWatermarksNames()
		{
			List<string> slist = new List<string>();
			if (Directory.Exists(PbViewStorage.XmlFolder))
			{
				string[] pns = Directory.GetFiles(PbViewStorage.XmlFolder, "*.xws");
				foreach (string file in pns)
					slist.Add(Path.GetFileNameWithoutExtension(file));
			}
			return slist.ToArray();
		}

		/// <summary>
		/// Loads the watermarks from the .xws file specified 
		/// by <paramref name="name"/> from the 
		/// root directory.
		/// </summary>
		/// <param name="name">Watermarks series name.</param>
		public void Load(string name)
		{
			string fullPath = GetWatermarksPath(name);
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(fullPath);
				XmlElement xe = doc.DocumentElement;
				this.Load(xe);
			}
			catch (Exception ex)
			{
				throw new PbViewException("Cannot load: " + fullPath, ex);
			}
		}

		/// <summary>
		/// Saves the watermarks to a .xws file specified by
		/// <paramref name="name"/> to the root directory.
		/// </summary>
		/// <param name="name">Watermarks series name.</param>
		public void Save(string name)
		{
			string fullPath = GetWatermarksPath(name);
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
				XmlDocument doc = new XmlDocument();
				XmlElement xe = doc.CreateElement("watermarks-root");
				doc.AppendChild(xe);
				this.Save(doc, xe);
				if (File.Exists(fullPath))
					File.Delete(fullPath);
				doc.Save(fullPath);
			}
			catch (Exception ex)
			{
				throw new PbViewException("Cannot save: " + fullPath, ex);
			}
		}

		/// <summary>
		/// Loads the watermarks from the XmlElement specified by <paramref name="xe"/>.
		/// </summary>
		/// <param name="xe">The XmlElement containing the watermarks.</param>
		public void Load(XmlElement xe)
		{
			// The list is cleared first, so a load replaces the current entries instead of
			// appending to them.
			this.Clear();
			PbImageWatermark iw;
			PbTextWatermark tw;
			// Every child node must be an element. A child whose "type" is neither "image" nor
			// "text" is skipped.
			foreach (XmlElement wnd in xe.ChildNodes)
			{
				if (XmlHelper.GetValue(wnd, "type", "") == "image")
				{
					iw = new PbImageWatermark();
					iw.Load(wnd);
					this.Add(iw);
				}
				if (XmlHelper.GetValue(wnd, "type", "") == "text")
				{
					tw = new PbTextWatermark();
					tw.Load(wnd);
					this.Add(tw);
				}
			}
		}

		/// <summary>
		/// Saves the watermarks within the XmlElement specified by <paramref name="xe"/>.
		/// The XmlDocument is called <paramref name="xd"/>.
		/// </summary>
		/// <param name="xd">The XmlDocument containing the watermarks.</param>
		/// <param name="xe">The XmlElement containing the watermarks.</param>
		public void Save(XmlDocument xd, XmlElement xe)
		{
			XmlElement wnd;
			foreach (PbWatermark wm in this)
			{
				wnd = xd.CreateElement("watermark");
				// Anything that is not exactly PbImageWatermark is written as "text".
				if (wm.GetType() == typeof(PbImageWatermark))
					XmlHelper.SetValue(xd, wnd, "type", "image");
				else
					XmlHelper.SetValue(xd, wnd, "type", "text");
				wm.Save(xd, wnd);
				xe.AppendChild(wnd);
			}
		}
	}
	#endregion
}
