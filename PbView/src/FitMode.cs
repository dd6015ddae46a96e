namespace PbView
{
	/// <summary>
	/// Mode of page fitment
	/// </summary>
	public enum FitMode
	{
		fitAll,								// Fit page to view area
		fitWidth,							// Fit page width to view area
		fitHeight,							// Fit page height to view area
		/// <summary>
		/// Only this mode uses a zoom factor; the other three derive scale from the view area.
		/// </summary>
		zoomFactor,							// Page width will be multiple of default page width (at 100% zoom factor)
	}
}
