/*
 * Holds one extraction template's settings and keeps them in a .pmdx XML file in a shared
 * application data folder. The settings cover fields, layouts, a condition tree, output, OCR,
 * stationery, signature, metadata, split and e-mail options. Load reads the file through LoadXml,
 * and Save writes it through SaveXml; both use the same attribute names. Import either copies a
 * .pmdx file in, or unpacks a zip whose .pmx, .cmx, .etx, .ebx and .pdf parts are turned by SetXml
 * and the e-mail settings into a fresh template that is then saved. Field changes go through
 * AddField, DeleteField and RenameField, so that every layout and the default layout keep one area
 * per field name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace PDFmdx
{
	/// <summary>
	/// One instance can serve several templates in turn: Clear resets it before an import, and
	/// LoadXml overwrites only what the file holds, leaving other members as they were.
	/// </summary>
	public class MdxTemplate
	{
		/// <summary>
		/// Created once and never replaced, since the property has no setter; LoadXml, Clear and
		/// Import change it in place.
		/// </summary>
		private EmailSettings emailSettings = new EmailSettings();

		public EmailSettings EmailSettings
		{
			get { return this.emailSettings; }
		}

		/// <summary>
		/// Sets the separator codes from the current culture; the field initializers have already
		/// set every other start value.
		/// </summary>
		public MdxTemplate()
		{
			this.DefaultSeparators();
		}

		/// <summary>
		/// Named &lt;DEFAULT&gt;. UseDefault copies its prototype and area rectangles into layouts
		/// that lack them, and every field add, delete or rename is mirrored into it.
		/// </summary>
		private MdxLayout defaultLayout = new MdxLayout("<DEFAULT>");

		public MdxLayout DefaultLayout
		{
			get { return this.defaultLayout; }
		}

		/// <summary>
		/// Each layout holds one area per field, kept in step by AddField, DeleteField and
		/// RenameField. LoadXml and Clear empty the list, and SetXml appends an Imported layout to
		/// it.
		/// </summary>
		private List<MdxLayout> layouts = new List<MdxLayout>();

		public List<MdxLayout> Layouts
		{
			get { return layouts; }
		}

		/// <summary>
		/// Root of the condition tree. LoadXml, SetXml and Clear clear it in place and rebuild its
		/// children rather than replacing the object, and SaveXml writes it under a conditions
		/// element.
		/// </summary>
		private MdxCondition condition = new MdxCondition("", "Root", "", "", "", false, "");

		public MdxCondition Condition
		{
			get { return condition; }
		}

		/// <summary>
		/// Set when Load finds no file, so a template that exists only in memory reports unsaved
		/// changes. Cleared by a successful parameterless Save, by Clear and by ResetDirty.
		/// </summary>
		private bool dirty = false;

		public bool IsDirty()
		{
			return this.dirty;
		}

		public void SetDirty()
		{
			this.dirty = true;
		}

		public void ResetDirty()
		{
			this.dirty = false;
		}

		private string name = "";

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Saved and loaded as the data-only attribute of a .pmdx file, but read from skip-group in
		/// imported templates.
		/// </summary>
		private bool skipGroup = false;

		public bool SkipGroup
		{
			get { return this.skipGroup; }
			set { this.skipGroup = value; }
		}

		/// <summary>
		/// Returns only the name, which is empty after Delete or Clear.
		/// </summary>
		public override string ToString()
		{
			return this.name;
		}

		/// <summary>
		/// Kept as a number and written with ToString; LoadXml reads it back with Int32.Parse, so a
		/// non-numeric value makes Load return an error message.
		/// </summary>
		private int ocrSettings = 0;

		public int OcrSettings
		{
			get { return this.ocrSettings; }
			set { this.ocrSettings = value; }
		}

		/// <summary>
		/// Starts at 1000 here and in Clear, but SetXml sets 1 when an imported properties element
		/// has no tolerance attribute.
		/// </summary>
		private float tolerance = 1000;

		public float Tolerance
		{
			get { return this.tolerance; }
			set { this.tolerance = value; }
		}

		private float minHeight = 0;

		public float MinHeight
		{
			get { return this.minHeight; }
			set { this.minHeight = value; }
		}

		private int horzPosition = 0; // Left

		/// <summary>
		/// SetXml maps left to 0, right to 2, and any other text or a missing attribute to 1, so an
		/// imported template without the attribute does not keep the start value 0.
		/// </summary>
		public int HorzPosition
		{
			get { return this.horzPosition; }
			set { this.horzPosition = value; }
		}

		private int vertPosition = 0; // Top

		/// <summary>
		/// SetXml maps top to 0, bottom to 2, and any other text or a missing attribute to 1.
		/// </summary>
		public int VertPosition
		{
			get { return this.vertPosition; }
			set { this.vertPosition = value; }
		}

		private bool useUnderlay = false;

		public bool UseUnderlay
		{
			get { return this.useUnderlay; }
			set { this.useUnderlay = value; }
		}

		private bool multiStationery = false;

		public bool MultiStationery
		{
			get { return this.multiStationery; }
			set { this.multiStationery = value; }
		}

		private string multiError = "";

		public string MultiError
		{
			get { return this.multiError; }
			set { this.multiError = value; }
		}

		/// <summary>
		/// LoadXml empties and refills this list from the multistationaries element, one entry per
		/// child in file order; the setter replaces the list object itself.
		/// </summary>
		private List<MultiStationery> multiStationaries = new List<MultiStationery>();

		public List<MultiStationery> MultiStationaries
		{
			get { return this.multiStationaries; }
			set { this.multiStationaries = value; }
		}

		private string underlayPath = "";

		public string UnderlayPath
		{
			get { return this.underlayPath; }
			set { this.underlayPath = value; }
		}

		private bool useOverlay = false;

		public bool UseOverlay
		{
			get { return this.useOverlay; }
			set { this.useOverlay = value; }
		}

		private string overlayPath = "";

		public string OverlayPath
		{
			get { return this.overlayPath; }
			set { this.overlayPath = value; }
		}

		private int stationeryMethod = 0;

		public int StationeryMethod
		{
			get { return this.stationeryMethod; }
			set { this.stationeryMethod = value; }
		}

		/// <summary>
		/// Clear leaves this value as it is. In SetXml an unparsable stationery-pages value gives 0
		/// through TryParse.
		/// </summary>
		private int stationeryPages = 1;

		public int StationeryPages
		{
			get { return this.stationeryPages; }
			set { this.stationeryPages = value; }
		}

		private bool signDocument = false;

		public bool SignDocument
		{
			get { return this.signDocument; }
			set { this.signDocument = value; }
		}

		private string certificate = "";

		public string Certificate
		{
			get { return this.certificate; }
			set { this.certificate = value; }
		}

		private string certContactInfo = "";

		public string CertContactInfo
		{
			get { return this.certContactInfo; }
			set { this.certContactInfo = value; }
		}

		private string certLocation = "";

		public string CertLocation
		{
			get { return this.certLocation; }
			set { this.certLocation = value; }
		}

		private string certReasson = "";

		public string CertReasson
		{
			get { return this.certReasson; }
			set { this.certReasson = value; }
		}

		private string certImage = "";

		public string CertImage
		{
			get { return this.certImage; }
			set { this.certImage = value; }
		}

		/// <summary>
		/// Read only as a pair: LoadXml and SetXml change it only when both the x and the y
		/// attribute are present.
		/// </summary>
		private System.Drawing.Point certPosition = System.Drawing.Point.Empty;

		public System.Drawing.Point CertPosition
		{
			get { return this.certPosition; }
			set { this.certPosition = value; }
		}

		private int certAlignement = 0;

		public int CertAlignement
		{
			get { return this.certAlignement; }
			set { this.certAlignement = value; }
		}

		private System.Drawing.Size certSize = System.Drawing.Size.Empty;

		public System.Drawing.Size CertSize
		{
			get { return this.certSize; }
			set { this.certSize = value; }
		}

		private bool certVisible = false;

		public bool CertVisible
		{
			get { return this.certVisible; }
			set { this.certVisible = value; }
		}

		/// <summary>
		/// In SetXml the start value 1 of the local is overwritten by TryParse, so an unparsable
		/// certificate-page gives 0, not 1.
		/// </summary>
		private int certPage = 1;

		public int CertPage
		{
			get { return this.certPage; }
			set { this.certPage = value; }
		}

		/// <summary>
		/// Exposed as CertMode; saved and loaded as certificate-fit, imported from
		/// certificate-mode.
		/// </summary>
		private int certFitMode = 0;

		public int CertMode
		{
			get { return this.certFitMode; }
			set { this.certFitMode = value; }
		}

		/// <summary>
		/// Exposed as CertPerc; saved as certificate-zoom, imported from certificate-percent; Clear
		/// sets it back to 100.
		/// </summary>
		private int certZoomPerc = 100;

		public int CertPerc
		{
			get { return this.certZoomPerc; }
			set { this.certZoomPerc = value; }
		}

		private string metaTitle = "";

		public string MetaTitle
		{
			get { return this.metaTitle; }
			set { this.metaTitle = value; }
		}

		private string metaAuthor = "";

		public string MetaAuthor
		{
			get { return this.metaAuthor; }
			set { this.metaAuthor = value; }
		}

		private string metaSubject = "";

		public string MetaSubject
		{
			get { return this.metaSubject; }
			set { this.metaSubject = value; }
		}

		private string metaKeywords = "";

		public string MetaKeywords
		{
			get { return this.metaKeywords; }
			set { this.metaKeywords = value; }
		}

		/// <summary>
		/// Starts as PDFmdx here and in Clear; saved as metadata-creator, imported from
		/// meta-creator.
		/// </summary>
		public string metaCreator = "PDFmdx";

		public string MetaCreator
		{
			get { return this.metaCreator; }
			set { this.metaCreator = value; }
		}

		private bool splitDocument = false;

		public bool SplitDocument
		{
			get { return this.splitDocument; }
			set { this.splitDocument = value; }
		}

		private bool splitPages = false;

		public bool SplitPages
		{
			get { return this.splitPages; }
			set { this.splitPages = value; }
		}

		/// <summary>
		/// Saved and loaded as split-changes; imported templates carry it as split-on-change on
		/// their split element.
		/// </summary>
		private bool splitOnChange = false;


		/// <summary>
		/// Saved and loaded as split-condition; imported templates carry it as split-on-condition.
		/// </summary>
		private bool splitOnCondition = false;
		

		public bool SplitOnChange
		{
			get { return this.splitOnChange; }
			set { this.splitOnChange = value; }
		}

		public bool SplitOnCondition
		{
			get { return this.splitOnCondition; }
			set { this.splitOnCondition = value; }
		}

		/// <summary>
		/// Starts at 1. SetXml reads split-page-count with Int32.Parse, which throws on bad text
		/// and ends Import with that message.
		/// </summary>
		private int splitCount = 1;

		public int SplitCount
		{
			get { return this.splitCount; }
			set { this.splitCount = value; }
		}

		private string splitArea = "";

		public string SplitArea
		{
			get { return this.splitArea; }
			set { this.splitArea = value; }
		}

		/// <summary>
		/// Reads the template named templateName from path, or from GetFolder() plus the name plus
		/// .pmdx when path is empty. The name is set first, so it holds even when reading fails. A
		/// file or parse error is returned as its message, and members LoadXml had already set stay
		/// changed. A missing file is not an error; it marks the template dirty. An empty string
		/// means the file was read or the template is new.
		/// </summary>
		public string Load(string templateName, string path)
		{
			this.name = templateName;
			if (path.Length == 0)
			{
				path = GetFolder() + this.name + ".pmdx";
			}
			if (File.Exists(path))
			{
				try
				{
					XmlDocument xml = new XmlDocument();
					// With no resolver, external DTDs and entities are not fetched while the file
					// is parsed.
					xml.XmlResolver = null;
					xml.Load(path);
					LoadXml(xml.DocumentElement);
				}
				catch (System.Exception ex)
				{
					return ex.Message;
				}
			}
			else
			{
				this.dirty = true;
			}
			return "";
		}

		/// <summary>
		/// Builds a new document with an mdx-template root and lets SaveXml fill it; writing errors
		/// propagate to the caller, and the dirty flag is left untouched.
		/// </summary>
		public void Save(string path)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement el = doc.CreateElement("mdx-template");
			doc.AppendChild(el);
			this.SaveXml(el);
			doc.Save(path);
		}

		/// <summary>
		/// Saves to the template folder under the current name. With an empty name nothing is
		/// written and an empty string is returned, the same as on success, and the dirty flag
		/// stays as it was. On failure the message is returned and the template stays dirty.
		/// </summary>
		public string Save()
		{
			if (this.name.Length > 0)
			{
				string path = GetFolder() + this.name + ".pmdx";
				try
				{
					this.Save(path);
					this.dirty = false;
				}
				catch (System.Exception ex)
				{
					return ex.Message;
				}
			}
			return "";
		}

		/// <summary>
		/// Moves the stored file from the current name to newName in the template folder. The name
		/// changes only when the move succeeds; otherwise the exception message is returned.
		/// File.Move throws when the target already exists, while Copy below overwrites.
		/// </summary>
		public string Rename(string newName)
		{
			string path = GetFolder() + this.name + ".pmdx";
			string newPath = GetFolder() + newName + ".pmdx";
			try
			{
				File.Move(path, newPath);
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			this.name = newName;
			return "";
		}

		/// <summary>
		/// Copies the stored file to newName, overwriting any file of that name, and then makes
		/// this instance refer to the copy. Unsaved in-memory changes go into neither file.
		/// </summary>
		public string Copy(string newName)
		{
			string path = GetFolder() + this.name + ".pmdx";
			string newPath = GetFolder() + newName + ".pmdx";
			try
			{
				File.Copy(path, newPath, true);
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			this.name = newName;
			return "";
		}

		/// <summary>
		/// Deletes the stored file for the current name and clears the name on success. The
		/// in-memory settings stay, so a later parameterless Save writes nothing because the name
		/// is empty.
		/// </summary>
		public string Delete()
		{
			string path = GetFolder() + this.name + ".pmdx";
			try
			{
				File.Delete(path);
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			this.name = "";
			return "";
		}

		/// <summary>
		/// Brings an external file in as template name. A .pmdx file is copied over any stored
		/// template of that name and then loaded. A .zip file is unpacked and converted. Any other
		/// extension only sets the name. Exceptions are caught and returned as their message.
		/// </summary>
		public string Import(string filePath, string name)
		{
			string path = GetFolder() + name + ".pmdx";
			try
			{
				// Extensions are compared in lower case, so .PMDX and .Zip are accepted too.
				if (Path.GetExtension(filePath).ToLower() == ".pmdx")
				{
					File.Copy(filePath, path, true);
					this.Load(name, path);
				}
				if (Path.GetExtension(filePath).ToLower() == ".zip")
				{
					// Trim removes the temp path's trailing backslash before the folder name is
					// added, so a temp path ending in \Temp\ gives ...\Temp\PDFmdx imports.
					string folder = Path.GetTempPath();
					folder = folder.Trim('\\') + @"\PDFmdx imports";
					Directory.CreateDirectory(folder);
					// Files left from an earlier import are removed first; a file that cannot be
					// deleted is left in place and the failure is ignored.
					foreach (string f in Directory.GetFiles(folder))
					{
						try
						{
							File.Delete(f);
						}
						catch
						{
						}
					}
					string pdfPath = "";
					System.IO.Compression.ZipStorer zip = System.IO.Compression.ZipStorer.Open(filePath, FileAccess.Read);
					try
					{
						List<System.IO.Compression.ZipStorer.ZipFileEntry> dir = zip.ReadCentralDir();
						foreach (System.IO.Compression.ZipStorer.ZipFileEntry entry in dir)
						{
							// Only an entry's extension decides what it is, and it is written
							// under the target template name, so an entry a.pmx imported as
							// Invoice becomes Invoice.pmx. Entries with other extensions are
							// ignored.
							string name_ = Path.GetExtension(entry.FilenameInZip);
							if (name_.ToLower() == ".cmx")
							{
								zip.ExtractFile(entry, folder + @"\" + name + ".cmx");
							}
							if (name_.ToLower() == ".pmx")
							{
								zip.ExtractFile(entry, folder + @"\" + name + ".pmx");
							}
							if (name_.ToLower() == ".etx")
							{
								zip.ExtractFile(entry, folder + @"\" + name + ".etx");
							}
							if (name_.ToLower() == ".ebx")
							{
								zip.ExtractFile(entry, folder + @"\" + name + ".ebx");
							}
							// The PDF goes to a PDFmdx folder in the user's documents folder
							// rather than the temp folder, because its path becomes the imported
							// layout's prototype. An existing file of that name is deleted first,
							// and a failed delete is ignored.
							if (name_.ToLower() == ".pdf")
							{
								string personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
								pdfPath = personalFolder.Trim('\\') + @"\PDFmdx";
								Directory.CreateDirectory(pdfPath);
								pdfPath = pdfPath + @"\" + name + ".pdf";
								try
								{
									File.Delete(pdfPath);
								}
								catch
								{
								}
								zip.ExtractFile(entry, pdfPath);
							}
						}
					}
					finally
					{
						// The archive is disposed even when extraction throws; the exception then
						// reaches the outer catch.
						if (zip != null) ((IDisposable)zip).Dispose();
					}
					// Everything is reset before conversion, so the imported template starts from
					// Clear's values plus what the zip holds. Clear also empties the name, so it
					// is set again here.
					this.Clear(false);
					this.Name = name;
					XmlDocument xmlTemplate = new XmlDocument();
					xmlTemplate.XmlResolver = null;
					// Both .pmx and .cmx must have been extracted: a missing file makes
					// XmlDocument.Load throw, and Import returns the message.
					xmlTemplate.Load(folder + @"\" + name + ".pmx");
					MdxCat cat = new MdxCat();
					XmlDocument xmlCat = new XmlDocument();
					xmlCat.XmlResolver = null;
					xmlCat.Load(folder + @"\" + name + ".cmx");
					cat.FromXml(xmlCat.DocumentElement);
					this.SetXml(xmlTemplate.DocumentElement, cat, pdfPath);
					// The e-mail parts are optional. The .etx settings are used only when its root
					// element is email-template, and the .ebx text replaces the HTML body exactly
					// as read.
					if (File.Exists(folder + @"\" + name + ".etx"))
					{
						XmlDocument xmlEmail = new XmlDocument();
						xmlEmail.XmlResolver = null;
						xmlEmail.Load(folder + @"\" + name + ".etx");
						if (xmlEmail.DocumentElement.Name == "email-template")
						{
							this.EmailSettings.LoadXml(xmlEmail.DocumentElement);
						}
					}
					if (File.Exists(folder + @"\" + name + ".ebx"))
					{
						this.EmailSettings.HtmlBody = File.ReadAllText(folder + @"\" + name + ".ebx");
					}
					// Writes the converted template to the template folder under the new name.
					this.Save();
				}
				// Reached for every extension, including ones that were neither copied nor
				// unpacked.
				this.name = name;
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			return "";
		}

		/// <summary>
		/// Converts an imported template root, its category settings and the extracted PDF path
		/// into this template's model, and does nothing unless the root is PDFmdx-template. It adds
		/// a new layout named Imported without touching others, reads split, position and condition
		/// settings, and collects the named areas. It then builds one field per category area whose
		/// name matches an area, and positions that field in the new layout.
		/// </summary>
		private void SetXml(XmlElement el, MdxCat category, string pdf)
		{
			if (el.Name == "PDFmdx-template")
			{
				Anchorage anchorage = new Anchorage();
				List<Area> mdxAreas = new List<Area>();
				MdxLayout layout = new MdxLayout("Imported");
				this.Layouts.Add(layout);

				// When the anchorage element is absent the anchorage stays as constructed, so only
				// what its defaults hold applies to the fields below.
				if (el["anchorage"] != null)
				{
					anchorage.Load(el["anchorage"]);
				}
				XmlElement split = el["split"];
				if (split != null)
				{
					// Only the exact text true switches a split option on; any other value leaves
					// the option as it was. Other boolean attributes in this format use yes
					// instead.
					XmlAttribute splitAttribute = split.Attributes["split-document"];
					if (splitAttribute != null)
					{
						if (splitAttribute.Value == "true") { this.SplitDocument = true; }
					}
					splitAttribute = split.Attributes["split-pages"];
					if (splitAttribute != null)
					{
						if (splitAttribute.Value == "true") { this.SplitPages = true; }
					}
					splitAttribute = split.Attributes["split-on-change"];
					if (splitAttribute != null)
					{
						if (splitAttribute.Value == "true") { this.SplitOnChange = true; }
					}
					splitAttribute = split.Attributes["split-on-condition"];
					if (splitAttribute != null)
					{
						if (splitAttribute.Value == "true") { this.SplitOnCondition = true; }
					}
					splitAttribute = split.Attributes["split-area"];
					if (splitAttribute != null)
					{
						this.SplitArea = splitAttribute.Value;
					}
					splitAttribute = split.Attributes["split-page-count"];
					if (splitAttribute != null)
					{
						this.SplitCount = Int32.Parse(splitAttribute.Value);
					}
				}
				XmlElement properties = el["properties"];
				if (properties != null)
				{
					XmlAttribute attribute = properties.Attributes["horz-position"];
					if (attribute != null)
					{
						string position = attribute.Value;
						if (position.ToLower() == "left") { this.HorzPosition = 0; }
						else if (position.ToLower() == "right") { this.HorzPosition = 2; }
						else { this.HorzPosition = 1; }
					}
					else
					{
						this.HorzPosition = 1;
					}
					attribute = properties.Attributes["vert-position"];
					if (attribute != null)
					{
						string position = attribute.Value;
						if (position.ToLower() == "top") { this.VertPosition = 0; }
						else if (position.ToLower() == "bottom") { this.VertPosition = 2; }
						else { this.VertPosition = 1; }
					}
					else
					{
						this.VertPosition = 1;
					}
					attribute = properties.Attributes["tolerance"];
					if (attribute != null)
					{
						// Parsed with the invariant number format, so 2.5 reads as 2.5 under any
						// culture; a bad value throws and ends the import.
						this.Tolerance = float.Parse(attribute.Value, CultureInfo.InvariantCulture.NumberFormat);
					}
					else
					{
						this.Tolerance = 1f;
					}
					attribute = properties.Attributes["min-height"];
					if (attribute != null)
					{
						this.MinHeight = float.Parse(attribute.Value, CultureInfo.InvariantCulture.NumberFormat);
					}
					else
					{
						this.MinHeight = 0f;
					}
				}
				// All three condition sections are loaded under one OR node, which becomes the
				// only child of the cleared root.
				MdxCondition parentCondition = new MdxCondition("", "OR", "", "", "", false, "");
				this.Condition.Clear();
				this.Condition.AddCondition(parentCondition);
				XmlElement conditions = el["conditions"];
				if (conditions != null)
				{
					// Each section's Condition elements are tagged D, S or G before loading, so
					// conditions from conditions, split-conditions and sliding-conditions stay
					// distinguishable after they are merged under the same OR node.
					SetConditionType(conditions, "D");
					MdxCondition.LoadConditions(conditions, parentCondition);
				}
				XmlElement splitConditions = el["split-conditions"];
				if (splitConditions != null)
				{
					SetConditionType(splitConditions, "S");
					MdxCondition.LoadConditions(splitConditions, parentCondition);
				}
				XmlElement group = el["sliding-conditions"];
				if (group != null)
				{
					SetConditionType(group, "G");
					MdxCondition.LoadConditions(group, parentCondition);
				}
				// With no document, split or sliding conditions, the root is emptied again rather
				// than keeping an empty "OR" node.
				if (parentCondition.Conditions.Length == 0) { this.Condition.Clear(); }
				// The imported layout uses the PDF extracted from the zip as its prototype, or an
				// empty path when the zip held none.
				layout.Prototype = pdf;
				XmlElement areas = el["areas"];
				if (areas != null)
				{
					// Only area elements with a name attribute become areas; other children are
					// skipped.
					foreach (XmlNode node in areas.ChildNodes)
					{
						XmlElement area = node as XmlElement;
						if (area != null && area.Name == "area")
						{
							XmlAttribute attribute = area.Attributes["name"];
							if (attribute != null)
							{
								Area mdxArea = new Area(area);
								mdxAreas.Add(mdxArea);
							}
						}
					}
				}
				XmlAttribute emailAttribute = el.Attributes["e-mail"];
				if (emailAttribute != null)
				{
					this.EmailSettings.EnableEmail = (emailAttribute.Value == "yes");
				}
				XmlAttribute attributeUnderlay = el.Attributes["use-underlay"];
				if (attributeUnderlay != null)
				{
					this.UseUnderlay = (attributeUnderlay.Value == "yes");
				}
				XmlAttribute attributeUnderlayPath = el.Attributes["underlay-path"];
				if (attributeUnderlayPath != null)
				{
					this.UnderlayPath = attributeUnderlayPath.Value;
				}
				XmlAttribute attributeOverlay = el.Attributes["use-overlay"];
				if (attributeOverlay != null)
				{
					this.UseOverlay = (attributeOverlay.Value == "yes");
				}
				XmlAttribute attributeOverlayPath = el.Attributes["overlay-path"];
				if (attributeOverlayPath != null)
				{
					this.OverlayPath = attributeOverlayPath.Value;
				}
				XmlAttribute attributeMethod = el.Attributes["stationery-method"];
				if (attributeMethod != null)
				{
					// An unparsable value becomes 0 through TryParse instead of throwing, unlike
					// the Int32.Parse calls for split-page-count.
					int meth = 0;
					int.TryParse(attributeMethod.Value, out meth);
					this.StationeryMethod = meth;
				}
				XmlAttribute attributePages = el.Attributes["stationery-pages"];
				if (attributePages != null)
				{
					int pages = 0;
					int.TryParse(attributePages.Value, out pages);
					this.StationeryPages = pages;
				}
				XmlAttribute attributeSign = el.Attributes["sign-document"];
				if (attributeSign != null)
				{
					this.SignDocument = (attributeSign.Value == "yes");
				}
				XmlAttribute attributeCert = el.Attributes["certificate"];
				if (attributeCert != null)
				{
					this.Certificate = attributeCert.Value;
				}
				XmlAttribute attributeContactInfo = el.Attributes["contact-info"];
				if (attributeContactInfo != null)
				{
					this.CertContactInfo = attributeContactInfo.Value;
				}
				XmlAttribute attributeLocation = el.Attributes["certificate-location"];
				if (attributeLocation != null)
				{
					this.certLocation = attributeLocation.Value;
				}
				XmlAttribute attributeReason = el.Attributes["certificate-reason"];
				if (attributeReason != null)
				{
					this.CertReasson = attributeReason.Value;
				}
				XmlAttribute attributeImage = el.Attributes["certificate-image"];
				if (attributeImage != null)
				{
					this.CertImage = attributeImage.Value;
				}
				XmlAttribute attributePosX = el.Attributes["certificate-x"];
				XmlAttribute attributePosY = el.Attributes["certificate-y"];
				if (attributePosX != null && attributePosY != null)
				{
					int x = 0;
					int y = 0;
					int.TryParse(attributePosX.Value, out x);
					int.TryParse(attributePosY.Value, out y);
					this.CertPosition = new System.Drawing.Point(x, y);
				}
				XmlAttribute attributeAlign = el.Attributes["certificate-alignement"];
				if (attributeAlign != null)
				{
					int align = 0;
					int.TryParse(attributeAlign.Value, out align);
					this.CertAlignement = align;
				}
				XmlAttribute attributeCertW = el.Attributes["certificate-w"];
				XmlAttribute attributeCertH = el.Attributes["certificate-h"];
				if (attributeCertW != null && attributeCertH != null)
				{
					int w = 0;
					int h = 0;
					int.TryParse(attributeCertW.Value, out w);
					int.TryParse(attributeCertH.Value, out h);
					this.CertSize = new System.Drawing.Size(w, h);
				}
				XmlAttribute attributeCertFitMode = el.Attributes["certificate-mode"];
				if (attributeCertFitMode != null)
				{
					int mode = 0;
					int.TryParse(attributeCertFitMode.Value, out mode);
					this.CertMode = mode;
				}
				XmlAttribute attributeCertFitPerc = el.Attributes["certificate-percent"];
				if (attributeCertFitPerc != null)
				{
					int perc = 0;
					int.TryParse(attributeCertFitPerc.Value, out perc);
					this.CertPerc = perc;
				}
				XmlAttribute attributeCertVisible = el.Attributes["certificate-visible"];
				if (attributeCertVisible != null)
				{
					this.certVisible = (attributeCertVisible.Value == "yes");
				}
				XmlAttribute attributeCertPage = el.Attributes["certificate-page"];
				if (attributeCertPage != null)
				{
					int cpage = 1;
					int.TryParse(attributeCertPage.Value, out cpage);
					this.CertPage = cpage;
				}

				XmlAttribute attributeMetaAuthor = el.Attributes["meta-author"];
				if (attributeMetaAuthor != null)
				{
					this.MetaAuthor = attributeMetaAuthor.Value;
				}
				XmlAttribute attributeMetaSubject = el.Attributes["meta-subject"];
				if (attributeMetaSubject != null)
				{
					this.MetaSubject = attributeMetaSubject.Value;
				}
				XmlAttribute attributeMetaKeywords = el.Attributes["meta-keywords"];
				if (attributeMetaKeywords != null)
				{
					this.MetaKeywords = attributeMetaKeywords.Value;
				}
				XmlAttribute attributeMetaCreator = el.Attributes["meta-creator"];
				if (attributeMetaCreator != null)
				{
					this.MetaCreator = attributeMetaCreator.Value;
				}
				XmlAttribute attributeMetaTitle = el.Attributes["meta-title"];
				if (attributeMetaTitle != null)
				{
					this.MetaTitle = attributeMetaTitle.Value;
				}
				// The start value is the layout's current top truncated to int, but TryParse
				// replaces it with 0 when the text does not parse. The result is divided by 25.4,
				// so 254 gives 10.
				XmlAttribute attributeGroupTop = el.Attributes["group-top"];
				if (attributeGroupTop != null)
				{
					int top = (int)layout.SlidingTop;
					int.TryParse(attributeGroupTop.Value, out top);
					layout.SlidingTop = (((float)top) / 25.4f);
				}
				// The value is subtracted from the page height of the first area read, or from 293
				// when no areas were read, before dividing by 25.4. Example: height 297 and a
				// value of 43 give (297 − 43) / 25.4 = 10.
				XmlAttribute attributeGroupBottom = el.Attributes["group-bottom"];
				if (attributeGroupBottom != null)
				{
					int top = (int)layout.SlidingBottom;
					int.TryParse(attributeGroupBottom.Value, out top);
					float height = 293f;
					if (mdxAreas.Count > 0)
					{
						height = mdxAreas[0].PageSize.Height;
					}
					layout.SlidingBottom = ((height - top) / 25.4f);
				}
				XmlAttribute attributeSkip = el.Attributes["skip-group"];
				if (attributeSkip != null)
				{
					this.SkipGroup = (attributeSkip.Value == "yes");
				}
				// Expected as x;y;w;h in invariant format, such as 10;20;100;50. With any other
				// part count or an unparsable part, rect stays Empty.
				RectangleF rect = RectangleF.Empty;
				XmlAttribute attributeRect = el.Attributes["group-rect"];
				if (attributeRect != null)
				{
					string[] icoords = attributeRect.Value.Split(new char[] { ';' });
					if (icoords.Length == 4)
					{
						float x, y, w, h;
						if (
							Single.TryParse(icoords[0], NumberStyles.Any, CultureInfo.InvariantCulture, out x)
							&& Single.TryParse(icoords[1], NumberStyles.Any, CultureInfo.InvariantCulture, out y)
							&& Single.TryParse(icoords[2], NumberStyles.Any, CultureInfo.InvariantCulture, out w)
							&& Single.TryParse(icoords[3], NumberStyles.Any, CultureInfo.InvariantCulture, out h))
						{
							rect = new RectangleF(x, y, w, h);
						}
					}
				}
				// Output, index, CSV, file-name and OCR settings are taken straight from the
				// category file.
				this.OutputFolder = category.OutputFolder;
				this.DataFolder = category.DataFolder;
				this.OutputLink = category.OutputLink;
				this.OutputXml = category.OutputXml;
				this.IdxSyntax = category.IdxSyntax;
				this.IdxExt = category.IdxExt;
				this.IdxSep = category.IdxSep;
				this.IdxDelim = category.IdxDelim;
				this.IdxHeader = category.IdxHeader;
				this.CsvName = category.CsvName;
				this.SingleCsv = category.SingleCsv;
				this.FileName = category.FileName;
				// The category's separator characters become codes: a comma decimal separator
				// gives 1 and anything else 0; a comma thousands separator gives 2, a dot 1, and
				// anything else 0.
				this.DecimalSeparator = (category.DecimalSeparator == ",") ? 1 : 0;
				this.ThousandsSeparator = (category.ThousandsSeparator == ",") ? 2 : (category.ThousandsSeparator == ".") ? 1 : 0;
				this.OcrResolution = category.OcrResolution;
				this.OcrLanguage = category.OcrLanguage;
				
				// Fields are created in category order. A category area with no area of the same
				// name produces no field, and a name that appears twice among the areas produces
				// two fields.
				foreach (MdxCatArea catArea in category.GetAreas())
				{
					foreach (Area mdxArea in mdxAreas)
					{
						if (mdxArea.Name == catArea.Name)
						{
							MdxField nField = new MdxField(mdxArea.Name);
							nField.Additional = catArea.Additional;
							nField.BlockEnd = catArea.BlockEnd;
							nField.BlockStart = catArea.BlockStart;
							nField.DateIn = catArea.DateIn;
							nField.DateOut = catArea.DateOut;
							nField.DefValue = mdxArea.DefaultText;
							nField.IgnoreCase = catArea.IgnoreCase;
							nField.Regex = catArea.Regex;
							nField.RemoveSpaces = catArea.RemoveSpaces;
							nField.RemoveZero = catArea.RemoveZero;
							foreach (string key in catArea.Replace.Keys)
							{
								nField.Replace.Add(key, catArea.Replace[key]);
							}
							// A field is sliding when its area rectangle lies wholly inside the
							// group rectangle. Both are in the imported file's units, before the
							// division by 25.4 below.
							nField.Sliding = rect.Contains(mdxArea.Rect);
							nField.Substring = catArea.Substring;
							nField.SubstringFrom = catArea.SubstringFrom;
							nField.SubstringTo = catArea.SubstringTo;
							nField.TrimEnd = catArea.TrimEnd;
							nField.TrimStart = catArea.TrimStart;
							nField.Type = catArea.Type;
							// AddField adds this name's area to every layout, Imported included,
							// before the lookup below.
							this.AddField(nField);
							MdxFieldLayout lField = layout.GetArea(nField.Name);
							// Every anchor is checked. An anchor whose own area is this field
							// marks it as a search anchor. An anchor that lists this field copies
							// its anchor settings and clears that flag. The break leaves only the
							// inner list, so a later anchor can still override an earlier one.
							foreach (Anchor tAnchor in anchorage.SearchAnchors)
							{
								if (tAnchor.Area == nField.Name)
								{
									lField.SearchAnchor = true;
								}
								foreach (string afield in tAnchor.Anchored)
								{
									if (afield == nField.Name)
									{
										lField.Anchor = tAnchor.Area;
										lField.AnchorText = tAnchor.Text;
										lField.AnchorWild = tAnchor.AnchorWild;
										lField.Pages = tAnchor.Pages;
										lField.SearchAnchor = false;
										lField.AnchorWild = tAnchor.AnchorWild;
										break;
									}
								}
							}
							lField.Name = mdxArea.Name;
							// An area with zero or negative width or height keeps its layout
							// position unset. Otherwise the page number is raised by one, so page
							// 0 becomes page 1. The rectangle is divided by 25.4 while the page
							// size is copied unscaled, so X 50.8 becomes 2.
							if (mdxArea.Rect.Width > 0 && mdxArea.Rect.Height > 0)
							{
								lField.Page = mdxArea.Page + 1;
								lField.PageAnchor = (lField.Name == anchorage.PageArea);
								if (lField.PageAnchor)
								{
									lField.AnchorText = anchorage.PageText;
								}
								lField.PageSize = new System.Drawing.SizeF(mdxArea.PageSize.Width, mdxArea.PageSize.Height);
								lField.Rect = new System.Drawing.RectangleF(mdxArea.Rect.X / 25.4f, mdxArea.Rect.Y / 25.4f, mdxArea.Rect.Width / 25.4f, mdxArea.Rect.Height / 25.4f);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks the children of el and appends a type attribute to every Condition element it
		/// meets. It recurses into other elements but not into Condition elements themselves. Each
		/// attribute is created through the owner document, because a DOM attribute must belong to
		/// the document it is added to.
		/// </summary>
		private void SetConditionType(XmlElement el, string type)
		{
			foreach (XmlNode n in el.ChildNodes)
			{
				XmlElement e = n as XmlElement;
				if (e.Name == "Condition")
				{
					XmlAttribute typeAttr = el.OwnerDocument.CreateAttribute("type");
					typeAttr.Value = type;
					e.Attributes.Append(typeAttr);
					continue;
				}
				this.SetConditionType(e,type);
			}
		}

		/// <summary>
		/// Copies the stored file to filePath, overwriting it. The in-memory state is not written,
		/// so unsaved changes are not exported.
		/// </summary>
		public string Export(string filePath)
		{
			string path = GetFolder() + this.name + ".pmdx";
			try
			{
				File.Copy(path, filePath, true);
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			return "";
		}

		/// <summary>
		/// Writes every scalar setting as an attribute of xe, with yes or no for booleans. It also
		/// writes child elements for e-mail and merge settings, multi-stationery entries, one
		/// mdx-field per field, the condition tree, the default layout and the other layouts. The
		/// attribute names match what LoadXml reads, and in places they differ from the imported
		/// format SetXml reads, such as certificate-info against contact-info.
		/// </summary>
		private void SaveXml(XmlElement xe)
		{
			XmlElement email = xe.OwnerDocument.CreateElement("e-mail");
			this.emailSettings.SaveXml(email);
			xe.AppendChild(email);
			XmlAttribute attrOutput = xe.OwnerDocument.CreateAttribute("output");
			attrOutput.Value = this.outputFolder;
			xe.Attributes.Append(attrOutput);
			XmlElement mergeSettings = xe.OwnerDocument.CreateElement("merge-settings");
			xe.AppendChild(mergeSettings);
			this.mergeResult.ToXml(mergeSettings);
			XmlAttribute attrData = xe.OwnerDocument.CreateAttribute("data");
			attrData.Value = this.dataFolder;
			xe.Attributes.Append(attrData);
			XmlAttribute attrOptLink = xe.OwnerDocument.CreateAttribute("output-link");
			attrOptLink.Value = this.outputLink;
			xe.Attributes.Append(attrOptLink);
			XmlAttribute attrOptXml = xe.OwnerDocument.CreateAttribute("output-xml");
			attrOptXml.Value = (this.outputXml ? "yes" : "no");
			xe.Attributes.Append(attrOptXml);
			XmlAttribute attrIdx = xe.OwnerDocument.CreateAttribute("idx-syntax");
			attrIdx.Value = this.idxSyntax;
			xe.Attributes.Append(attrIdx);
			XmlAttribute attrOcr = xe.OwnerDocument.CreateAttribute("ocr-settings");
			attrOcr.Value = this.ocrSettings.ToString();
			xe.Attributes.Append(attrOcr);
			XmlAttribute attrIdxExt = xe.OwnerDocument.CreateAttribute("idx-extension");
			attrIdxExt.Value = this.idxExt;
			xe.Attributes.Append(attrIdxExt);
			XmlAttribute attrIdxSep = xe.OwnerDocument.CreateAttribute("idx-separator");
			attrIdxSep.Value = this.idxSep;
			xe.Attributes.Append(attrIdxSep);
			XmlAttribute attrIdxDelim = xe.OwnerDocument.CreateAttribute("idx-delimiter");
			attrIdxDelim.Value = this.idxDelim;
			xe.Attributes.Append(attrIdxDelim);
			XmlAttribute attrIdxHeader = xe.OwnerDocument.CreateAttribute("idx-header");
			attrIdxHeader.Value = (this.idxHeader ? "yes" : "no");
			xe.Attributes.Append(attrIdxHeader);
			XmlAttribute attrSingleCsv = xe.OwnerDocument.CreateAttribute("single-csv");
			attrSingleCsv.Value = (this.singleCsv ? "yes" : "no");
			xe.Attributes.Append(attrSingleCsv);
			XmlAttribute attrCsvName = xe.OwnerDocument.CreateAttribute("csv-name");
			attrCsvName.Value = this.csvName;
			xe.Attributes.Append(attrCsvName);
			XmlAttribute attrFile = xe.OwnerDocument.CreateAttribute("file");
			attrFile.Value = this.fileName;
			xe.Attributes.Append(attrFile);
			XmlAttribute attrDecSep = xe.OwnerDocument.CreateAttribute("decimal-separator");
			attrDecSep.Value = this.decimalSeparator.ToString();
			xe.Attributes.Append(attrDecSep);
			XmlAttribute attrThousandsSep = xe.OwnerDocument.CreateAttribute("thousands-separator");
			attrThousandsSep.Value = this.thousandsSeparator.ToString();
			xe.Attributes.Append(attrThousandsSep);
			XmlAttribute attrOcrResolution = xe.OwnerDocument.CreateAttribute("ocr-resolution");
			attrOcrResolution.Value = this.ocrResolution.ToString();
			xe.Attributes.Append(attrOcrResolution);
			XmlAttribute attrOcrLanguage = xe.OwnerDocument.CreateAttribute("ocr-language");
			attrOcrLanguage.Value = this.ocrLanguage;
			xe.Attributes.Append(attrOcrLanguage);
			XmlAttribute attrStopEx = xe.OwnerDocument.CreateAttribute("stop-on-error");
			attrStopEx.Value = (this.stopOnError ? "yes" : "no");
			xe.Attributes.Append(attrStopEx);
			XmlAttribute attrTol = xe.OwnerDocument.CreateAttribute("tolerance");
			// Invariant culture here pairs with LoadXml's invariant parse, so 2.5 is not written
			// as 2,5 under a comma culture and still loads.
			attrTol.Value = this.tolerance.ToString(CultureInfo.InvariantCulture);
			xe.Attributes.Append(attrTol);
			XmlAttribute attrMinH = xe.OwnerDocument.CreateAttribute("min-height");
			attrMinH.Value = this.minHeight.ToString(CultureInfo.InvariantCulture);
			xe.Attributes.Append(attrMinH);
			XmlAttribute attrHorzPos = xe.OwnerDocument.CreateAttribute("template-horz-position");
			attrHorzPos.Value = this.horzPosition.ToString();
			xe.Attributes.Append(attrHorzPos);
			XmlAttribute attrVertPos = xe.OwnerDocument.CreateAttribute("template-vert-position");
			attrVertPos.Value = this.vertPosition.ToString();
			xe.Attributes.Append(attrVertPos);
			XmlAttribute attrSkip = xe.OwnerDocument.CreateAttribute("data-only");
			attrSkip.Value = (this.skipGroup ? "yes" : "no");
			xe.Attributes.Append(attrSkip);
			XmlAttribute attributeUnderlay = xe.OwnerDocument.CreateAttribute("use-underlay");
			attributeUnderlay.Value = (this.useUnderlay ? "yes" : "no");
			xe.Attributes.Append(attributeUnderlay);
			XmlAttribute attributeOverlay = xe.OwnerDocument.CreateAttribute("use-overlay");
			attributeOverlay.Value = (this.useOverlay ? "yes" : "no");
			xe.Attributes.Append(attributeOverlay);
			XmlAttribute attributeSign = xe.OwnerDocument.CreateAttribute("sign-document");
			attributeSign.Value = (this.signDocument ? "yes" : "no");
			xe.Attributes.Append(attributeSign);
			XmlAttribute attributeCertVisible = xe.OwnerDocument.CreateAttribute("certificate-visible");
			attributeCertVisible.Value = (this.certVisible ? "yes" : "no");
			xe.Attributes.Append(attributeCertVisible);
			XmlAttribute attributeMultiState = xe.OwnerDocument.CreateAttribute("multi-stationery");
			attributeMultiState.Value = (this.multiStationery ? "yes" : "no");
			xe.Attributes.Append(attributeMultiState);
			XmlAttribute attributeMultiError = xe.OwnerDocument.CreateAttribute("multi-error");
			attributeMultiError.Value = this.multiError;
			xe.Attributes.Append(attributeMultiError);
			XmlElement multiStates = xe.OwnerDocument.CreateElement("multistationaries");
			xe.AppendChild(multiStates);
			foreach (MultiStationery stat in this.multiStationaries)
			{
				XmlElement stationEl = xe.OwnerDocument.CreateElement("multistationery");
				stat.ToXml(stationEl);
				multiStates.AppendChild(stationEl);
			}
			XmlAttribute attributeUnderlayPath = xe.OwnerDocument.CreateAttribute("underlay-path");
			attributeUnderlayPath.Value = this.underlayPath;
			xe.Attributes.Append(attributeUnderlayPath);
			XmlAttribute attributeOverlayPath = xe.OwnerDocument.CreateAttribute("overlay-path");
			attributeOverlayPath.Value = this.overlayPath;
			xe.Attributes.Append(attributeOverlayPath);
			XmlAttribute attributeCert = xe.OwnerDocument.CreateAttribute("certificate");
			attributeCert.Value = this.certificate;
			xe.Attributes.Append(attributeCert);
			XmlAttribute attributeContactInfo = xe.OwnerDocument.CreateAttribute("certificate-info");
			attributeContactInfo.Value = this.certContactInfo;
			xe.Attributes.Append(attributeContactInfo);
			XmlAttribute attributeLocation = xe.OwnerDocument.CreateAttribute("certificate-location");
			attributeLocation.Value = this.certLocation;
			xe.Attributes.Append(attributeLocation);
			XmlAttribute attributeReason = xe.OwnerDocument.CreateAttribute("certificate-reason");
			attributeReason.Value = this.certReasson;
			xe.Attributes.Append(attributeReason);
			XmlAttribute attributeImage = xe.OwnerDocument.CreateAttribute("certificate-image");
			attributeImage.Value = this.certImage;
			xe.Attributes.Append(attributeImage);
			XmlAttribute attributeMetaTitle = xe.OwnerDocument.CreateAttribute("metadata-title");
			attributeMetaTitle.Value = this.metaTitle;
			xe.Attributes.Append(attributeMetaTitle);
			XmlAttribute attributeMetaAuthor = xe.OwnerDocument.CreateAttribute("metadata-author");
			attributeMetaAuthor.Value = this.metaAuthor;
			xe.Attributes.Append(attributeMetaAuthor);
			XmlAttribute attributeMetaSubject = xe.OwnerDocument.CreateAttribute("metadata-subject");
			attributeMetaSubject.Value = this.metaSubject;
			xe.Attributes.Append(attributeMetaSubject);
			XmlAttribute attributeMetaKeywords = xe.OwnerDocument.CreateAttribute("metadata-keywords");
			attributeMetaKeywords.Value = this.metaKeywords;
			xe.Attributes.Append(attributeMetaKeywords);
			XmlAttribute attributeMetaCreator = xe.OwnerDocument.CreateAttribute("metadata-creator");
			attributeMetaCreator.Value = this.metaCreator;
			xe.Attributes.Append(attributeMetaCreator);
			XmlAttribute attributeType = xe.OwnerDocument.CreateAttribute("stationery-method");
			attributeType.Value = this.stationeryMethod.ToString();
			xe.Attributes.Append(attributeType);
			XmlAttribute attributePages = xe.OwnerDocument.CreateAttribute("stationery-pages");
			attributePages.Value = this.stationeryPages.ToString();
			xe.Attributes.Append(attributePages);
			XmlAttribute attributeAlign = xe.OwnerDocument.CreateAttribute("certificate-align");
			attributeAlign.Value = this.certAlignement.ToString();
			xe.Attributes.Append(attributeAlign);
			XmlAttribute attributeCertPage = xe.OwnerDocument.CreateAttribute("certificate-page");
			attributeCertPage.Value = this.certPage.ToString();
			xe.Attributes.Append(attributeCertPage);
			XmlAttribute attributeCertFitMode = xe.OwnerDocument.CreateAttribute("certificate-fit");
			attributeCertFitMode.Value = this.certFitMode.ToString();
			xe.Attributes.Append(attributeCertFitMode);
			XmlAttribute attributeCertZoom = xe.OwnerDocument.CreateAttribute("certificate-zoom");
			attributeCertZoom.Value = this.certZoomPerc.ToString();
			xe.Attributes.Append(attributeCertZoom);
			XmlAttribute attributePosX = xe.OwnerDocument.CreateAttribute("certificate-position-x");
			attributePosX.Value = this.certPosition.X.ToString();
			xe.Attributes.Append(attributePosX);
			XmlAttribute attributePosY = xe.OwnerDocument.CreateAttribute("certificate-position-y");
			attributePosY.Value = this.certPosition.Y.ToString();
			xe.Attributes.Append(attributePosY);
			XmlAttribute attributeSizeW = xe.OwnerDocument.CreateAttribute("certificate-size-w");
			attributeSizeW.Value = this.certSize.Width.ToString();
			xe.Attributes.Append(attributeSizeW);
			XmlAttribute attributeSizeH = xe.OwnerDocument.CreateAttribute("certificate-size-h");
			attributeSizeH.Value = this.certSize.Height.ToString();
			xe.Attributes.Append(attributeSizeH);

			foreach (MdxField field in fieldList)
			{
				XmlElement element = xe.OwnerDocument.CreateElement("mdx-field");
				field.SaveXml(element);
				xe.AppendChild(element);
			}
			// An existing conditions or layouts child is reused and emptied with RemoveAll, which
			// also drops its attributes; in a new document they are created and appended.
			XmlElement conditions = xe["conditions"];
			if (conditions == null)
			{
				conditions = xe.OwnerDocument.CreateElement("conditions");
				xe.AppendChild(conditions);
			}
			else
			{
				conditions.RemoveAll();
			}
			MdxCondition.SaveConditions(conditions, this.condition);

			XmlElement defaultEl = xe["default-layout"];
			if (defaultEl == null)
			{
				defaultEl = xe.OwnerDocument.CreateElement("default-layout");
				xe.AppendChild(defaultEl);
			}
			this.defaultLayout.ToXml(defaultEl);

			XmlElement layoutsEl = xe["layouts"];
			if (layoutsEl == null)
			{
				layoutsEl = xe.OwnerDocument.CreateElement("layouts");
				xe.AppendChild(layoutsEl);
			}
			else
			{
				layoutsEl.RemoveAll();
			}
			foreach (MdxLayout l in this.layouts)
			{
				XmlElement lEl = xe.OwnerDocument.CreateElement("layout");
				l.ToXml(lEl);
				layoutsEl.AppendChild(lEl);
			}
			XmlAttribute attrSplit = xe.OwnerDocument.CreateAttribute("split");
			attrSplit.Value = (this.splitDocument ? "yes" : "no");
			xe.Attributes.Append(attrSplit);
			XmlAttribute attrSplitPages = xe.OwnerDocument.CreateAttribute("split-pages");
			attrSplitPages.Value = (this.splitPages ? "yes" : "no");
			xe.Attributes.Append(attrSplitPages);
			XmlAttribute attrSplitChanges = xe.OwnerDocument.CreateAttribute("split-changes");
			attrSplitChanges.Value = (this.splitOnChange ? "yes" : "no");
			xe.Attributes.Append(attrSplitChanges);
			XmlAttribute attrSplitCondition = xe.OwnerDocument.CreateAttribute("split-condition");
			attrSplitCondition.Value = (this.splitOnCondition ? "yes" : "no");
			xe.Attributes.Append(attrSplitCondition);
			XmlAttribute attrSplitCount = xe.OwnerDocument.CreateAttribute("split-count");
			attrSplitCount.Value = (this.splitCount.ToString());
			xe.Attributes.Append(attrSplitCount);
			XmlAttribute attrSplitArea = xe.OwnerDocument.CreateAttribute("split-area");
			attrSplitArea.Value = this.splitArea;
			xe.Attributes.Append(attrSplitArea);
		}

		/// <summary>
		/// Reads what SaveXml wrote. Most attributes change a member only when present, so missing
		/// ones keep the values this instance already had. Multi-stationery, multi-error, merge
		/// settings, fields, conditions and layouts are instead reset when absent. Int32.Parse and
		/// float.Parse throw on bad text, which stops loading part way and reaches Load's catch.
		/// </summary>
		private void LoadXml(XmlElement xe)
		{
			XmlElement email = xe["e-mail"];
			if (email != null)
			{
				this.emailSettings.LoadXml(email);
			}
			if (xe.HasAttribute("output"))
			{
				this.outputFolder = xe.Attributes["output"].Value;
			}
			XmlElement mergeSettings = xe["merge-settings"];
			if (mergeSettings != null)
			{
				this.mergeResult.FromXml(mergeSettings);
			}
			else
			{
				this.mergeResult.Clear(true);
			}
			if (xe.HasAttribute("data"))
			{
				this.dataFolder = xe.Attributes["data"].Value;
			}
			if (xe.HasAttribute("output-link"))
			{
				this.outputLink = xe.Attributes["output-link"].Value.ToString();
				// Any value other than XLS, IDX or CSV, including lower-case xls, falls back to
				// XLS.
				if (this.outputLink != "XLS" && this.outputLink != "IDX" && this.outputLink != "CSV")
				{
					this.outputLink = "XLS";
				}
			}
			if (xe.HasAttribute("output-xml"))
			{
				this.outputXml = (xe.Attributes["output-xml"].Value == "yes");
			}
			if (xe.HasAttribute("idx-syntax"))
			{
				this.idxSyntax = xe.Attributes["idx-syntax"].Value;
			}
			if (xe.HasAttribute("ocr-settings"))
			{
				this.ocrSettings = Int32.Parse(xe.Attributes["ocr-settings"].Value);
			}
			if (xe.HasAttribute("idx-extension"))
			{
				this.idxExt = xe.Attributes["idx-extension"].Value;
			}
			if (xe.HasAttribute("idx-separator"))
			{
				this.idxSep = xe.Attributes["idx-separator"].Value;
			}
			if (xe.HasAttribute("idx-delimiter"))
			{
				this.idxDelim = xe.Attributes["idx-delimiter"].Value;
			}
			if (xe.HasAttribute("idx-header"))
			{
				this.idxHeader = (xe.Attributes["idx-header"].Value == "yes");
			}
			if (xe.HasAttribute("single-csv"))
			{
				this.singleCsv = (xe.Attributes["single-csv"].Value == "yes");
			}
			if (xe.HasAttribute("csv-name"))
			{
				this.csvName = xe.Attributes["csv-name"].Value;
			}
			if (xe.HasAttribute("file"))
			{
				this.fileName = xe.Attributes["file"].Value;
			}
			if (xe.HasAttribute("decimal-separator"))
			{
				this.decimalSeparator = Int32.Parse(xe.Attributes["decimal-separator"].Value);
			}
			if (xe.HasAttribute("thousands-separator"))
			{
				this.thousandsSeparator = Int32.Parse(xe.Attributes["thousands-separator"].Value);
			}
			if (xe.HasAttribute("ocr-resolution"))
			{
				this.ocrResolution = Int32.Parse(xe.Attributes["ocr-resolution"].Value);
			}
			if (xe.HasAttribute("ocr-language"))
			{
				this.ocrLanguage = xe.Attributes["ocr-language"].Value;
			}
			if (xe.HasAttribute("stop-on-error"))
			{
				this.stopOnError = (xe.Attributes["stop-on-error"].Value == "yes");
			}
			if (xe.HasAttribute("tolerance"))
			{
				this.tolerance = float.Parse(xe.Attributes["tolerance"].Value, NumberStyles.Any, CultureInfo.InvariantCulture);
			}
			if (xe.HasAttribute("min-height"))
			{
				this.minHeight = float.Parse(xe.Attributes["min-height"].Value, NumberStyles.Any, CultureInfo.InvariantCulture);
			}
			if (xe.HasAttribute("template-horz-position"))
			{
				this.horzPosition = Int32.Parse(xe.Attributes["template-horz-position"].Value);
			}
			if (xe.HasAttribute("template-vert-position"))
			{
				this.vertPosition = Int32.Parse(xe.Attributes["template-vert-position"].Value);
			}
			if (xe.HasAttribute("data-only"))
			{
				this.skipGroup = xe.Attributes["data-only"].Value == "yes";
			}
			if (xe.HasAttribute("multi-stationery"))
			{
				this.multiStationery = xe.Attributes["multi-stationery"].Value == "yes";
			}
			else
			{
				this.multiStationery = false;
			}
			if (xe.HasAttribute("multi-error"))
			{
				this.multiError = xe.Attributes["multi-error"].Value;
			}
			else
			{
				this.multiError = "";
			}
			// Emptied even when the file has no multistationaries element.
			this.multiStationaries.Clear();
			XmlElement multiStates = xe["multistationaries"];
			if (multiStates != null)
			{
				foreach (XmlElement el in multiStates.ChildNodes)
				{
					MultiStationery stat = new MultiStationery();
					stat.FromXml(el);
					this.multiStationaries.Add(stat);
				}
			}
			if (xe.HasAttribute("use-underlay"))
			{
				this.useUnderlay = xe.Attributes["use-underlay"].Value == "yes";
			}
			if (xe.HasAttribute("use-overlay"))
			{
				this.useOverlay = xe.Attributes["use-overlay"].Value == "yes";
			}
			if (xe.HasAttribute("sign-document"))
			{
				this.signDocument = xe.Attributes["sign-document"].Value == "yes";
			}
			if (xe.HasAttribute("certificate-visible"))
			{
				this.certVisible = xe.Attributes["certificate-visible"].Value == "yes";
			}
			if (xe.HasAttribute("underlay-path"))
			{
				this.underlayPath = xe.Attributes["underlay-path"].Value;
			}
			if (xe.HasAttribute("overlay-path"))
			{
				this.overlayPath = xe.Attributes["overlay-path"].Value;
			}
			if (xe.HasAttribute("certificate"))
			{
				this.certificate = xe.Attributes["certificate"].Value;
			}
			if (xe.HasAttribute("certificate-info"))
			{
				this.certContactInfo = xe.Attributes["certificate-info"].Value;
			}
			if (xe.HasAttribute("certificate-location"))
			{
				this.certLocation = xe.Attributes["certificate-location"].Value;
			}
			if (xe.HasAttribute("certificate-reason"))
			{
				this.certReasson = xe.Attributes["certificate-reason"].Value;
			}
			if (xe.HasAttribute("certificate-image"))
			{
				this.certImage = xe.Attributes["certificate-image"].Value;
			}
			if (xe.HasAttribute("metadata-title"))
			{
				this.metaTitle = xe.Attributes["metadata-title"].Value;
			}
			if (xe.HasAttribute("metadata-author"))
			{
				this.metaAuthor = xe.Attributes["metadata-author"].Value;
			}
			if (xe.HasAttribute("metadata-subject"))
			{
				this.metaSubject = xe.Attributes["metadata-subject"].Value;
			}
			if (xe.HasAttribute("metadata-keywords"))
			{
				this.metaKeywords = xe.Attributes["metadata-keywords"].Value;
			}
			if (xe.HasAttribute("metadata-creator"))
			{
				this.metaCreator = xe.Attributes["metadata-creator"].Value;
			}
			if (xe.HasAttribute("stationery-method"))
			{
				this.stationeryMethod = Int32.Parse(xe.Attributes["stationery-method"].Value);
			}
			if (xe.HasAttribute("stationery-pages"))
			{
				this.stationeryPages = Int32.Parse(xe.Attributes["stationery-pages"].Value);
			}
			if (xe.HasAttribute("certificate-align"))
			{
				this.certAlignement = Int32.Parse(xe.Attributes["certificate-align"].Value);
			}
			if (xe.HasAttribute("certificate-page"))
			{
				this.certPage = Int32.Parse(xe.Attributes["certificate-page"].Value);
			}
			if (xe.HasAttribute("certificate-fit"))
			{
				this.certFitMode = Int32.Parse(xe.Attributes["certificate-fit"].Value);
			}
			if (xe.HasAttribute("certificate-zoom"))
			{
				this.certZoomPerc = Int32.Parse(xe.Attributes["certificate-zoom"].Value);
			}
			if (xe.HasAttribute("certificate-position-x") && xe.HasAttribute("certificate-position-y"))
			{
				this.certPosition = new Point(Int32.Parse(xe.Attributes["certificate-position-x"].Value), Int32.Parse(xe.Attributes["certificate-position-y"].Value));
			}
			if (xe.HasAttribute("certificate-size-w") && xe.HasAttribute("certificate-size-h"))
			{
				this.certSize = new System.Drawing.Size(Int32.Parse(xe.Attributes["certificate-size-w"].Value), Int32.Parse(xe.Attributes["certificate-size-h"].Value));
			}
			// Field names are compared trimmed and case-insensitively, and the first field with a
			// given name wins, so of Total and " total " only the first is kept.
			this.fieldList.Clear();
			foreach (XmlNode n in xe.ChildNodes)
			{
				if (n.Name == "mdx-field")
				{
					MdxField field = MdxField.FromXml((XmlElement)n);
					bool found = false;
					foreach (MdxField f in this.fieldList)
					{
						if (f.Name.ToLower().Trim() == field.Name.ToLower().Trim())
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						this.fieldList.Add(field);
					}
				}
			}
			// The root keeps its identity; only its children are replaced by the file's
			// conditions.
			this.condition.Clear();
			XmlElement conditions = xe["conditions"];
			if (conditions != null)
			{
				MdxCondition.LoadConditions(conditions, this.condition);
			}

			XmlElement defaultEl = xe["default-layout"];
			if (defaultEl != null)
			{
				this.defaultLayout.FromXml(defaultEl);
			}

			this.layouts.Clear();
			XmlElement layoutsEl = xe["layouts"];
			if (layoutsEl != null)
			{
				// Children named layout are read, and each one must carry a name attribute for its
				// MdxLayout.
				foreach (XmlElement el in layoutsEl.ChildNodes)
				{
					if (el.Name == "layout")
					{
						MdxLayout l = new MdxLayout(el.Attributes["name"].Value);
						l.FromXml(el);
						this.layouts.Add(l);
					}
				}
			}
			if (xe.HasAttribute("split"))
			{
				this.splitDocument = xe.Attributes["split"].Value == "yes";
			}
			if (xe.HasAttribute("split-pages"))
			{
				this.splitPages = xe.Attributes["split-pages"].Value == "yes";
			}
			if (xe.HasAttribute("split-changes"))
			{
				this.splitOnChange = xe.Attributes["split-changes"].Value == "yes";
			}
			if (xe.HasAttribute("split-condition"))
			{
				this.splitOnCondition = xe.Attributes["split-condition"].Value == "yes";
			}
			if (xe.HasAttribute("split-count"))
			{
				this.splitCount = Int32.Parse(xe.Attributes["split-count"].Value);
			}
			if (xe.HasAttribute("split-area"))
			{
				this.splitArea = xe.Attributes["split-area"].Value;
			}
		}

		/// <summary>
		/// Resets the template to the values a new template starts with; Import calls it before
		/// conversion. Some members are not reset, such as stationeryPages, stopOnError, the
		/// multi-stationery settings and the default layout. addedNew is passed only to the merge
		/// settings.
		/// </summary>
		public void Clear(bool addedNew)
		{
			this.name = "";
			this.skipGroup = false;
			this.ocrSettings = 0;
			this.tolerance = 1000;
			this.minHeight = 0;
			this.horzPosition = 0;
			this.vertPosition = 0;
			this.fieldList.Clear();
			this.dirty = false;
			this.outputFolder = "";
			this.dataFolder = "";
			this.outputLink = "XLS";
			this.outputXml = false;
			this.idxSyntax = "";
			this.idxExt = "csv";
			this.idxSep = ";";
			this.idxDelim = "\"";
			this.idxHeader = true;
			this.csvName = "";
			this.singleCsv = true;
			this.fileName = "%FILENAME%";
			this.ocrResolution = 300;
			// Uses the UI culture: Deutsch when its name starts with de, otherwise English.
			// DefaultSeparators uses the formatting culture instead, so the two can disagree.
			this.ocrLanguage = (Thread.CurrentThread.CurrentUICulture.ToString().StartsWith("de")) ? "Deutsch" : "English";
			this.ClearFields();
			this.DefaultSeparators();
			this.layouts.Clear();
			this.condition.Clear();
			this.useUnderlay = false;
			this.underlayPath = "";
			this.useOverlay = false;
			this.overlayPath = "";
			this.stationeryMethod = 0;
			this.signDocument = false;
			this.certificate = "";
			this.certContactInfo = "";
			this.certLocation = "";
			this.certReasson = "";
			this.certImage = "";
			this.certPosition = System.Drawing.Point.Empty;
			this.certAlignement = 0;
			this.certSize = System.Drawing.Size.Empty;
			this.certVisible = false;
			this.certPage = 1;
			this.certFitMode = 0;
			this.certZoomPerc = 100;
			this.metaTitle = "";
			this.metaAuthor = "";
			this.metaSubject = "";
			this.metaKeywords = "";
			this.metaCreator = "PDFmdx";
			this.emailSettings.Clear();
			this.splitDocument = false;
			this.splitPages = false;
			this.splitOnChange = false;
			this.splitOnCondition = false;
			this.splitCount = 1;
			this.splitArea = "";
			this.mergeResult.Clear(addedNew);
		}

		/// <summary>
		/// Sets both separator codes to 0, then sets the decimal code to 1 when the current
		/// culture's name starts with de, as in de-DE. These are the same codes SetXml derives from
		/// a category's separator characters, where 1 stands for a comma decimal separator.
		/// </summary>
		private void DefaultSeparators()
		{
			this.decimalSeparator = 0;
			this.thousandsSeparator = 0;
			if (Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2) == "de")
			{
				this.decimalSeparator = 1;
			}
		}

		/// <summary>
		/// Only builds a field with a trimmed name; the field joins the template when it is passed
		/// to AddField.
		/// </summary>
		public MdxField CreateField(string name)
		{
			return new MdxField(name.Trim());
		}

		public void ClearFields()
		{
			this.fieldList.Clear();
		}

		/// <summary>
		/// Appends the field and gives every layout and the default layout an area of the same
		/// name, which keeps the layouts in step with the fields. Duplicate names are not checked
		/// here.
		/// </summary>
		public void AddField(MdxField field)
		{
			this.fieldList.Add(field);
			foreach (MdxLayout l in this.layouts)
			{
				l.AddArea(field.Name);
			}
			this.defaultLayout.AddArea(field.Name);
		}

		/// <summary>
		/// Removes the first field whose name matches exactly, case included, together with its
		/// area in every layout and the default layout. An unknown name changes nothing.
		/// </summary>
		public void DeleteField(string name)
		{
			MdxField field = null;
			foreach (MdxField f in this.fieldList)
			{
				if (f.Name == name)
				{
					field = f;
					break;
				}
			}
			if (field != null)
			{
				this.fieldList.Remove(field);
				foreach (MdxLayout l in this.layouts)
				{
					l.DeleteArea(field.Name);
				}
				this.defaultLayout.DeleteArea(field.Name);
			}
		}

		/// <summary>
		/// Fills gaps in each layout from the default layout. An empty prototype takes the
		/// default's, and each area with an empty rectangle takes the page and rectangle of the
		/// default area with the same name. Areas that already have a rectangle, and the default
		/// layout itself, are left unchanged.
		/// </summary>
		public void UseDefault()
		{
			foreach (MdxLayout l in this.layouts)
			{
				if (l.Prototype.Length == 0)
				{
					l.Prototype = this.defaultLayout.Prototype;
				}
				foreach (MdxFieldLayout f in l.Areas)
				{
					if (f.Rect.IsEmpty)
					{
						foreach (MdxFieldLayout d in this.defaultLayout.Areas)
						{
							if (f.Name == d.Name)
							{
								f.Page = d.Page;
								f.Rect = d.Rect;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Renames the first field named exactly oldName, and the matching area in every layout; if
		/// no field has oldName, the layouts are not touched either.
		/// </summary>
		public void RenameField(string oldName, string newName)
		{
			foreach (MdxField field in this.fieldList)
			{
				if (field.Name == oldName)
				{
					field.Name = newName;
					foreach (MdxLayout l in this.layouts)
					{
						l.RenameArea(oldName, newName);
					}
					this.defaultLayout.RenameArea(oldName, newName);
					break;
				}
			}
		}

		/// <summary>
		/// The shared folder for all templates, ending in a backslash so that a name plus .pmdx can
		/// be appended directly.
		/// </summary>
		public static string GetFolder()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PDFmdx\";
		}

		/// <summary>
		/// Creates the folder on first use and returns the full paths of the .pmdx files in it, not
		/// bare template names.
		/// </summary>
		public static string[] GetTemplates()
		{
			string folder = MdxTemplate.GetFolder();
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			return System.IO.Directory.GetFiles(folder, "*.pmdx");
		}

		private string outputFolder = "";

		public string OutputFolder
		{
			get { return this.outputFolder; }
			set { this.outputFolder = value; }
		}

		/// <summary>
		/// LoadXml reads it from merge-settings, or clears it when that element is missing; Clear
		/// passes its addedNew argument to it.
		/// </summary>
		private MergeSettings mergeResult = new MergeSettings();

		public MergeSettings MergeResult
		{
			get { return this.mergeResult; }
			set { this.mergeResult = value; }
		}

		private string dataFolder = "";

		public string DataFolder
		{
			get { return this.dataFolder; }
			set { this.dataFolder = value; }
		}

		/// <summary>
		/// LoadXml accepts only XLS, IDX or CSV and turns any other stored value into XLS.
		/// </summary>
		private string outputLink = "XLS";

		public string OutputLink
		{
			get { return this.outputLink; }
			set { this.outputLink = value; }
		}

		private bool outputXml = true;

		public bool OutputXml
		{
			get { return this.outputXml; }
			set { this.outputXml = value; }
		}

		private string idxSyntax = "";

		public string IdxSyntax
		{
			get { return this.idxSyntax; }
			set { this.idxSyntax = value; }
		}

		private string idxExt = "csv";

		public string IdxExt
		{
			get { return this.idxExt; }
			set { this.idxExt = value; }
		}

		private string idxSep = ";";

		public string IdxSep
		{
			get { return this.idxSep; }
			set { this.idxSep = value; }
		}

		private string idxDelim = "\"";

		public string IdxDelim
		{
			get { return this.idxDelim; }
			set { this.idxDelim = value; }
		}

		private bool idxHeader = true;

		public bool IdxHeader
		{
			get { return this.idxHeader; }
			set { this.idxHeader = value; }
		}

		private string csvName = "";

		public string CsvName
		{
			get { return this.csvName; }
			set { this.csvName = value; }
		}

		private bool singleCsv = false;

		public bool SingleCsv
		{
			get { return this.singleCsv; }
			set { this.singleCsv = value; }
		}

		private string fileName = "%FILENAME%";

		public string FileName
		{
			get { return this.fileName; }
			set { this.fileName = value; }
		}

		/// <summary>
		/// A code, not a character: the constructor and Clear set 0, or 1 under a de culture, and
		/// SetXml sets 1 for a comma.
		/// </summary>
		private int decimalSeparator = 0;

		public int DecimalSeparator
		{
			get { return this.decimalSeparator; }
			set { this.decimalSeparator = value; }
		}

		/// <summary>
		/// A code, not a character: SetXml maps a comma to 2, a dot to 1 and anything else to 0.
		/// </summary>
		private int thousandsSeparator = 0;

		public int ThousandsSeparator
		{
			get { return this.thousandsSeparator; }
			set { this.thousandsSeparator = value; }
		}

		private int ocrResolution = 300;

		public int OcrResolution
		{
			get { return this.ocrResolution; }
			set { this.ocrResolution = value; }
		}

		/// <summary>
		/// Clear replaces this start value with Deutsch or English, depending on the UI culture.
		/// </summary>
		private string ocrLanguage = "eng";

		public string OcrLanguage
		{
			get { return this.ocrLanguage; }
			set { this.ocrLanguage = value; }
		}

		/// <summary>
		/// Kept in insertion order. GetFields returns a new array, so changing that array does not
		/// change the template, though the field objects in it are shared.
		/// </summary>
		private List<MdxField> fieldList = new List<MdxField>();

		public MdxField[] GetFields()
		{
			return this.fieldList.ToArray();
		}

		/// <summary>
		/// Saved and loaded as stop-on-error; Clear leaves it unchanged.
		/// </summary>
		private bool stopOnError = false;

		public bool StopOnError
		{
			get { return this.stopOnError; }
			set { this.stopOnError = value; }
		}
	}
}
