/*
 * Signature settings live only in the widgets of a settings control, and the public properties
 * read and write those widgets directly, so the UI is the one store of state. The same properties
 * are saved to and loaded from XML elements and reached by name through reflection. On Run, a
 * batch job with a stored definition loads its settings from XML first; otherwise the current UI
 * values are used. ExecuteAction then checks them, maps the align and mode codes to ApplySignature
 * enums, converts the millimetre rectangle to points and calls Sign. CryptoApi declares native
 * certificate-store entry points from crypt32 and cryptui.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;
using NETCommon.Variables;

using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

using renteBex.Actions.Sign.Properties;
using System.Globalization;

namespace renteBex.Actions.Sign
{
	[ActionAttribute]
	public class SignAction : IAction, IDisposable
	{
		/// <summary>
		/// Settings control that every settings property reads and writes; it is built in the
		/// constructor before any property is touched.
		/// </summary>
		SettingsControl full;
		/// <summary>
		/// Millimetres to PDF points: 72 points per inch over 25.4 mm per inch, about 2.8346, so 50
		/// mm becomes about 141.7 points.
		/// </summary>
		float mmToPoint = (72 / 25.4f);

		/// <summary>
		/// Signing engine shared by every Run of this instance.
		/// </summary>
		ApplySignature.ApplySignature sign = new ApplySignature.ApplySignature();

		VariableSolver variableSolver = new VariableSolver(true);
		/// <summary>
		/// Replaced by a new collection whenever ReadFromXml finds a "variables" element.
		/// </summary>
		VariableCollection variables = new VariableCollection();

		UserControl control = new UserControl();

		public SignAction()
		{
			// Must come first, since the property setters below write into this control's widgets.
			full = new SettingsControl();
			DisabledOptions = new DisabledOptions();
			Enabled = true;
		}

		#region IAction Members

		public bool ModifyDocument
		{
			get { return false; }
		}

		public string RelevantInfo
		{
			get { return ""; }
		}

		public string DisplayName
		{
			get;
			set;
		}

		public bool Enabled
		{
			get;
			set;
		}

		/// <summary>
		/// Appends one line to a fixed file; IO and access errors are swallowed so logging can't
		/// stop the action, but other exceptions still propagate.
		/// </summary>
		internal void LogThis(string s)
		{
			try
			{
				using (TextWriter streamWriter = new StreamWriter(@"C:\log.txt", true))
				{
					streamWriter.WriteLine(s);
				}
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		/// <summary>
		/// Returns the selected item's text, or "" when nothing is selected; the setter's IndexOf
		/// gives -1 for an unknown name, which clears the selection so ExecuteAction later rejects
		/// the empty certificate.
		/// </summary>
		public string Certificate
		{
			get
			{
				if (full.comboBoxCertificates.SelectedIndex > -1)
				{
					return full.comboBoxCertificates.SelectedItem.ToString();
				}
				else
				{
					return "";
				}
			}
			set { full.comboBoxCertificates.SelectedIndex = full.comboBoxCertificates.Items.IndexOf(value); }
		}

		/// <summary>
		/// Page code: 1 is the first page, 0 the last, any other value a specific page typed in the
		/// text box; non-numeric text there makes int.Parse throw.
		/// </summary>
		public int Page
		{
			get
			{
				if (full.radioButtonFirstPage.Checked)
				{
					return 1;
				}
				else if (full.radioButtonLastPage.Checked)
				{
					return 0;
				}
				else if (full.radioButtonSpecificPage.Checked)
				{
					return int.Parse(full.textBoxPageNumber.Text);
				}
				else
				{
					return 0;
				}
			}
			// Values other than 0 and 1, negatives included, select the specific-page option and
			// enable its text box.
			set
			{
				if (value == 1)
				{
					full.radioButtonFirstPage.Checked = true;
					full.textBoxPageNumber.Enabled = false;
				}
				else if (value == 0)
				{
					full.radioButtonLastPage.Checked = true;
					full.textBoxPageNumber.Enabled = false;
				}
				else
				{
					full.radioButtonSpecificPage.Checked = true;
					full.textBoxPageNumber.Enabled = true;
					full.textBoxPageNumber.Text = value.ToString();
				}
			}
		}

		/// <summary>
		/// Rectangle in millimetres; all four boxes must be filled or a zero rectangle is returned,
		/// and each box is parsed as an integer.
		/// </summary>
		public RectangleF Position
		{
			get
			{
				if (full.textBoxPosX.Text != "" && full.textBoxPosY.Text != "" &&
					full.textBoxWidth.Text != "" && full.textBoxHeight.Text != "")
				{
					return new RectangleF(
						int.Parse(full.textBoxPosX.Text),
						int.Parse(full.textBoxPosY.Text),
						int.Parse(full.textBoxWidth.Text),
						int.Parse(full.textBoxHeight.Text));
				}
				else
				{
					return new RectangleF(0, 0, 0, 0);
				}
			}
			set
			{
				full.textBoxPosX.Text = value.X.ToString();
				full.textBoxPosY.Text = value.Y.ToString();
				full.textBoxWidth.Text = value.Width.ToString();
				full.textBoxHeight.Text = value.Height.ToString();
			}
		}

		public string Image
		{
			get { return full.textBoxBrowseImage.Text; }
			set { full.textBoxBrowseImage.Text = value; }
		}

		/// <summary>
		/// The getter falls back to "best" when no option is checked; the setter ignores unknown
		/// codes and leaves the current choice.
		/// </summary>
		public string Mode
		{
			get
			{
				if (full.radioButtonFitWidth.Checked)
					return "width";
				if (full.radioButtonFitHeight.Checked)
					return "height";
				if (full.radioButtonBestFit.Checked)
					return "best";
				if (full.radioButtonStretch.Checked)
					return "stretch";
				if (full.radioButtonPercent.Checked)
					return "perc";

				return "best";
			}
			set
			{
				switch (value)
				{
					case "width":
						full.radioButtonFitWidth.Checked = true;
						break;

					case "height":
						full.radioButtonFitHeight.Checked = true;
						break;

					case "best":
						full.radioButtonBestFit.Checked = true;
						break;

					case "stretch":
						full.radioButtonStretch.Checked = true;
						break;

					case "perc":
						full.radioButtonPercent.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// Same pattern as Mode: default "tl", unknown codes leave the current corner unchanged.
		/// </summary>
		public string Align
		{
			get
			{
				if (full.radioButtonTopLeft.Checked)
					return "tl";
				if (full.radioButtonTopRight.Checked)
					return "tr";
				if (full.radioButtonBottomLeft.Checked)
					return "bl";
				if (full.radioButtonBottomRight.Checked)
					return "br";

				return "tl";
			}
			set
			{
				switch (value)
				{
					case "tl":
						full.radioButtonTopLeft.Checked = true;
						break;

					case "tr":
						full.radioButtonTopRight.Checked = true;
						break;

					case "bl":
						full.radioButtonBottomLeft.Checked = true;
						break;

					case "br":
						full.radioButtonBottomRight.Checked = true;
						break;
				}
			}
		}

		public string Location
		{
			get { return full.textBoxLocation.Text; }
			set { full.textBoxLocation.Text = value; }
		}

		public string Reason
		{
			get { return full.textBoxReason.Text; }
			set { full.textBoxReason.Text = value; }
		}

		public string Info
		{
			get { return full.textBoxInfo.Text; }
			set { full.textBoxInfo.Text = value; }
		}

		/// <summary>
		/// Mirrors the checkBoxHidden state, and the setter also enables or disables every
		/// appearance and page widget with it; ExecuteAction passes !Visible to Sign.
		/// </summary>
		public bool Visible
		{
			get { return full.checkBoxHidden.Checked; }
			set
			{
				full.checkBoxHidden.Checked = value;

				full.textBoxBrowseImage.Enabled = value;
				full.radioButtonBottomLeft.Enabled = value;
				full.radioButtonBottomRight.Enabled = value;
				full.radioButtonTopLeft.Enabled = value;
				full.radioButtonTopRight.Enabled = value;
				full.radioButtonBestFit.Enabled = value;
				full.radioButtonFitHeight.Enabled = value;
				full.radioButtonFitWidth.Enabled = value;
				full.radioButtonPercent.Enabled = value;
				full.radioButtonStretch.Enabled = value;
				full.textBoxPosX.Enabled = value;
				full.textBoxPosY.Enabled = value;
				full.textBoxWidth.Enabled = value;
				full.textBoxHeight.Enabled = value;
				full.numericUpDownPercent.Enabled = value;
				full.radioButtonFirstPage.Enabled = value;
				full.radioButtonLastPage.Enabled = value;
				full.radioButtonSpecificPage.Enabled = value;
				full.buttonBrowseImage.Enabled = value;
			}
		}

		/// <summary>
		/// Values outside 1..100 are ignored, so the control keeps its previous percentage.
		/// </summary>
		public int Perc
		{
			get { return (int)full.numericUpDownPercent.Value; }
			set
			{
				if (value > 0 && value <= 100)
				{
					full.numericUpDownPercent.Value = value;
				}
			}
		}

		/// <summary>
		/// Fixed identifier for this action type, the same on every call.
		/// </summary>
		public Guid Guid
		{
			get { return new Guid("{4E7C2CB2-919D-4C5F-A1F6-AFAB7A7B48F5}"); }
		}

		public string Name
		{
			get { return "Sign"; }
		}

		public string Description
		{
			get { return Resources.strDescr; }
		}

		public Control ReducedUI
		{
			// This action doesn't publish anv GUI
			get { return null; }
		}

		public Control FullUI
		{
			get { return full; }
		}

		public void Init()
		{
		}


		/// <summary>
		/// A batch run with a non-empty definition loads settings from XML and passes false to
		/// ExecuteAction; any other run uses the UI values and passes true.
		/// </summary>
		public void Run(string filePath, ActionContext context)
		{
			LogThis("context.IsBatch = " + context.IsBatch + " || context.ActionDefinition = " + context.ActionDefinition + " || context = " + context);

			if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
			{
				XmlElement el = context.CreateActionDefinitionElement();
				// A definition that yields no element aborts the run with the action name.
				if (el == null)
				{
					throw new ActionException(Name);
				}
				// Read variables from ActionDefinition
				ReadFromXml(el);

				ExecuteAction(filePath, context, false);
			}
			else
			{
				ExecuteAction(filePath, context, true);
			}
		}

		public void Done()
		{
		}

		/// <summary>
		/// Properties are set and read by their C# names through NETCommon.Reflection, so renaming
		/// a property changes this string contract.
		/// </summary>
		public void SetProperty(string name, object value)
		{
			NETCommon.Reflection reflection = new NETCommon.Reflection(this);
			reflection[name] = value;
		}

		public object GetProperty(string name)
		{
			NETCommon.Reflection reflection = new NETCommon.Reflection(this);
			return reflection[name];
		}

		/// <summary>
		/// Only checks that the "type" element matches "sign" case-insensitively; it loads nothing.
		/// </summary>
		public bool TryReadFromXml(XmlElement el)
		{
			return (el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower());
		}
		private void ExecuteAction(string filePath, ActionContext context, bool showSaveAs)
		{
			// Only the specific-page option can produce a negative page; a non-numeric page text
			// throws from the Page getter before this check.
			if (Page < 0)
			{
				throw new ActionException(Resources.strErrFailedToExecuteAction, new Exception("Invalid page number!"));
			}
			if (Certificate.Equals(""))
			{
				throw new ActionException(Resources.strErrFailedToExecuteAction, new Exception("Invalid certificate!"));
			}

			// Top-left is kept for an unrecognised code.
			ApplySignature.Align align = ApplySignature.Align.AlignTopLeft;
			switch (Align)
			{
				case "tl":
					align = ApplySignature.Align.AlignTopLeft;
					break;

				case "bl":
					align = ApplySignature.Align.AlignBottomLeft;
					break;

				case "tr":
					align = ApplySignature.Align.AlignTopRight;
					break;

				case "br":
					align = ApplySignature.Align.AlignBottomRight;
					break;
			}

			// FitHeight is kept for an unrecognised code.
			ApplySignature.Mode mode = ApplySignature.Mode.FitHeight;

			switch (Mode)
			{
				case "best":
					mode = ApplySignature.Mode.FitBest;
					break;

				case "width":
					mode = ApplySignature.Mode.FitWidth;
					break;

				case "height":
					mode = ApplySignature.Mode.FitHeight;
					break;

				case "perc":
					mode = ApplySignature.Mode.Percentage;
					break;

				case "stretch":
					mode = ApplySignature.Mode.Stretch;
					break;

			}

			try
			{
				// Page - 1 turns the first-page code 1 into 0 and the last-page code 0 into -1;
				// each rectangle value is scaled, e.g. X = 20 mm gives about 56.69 points.
				sign.Sign(filePath, Page - 1, new RectangleF(Position.X * mmToPoint, Position.Y * mmToPoint, Position.Width * mmToPoint, Position.Height * mmToPoint), Certificate, !Visible, Image, align, mode, Perc, Info, Location, Reason);
			}
			catch (Exception ex)
			{
				// Any failure in Sign surfaces as an ActionException with the localized message
				// and the original as inner exception.
				throw new ActionException(Resources.strErrFailedToExecuteAction, ex);
			}

		}
		#endregion

		#region XML Read/Write
		// Read element from XML fragment
		private string GetString(string colName, string defaultValue, XmlElement el)
		{
			// A missing element yields the default; a present but empty element yields "".
			if (el[colName] == null)
				return defaultValue;
			return el[colName].InnerText;
		}

		private string GetString(string colName, XmlElement el)
		{
			return GetString(colName, "", el);
		}

		/// <summary>
		/// A missing element reads as "", which fails to parse and yields the default;
		/// bool.TryParse accepts "True" and "False" in any case.
		/// </summary>
		private bool GetBool(string colName, bool defaultValue, XmlElement el)
		{
			bool val = false;
			if (!bool.TryParse(GetString(colName, el), out val))
				val = defaultValue;
			return val;
		}

		private bool GetBool(string colName, XmlElement el)
		{
			return GetBool(colName, false, el);
		}

		/// <summary>
		/// Uses the current culture, unlike the float and double readers below, which use the
		/// invariant culture with NumberStyles.Any.
		/// </summary>
		private int GetInt32(string colName, int defaultValue, XmlElement el)
		{
			int val = 0;
			if (!int.TryParse(GetString(colName, el), out val))
				val = defaultValue;
			return val;
		}

		private int GetInt32(string colName, XmlElement el)
		{
			return GetInt32(colName, 0, el);
		}

		private float GetFloat(string colName, float defaultValue, XmlElement el)
		{
			float val = 0;
			if (!float.TryParse(GetString(colName, el), NumberStyles.Any, CultureInfo.InvariantCulture, out val))
				val = defaultValue;
			return val;
		}

		private float GetFloat(string colName, XmlElement el)
		{
			return GetFloat(colName, 0, el);
		}

		private double GetDouble(string colName, double defaultValue, XmlElement el)
		{
			double val = 0;
			if (!double.TryParse(GetString(colName, el), NumberStyles.Any, CultureInfo.InvariantCulture, out val))
				val = defaultValue;
			return val;
		}

		private double GetDouble(string colName, XmlElement el)
		{
			return GetDouble(colName, 0, el);
		}

		/// <summary>
		/// Expects "yyyy/MM/dd"; empty or non-matching text returns the default.
		/// </summary>
		private DateTime GetDate(string colName, DateTime defaultValue, XmlElement el)
		{
			var val = GetString(colName, el);
			if (string.IsNullOrEmpty(val))
				return defaultValue;
			try
			{
				return DateTime.ParseExact(val, "yyyy/MM/dd", CultureInfo.InvariantCulture);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// The first exception is swallowed, so every property after the failing step keeps its
		/// previous value; Visible is set last, so its enabling of widgets wins over earlier
		/// setters.
		/// </summary>
		public void ReadFromXml(XmlElement el)
		{
			try
			{
				Enabled = GetBool("enabled", true, el);

				DisplayName = GetString("displayname", "", el);
				// A missing page element gives 0, the last-page code.
				Page = GetInt32("page", 0, el);
				Certificate = GetString("certificate", "", el);
				Image = GetString("image", "", el);
				// Whole millimetre values, matching the integers WriteToXml writes.
				Position = new RectangleF(GetInt32("x", 0, el), GetInt32("y", 0, el), GetInt32("w", 0, el), GetInt32("h", 0, el));
				Info = GetString("info", "", el);
				Location = GetString("location", "", el);
				Reason = GetString("reason", "", el);
				// A missing align or mode gives "", which the setters ignore, keeping the current
				// choice.
				Align = GetString("align", "", el);
				Mode = GetString("mode", "", el);
				// Defaults to 100 percent when absent; out-of-range values are dropped by the Perc
				// setter.
				Perc = GetInt32("perc", 100, el);
				Visible = GetBool("visible", false, el);

				if (el["variables"] != null)
				{
					// A new collection replaces the old one rather than merging into it.
					variables = new VariableCollection();
					variables.ReadFromXml(el["variables"]);
				}

				if (el["disabled-options"] != null)
					DisabledOptions.ReadFromXml(el["disabled-options"]);
			}
			catch
			{
			}
		}


		/// <summary>
		/// Writes the element names ReadFromXml reads, plus "type" for TryReadFromXml; with
		/// writeElement false the caller supplies the enclosing element. Position is truncated to
		/// integers.
		/// </summary>
		public void WriteToXml(XmlWriter writer, bool writeElement)
		{
			try
			{
				if (writeElement)
					writer.WriteStartElement("action");
				writer.WriteElementString("enabled", Enabled.ToString());

				writer.WriteElementString("displayname", DisplayName);
				writer.WriteElementString("type", Name.ToLower());

				writer.WriteElementString("page", Page.ToString());
				writer.WriteElementString("certificate", Certificate);
				writer.WriteElementString("image", Image);
				writer.WriteElementString("x", ((int)Position.X).ToString());
				writer.WriteElementString("y", ((int)Position.Y).ToString());
				writer.WriteElementString("w", ((int)Position.Width).ToString());
				writer.WriteElementString("h", ((int)Position.Height).ToString());
				writer.WriteElementString("info", Info);
				writer.WriteElementString("location", Location);
				writer.WriteElementString("reason", Reason);
				writer.WriteElementString("align", Align);
				writer.WriteElementString("mode", Mode);
				writer.WriteElementString("perc", Perc.ToString());
				writer.WriteElementString("visible", Visible.ToString());

				if (writeElement)
					writer.WriteEndElement();
			}
			catch
			{
				// A bare throw keeps the original stack trace.
				throw;
			}
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}
		#endregion

		#region IAction Members

		/// <summary>
		/// Created in the constructor and filled from a "disabled-options" element by ReadFromXml.
		/// </summary>
		public DisabledOptions DisabledOptions { get; private set; }

		public void DisableClientFeatures()
		{
		}

		#endregion

		/// <summary>
		/// True only when the text parses as a 32-bit integer in the current culture.
		/// </summary>
		private bool IsNumeric(string chkNumeric)
		{
			int ReturnNumber;
			bool isNumber = false;
			isNumber = Int32.TryParse(chkNumeric, out ReturnNumber);
			return isNumber;
		}
	}

	#region CryptoAPI
	/// <summary>
	/// Native declarations for opening Windows certificate stores, enumerating them and showing the
	/// certificate picker.
	/// </summary>
	class CryptoApi
	{
		/// <summary>
		/// Column flag for the picker's dwDontUseColumn argument, which hides the location column.
		/// </summary>
		public static int CRYPTUI_SELECT_LOCATION_COLUMN = 16; //0x00000010

		/// <summary>
		/// Returns a certificate context, or IntPtr.Zero if the user cancels; a returned context
		/// must be released with CertFreeCertificateContext.
		/// </summary>
		[DllImport("cryptui.dll", SetLastError = true)]
		public static extern IntPtr CryptUIDlgSelectCertificateFromStore(
			IntPtr hCertStore,
			IntPtr hwnd,
			[MarshalAs(UnmanagedType.LPWStr)]
			string pwszTitle,
			[MarshalAs(UnmanagedType.LPWStr)]
			string pwszDisplayString,
			int dwDontUseColumn,
			int dwFlags,
			IntPtr pvReserved);

		/// <summary>
		/// Opens a system store by name; the handle must be released with CertCloseStore.
		/// </summary>
		[DllImport("crypt32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr CertOpenSystemStore(IntPtr hCryptProv, string storename);

		[DllImport("crypt32.dll", SetLastError = true)]
		public static extern bool CertFreeCertificateContext(IntPtr hCertStore);

		[DllImport("crypt32.dll", SetLastError = true)]
		public static extern bool CertCloseStore(IntPtr hCertStore, int dwFlags);

		[DllImport("crypt32.dll", SetLastError = true)]
		public static extern IntPtr CertFindCertificateInStore(IntPtr hCertStore, uint dwCertEncodingType, uint dwFindFlags, uint dwFindType,
													  IntPtr pszFindPara, IntPtr pPrevCertCntxt);

		/// <summary>
		/// Pass IntPtr.Zero first, then each returned context; IntPtr.Zero marks the end, and each
		/// call frees the previous context.
		/// </summary>
		[DllImport("crypt32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern IntPtr CertEnumCertificatesInStore(IntPtr storeProvider, IntPtr prevCertContext);

		/// <summary>
		/// Returns the character count including the terminator; calling with a null buffer and
		/// zero length gives the size to allocate.
		/// </summary>
		[DllImport("Crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern uint CertGetNameString(IntPtr CertContext, uint lType, uint lFlags, IntPtr pTypeParameter, StringBuilder str, uint cch);
	}

	#endregion
}
