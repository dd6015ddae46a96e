namespace PbView
{
	/// <summary>
	/// Dimension units available in UI
	/// </summary>
	public enum PbUnit
	{
		/// <summary>
		/// The first member, so the default value is inches.
		/// </summary>
		inch,							// Inches
		millimeter,						// Millimeters
	}
}
