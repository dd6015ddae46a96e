using System;
using System.Windows.Forms;

namespace NETCommon.UI.Utils
{
    /// <summary>
    /// Shows the wait cursor (and the given text in the active form's title) until disposed:
    /// using (new WaitCursor("Processing...")) { ... }
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor oldCursor;
        private readonly Form form;
        private readonly string oldText;
        private bool disposed;

        public WaitCursor(string message)
        {
            oldCursor = Cursor.Current;
            form = Form.ActiveForm;
            if (form != null)
            {
                oldText = form.Text;
                if (!string.IsNullOrEmpty(message))
                    form.Text = oldText + " - " + message;
                form.UseWaitCursor = true;
            }
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            if (form != null && !form.IsDisposed)
            {
                form.UseWaitCursor = false;
                form.Text = oldText;
            }
            Cursor.Current = oldCursor;
        }
    }
}
