namespace PbView
{
	/// <summary>
	/// Direction of page rotation
	/// </summary>
	public enum PageRotation
	{
		/// <summary>
		/// Order gives quarter turns, 0 to 3, clockwise.
		/// </summary>
		none,								// No rotation
		right,								// Rotate right
		rotate180,							// Rotate by 180 degrees
		left,								// Rotate left
	}
}
