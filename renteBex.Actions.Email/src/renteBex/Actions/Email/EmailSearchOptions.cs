using System;
using System.Text;
using System.Text.RegularExpressions;
using NETCommon.DataAccessLayer;
using System.Xml;
using System.Runtime.CompilerServices;

namespace renteBex.Actions.Email
{
	/// <summary>
	/// In the context of emails, tells/records what fields to search.
	/// </summary>
	public enum EmailField
	{
		/// <summary>
		/// To
		/// </summary>
		To,
		/// <summary>
		/// Cc
		/// </summary>
		Cc,
		/// <summary>
		/// Bcc
		/// </summary>
		Bcc
	}
	/// <summary>
	/// Stores the options for searching email fields in a document. Applicable to MSg or scanned docs.
	/// </summary>
	public class EmailSearchOptions : XmlDataObject
	{
		#region constructor
		public EmailSearchOptions()
		{
			Enabled = false;
			// All four edges at zero makes IsArea false.
			Left = Top = Right = Bottom = 0f;
			StartDelim = EndDelim = "";
			Field = EmailField.To;
			Result = new string[0];
		}
		#endregion
		#region properties
		public EmailField Field { get; set; }
		public string StartDelim { get; set; }
		public string EndDelim { get; set; }
		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
		public bool Enabled { get; set; }

		/// <summary>
		/// The edges are stored in millimetres and these convert them to inches, 25.4 mm per inch.
		/// For example, Left 50.8 gives LeftIn 2, and Right 101.6 with Left 50.8 gives WidthIn 2.
		/// </summary>
		internal float LeftIn { get { return Left / 25.4f; } }
		internal float TopIn { get { return Top / 25.4f; } }
		internal float WidthIn { get { return (Right-Left) / 25.4f; } }
		internal float HeightIn { get { return (Bottom-Top) / 25.4f; } }
		/// <summary>
		/// This is runtime output only; it is not read or written by the XML methods.
		/// </summary>
		internal string[] Result { get; set; }

		/// <summary>
		/// Determines if there is data in the area.
		/// </summary>
		public bool IsArea { get { return Right - Left > 0 && Bottom - Top > 0; } }
		#endregion

		#region XmlDataObject members
		/// <summary>
		/// Loads the object data from the specified xml element
		/// </summary>
		/// <param name="el">The source element</param>
		public override void ReadFromXml(XmlElement el)
		{
			using (ElementRW xrw = new ElementRW(el))
			{
				Enabled = xrw.GetBool("enabled", false);
				Left = xrw.GetFloat("left", 0);
				Top = xrw.GetFloat("top", 0);
				Right = xrw.GetFloat("right", 0);
				Bottom = xrw.GetFloat("bottom", 0);
				StartDelim = xrw.GetString("start-delim", "");
				EndDelim = xrw.GetString("end-delim", "");
				// The integer is cast without a check, so a value outside 0 to 2 gives an
				// EmailField that is not named.
				Field = (EmailField)xrw.GetInt32("field", 0);
			}
		}

		/// <summary>
		/// Writes the object data to the specified <see cref="XmlWriter"/>
		/// </summary>
		/// <param name="writer">The destination <see cref="XmlWriter"/></param>
		/// <param name="writeElement">Support for no element</param>
		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			// When writeElement is false an empty element name is passed, and the values are
			// written into whatever element the caller already has open.
			using (ElementRW xrw = new ElementRW(writer, writeElement ? "email-search-options" : ""))
			{
				xrw.WriteBool("enabled", Enabled);
				xrw.WriteFloat("left", Left);
				xrw.WriteFloat("top", Top);
				xrw.WriteFloat("right", Right);
				xrw.WriteFloat("bottom", Bottom);
				xrw.WriteString("start-delim", StartDelim);
				xrw.WriteString("end-delim", EndDelim);
				xrw.WriteInt32("field", (int)Field);
			}
		}
		#endregion
	}
}
