/*
 * Wraps a raw Win32 window handle as an IWin32Window, so WinForms calls that expect an owner
 * window can take it, and GetCurrent builds one from the window user32 reports as foreground.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace renteBex.UI
{
    class ForegroundWindow : IWin32Window
    {
        private IntPtr handle = new IntPtr();
        public IntPtr Handle { get { return handle; } }

        public ForegroundWindow(IntPtr handle)
        { this.handle = handle; }

        /// <summary>
        /// The parameterless form holds a zero handle.
        /// </summary>
        public ForegroundWindow()
            : this(new IntPtr())
        { }

        public static ForegroundWindow GetCurrent()
        { return new ForegroundWindow(GetForegroundWindow()); }

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        public static extern int SetForegroundWindow(IntPtr handle);
    }
}
