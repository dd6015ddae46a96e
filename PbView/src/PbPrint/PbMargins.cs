/*
 * Holds four float margins behind read-write properties; the parameterless constructor leaves all
 * four at zero, and PbPrinter converts them to and from hundredths of an inch.
 */
namespace PbView.PbPrint
{
	/// <summary>
	/// Page margins of a print setting, in millimetres.
	/// </summary>
	public class PbMargins
	{
		float left;
		float right;
		float top;
		float bottom;

		public PbMargins()
		{
		}

		public PbMargins(float left, float right, float top, float bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public float Left { get { return left; } set { left = value; } }
		public float Right { get { return right; } set { right = value; } }
		public float Top { get { return top; } set { top = value; } }
		public float Bottom { get { return bottom; } set { bottom = value; } }
	}
}
