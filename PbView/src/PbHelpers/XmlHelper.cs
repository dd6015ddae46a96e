/*
 * Stores typed settings as strings in attributes of one element and reads them back with a
 * fallback. Writers format numbers in the invariant culture, floats with "R" so they read back
 * unchanged, and booleans as true/false; readers parse with the same culture.
 */
using System;
using System.Globalization;
using System.Xml;

namespace PbView.PbHelpers
{
	/// <summary>
	/// Reads and writes the settings values as attributes of an element. Numbers are written in the
	/// invariant culture; a missing, unreadable or out-of-range value gives the default.
	/// </summary>
	public static class XmlHelper
	{
		public static void SetValue(XmlDocument xd, XmlElement e, string name, string value)
		{
			// A null value is written as an empty attribute.
			e.SetAttribute(name, value == null ? "" : value);
		}

		public static void SetValue(XmlDocument xd, XmlElement e, string name, int value)
		{
			SetValue(xd, e, name, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetValue(XmlDocument xd, XmlElement e, string name, float value)
		{
			SetValue(xd, e, name, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void SetValue(XmlDocument xd, XmlElement e, string name, bool value)
		{
			SetValue(xd, e, name, value ? "true" : "false");
		}

		public static string GetValue(XmlElement e, string name, string def)
		{
			// A null element or missing attribute gives def; a present but empty attribute gives
			// an empty string.
			if (e == null || !e.HasAttribute(name))
				return def;
			return e.GetAttribute(name);
		}

		public static bool GetValue(XmlElement e, string name, bool def)
		{
			bool ret;
			if (bool.TryParse(GetValue(e, name, ""), out ret))
				return ret;
			return def;
		}

		public static int GetValue(XmlElement e, string name, int def, int min, int max)
		{
			int ret;
			// Bounds are inclusive: copies stored as "0" with min 1 yields the default.
			if (int.TryParse(GetValue(e, name, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out ret) && ret >= min && ret <= max)
				return ret;
			return def;
		}

		public static float GetValue(XmlElement e, string name, float def, float min, float max)
		{
			float ret;
			if (float.TryParse(GetValue(e, name, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out ret) && ret >= min && ret <= max)
				return ret;
			return def;
		}
	}
}
