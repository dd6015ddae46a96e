using System.Windows.Forms;

namespace PbView
{
  /// <summary>
  /// Pannello con doppio buffer
  /// </summary>
  public class PbPanel : Panel
  {
    /// <summary>
    /// Paints only in WM_PAINT through an off-screen buffer to avoid flicker.
    /// </summary>
    public PbPanel()
    {
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
    }
  }
}
