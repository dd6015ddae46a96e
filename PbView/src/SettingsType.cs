namespace PbView
{
	/// <summary>
	/// General setting types
	/// </summary>
	public enum SettingsType
	{
		/// <summary>
		/// Picks which kind of printing setting is meant.
		/// </summary>
		printer,						// Print output device
		printSet,						// Print settings/preferences
	}
}
