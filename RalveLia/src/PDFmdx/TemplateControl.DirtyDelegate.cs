/*
 * Declares a parameterless void delegate type nested in TemplateControl.
 */
using System.Windows.Forms;

namespace PDFmdx
{
	public partial class TemplateControl : UserControl
	{
		public delegate void DirtyDelegate();
	}
}
