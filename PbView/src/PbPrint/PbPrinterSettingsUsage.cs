using System;
using System.Collections.Generic;
using System.Xml;
using PbView.PbHelpers;

namespace PbView.PbPrint
{
	/// <summary>
	/// Says, per print setting, where a printer of a print set takes its value from: its own
	/// settings, the print set's settings, or the printer device's own default (the setting is
	/// left to the device). The SettingsUsageControl combo items carry these names.
	/// </summary>
	public class PbPrinterSettingsUsage
	{
		public enum SettingType
		{
			paperSize, paperTray, resolution, borderless, margins, duplex, color, landscape, copies, collate,
			resize, alignment, offset, rotation, pagesOption, pages, reverseOrder, printAnnotations, watermarks,
			thumbnails, devmode
		}

		public enum SettingUsage { printer, printset, device }

		Dictionary<SettingType, SettingUsage> usage = new Dictionary<SettingType, SettingUsage>();

		public SettingUsage GetUsage(SettingType type)
		{
			SettingUsage ret;
			if (usage.TryGetValue(type, out ret))
				return ret;
			return SettingUsage.printer;
		}

		public void SetUsage(SettingUsage value, SettingType type)
		{
			usage[type] = value;
		}

		public void Save(XmlDocument xd, XmlElement e)
		{
			foreach (SettingType t in Enum.GetValues(typeof(SettingType)))
				XmlHelper.SetValue(xd, e, t.ToString(), GetUsage(t).ToString());
		}

		/// <summary>
		/// A missing element or value leaves the printer's own settings in use.
		/// </summary>
		public void Load(XmlElement e)
		{
			usage.Clear();
			foreach (SettingType t in Enum.GetValues(typeof(SettingType)))
			{
				string s = XmlHelper.GetValue(e, t.ToString(), "");
				if (Enum.IsDefined(typeof(SettingUsage), s))
					usage[t] = (SettingUsage)Enum.Parse(typeof(SettingUsage), s);
			}
		}
	}
}
