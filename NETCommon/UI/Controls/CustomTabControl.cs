using System;
using System.Windows.Forms;

namespace NETCommon.UI.Controls
{
    /// <summary>
    /// The settings windows' tab control.
    /// </summary>
    public class CustomTabControl : TabControl
    {
    }
}
