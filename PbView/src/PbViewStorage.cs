using System;

namespace PbView
{
	/// <summary>
	/// Finds the folder in which program's personal data may be stored
	/// </summary>
	public static class PbViewStorage
	{
		/// <summary>
		/// Points to a PbView folder under the user's roaming application data; the path is only
		/// built here, not created.
		/// </summary>
		private static string xmlFolder = Environment.GetFolderPath(
			Environment.SpecialFolder.ApplicationData) + "\\PbView";					// Remember where we should place our XML file

		/// <summary>
		/// Where we should place our XML file
		/// </summary>
		public static string XmlFolder
		{
			get
			{
				return xmlFolder;
			}

			// No check is made, so a caller can set any path, null included.
			set
			{
				xmlFolder = value;
			}
		}
	}
}
